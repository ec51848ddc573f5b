// The host's scene table: each scene name builds one placeholder root carrying that scene's script
// (scene X carries XProcess), plus what the scripts find by name and no placeholder rule can give.
using System;
using UnityEngine;

public static class Scenes
{
	static readonly string[] Names = {
		"RHS_LogoMenu", "RHS_MainMenu", "RHS_ModeMenu", "RHS_ControlMenu", "RHS_StageMenu", "RHS_LevelMenu",
		"RHS_OptionMenu", "RHS_Parking", "RHS_EndingMenu", "RHS_NetMain", "RHS_NetLobby", "RHS_NetRoom",
	};

	public static void Register()
	{
		Engine.Scenes.Clear();
		foreach(string name in Names)
		{
			string scene = name;
			Engine.Scenes[scene] = () => Build(scene);
		}
		// The network player prefab carries its view, its synced values and its naming script.
		Engine.Prefabs["RHS/Net/RHS_NetPlayer"] = go =>
		{
			go.AddComponent<NetworkView>();
			go.AddComponent<RHS_NetSyncVal>();
			go.AddComponent<RHS_NetPlayerInit>();
		};
	}

	static void Build(string scene)
	{
		if(scene == "RHS_LogoMenu")
		{
			// The logo scene's settings object, with this version's switches on; made before the logo's
			// script, which reads it.
			GameObject define = Engine.Placeholder("MDefineCenter");
			define.active = false;
			MDefineCenter center = define.AddComponent<MDefineCenter>();
			center.mUseDyMsn = true;
			center.mUseNorneZo = true;
			define.active = true;
		}
		GameObject root = Engine.Placeholder(scene);
		if(scene == "RHS_MainMenu")
		{
			// The menu's scenery loader on its own root, and the five scenery cameras it animates.
			root.AddComponent<RHS_SceneLoad>();
			for(int i = 1; i <= 5; i++) Engine.Placeholder("Camera_0" + i).AddComponent<Camera>();
		}
		Type script = typeof(RHS_GlobalProcess).Assembly.GetType(scene + "Process");
		if(script != null) root.AddComponent(script);
		else Debug.LogError("Scene " + scene + ": no script " + scene + "Process");
	}
}
