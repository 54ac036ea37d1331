// The game's scene as its scene file would hold it, built in code: the GameObjects and components
// src/ expects, their inspector fields and the tween-finished calls the scene wires.
using UnityEngine;

public static class GameScene
{
	/// <summary>
	/// Width of one background set. BackgroundSet gives each set this width, and Set2 and ParSet2
	/// are placed one width to the right, so each pair sits side by side, covering x from 0 to 80.
	/// </summary>
	public const float bgWidth = 40f;
	/// <summary>Buttons and messages reach these.</summary>
	public static Climax climax;
	/// <summary>
	/// Assigned near the end of Build. Program.Do calls its PauseGame for the pause command, so it
	/// is null until Build has run.
	/// </summary>
	public static iOSBridge bridge;

	/// <summary>
	/// Uses SetParent with worldPositionStays false, so the x and y become coordinates local to the
	/// parent. A null parent leaves the object at the scene root. The active state is applied
	/// before the object is returned.
	/// </summary>
	static GameObject Make (string name, Transform parent, float x = 0, float y = 0, bool active = true)
	{
		GameObject go = new GameObject (name);
		go.transform.SetParent (parent, false);
		go.transform.localPosition = new Vector3 (x, y, 0);
		go.SetActive (active);
		return go;
	}

	/// <summary>
	/// Places the object at the parent's origin and returns the one component added. Callers that
	/// need a position or scale set it afterwards, as Box does.
	/// </summary>
	static T Add<T> (string name, Transform parent, bool active = true) where T : Component, new()
	{
		return Make (name, parent, 0, 0, active).AddComponent<T> ();
	}

	/// <summary>A tween that waits, disabled, until the game plays it.</summary>
	static T Tween<T> (GameObject go, float duration) where T : UITweener, new()
	{
		T tween = go.AddComponent<T> ();
		// While the component is disabled the tweener does not advance. Fields the caller leaves
		// unset keep the tweener's own defaults.
		tween.enabled = false;
		tween.duration = duration;
		return tween;
	}

	/// <summary>
	/// from is the shown spot and to is the hidden one, over 0.4 s. PlayReverse therefore brings
	/// the object in, as initialMenuITween does for the menus, and PlayForward sends it away, as
	/// the play command does.
	/// </summary>
	static TweenPosition Slide (string name, Transform parent, Vector3 shown, Vector3 hidden)
	{
		TweenPosition tp = Tween<TweenPosition> (Make (name, parent), 0.4f);
		tp.from = shown;
		tp.to = hidden;
		// Starting at the hidden spot keeps the menus off screen until loading ends. Describe
		// reports "menu" only once the top menu is back at from.
		tp.transform.localPosition = hidden;
		return tp;
	}

	/// <summary>
	/// A collider at local x, y with its scale set. Each block's pillar, hotspot and bridge segment
	/// are built this way, and Describe reads their bounds.
	/// </summary>
	static Collider Box (string name, Transform parent, float x, float y, Vector3 scale)
	{
		Collider c = Add<Collider> (name, parent);
		c.transform.localPosition = new Vector3 (x, y, 0);
		c.transform.localScale = scale;
		return c;
	}

	/// <summary>Sets the screen and quality levels, builds the scene and loads it.</summary>
	public static void Build (string saveFolder, string[] promo)
	{
		// Paired with EngineLoop.LoadScene at the end of Build. Every object made in between is
		// part of the scene being built.
		EngineLoop.NewScene (saveFolder);
		// Fixed at 720 by 1280. The shot command puts Screen.height into the screenshot file name.
		Screen.width = 720;
		Screen.height = 1280;
		// Describe prints names[QualitySettings.level], so the level must stay within these three
		// entries.
		QualitySettings.names = new string[] { "Simple", "My_Level1", "My_Level2" };
		// The strings are applied only when exactly five are given, in the order image link,
		// redirect, frequency, bundle id and index. Any other count leaves the static strings
		// unchanged.
		if (promo != null && promo.Length == 5) {
			CustomCrossPromo.imagelinkString = promo [0];
			CustomCrossPromo.reDirectString = promo [1];
			CustomCrossPromo.frequencyString = promo [2];
			CustomCrossPromo.BundleidString = promo [3];
			CustomCrossPromo.IndexString = promo [4];
		}

		// First, as the loading screen's Awake reads it.
		NGUI_Manager ui = Add<NGUI_Manager> ("NGUI_Manager", null);
		// The UI objects below, including every window, menu and label, hang under the
		// NGUI_Manager's own object.
		Transform root = ui.transform;

		// Each inspector group is created as a fresh object, assigned to ui, and then filled
		// through a local alias.
		NGUI_Manager.Windows windows = ui.windows = new NGUI_Manager.Windows ();
		windows.progress_Window = Make ("ProgressWindow", root);
		// Only the progress window starts active, so the first thing Describe reports is
		// "loading".
		windows.gameplay_Window = Make ("GameplayWindow", root, 0, 0, false);
		windows.pause_Window = Make ("PauseWindow", root, 0, 0, false);
		windows.cameraFade = Tween<TweenAlpha> (Add<UISprite> ("CameraFade", root).gameObject, 0.3f);
		// Alpha starts at 0, so the fade sprite is invisible until DoCameraFade sets from and to
		// and plays the tween.
		windows.cameraFade.GetComponent<UISprite> ().alpha = 0;
		SmartLoading loading = Add<SmartLoading> ("Loading", windows.progress_Window.transform);
		loading.percentageLabel = Add<UILabel> ("Percentage", loading.transform);

		NGUI_Manager.MainMenu menu = ui.mainMenu = new NGUI_Manager.MainMenu ();
		menu.progresslider = Add<UISlider> ("ProgressSlider", windows.progress_Window.transform);
		menu.SpeedPinkSprite = Add<UISprite> ("SpeedPink", root);
		// The overlay fades from 0.6 to 0 over 0.4 s.
		menu.overLayTweenAlpha = Tween<TweenAlpha> (Add<UISprite> ("Overlay", root).gameObject, 0.4f);
		menu.overLayTweenAlpha.from = 0.6f;
		menu.overLayTweenAlpha.to = 0f;
		// The top menu shows at y 500 and hides at y 900. The bottom menu mirrors it at -500 and
		// -900.
		menu.TopMenuTween = Slide ("TopMenu", root, new Vector3 (0, 500, 0), new Vector3 (0, 900, 0));
		menu.BottomMenuTween = Slide ("BottomMenu", root, new Vector3 (0, -500, 0), new Vector3 (0, -900, 0));

		NGUI_Manager.GamePlay play = ui.gameplay = new NGUI_Manager.GamePlay ();
		Transform hud = windows.gameplay_Window.transform;
		play.score = Add<UILabel> ("Score", hud);
		play.instruction = Make ("Instruction", hud, 0, 0, false);
		play.coinDispaly = Make ("CoinDisplay", hud);
		play.coin = Add<UILabel> ("Coins", root);
		// Scales from 1.4 back to the tween's default target each time it plays, giving the coin
		// count a short pop.
		play.coinTween = Tween<TweenScale> (play.coin.gameObject, 0.3f);
		play.coinTween.from = new Vector3 (1.4f, 1.4f, 1);
		play.coinSprite1_TopRight = Add<UISprite> ("CoinSprite", root);
		play.LightingSprite = Add<UISprite> ("Lighting", hud);
		play.mainmenu_videoearn_Coinsprite2 = Add<UISprite> ("VideoCoinSprite", root);
		// Starts inactive. Characters_cls.CheckForUnlock switches it on when a random unlock is
		// affordable and a character is still locked.
		play.notification = Add<UISprite> ("UnlockNotification", root, false);
		play.Awesome = Add<UILabel> ("Awesome", hud, false);
		play.Awesome.text = "Awesome";
		// Fades to alpha 0 over 1.5 s. Describe lists the label only while its alpha is above
		// 0.05.
		TweenAlpha awesomeFade = Tween<TweenAlpha> (play.Awesome.gameObject, 1.5f);
		awesomeFade.to = 0;
		play.scoreIndicator = Add<UILabel> ("ScoreIndicator", hud);
		// The indicator moves and fades over the same 0.6 s, ending at alpha 0.
		play.scoreIndicator_tp = Tween<TweenPosition> (play.scoreIndicator.gameObject, 0.6f);
		play.scoreIndicator_ta = Tween<TweenAlpha> (play.scoreIndicator.gameObject, 0.6f);
		play.scoreIndicator_ta.to = 0;
		play.bestScoreParentTweenPos = Slide ("BestScoreParent", root, new Vector3 (0, 300, 0), new Vector3 (0, 700, 0));
		// Unlike the menus, this panel is moved straight back to its shown spot, so it starts on
		// screen and PlayForward hides it.
		play.bestScoreParentTweenPos.transform.localPosition = play.bestScoreParentTweenPos.from;
		play.earn_Rewardlbl1 = Add<UILabel> ("EarnReward1", root);
		play.earn_Rewardlbl2 = Add<UILabel> ("EarnReward2", root);
		play.gift_Rewardlbl1 = Add<UILabel> ("GiftReward", root);
		GameObject offers = Make ("ExtraButtons", root);
		// Scales up from zero. intitialExtraButtonTween resets it and plays it forward, so the
		// offer buttons below grow in together each time.
		play.extraButtonTween = Tween<TweenScale> (offers, 0.3f);
		play.extraButtonTween.from = Vector3.zero;
		// The five offer buttons start inactive. Press refuses each one until the game activates
		// it.
		play.VideoEarnButton = Make ("VideoEarnButton", offers.transform, 0, 0, false);
		play.RewardButton = Make ("RewardButton", offers.transform, 0, 0, false);
		play.CharacterUnlockButton = Make ("CharacterUnlockButton", offers.transform, 0, 0, false);
		play.PrizeBtn = Make ("PrizeButton", offers.transform, 0, 0, false);
		play.PrizeEarnBtn = Make ("PrizeEarnButton", offers.transform, 0, 0, false);
		play.characterBtnEffetobject = Make ("CharacterButtonEffect", root, 0, 0, false);
		play.characterbtnTweenScale = Tween<TweenScale> (Make ("CharacterButton", root), 0.5f);
		// Ping-pongs between its starting scale and 1.2, so the character button keeps pulsing
		// once it is played.
		play.characterbtnTweenScale.style = UITweener.Style.PingPong;
		play.characterbtnTweenScale.to = new Vector3 (1.2f, 1.2f, 1);

		NGUI_Manager.GameOverScreen over = ui.gameover = new NGUI_Manager.GameOverScreen ();
		over.score = Add<UILabel> ("GameOverScore", root, false);
		over.HighScore = Add<UILabel> ("HighScore", root);
		over.bestscore_Label = Add<UILabel> ("BestLabel", root);
		over.bestscore_Label.text = "BEST";
		// Stored in the gameplay group but attached to the game-over score label, which it blinks
		// in ping-pong.
		play.scoreTweenAlpha = Tween<TweenAlpha> (over.score.gameObject, 0.3f);
		play.scoreTweenAlpha.style = UITweener.Style.PingPong;

		NGUI_Manager.Setting setting = ui.setting = new NGUI_Manager.Setting ();
		Transform settings = Make ("Settings", root).transform;
		setting.MusicOn = Make ("MusicOn", settings);
		setting.MusicOff = Make ("MusicOff", settings);
		setting.soundOn = Make ("SoundOn", settings);
		setting.soundOff = Make ("SoundOff", settings);
		setting.RemoveAd = Make ("RemoveAd", settings);

		ui.testSettings = new NGUI_Manager.TestSettings ();
		ui.previewCharacters = new NGUI_Manager.PreviewCharacters ();
		ui.previewCharacters.window = Make ("PreviewWindow", root, 0, 0, false);
		// Six inactive previews. Characters_cls loops over this array's length, so six characters
		// can be unlocked, index 0 unlocked from the start.
		ui.previewCharacters.characters = new GameObject[6];
		for (int i = 0; i < 6; i++)
			ui.previewCharacters.characters [i] = Make ("Character" + i, ui.previewCharacters.window.transform, 0, 0, false);

		ui.cameras = new NGUI_Manager.Cameras ();
		ui.cameras.NGUI_PreviewCam = Add<Camera> ("NGUI_PreviewCam", null);
		ui.cameras.NGUI_3dCam = Add<Camera> ("NGUI_3dCam", null);
		play.HUDCam = Add<Camera> ("HUDCam", null);
		// The main camera sits at (5, 5, -10) and carries ScreenShot, which the shot command
		// triggers through ScreenShot.isRead.
		play.HUDCam.orthographicSize = 1;
		play.Maincam = Add<Camera> ("Main Camera", null);
		play.Maincam.transform.localPosition = new Vector3 (5, 5, -10);
		play.Maincam.gameObject.AddComponent<ScreenShot> ();

		// The world: blocks and hero inside gameBound, which scrolls.
		NGUI_Manager.ThreeD world = ui._3d = new NGUI_Manager.ThreeD ();
		// Every world object under GameBound hangs below GrandSetup, so this 0.75 s tween moves
		// the whole playfield at once.
		play.grandSetupTween = Tween<TweenPosition> (Make ("GrandSetup", null), 0.75f);
		world.gameBound = Make ("GameBound", play.grandSetupTween.transform).transform;
		world.hotspotMat = new Material ();
		world.bonusMat = new Material ();
		world.platfromMat = new Material ();
		world.coinParticle = Add<ParticleSystem> ("CoinParticle", null);
		world.RewardParticleSys = Add<ParticleSystem> ("RewardParticle", null, false);
		world.RewardParticleSysCharacter = Add<ParticleSystem> ("RewardParticleCharacter", null, false);
		// Twelve cubes, each created inactive at the scene root.
		world.Cubes = new GameObject[12];
		for (int i = 0; i < world.Cubes.Length; i++)
			world.Cubes [i] = Make ("Cube" + i, null, 0, 0, false);

		HoleManager holes = Add<HoleManager> ("HoleManager", null);
		holes.blockMaterial = new Material ();
		// Both the active blocks and the spare blocks are parented to gameBound, so they scroll
		// with it.
		holes.ActiveSetParent = holes.BlockSetParent = world.gameBound;
		GameObject heroParent = Make ("HeroParent", world.gameBound);
		Player player = holes.player = Add<Player> ("Hero", heroParent.transform);
		player.parentObject = heroParent;
		player.parentTweenpos = Tween<TweenPosition> (heroParent, 1.4f);
		// Kinematic, so the Rigidbody moves the hero only through its transform and lets the
		// collider register contacts.
		player.gameObject.AddComponent<Rigidbody> ().isKinematic = true;
		player.gameObject.AddComponent<Collider> ();
		// The pivot turns to -90 degrees on z in 0.15 s, and the player is called back when the
		// turn finishes.
		player.pivotTweenRotation = Tween<TweenRotation> (Make ("Pivot", heroParent.transform), 0.15f);
		player.pivotTweenRotation.to = new Vector3 (0, 0, -90);
		player.pivotTweenRotation.onFinished = player.PivtoTweenRotationOver;

		// Five blocks, each storing its own index. Each has a 2 by 3 pillar, a thin hotspot at y
		// 1.5, and a rope container at (1, 1.5) whose 0.3 s rotation calls RopeTweenOver when it
		// ends.
		holes.blockSet = new Block[5];
		for (int i = 0; i < 5; i++) {
			Block block = holes.blockSet [i] = Add<Block> ("Block" + i, world.gameBound);
			block.index = i;
			block.colBound = Box ("Pillar", block.transform, 0, 0, new Vector3 (2, 3, 1));
			block.pillar = block.colBound.gameObject;
			block.hotspot = Box ("Hotspot", block.transform, 0, 1.5f, new Vector3 (0.3f, 0.1f, 1));
			block.ropContainer = Make ("Rope", block.transform, 1, 1.5f).transform;
			TweenRotation drop = Tween<TweenRotation> (block.ropContainer.gameObject, 0.3f);
			drop.onFinished = block.RopeTweenOver;
			Transform bridge = Make ("BridgeParent", block.ropContainer).transform;
			// The bridge segment hangs from the rope container, so turning the container swings
			// the bridge down.
			block.BridgeSegment = Box ("BridgeSegment", bridge, 0, 0.05f, new Vector3 (0.1f, 0.1f, 1));
		}
		Collider coin = Box ("bonusCube", world.gameBound, 0, 0, new Vector3 (0.5f, 0.5f, 0.5f));
		// A trigger, so the hero passes through it, and it starts hidden until a block shows it.
		coin.isTrigger = true;
		holes.bonusCube = coin.gameObject;
		holes.bonusCube.SetActive (false);

		world.hero = Add<HeroGame> ("HeroGame", null);

		// Background sets with their particles; the optimisation groups switch them.
		NGUI_Manager.Optimization opt = ui.optimization = new NGUI_Manager.Optimization ();
		opt.ParticleSetup = Make ("ParticleSetup", null).transform;
		opt.GraphicsQualityButton = Make ("GraphicsQualityButton", settings);
		opt.GQ_DefaultCheckmark = Make ("GQ_Default", settings);
		opt.GQ_LowCheckmark = Make ("GQ_Low", settings);
		// Two sprite sets, placed 0 and bgWidth apart, sit beside two ParticleSystem sets at the
		// same spots. NormalParticle and UnityParticle list each kind, so quality settings can
		// switch one kind on and the other off.
		world.set1 = BackgroundSet ("Set1", opt.ParticleSetup, 0);
		world.set2 = BackgroundSet ("Set2", opt.ParticleSetup, bgWidth);
		world.Par_set1 = Add<BG_Shapes> ("ParSet1", opt.ParticleSetup);
		world.Par_set2 = Add<BG_Shapes> ("ParSet2", opt.ParticleSetup);
		world.Par_set2.transform.localPosition = new Vector3 (bgWidth, 0, 0);
		world.Par_set1.gameObject.AddComponent<ParticleSystem> ();
		world.Par_set2.gameObject.AddComponent<ParticleSystem> ();
		opt.NormalParticle = new GameObject[] { world.set1.gameObject, world.set2.gameObject };
		opt.UnityParticle = new GameObject[] { world.Par_set1.gameObject, world.Par_set2.gameObject };

		// The game's services.
		Add<GameLogic> ("GameLogic", null);
		AudioManager audio = Add<AudioManager> ("AudioManager", null);
		audio.musicSource = audio.gameObject.AddComponent<AudioSource> ();
		audio.musicSource.clip = new AudioClip ("music");
		audio.effectSource = audio.gameObject.AddComponent<AudioSource> ();
		// Gives each public AudioClip field of AudioManager a clip named after the field, so none
		// of its ten effect clips is left null.
		foreach (System.Reflection.FieldInfo f in typeof(AudioManager).GetFields ())
			if (f.FieldType == typeof(AudioClip))
				f.SetValue (audio, new AudioClip (f.Name));
		Add<Characters_cls> ("Characters", null);
		Add<Custom_Heyzap> ("Heyzap", null);
		Add<CustomLocalization> ("Localization", null);
		bridge = Add<iOSBridge> ("iOSBridge", null);
		climax = Add<Climax> ("Climax", root);
		// Climax gets a 0.5 s scale tween on its own object.
		climax.ts = Tween<TweenScale> (climax.gameObject, 0.5f);
		CustomCrossPromo promoBox = Add<CustomCrossPromo> ("CrossPromo", root);
		// The promo window starts inactive with a fade-in from alpha 0. The promo texture is a
		// child, so it shows and hides with the window.
		promoBox.croospromoTweenAlpha = Tween<TweenAlpha> (Add<UISprite> ("PromoWindow", root, false).gameObject, 0.3f);
		promoBox.croospromoTweenAlpha.from = 0;
		promoBox.promoTexture = Add<UITexture> ("PromoImage", promoBox.croospromoTweenAlpha.transform);

		// Loading runs last, after every inspector reference above has been set.
		EngineLoop.LoadScene ();
	}

	/// <summary>
	/// Makes one child per ParticleForce.ParticleType value, named after the type. Cloud gets a
	/// texture and three sprite parts, and the other types get one sprite. Each child gets a 1 s
	/// alpha tween that ping-pongs, except FireStar, which plays once and also gets a 0.35 s
	/// position tween.
	/// </summary>
	static BG_Shapes BackgroundSet (string name, Transform parent, float x)
	{
		BG_Shapes set = Add<BG_Shapes> (name, parent);
		set.width = bgWidth;
		set.transform.localPosition = new Vector3 (x, 0, 0);
		foreach (ParticleForce.ParticleType type in System.Enum.GetValues (typeof(ParticleForce.ParticleType))) {
			GameObject go = Make (type.ToString (), set.transform);
			if (type == ParticleForce.ParticleType.Cloud) {
				go.AddComponent<UITexture> ();
				for (int i = 0; i < 3; i++)
					Add<UISprite> ("CloudPart" + i, go.transform);
			} else {
				go.AddComponent<UISprite> ();
			}
			Tween<TweenAlpha> (go, 1f).style = type == ParticleForce.ParticleType.FireStar ? UITweener.Style.Once : UITweener.Style.PingPong;
			if (type == ParticleForce.ParticleType.FireStar)
				Tween<TweenPosition> (go, 0.35f);
			go.AddComponent<ParticleForce> ().particleType = type;
		}
		return set;
	}
}
