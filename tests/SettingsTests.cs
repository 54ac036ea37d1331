// Saved settings, quality, camera size, language, pause, cross promo and screenshots, from the start
// or from the game's own public calls.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;
using static GameHelper;

/// <summary>
/// Each test starts a fresh game and then either passes a save into Start or calls the game's
/// public methods, checking the settings, labels and time scale that result.
/// </summary>
public class SettingsTests
{
	[Fact]
	public void SavedSettingsAreAppliedAtStartAndACorruptCoinCountIsReset ()
	{
		// Music and sound off, speed 1, low graphics, premium and 600000 coins. Start shows each
		// setting, applies the lowest Android quality cap, and resets the coin count to 0 both on
		// screen and in the save.
		Start (new Dictionary<string, string> { { "MusicSetting", "0" }, { "SoundSetting", "0" }, { "SpeedSetting", "1" },
			{ "GraphicsSetting", "0" }, { "coinCount", "600000" }, { "Ach_Premium", "1" } });
		Assert.True (UI.setting.MusicOff.activeSelf);
		Assert.False (UI.setting.MusicOn.activeSelf);
		Assert.True (UI.setting.soundOff.activeSelf);
		Assert.True (AudioManager._instance.musicSource.mute);
		Assert.True (AudioManager._instance.effectSource.mute);
		Assert.Equal (1f, UI.mainMenu.SpeedPinkSprite.fillAmount);
		Assert.True (UI.optimization.GQ_LowCheckmark.activeSelf);
		Assert.Equal (GameData.android_LowestCap, GameData.CustomQualityLevel);
		Assert.Equal ("0", UI.gameplay.coin.text);
		Assert.Equal ("0", PlayerPrefs.GetString ("coinCount"));
		Assert.False (UI.setting.RemoveAd.activeSelf);
	}

	/// <summary>
	/// Each row gives cores, memory in MB, screen size, the level expected, and whether the quality
	/// button stays shown. With 4 cores and 1000 MB, only the screen size changes the level.
	/// </summary>
	[Theory]
	[InlineData (8, 4096, 1080, 1920, 1, false)]
	[InlineData (2, 4096, 1080, 1920, 6, false)]
	[InlineData (4, 1000, 480, 800, 4, true)]
	[InlineData (4, 1000, 480, 640, 5, true)]
	[InlineData (4, 1000, 720, 1280, 1, true)]
	public void TheDeviceSetsTheQualityLevel (int cores, int memory, int width, int height, int level, bool buttonShown)
	{
		Start ();
		// Cores and memory are put back in finally, so later tests see this machine's values
		// again.
		int oldCores = SystemInfo.processorCount, oldMemory = SystemInfo.systemMemorySize;
		try {
			SystemInfo.processorCount = cores;
			SystemInfo.systemMemorySize = memory;
			Screen.width = width;
			Screen.height = height;
			// The button is shown first so each row can check whether SetAndroidQuality hides it.
			UI.optimization.GraphicsQualityButton.SetActive (true);
			GameLogic._instance.SetAndroidQuality ();
			Assert.Equal (level, GameData.CustomQualityLevel);
			Assert.Equal (buttonShown, UI.optimization.GraphicsQualityButton.activeSelf);
		} finally {
			SystemInfo.processorCount = oldCores;
			SystemInfo.systemMemorySize = oldMemory;
		}
	}

	[Fact]
	public void TestQualityLevelsSwitchTheParticleSets ()
	{
		Start ();
		// Level 2 reports My_Level1 and switches to the Unity particles with low enemies. Level 3
		// hides the whole particle setup, and level 0 brings the setup back with the normal
		// particles.
		Assert.Contains ("quality My_Level1 (level 2)", Program.Do ("quality 2"));
		Assert.True (UI.optimization.UnityParticle [0].activeSelf);
		Assert.False (UI.optimization.NormalParticle [0].activeSelf);
		Assert.True (GameData.isoptimzation_LowEnemy);
		Program.Do ("quality 3");
		Assert.False (UI.optimization.ParticleSetup.gameObject.activeSelf);
		Assert.Contains ("quality Simple (level 0)", Program.Do ("quality 0"));
		Assert.True (UI.optimization.ParticleSetup.gameObject.activeSelf);
		Assert.True (UI.optimization.NormalParticle [0].activeSelf);
		Assert.False (UI.optimization.UnityParticle [0].activeSelf);
	}

	[Fact]
	public void TheCameraSizeFollowsTheAspect ()
	{
		Start ();
		// The expected size is compared to two decimal places.
		Assert.Equal (19.56f, UI.gameplay.Maincam.orthographicSize, 2);
	}

	/// <summary>
	/// Thai maps to the Thailand localization, Swedish is not among the known codes and falls back
	/// to English, and zh_CN becomes simplified Chinese through its region.
	/// </summary>
	[Theory]
	[InlineData ("fr_FR.UTF-8", "French")]
	[InlineData ("th_TH", "Thailand")]
	[InlineData ("zh_CN.UTF-8", "ChineseSimplified")]
	[InlineData ("sv_SE", "English")]
	public void TheDeviceLanguagePicksTheLocalization (string lang, string language)
	{
		// systemLanguage reads LANG on each call, so setting it before Start is enough. The old
		// value is restored in finally for the tests that follow.
		string old = Environment.GetEnvironmentVariable ("LANG");
		try {
			Environment.SetEnvironmentVariable ("LANG", lang);
			Start ();
			Assert.Equal (language, Localization.language);
		} finally {
			Environment.SetEnvironmentVariable ("LANG", old);
		}
	}

	[Fact]
	public void ThePauseMessageStopsTimeUntilResume ()
	{
		Start ();
		Program.Do ("play");
		// Pausing sets timeScale to 0, so a full second of holding grows no bridge and scores
		// nothing. Resume sets it back to 1 and closes the window.
		Assert.Contains ("pause window", Program.Do ("pause"));
		Assert.Equal (0f, Time.timeScale);
		Program.Do ("hold 1");
		Assert.Equal (0, GameData.currentScore);
		Assert.Equal (0f, Block.ActiveBlock.BridgeSegment.transform.parent.localScale.y);
		Program.Do ("resume");
		Assert.Equal (1f, Time.timeScale);
		Assert.False (UI.windows.pause_Window.activeSelf);
	}

	/// <summary>
	/// Starts with the given promo lists and save folder and reports the image shown: A for the
	/// 3-pixel-wide one, B for the 5-pixel one, none if the promo is hidden. A shown promo must
	/// also stop time.
	/// </summary>
	static string PromoShown (string save, string[] promo, string installed = null)
	{
		Start (promo: promo, save: save, installed: installed);
		Texture shown = CustomCrossPromo.instance.promoTexture.mainTexture;
		if (!CustomCrossPromo.instance.croospromoTweenAlpha.gameObject.activeSelf)
			return "none";
		Assert.Equal (0f, Time.timeScale);
		return shown.width == 3 ? "A" : "B";
	}

	[Fact]
	public void TheCrossPromoGoesByPriorityAndFrequencySkippingInstalledApps ()
	{
		string dir = Path.Combine (Path.GetTempPath (), "game-tests", Guid.NewGuid ().ToString ("N"));
		Directory.CreateDirectory (dir);
		File.WriteAllBytes (Path.Combine (dir, "a.png"), new Texture2D (3, 2, TextureFormat.RGB24, false).EncodeToPNG ());
		File.WriteAllBytes (Path.Combine (dir, "b.png"), new Texture2D (5, 2, TextureFormat.RGB24, false).EncodeToPNG ());
		// Each entry is a semicolon list with one item per app: image address, store address, a
		// number, package name, another number. The five starts share one save folder, so the
		// saved state carries over between them and gives AABBA.
		string[] promo = { "file://" + dir + "/a.png;file://" + dir + "/b.png", "market://a;market://b", "2;2", "com.a;com.b", "5;3" };
		string save = Path.Combine (dir, "save");
		string order = "";
		for (int i = 0; i < 5; i++)
			order += PromoShown (save, promo);
		Assert.Equal ("AABBA", order);

		// OpenURL prints the address to the console, so stdout is swapped for a writer to catch it
		// and restored in finally.
		StringWriter console = new StringWriter ();
		TextWriter stdout = Console.Out;
		Console.SetOut (console);
		try {
			Program.Do ("yes");
		} finally {
			Console.SetOut (stdout);
		}
		Assert.Contains ("[open url] market://a", console.ToString ());
		Assert.False (CustomCrossPromo.instance.croospromoTweenAlpha.gameObject.activeSelf);
		Assert.Equal (1f, Time.timeScale);

		// A fresh save with com.a installed skips A and shows B. Declining closes the promo,
		// clears its texture and lets time run again.
		Assert.Equal ("B", PromoShown (null, promo, "com.a"));
		Program.Do ("no");
		Assert.False (CustomCrossPromo.instance.croospromoTweenAlpha.gameObject.activeSelf);
		Assert.Null (CustomCrossPromo.instance.promoTexture.mainTexture);
		Assert.Equal (1f, Time.timeScale);
	}

	[Fact]
	public void ScreenshotsAreWrittenAndReadBack ()
	{
		Start ();
		// Byte 0 is the first byte of the PNG signature. Bytes 18 and 19 are the low half of the
		// big-endian width in the IHDR chunk, which here is 720.
		Program.Do ("shot");
		byte[] png = File.ReadAllBytes (Path.Combine (Save, "1280Screenshot2.png"));
		Assert.Equal (0x89, png [0]);
		Assert.Equal (720, png [18] << 8 | png [19]);

		bool called = false;
		// Raising the flag makes the next frame read the custom character and call the callback
		// with a 720 by 857 texture.
		ScreenShot.customcharacterreadComplete = () => called = true;
		ScreenShot.isCustomCharacterRead = true;
		EngineLoop.Step ();
		Assert.True (called);
		Assert.Equal (857, ScreenShot.customCharacterTexture2d.height);
		Assert.Equal (720, ScreenShot.customCharacterTexture2d.width);

		Time.timeScale = 0;
		// With time stopped, the first frame turns on cube 0, then frames step until the flag
		// clears. At the end cube 11 is shown, cube 10 is hidden, time runs again, and five
		// screenshots sit beside the first.
		ScreenShot.isReadUnityEditor = true;
		EngineLoop.Step ();
		Assert.True (UI._3d.Cubes [0].activeSelf);
		while (ScreenShot.isReadUnityEditor)
			EngineLoop.Step ();
		Assert.True (UI._3d.Cubes [11].activeSelf);
		Assert.False (UI._3d.Cubes [10].activeSelf);
		Assert.Equal (1f, Time.timeScale);
		Assert.Equal (5, Directory.GetFiles (Save, "1280Screenshot*.png").Length - 1);

		// This reports the default screen of 720 by 1280.
		Vector2 size = ScreenShot.GetMainGameViewSize ();
		Assert.Equal (720f, size.x);
		Assert.Equal (1280f, size.y);
	}
}
