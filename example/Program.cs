// The start: plays the game on the engine stand-in from RHS_LogoMenu in real time. Each console line
// is a launcher message for player 1 ("\t" typed as two characters is a tab); each message that the
// game sends the launcher is printed, and each scene that loads. With the argument "message", the
// stand-in message server that Data/MessageServer.txt points at runs too, holding one message for the
// main menu; with "net", this build's network switch is on, as the host that builds that version sets it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		Scenes.Register();
		LauncherPort.MessageSent += (player, msg) => Console.WriteLine("-> " + player + "P: " + msg);
		var reader = new Thread(() =>
		{
			string line;
			while((line = Console.ReadLine()) != null) LauncherPort.Feed(1, line.Replace("\\t", "\t"));
		}) { IsBackground = true };
		reader.Start();
		RHS_GlobalProcess.g_IsUseNetMode = Array.IndexOf(args, "net") >= 0;
		if(Array.IndexOf(args, "message") >= 0)
		{
			string url = File.ReadAllText(Path.Combine(Application.dataPath, "MessageServer.txt")).Trim();
			string folder = Path.Combine(Path.GetTempPath(), "rhs-message");
			Directory.CreateDirectory(folder);
			File.WriteAllBytes(Path.Combine(folder, "message.png"), new Texture2D(64, 36).EncodeToPNG());
			new MessageServer(new Uri(url).Port, folder) { FileName = "message.png", Command = "SwitchGame" }.Start();
		}
		// Each scene that loads is printed, so a player sees where the typed lines led.
		foreach(string name in new List<string>(Engine.Scenes.Keys))
		{
			Action build = Engine.Scenes[name];
			Engine.Scenes[name] = () => { Console.WriteLine("== " + name); build(); };
		}
		Engine.LoadScene("RHS_LogoMenu");
		Engine.Run(30);
	}
}
