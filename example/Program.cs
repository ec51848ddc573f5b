// The start: plays the game on the engine stand-in from RHS_LogoMenu in real time. Each console line
// is a launcher message for player 1 ("\t" typed as two characters is a tab); each message that the
// game sends the launcher is printed.
using System;
using System.IO;
using System.Threading;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		LauncherPort.MessageSent += (player, msg) => Console.WriteLine("-> " + player + "P: " + msg);
		var reader = new Thread(() =>
		{
			string line;
			while((line = Console.ReadLine()) != null) LauncherPort.Feed(1, line.Replace("\\t", "\t"));
		}) { IsBackground = true };
		reader.Start();
		// The stand-in message server that Data/MessageServer.txt points at, holding one message.
		string url = File.ReadAllText(Path.Combine(Application.dataPath, "MessageServer.txt")).Trim();
		string folder = Path.Combine(Path.GetTempPath(), "rhs-message");
		Directory.CreateDirectory(folder);
		File.WriteAllBytes(Path.Combine(folder, "message.png"), new Texture2D(64, 36).EncodeToPNG());
		new MessageServer(new Uri(url).Port, folder) { FileName = "message.png", Command = "SwitchGame" }.Start();
		Engine.LoadScene("RHS_LogoMenu");
		Engine.Run(30);
	}
}
