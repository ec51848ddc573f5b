/*
 * Fetches a message image and a command string from a server and caches both, the image on disk
 * and the version, file name and command in PlayerPrefs. Init sets the identifiers, the cache
 * folder and an optional server address override, and loads the last saved message, so it must run
 * before DownloadThread. DownloadThread is a coroutine that sends an encoded check request and
 * decodes the key=value reply. It then checks that the file name stays inside the cache folder,
 * and either reuses the cached image when versions match or downloads and stores a new one.
 * PropertyList carries both the request and the reply.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

////////////////////////////////////////////////////////////////////////////////////////////////
//C# Message
public class SytaVanDownload
{
    //Server
    private static string ServerUrl = "http://gamedb.example/message";
    /// <summary>
    /// Built once from the default ServerUrl; Init rebuilds both URLs when the override file is
    /// read.
    /// </summary>
    private static string ServerMsgUrl = ServerUrl + "/Manager.aspx?data=";
    private static string ServerPicUrl = ServerUrl + "/data/";
    /// <summary>
    /// Stays empty until Init runs, and DownloadThread builds every image path from it.
    /// </summary>
    private static string PicSavePath = string.Empty;
    private static int DecodeKey = 0;
    //Params
    public static bool IsFinish = false;
    public static string GameID = "159";
    public static string LanID = "JPN";

    /// <summary>
    /// Version, FileName and Command describe the last message saved; the server's version is
    /// compared with Version to decide whether the cached image can be reused.
    /// </summary>
    public static int Version = 0;
    public static string FileName = string.Empty;
    public static string Command = string.Empty;
    public static Texture2D MsgTexture = null;
    //Temp
    private static int mNewVersion = -1;

    public static void Init(string sGameID, string sLanID)
    {
        GameID = sGameID;
        LanID = sLanID;
        // Downloaded images are kept under a download folder in persistent data.
        PicSavePath = Application.persistentDataPath + "/download/";
        //MessageServer.txt in the data folder, when there, holds the server address
        string sSetting = Application.dataPath + "/MessageServer.txt";
        if (System.IO.File.Exists(sSetting))
        {
            // Trim drops a trailing newline or spaces from the file's content.
            ServerUrl = System.IO.File.ReadAllText(sSetting, Encoding.UTF8).Trim();
            ServerMsgUrl = ServerUrl + "/Manager.aspx?data=";
            ServerPicUrl = ServerUrl + "/data/";
        }
        // Unsaved keys fall back to 0 or empty, which reads as having no earlier message.
        Version = PlayerPrefs.GetInt("Version", 0);
        FileName = PlayerPrefs.GetString("FileName", string.Empty);
        Command = PlayerPrefs.GetString("Command", string.Empty);
    }

    //主要Thread
    public static IEnumerator DownloadThread()
    {
        // Any value other than -1 means a reply has already been handled.
        if (mNewVersion != -1)
        {
            yield break;
        }

        Debug.Log("ServerProcess.RunCommand Start ...");
        /////////////////////////////////
        //Send
        /////////////////////////////////
        PropertyList cmd = new PropertyList();
        cmd.SetData("Cmd", "Check");
        cmd.SetData("GameID", GameID);
        cmd.SetData("LanID", LanID);

        //C# Data
        string sEncrypt = PropertyList.EncryptString(DecodeKey, cmd.ToString());
        // The encoded request contains only hex digits, so it is appended to the query as it is.
        string sUrl = ServerMsgUrl + sEncrypt;
        Debug.Log("URL : " + sUrl);
        
        WWW hs_post = new WWW(sUrl);
        // Suspends the coroutine until the request completes.
        yield return hs_post;

        // A failed request leaves mNewVersion at -1, so a later call checks again.
        if (hs_post.error != null)
        {
            Debug.LogError("WWW Error! " + hs_post.error);
            yield break;
        }

        /////////////////////////////////
        //Recv
        /////////////////////////////////
        string sRet = hs_post.text.Trim();
        string sDecrypt = PropertyList.DecryptString(DecodeKey, sRet);
        Debug.Log("URL Decrypt: " + sDecrypt);

        PropertyList Results = new PropertyList(sDecrypt);

        // A missing or non-numeric Status reads as 0, which is treated as no message.
        int NewStatus = Results.GetInt("Status");
        mNewVersion = Results.GetInt("Version");
        string NewFileName = Results.GetData("FileName");
        string NewCommand = Results.GetData("Command");
        string ImgageFile = PicSavePath + NewFileName;

        //检查
        if (NewStatus == 0)
        {
            Debug.LogWarning("Message Check : No Message!");
            yield break;
        }

        // Rejects names that resolve outside the cache folder, such as one starting with "../".
        if (!IsInsideFolder(PicSavePath, ImgageFile))
        {
            Debug.LogError("Message Check : Invalid FileName! " + NewFileName);
            yield break;
        }

        // With an unchanged version the cached file is tried first; a missing file or a failed
        // LoadImage falls through to a fresh download.
        if (mNewVersion == Version)
        {
            //Read Texture Cache File
            Debug.Log("Read Cache Image  : " + ImgageFile);
            if (System.IO.File.Exists(ImgageFile))
            {
                byte[] bytes = System.IO.File.ReadAllBytes(ImgageFile);
                // The 16×16 size is only a starting size, because LoadImage replaces the texture's
                // size and contents with the decoded image.
                MsgTexture = new Texture2D(16, 16, TextureFormat.RGB24, false);
                if (MsgTexture.LoadImage(bytes))
                {
                    IsFinish = true;
                    yield break;
                }
            }
        }

        /////////////////////////////////
        //Image
        /////////////////////////////////
        string url = ServerPicUrl + NewFileName;
        WWW www = new WWW(url);
        yield return www;
        if (www.error != null)
        {
            Debug.LogError("WWW Error! " + www.error);
            // Resetting lets a later call repeat the whole check.
            mNewVersion = -1;   //a later call tries again
            yield break;
        }

        /////////////////////////////////
        //Write
        /////////////////////////////////
        if (!System.IO.Directory.Exists(PicSavePath))
        {
            // The folder must exist before WriteAllBytes can create the file.
            System.IO.Directory.CreateDirectory(PicSavePath);
        }
        MsgTexture = www.texture;
        
        // The image is stored as PNG whatever format the server sent, and the cache read above
        // decodes it again with LoadImage.
        byte[] pngData = MsgTexture.EncodeToPNG();
        System.IO.File.WriteAllBytes(ImgageFile, pngData);
        // The in-memory fields are updated before IsFinish is set, so the manager sees the new
        // command together with the new image.
        Version = mNewVersion;
        FileName = NewFileName;
        Command = NewCommand;
        if (MsgTexture != null)
        {
            IsFinish = true;
        }

        /////////////////////////////////
        //Save
        /////////////////////////////////
        PlayerPrefs.SetInt("Version", mNewVersion);
        PlayerPrefs.SetString("FileName", NewFileName);
        PlayerPrefs.SetString("Command", NewCommand);
        Debug.Log("Message Version  : " + mNewVersion);
        Debug.Log("Message FileName  : " + FileName);
        Debug.Log("Message Command  : " + Command);
    }

    /// <summary>
    /// Resolves both paths to full form and adds one trailing separator to the folder, so a sibling
    /// such as "download2" does not pass a prefix test against "download". For example, with the
    /// folder "/d/download", the file "/d/download/../x.png" resolves to "/d/x.png", which fails.
    /// Path errors return false.
    /// </summary>
    private static bool IsInsideFolder(string sFolder, string sFile)
    {
        try
        {
            string sBase = System.IO.Path.GetFullPath(string.IsNullOrEmpty(sFolder) ? "." : sFolder)
                .TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar)
                + System.IO.Path.DirectorySeparatorChar;
            string sFull = System.IO.Path.GetFullPath(sFile);
            return sFull.StartsWith(sBase, StringComparison.Ordinal);
        }
        catch (Exception)
        {
            return false;
        }
    }

    //////////////////////////////////////////
    //辅助类
    //////////////////////////////////////////
    private class PropertyList
    {
        /// <summary>
        /// Keys are always stored in upper case, so every lookup is case-insensitive.
        /// </summary>
        private Dictionary<string, string> Propertys = new Dictionary<string, string>();

        public PropertyList() { }
        /// <summary>
        /// Splits the text into lines and cuts each one at its first '=': "a=b=c" gives key A with
        /// value "b=c". Lines without '=' or starting with it are skipped, and a repeated key makes
        /// Dictionary.Add throw.
        /// </summary>
        public PropertyList(string sData)
        {
            string[] sLines = sData.Split('\n');
            for (int i = 0; i < sLines.Length; i++)
            {
                string sLine = sLines[i];
                sLine = sLine.Trim();
                int iPos = sLine.IndexOf("=");
                if (iPos > 0)
                {
                    string sKey = sLine.Substring(0, iPos).Trim().ToUpper();
                    string sValue = sLine.Substring(iPos + 1).Trim();
                    Propertys.Add(sKey, sValue);
                }
            }
        }

        /// <summary>
        /// Returns an empty string for a missing key.
        /// </summary>
        public string GetData(string sKey)
        {
            sKey = sKey.ToUpper();
            if (Propertys.ContainsKey(sKey))
            {
                return Propertys[sKey];
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns 0 for a missing key or a value that does not parse.
        /// </summary>
        public int GetInt(string sKey)
        {
            sKey = sKey.ToUpper();
            int iRes = 0;
            if (Propertys.ContainsKey(sKey))
            {
                int.TryParse(Propertys[sKey], out iRes);
            }
            return iRes;
        }

        public long GetLong(string sKey)
        {
            sKey = sKey.ToUpper();
            long iRes = 0;
            if (Propertys.ContainsKey(sKey))
            {
                long.TryParse(Propertys[sKey], out iRes);
            }
            return iRes;
        }

        /// <summary>
        /// Replaces any existing value for the key.
        /// </summary>
        public void SetData(string sKey, string sData)
        {
            sKey = sKey.ToUpper();
            if (Propertys.ContainsKey(sKey))
            {
                Propertys.Remove(sKey);
            }
            Propertys.Add(sKey, sData);
        }

        /// <summary>
        /// Writes one KEY=value line per entry, joined with '\n', which is the same form the
        /// parsing constructor reads.
        /// </summary>
        public override string ToString()
        {
            ArrayList sList = new ArrayList();
            foreach (string sKey in Propertys.Keys)
            {
                sList.Add(sKey + "=" + Propertys[sKey]);
            }
            string[] s = (string[])sList.ToArray(typeof(string));
            return string.Join("\n", s);
        }

        /////////////////////////////////////////
        //Encrypt
        /////////////////////////////////////////
        public static string EncryptString(int iKey, string sData)
        {
            if (sData == null) return string.Empty;
            UTF8Encoding sUtf8 = new UTF8Encoding();
            byte keyByte = (byte)(iKey % 127);
            System.Random r = new System.Random();
            byte randomByte = (byte)r.Next(125);
            byte[] bytes = sUtf8.GetBytes(sData);
            string sRes = string.Empty;
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = (byte)(bytes[i] ^ randomByte ^ keyByte);
                sRes += System.Convert.ToString(bytes[i], 16).PadLeft(2, '0');
            }
            sRes += System.Convert.ToString(randomByte, 16).PadLeft(2, '0');
            return sRes;
        }
        /////////////////////////////////////////
        //Decrypt
        /////////////////////////////////////////
        public static string DecryptString(int iKey, string sData)
        {
            byte keyByte = (byte)(iKey % 127);
            if (sData == null) return string.Empty;
            if (sData.Length < 3) return string.Empty;
            byte[] bytes = new byte[sData.Length / 2 - 1];
            string sByte = sData.Substring(sData.Length - 2, 2);
            byte randomByte = (byte)(int.Parse(sByte, System.Globalization.NumberStyles.AllowHexSpecifier));
            for (int i = 0; i < bytes.Length; i++)
            {
                sByte = sData.Substring(i * 2, 2);
                bytes[i] = (byte)(int.Parse(sByte, System.Globalization.NumberStyles.AllowHexSpecifier));
                bytes[i] = (byte)(bytes[i] ^ randomByte ^ keyByte);
            }
            UTF8Encoding sUtf8 = new UTF8Encoding();
            string sRes = sUtf8.GetString(bytes);
            return sRes;
        }
    }
}
