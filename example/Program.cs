// The start: plays the Unity player's part. It builds the scene, steps frames at 60 a second and
// turns typed commands into the touches and button clicks of the game's screens, printing what the
// screen shows after each.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Returned in place of a screen description for an empty line, an unreadable number or an
	/// unknown command.
	/// </summary>
	public const string Usage = "commands: play | hold S | video | prize | unlock | close | quality N | pause | resume | shot | yes | no | wait S | quit";

	public static void Main (string[] args)
	{
		// The first argument is the save folder, defaulting to "save". The rest go to Build as
		// cross-promo strings, which it uses only when there are exactly five.
		Start (args.Length > 0 ? args [0] : "save", args.Skip (1).ToArray ());
		Console.WriteLine (Usage);
		Console.WriteLine (Describe () + "\n");
		string line;
		// Stops at end of input or at a line that is exactly "quit" after trimming.
		while ((line = Console.ReadLine ()) != null && line.Trim () != "quit")
			Console.WriteLine (Do (line) + "\n");
	}

	/// <summary>Builds and loads the scene, then lets the loading screen run until the menu is in.</summary>
	public static void Start (string saveFolder, string[] promo)
	{
		// Resolved against the working directory once, before the scene is built.
		GameScene.Build (Path.GetFullPath (saveFolder), promo);
		EngineLoop.Run (1.5f);
	}

	static NGUI_Manager UI { get { return NGUI_Manager._instance; } }

	/// <summary>Carries out one command and returns what the screen shows after it.</summary>
	public static string Do (string line)
	{
		string[] words = line.Trim ().Split (' ', StringSplitOptions.RemoveEmptyEntries);
		float n = 0;
		// A second word must parse as a number in the invariant culture. Words after the second
		// are ignored.
		if (words.Length == 0 || words.Length > 1 && !float.TryParse (words [1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out n))
			return Usage;
		NGUI_Manager.GamePlay play = UI.gameplay;
		string note = "";
		// The key is the first word plus " N" when a number follows. "hold 1.5" becomes "hold N",
		// while "play 2" becomes "play N", which matches no case and returns Usage.
		switch (words [0] + (words.Length > 1 ? " N" : "")) {
		case "play":
			// Play is refused during a run, before the game reports it is ready, or while time is
			// stopped by a pause.
			if (GameData.isStarted || !GameData.isReadytoplay || Time.timeScale == 0)
				return "the play button is not on screen\n" + Describe ();
			// Slides both menus off screen, starts the run, then steps half a second so the start
			// shows in the description.
			UI.mainMenu.TopMenuTween.PlayForward ();
			UI.mainMenu.BottomMenuTween.PlayForward ();
			GameLogic._instance.StartGame ();
			EngineLoop.Run (0.5f);
			break;
		case "hold N":
			if (!GameData.isStarted)
				return "no run: type play\n" + Describe ();
			Hold (n);
			break;
		case "video":
			note = Press (play.VideoEarnButton, Custom_Heyzap.instance.ShowHeyZapRewardedVideo);
			break;
		case "prize":
			note = Press (play.PrizeBtn, GameLogic._instance.GivePrize);
			break;
		case "unlock":
			note = Press (play.CharacterUnlockButton, GameScene.climax.MakeClimax);
			break;
		case "close":
			note = Press (UI.previewCharacters.window, GameLogic._instance.Character_ForceExit);
			break;
		case "quality N":
			// The cast truncates, so "quality 1.9" applies test level 1.
			UI.testSettings.TestSettingQualityNumber = (int)n;
			GameLogic._instance.ApplyTestQualitySet ();
			EngineLoop.Run (0.6f);
			break;
		case "pause":
			GameScene.bridge.PauseGame ("pause");
			// One frame so the pause takes effect before Describe reads the pause window.
			EngineLoop.Step ();
			break;
		case "resume":
			note = Press (UI.windows.pause_Window, UI.resumeGame);
			break;
		case "shot":
			ScreenShot.isRead = true;
			EngineLoop.Step ();
			// The name is built from the persistent data path, Screen.height and screenshotNumber,
			// for example 1280Screenshot3.png at height 1280.
			note = "saved " + Path.Combine (Application.persistentDataPath, Screen.height + "Screenshot" + ScreenShot.screenshotNumber + ".png") + "\n";
			break;
		case "yes":
			// Yes and no both act only while the promo window is up, and both resume afterwards,
			// since CrossPromoPause sets timeScale to 0.
			note = Press (CustomCrossPromo.instance.croospromoTweenAlpha.gameObject, () => { CustomCrossPromo.instance.YesClick (); UI.resumeGame (); });
			break;
		case "no":
			note = Press (CustomCrossPromo.instance.croospromoTweenAlpha.gameObject, () => { CustomCrossPromo.instance.NoClick (); UI.resumeGame (); });
			break;
		case "wait N":
			EngineLoop.Run (n);
			break;
		default:
			return Usage;
		}
		return note + Describe ();
	}

	/// <summary>A button works only while it is on screen; then the game runs a second on.</summary>
	static string Press (GameObject button, Action click)
	{
		// Uses activeInHierarchy, so a button under an inactive window also counts as off screen.
		if (!button.activeInHierarchy)
			return "the " + button.name + " is not on screen\n";
		click ();
		EngineLoop.Run (1.2f);
		return "";
	}

	/// <summary>Touches for S seconds, lets go, then plays the round out: landed and scrolled, or the
	/// game-over screen up.</summary>
	static void Hold (float seconds)
	{
		int before = GameData.currentScore;
		Input.touchHeld = true;
		EngineLoop.Run (seconds);
		Input.touchHeld = false;
		Transform hero = HoleManager._instance.player.transform;
		// At most 1,200 steps, which is 20 seconds at 60 frames a second. The loop ends early on
		// game over, running 1.5 s more for the game-over screen, or once the score has changed
		// and the hero is back at the world origin.
		for (int i = 0; i < 60 * 20; i++) {
			EngineLoop.Step ();
			if (!GameData.isStarted && !UI.windows.gameplay_Window.activeSelf) {
				EngineLoop.Run (1.5f);
				return;
			}
			if (GameData.currentScore != before && hero.position == Vector3.zero)
				return;
		}
	}

	/// <summary>What the screen shows, read from the game's own objects.</summary>
	public static string Describe ()
	{
		NGUI_Manager.GamePlay play = UI.gameplay;
		List<string> up = new List<string> ();
		AddIf (up, UI.windows.progress_Window, "loading " + UI.mainMenu.progresslider.value.ToString ("0%"));
		AddIf (up, UI.windows.gameplay_Window, "gameplay");
		// The menu counts as shown only while the top menu sits exactly at its from position.
		if (UI.mainMenu.TopMenuTween.transform.localPosition == UI.mainMenu.TopMenuTween.from)
			up.Add ("menu");
		if (!GameData.isStarted)
			AddIf (up, UI.gameover.score.gameObject, "last score " + UI.gameover.score.text);
		AddIf (up, play.instruction, "hold to grow the bridge");
		if (play.Awesome.gameObject.activeSelf && play.Awesome.alpha > 0.05f)
			up.Add (play.Awesome.text);
		AddIf (up, play.VideoEarnButton, "video button");
		AddIf (up, play.RewardButton, "video reward");
		AddIf (up, play.CharacterUnlockButton, "unlock button");
		AddIf (up, play.PrizeBtn, "prize button " + play.gift_Rewardlbl1.text);
		AddIf (up, play.PrizeEarnBtn, "prize earned");
		AddIf (up, play.notification.gameObject, "unlock notice");
		AddIf (up, UI.windows.pause_Window, "pause window");
		AddIf (up, CustomCrossPromo.instance.croospromoTweenAlpha.gameObject, "cross promo");
		for (int i = 0; i < UI.previewCharacters.characters.Length; i++)
			AddIf (up, UI.previewCharacters.characters [i], "preview of character " + i);
		string text = "score " + play.score.text + " | " + UI.gameover.HighScore.text + " | coins " + play.coin.text
			+ " | quality " + QualitySettings.names [QualitySettings.level] + " (level " + GameData.CustomQualityLevel + ")\n"
			+ "up: " + string.Join (", ", up);
		// Block positions are added only during a run that has an active block.
		if (!GameData.isStarted || Block.ActiveBlock == null)
			return text;
		Bounds next = Block.NextBlock.colBound.bounds, spot = Block.NextBlock.hotspot.bounds;
		return text + "\nhero x " + F (HoleManager._instance.player.transform.position.x)
			+ " | bridge from x " + F (Block.ActiveBlock.ropContainer.position.x) + ", end " + F (Block.ActiveBlock.BridgeSegment.bounds.max.x)
			+ " | next block " + F (next.min.x) + ".." + F (next.max.x) + ", hotspot " + F (spot.min.x) + ".." + F (spot.max.x)
			+ "\n(a hold grows the bridge 4.5 a second)";
	}

	static void AddIf (List<string> up, GameObject go, string what)
	{
		if (go.activeInHierarchy)
			up.Add (what);
	}

	/// <summary>
	/// Two decimals in the invariant culture, for example 3.456 becomes "3.46".
	/// </summary>
	static string F (float v) { return v.ToString ("0.00", System.Globalization.CultureInfo.InvariantCulture); }
}
