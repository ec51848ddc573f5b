// The menus on typed launcher messages and the settings kept across a restart, each from the
// logo scene.
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Find returns null for a missing child, so a wrong path throws here instead of reading as
	/// hidden.
	/// </summary>
	static bool Shown(Transform menu, string child) { return menu.Find(child).renderer.enabled; }

	/// <summary>
	/// The global process's looping source counts as music and the first non-looping one as sound
	/// effects; First throws if neither kind is present.
	/// </summary>
	static AudioSource Source(bool music) { return GameObject.Find("RHS_GlobalProcess").GetComponents<AudioSource>().First(s => s.loop == music); }

	/// <summary>
	/// Each row starts on the main menu's start item; a null scene means the game must have quit
	/// after sending the launcher the row's message and CloseGame, otherwise it must still run in
	/// that scene.
	/// </summary>
	[Theory]
	[InlineData(new[] { "Enter", "Enter" }, "RHS_ControlMenu", null)]
	[InlineData(new[] { "Enter", "X", "Back", "Enter" }, "RHS_ControlMenu", null)]	// the achievement list, with no user, closes
	[InlineData(new[] { "Enter", "Down", "Enter" }, "RHS_OptionMenu", null)]
	[InlineData(new[] { "Enter", "Up", "Enter" }, null, "GetFullVersion")]
	public void LiteMainMenu(string[] keys, string scene, string sent)
	{
		Launch.MainMenu();
		Launch.Say(keys);
		Engine.RunFor(1f);
		Assert.Equal(scene == null, Engine.HasQuit);
		if(scene != null) Assert.Equal(scene, Application.loadedLevelName);
		else Assert.True(Launch.Sent(sent) && Launch.Sent("CloseGame"));
	}

	[Fact]
	public void MainMenuWithoutAPhoneIgnoresEnter()
	{
		// Logo alone, unlike MainMenu, never feeds the Phone line, so no player is paired when the
		// two Enters arrive.
		Launch.Logo();
		Launch.Until("RHS_MainMenu");
		Launch.Say("Enter", "Enter");
		Assert.Equal(RHS_MainMenuState.MainMenu_Start, RHS_MainMenuProcess.g_MenuState);
		Assert.Equal("RHS_MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void ModeMenu()
	{
		// The before action runs after Fresh resets the statics and before the logo loads, so net
		// mode holds for this whole run and Enter, Enter opens the mode menu.
		Launch.MainMenu(false, () => RHS_GlobalProcess.g_IsUseNetMode = true);
		Launch.Say("Enter", "Enter");
		Assert.Equal("RHS_ModeMenu", Application.loadedLevelName);
		Launch.Say("Back");
		Assert.Equal("RHS_MainMenu", Application.loadedLevelName);
		Launch.Say("Enter", "Enter");
		Assert.Equal("RHS_StageMenu", Application.loadedLevelName);
		Assert.True(RHS_GlobalProcess.g_IsSingleMode);
		// Back returns to the mode menu, where the second item is network play and clears single
		// mode.
		Launch.Say("Back", "Down", "Enter");
		Assert.Equal("RHS_NetMain", Application.loadedLevelName);
		Assert.False(RHS_GlobalProcess.g_IsSingleMode);
	}

	[Fact]
	public void StageMenuLiteStaysOnStageOne()
	{
		Launch.MainMenu();
		Launch.StageMenu();
		Transform menu = Launch.Find<RHS_StageMenuProcess>().stageMenu;
		Assert.Equal("Aj_Btn_Next_cn", menu.Find("Next").renderer.material.mainTexture.name);
		Assert.Equal("Aj_Btn_Back_cn", menu.Find("Back").renderer.material.mainTexture.name);
		// Two Rights still end on stage 1, because the lite keeps the stage index at 1.
		Launch.Say("Right", "Right", "Enter");
		Assert.Equal("RHS_LevelMenu", Application.loadedLevelName);
		Assert.Equal(1, RHS_GlobalProcess.g_StageIndex);
		Launch.Say("Back", "Back");
		Assert.Equal("RHS_MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void LevelMenuFromSavedStates()
	{
		// A saved state of 3 gives two stars, matching state = stars + 1.
		Launch.MainMenu(false, () => PlayerPrefs.SetInt("RHS_Level1State", 3));
		Launch.LevelMenu();
		Transform menu = Launch.Find<RHS_LevelMenuProcess>().levelMenu;
		Launch.Say("Right");
		Assert.False(Shown(menu, "Aj_Btn_SelectBox_Lock"));
		Assert.True(Shown(menu, "Aj_Star_02") && !Shown(menu, "Aj_Star_03"));
		Launch.Say("Right");
		Assert.True(Shown(menu, "Aj_Btn_SelectBox_Lock"));
		Assert.False(Shown(menu, "Aj_Star_01"));
		// Enter on the locked level leaves the level menu loaded.
		Launch.Say("Enter");
		Assert.Equal("RHS_LevelMenu", Application.loadedLevelName);
		Launch.Say("Left", "Enter");
		Assert.Equal("RHS_Parking", Application.loadedLevelName);
		Assert.Equal("Stage1_2", RHS_GlobalProcess.g_LevelName);
	}

	[Fact]
	public void OptionConfirmKeepsAcrossARestartCancelRestores()
	{
		Launch.MainMenu();
		// Each arrow step moves a volume by 0.1; the three-decimal comparisons absorb float
		// rounding.
		float music = RHS_SoundProcess.m_fMusicVolume, sound = RHS_SoundProcess.m_fSoundVolume;
		Assert.Equal(music, Source(true).volume);
		Assert.Equal(1, RHS_OptionMenuProcess.curResolution);
		// Music up: the music plays at it; sound down: the next move sound plays at it.
		Launch.Say("Enter", "Down", "Enter", "Right");
		Assert.Equal(music + 0.1f, Source(true).volume, 3);
		Launch.Say("Down", "Left", "Down");
		Assert.Equal(sound - 0.1f, Source(false).volume, 3);
		// Resolution 0, quality 0, then down to the buttons: cancel, defaults, confirm.
		Launch.Say("Left", "Down", "Left", "Down", "Right", "Right", "Enter");
		Assert.Equal("RHS_MainMenu", Application.loadedLevelName);
		// restart reuses the last run's saves folder while the statics start fresh, so these
		// values can only come from the saves.
		Launch.MainMenu(true, null);
		Assert.Equal(music + 0.1f, RHS_SoundProcess.m_fMusicVolume, 3);
		Assert.Equal(music + 0.1f, Source(true).volume, 3);
		Assert.Equal(sound - 0.1f, RHS_SoundProcess.m_fSoundVolume, 3);
		Assert.Equal(0, RHS_OptionMenuProcess.curResolution);
		// Resolution index 0 is an 800-pixel-wide screen.
		Assert.Equal(800, RHS_GlobalProcess.g_Screen_Width);
		Assert.Equal(0, RHS_OptionMenuProcess.curQuality);

		// Changed, then cancel: the values on entry come back, and the saves stay as they were.
		Launch.Say("Enter", "Down", "Enter", "Left", "Down", "Down", "Right", "Down", "Right", "Down", "Enter");
		Assert.Equal("RHS_MainMenu", Application.loadedLevelName);
		Assert.Equal(music + 0.1f, RHS_SoundProcess.m_fMusicVolume, 3);
		Assert.Equal(0, RHS_OptionMenuProcess.curResolution);
		Assert.Equal(0, RHS_OptionMenuProcess.curQuality);
		// The default of 1 makes a missing key fail, so this proves a saved 0 that cancel left
		// alone.
		Assert.Equal(0, PlayerPrefs.GetInt("RHS_QualityVal", 1));

		// From the lite list: defaults bring the default values back at once, on the option screen.
		Launch.Say("Down", "Enter", "Down", "Down", "Down", "Down", "Right", "Enter");
		// Defaults stay on the option screen, while confirm and cancel return to the main menu.
		Assert.Equal("RHS_OptionMenu", Application.loadedLevelName);
		Assert.Equal(RHS_SoundProcess.m_fDefaultMusicVolume, RHS_SoundProcess.m_fMusicVolume);
		Assert.Equal(1, RHS_OptionMenuProcess.curResolution);
		Assert.Equal(1, RHS_OptionMenuProcess.curQuality);
	}

	[Fact]
	public void LevelStatesKeptAcrossARestart()
	{
		Launch.MainMenu();
		// SaveLevel writes the level picked by these two indices.
		RHS_GlobalProcess.g_StageIndex = 1; RHS_GlobalProcess.g_LevelIndex = 1;
		RHS_GlobalProcess.SaveLevel(3);
		Launch.MainMenu(true, null);
		// The range 0..4 takes the first four entries; the saved level's entry reads 4, one more
		// than the value passed.
		Assert.Equal(new[] { 4, 0, 1, 1 }, RHS_GlobalProcess.g_LevelState[0..4]);
	}
}
