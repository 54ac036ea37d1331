/*
 * Runs the game's top-level flow as a single component that persists across scenes. At start it
 * loads saved data, pushes the saved settings into the UI, picks a graphics tier from screen size,
 * CPU count and memory, and scales the camera to the screen's aspect ratio. Each frame it cycles a
 * shared material colour through GameData.BGColors and copies that colour onto several UI sprites.
 * StartGame and ResetGame move into play, and GameOver returns to the menu, saves, and decides
 * whether to schedule an interstitial and which extra button to pop in. State is shared through
 * static GameData fields and UI objects reached through NGUI_Manager._instance.
 */
using UnityEngine;
using Prime31;



public class GameLogic : MonoBehaviour
{


	/// <summary>
	/// Keeps one instance: the first to wake registers itself, and any later copy destroys its own
	/// GameObject.
	/// </summary>
	void Awake ()
	{
		if (m_instance == null) {
			m_instance = this;
		} else if (m_instance != this) {
			Destroy (gameObject);
		}
		
		DontDestroyOnLoad (gameObject);
	}


	static GameLogic m_instance;
	/// <summary>
	/// Lazy accessor: if no instance has registered yet, it creates a GameObject named GameLogic
	/// and adds this component, whose Awake then registers it.
	/// </summary>
	public static GameLogic _instance {
		get {
			if (m_instance == null) {
				m_instance = new GameObject ("GameLogic").AddComponent<GameLogic> ();
			}

			return m_instance;
		}
	}



	public static float bonus_Time = 6f;
	/// <summary>
	/// Advances in Update only while a game is running.
	/// </summary>
	public static float floor_Timer = 3f;

	/// <summary>
	/// Zeroed by ResetGame at the start of each run.
	/// </summary>
	public static float tempScore;
	private float move_Timer;
	public static bool isPinkProgress;

	// Use this for initialization
	void Start ()
	{
		Application.targetFrameRate = 60;
		// Update dereferences this material every frame, so it is fetched here, before the first
		// Update runs.
		hotsportMat = NGUI_Manager._instance._3d.hotspotMat;

		// The start: saved data, settings, quality and camera, before the loading screen ends.
		GameData.Read_Achievement_Data ();
		// Applies the values that Read_Achievement_Data has just loaded, so the two calls stay in
		// this order.
		SetData ();
		// Ends by calling MyCustomQualitySet, which toggles the particle objects through
		// NGUI_Manager.
		SetAndroidQuality ();
		SetCameraSize ();
	}


	private float _hotSpot_Timer;
	private int _hotSpotIndex;
	Material hotsportMat;

	public static int SectionIndex;

	void Update ()
	{

		// ADTimer and floor_Timer advance only during play, so the time-based ad rule in GameOver
		// counts seconds of play, not menu time.
		if (GameData.isStarted) {
			GameData.ADTimer += Time.deltaTime;
			floor_Timer += Time.deltaTime;
		}
		_hotSpot_Timer += Time.deltaTime;
		// Every 0.4 seconds the colour index steps forward and wraps to 0 at the end of BGColors.
		// While isScoreBeat is set, the game-over best-score labels take the current colour at
		// each step, so they flash.
		if (_hotSpot_Timer > 0.4f) {
			_hotSpotIndex++;
			if (_hotSpotIndex == GameData.BGColors.Length) {
				_hotSpotIndex = 0;
			}

			if (GameData.isScoreBeat) {
				NGUI_Manager._instance.gameover.bestscore_Label.color = hotsportMat.color;
				NGUI_Manager._instance.gameover.HighScore.color = hotsportMat.color;
			}

			_hotSpot_Timer = 0;
		}
		// The next index wraps the same way, so with 4 colours, index 3 blends toward colour 0.
		int _tempindex = _hotSpotIndex + 1;
		if (_tempindex == GameData.BGColors.Length) {
			_tempindex = 0;
		}
		// The blend factor is the timer times 2, and the timer resets just after 0.4, so t runs
		// from 0 to about 0.8. For example, 0.2 seconds in gives t = 0.4, a 40% blend toward the
		// next colour.
		hotsportMat.color = Color.Lerp (GameData.BGColors [_hotSpotIndex], GameData.BGColors [_tempindex], _hotSpot_Timer * 2);

		// The bonus material takes the same RGB with alpha fixed at 0.85.
		NGUI_Manager._instance._3d.bonusMat.color = new Color (hotsportMat.color.r, hotsportMat.color.g, hotsportMat.color.b, 0.85f);



		NGUI_Manager._instance.gameplay.coinSprite1_TopRight.color = hotsportMat.color;
		NGUI_Manager._instance.gameplay.LightingSprite.color = hotsportMat.color;
		NGUI_Manager._instance.gameplay.mainmenu_videoearn_Coinsprite2.color = hotsportMat.color;
	}




	public void SetiOSQuality ()
	{
		
	}




	/// <summary>
	/// Chooses GameData.CustomQualityLevel in stages, with each later stage overriding the earlier
	/// ones, then applies it.
	/// </summary>
	public void SetAndroidQuality ()
	{
		int height = Screen.height;
		int width = Screen.width;
		
		// Uses the longer screen side, so portrait and landscape on the same device give the same
		// tier.
		width = Mathf.Max (height, width);
		
		
		// The first matching band wins: a long side at least Limit1 but below Limit2 gets
		// android_Limit2_CAP. A long side at or above Limit3 matches no band, and
		// CustomQualityLevel keeps its prior value.
		if (width < GameData.android_Limit1) {
			Debug.Log ("Inside Limite " + GameData.android_Limit1);
			GameData.CustomQualityLevel = GameData.android_Limit1_CAP;
		} else if (width < GameData.android_Limit2) {
			Debug.Log ("Inside Limite " + GameData.android_Limit2);
			GameData.CustomQualityLevel = GameData.android_Limit2_CAP;
		} else if (width < GameData.android_Limit3) {
			Debug.Log ("Inside Limite " + GameData.android_Limit3);
			GameData.CustomQualityLevel = GameData.android_Limit3_CAP;
		}
		
		
		
		
		//For very low devices..
		if (SystemInfo.processorCount <= 2 || SystemInfo.systemMemorySize <= 800) {
			// Weak hardware overrides the screen band and hides the graphics quality button. This
			// test and the next one cannot both hold, because their CPU and memory limits do not
			// overlap.
			GameData.CustomQualityLevel = GameData.android_LowestCap;
			NGUITools.SetActiveSelf (NGUI_Manager._instance.optimization.GraphicsQualityButton, false);
		} 
		
		Debug.Log ("Memory size is " + SystemInfo.systemMemorySize);
		Debug.Log ("PCount is " + SystemInfo.processorCount);
		Debug.Log ("width is " + width);
		
		if (SystemInfo.processorCount >= 4 && SystemInfo.systemMemorySize >= 1500 && width > 1600) {
			// Strong hardware with a long side over 1600 pixels gets the Limit3 cap and also hides
			// the button.
			GameData.CustomQualityLevel = GameData.android_Limit3_CAP;
			NGUITools.SetActiveSelf (NGUI_Manager._instance.optimization.GraphicsQualityButton, false);
		}
		
		
		
		// A saved GraphicsSetting of 0 is applied last, so it overrides both hardware checks.
		if (GameData.GraphicsSetting == 0) {
			GameData.CustomQualityLevel = GameData.android_LowestCap;	//Force low..
		}
		
		// false keeps the level computed above rather than the test panel's number.
		MyCustomQualitySet (false);

	}


	/// <summary>
	/// Scheduled 0.5 s after levels 3 and 6 are applied. It switches off the particle setup object
	/// that MyCustomQualitySet has just activated.
	/// </summary>
	void dealyDisable ()
	{
		NGUI_Manager._instance.optimization.ParticleSetup.gameObject.SetActive (false);
	}

	public void ApplyTestQualitySet ()
	{	//without reseting variable..
		// Passing true makes MyCustomQualitySet replace CustomQualityLevel with the test settings
		// number before applying it.
		MyCustomQualitySet (true);
	}


	/// <summary>
	/// Maps CustomQualityLevel 0–6 to a Unity quality preset by name, chooses which particle set is
	/// active, and sets the two optimisation flags.
	/// </summary>
	void MyCustomQualitySet (bool isTestQuality)
	{

		if (isTestQuality) {
			GameData.CustomQualityLevel = NGUI_Manager._instance.testSettings.TestSettingQualityNumber;
		}
		
		
		
		
		Debug.Log ("Chossing quality " + GameData.CustomQualityLevel);
		
		
		// Sets a baseline before the per-level branch: Unity particle objects off, normal ones on,
		// particle setup active. Levels 2 and 5 then swap the two sets, and levels 3 and 6 later
		// disable the setup through dealyDisable.
		for (int i = 0; i < NGUI_Manager._instance.optimization.UnityParticle.Length; i++) {
			NGUI_Manager._instance.optimization.UnityParticle [i].SetActive (false);
		}
		
		for (int i = 0; i < NGUI_Manager._instance.optimization.NormalParticle.Length; i++) {
			NGUI_Manager._instance.optimization.NormalParticle [i].SetActive (true);
		}
		
		NGUI_Manager._instance.optimization.ParticleSetup.gameObject.SetActive (true);
		
		var names = QualitySettings.names;
		// Each branch looks for an exact preset name in QualitySettings.names, and if none
		// matches, the quality level is left unchanged. A level outside 0–6 changes only the
		// particle baseline and leaves both flags as they were.
		if (GameData.CustomQualityLevel == 0) {
			
			for (int i = 0; i < names.Length; i++) {
				if (names [i] == "Simple")
					QualitySettings.SetQualityLevel (i);
			}
			
			GameData.isoptimzation_LowEnemy = false;
			GameData.isoptimzation_particleDisabled = false;
		} else if (GameData.CustomQualityLevel == 1) {
			
			for (int i = 0; i < names.Length; i++) {
				if (names [i] == "My_Level1")
					QualitySettings.SetQualityLevel (i); 
			}
			
			GameData.isoptimzation_LowEnemy = false;
			GameData.isoptimzation_particleDisabled = false;
			
		} else if (GameData.CustomQualityLevel == 2) {
			
			for (int i = 0; i < names.Length; i++) {
				if (names [i] == "My_Level1")
					QualitySettings.SetQualityLevel (i); 
			}
			
			for (int i = 0; i < NGUI_Manager._instance.optimization.UnityParticle.Length; i++) {
				NGUI_Manager._instance.optimization.UnityParticle [i].SetActive (true);
			}
			
			for (int i = 0; i < NGUI_Manager._instance.optimization.NormalParticle.Length; i++) {
				NGUI_Manager._instance.optimization.NormalParticle [i].SetActive (false);
			}
			
			GameData.isoptimzation_LowEnemy = true;
			GameData.isoptimzation_particleDisabled = false;
			
		} else if (GameData.CustomQualityLevel == 3) {
			
			
			for (int i = 0; i < names.Length; i++) {
				if (names [i] == "My_Level1")
					QualitySettings.SetQualityLevel (i); 
			}
			
			GameData.isoptimzation_LowEnemy = false;
			GameData.isoptimzation_particleDisabled = false;
			
			// The particle setup activated above is switched off half a second later by
			// dealyDisable, not here.
			Invoke ("dealyDisable", 0.5f);
			
		} else if (GameData.CustomQualityLevel == 4) {
			
			
			for (int i = 0; i < names.Length; i++) {
				if (names [i] == "My_Level1")
					QualitySettings.SetQualityLevel (i); 
			}
			
			GameData.isoptimzation_LowEnemy = false;
			GameData.isoptimzation_particleDisabled = false;
			
		} else if (GameData.CustomQualityLevel == 5) {
			
			for (int i = 0; i < names.Length; i++) {
				if (names [i] == "My_Level2")
					QualitySettings.SetQualityLevel (i); 
			}
			
			for (int i = 0; i < NGUI_Manager._instance.optimization.UnityParticle.Length; i++) {
				NGUI_Manager._instance.optimization.UnityParticle [i].SetActive (true);
			}
			
			for (int i = 0; i < NGUI_Manager._instance.optimization.NormalParticle.Length; i++) {
				NGUI_Manager._instance.optimization.NormalParticle [i].SetActive (false);
			}
			
			GameData.isoptimzation_LowEnemy = true;
			GameData.isoptimzation_particleDisabled = false;
			
		} else if (GameData.CustomQualityLevel == 6) {
			
			for (int i = 0; i < names.Length; i++) {
				if (names [i] == "My_Level2")
					QualitySettings.SetQualityLevel (i); 
			}
			
			// Level 6 is the only level that sets isoptimzation_particleDisabled.
			GameData.isoptimzation_LowEnemy = true;
			GameData.isoptimzation_particleDisabled = true;
			
			Invoke ("dealyDisable", 0.5f);
			
		}
		
	}
	
	
	/// <summary>
	/// Derives the orthographic size from the height-to-width ratio by linear interpolation between
	/// 19.5 at 1.77 and 16 at 1.33, with no clamping outside that range.
	/// </summary>
	void SetCameraSize ()
	{
		float OrthgraphicSizeForiPad = 16;
		float OrthgraphicSizeForiPhone = 19.5f;
		
		float aspect = (Screen.height * 1.0f) / (Screen.width * 1.0f);
		
		Debug.Log ("aspect is " + aspect);
		
		
		float currentCam;
		// Worked values: aspect 1.33 gives 19.5 + 1 × (−3.5) = 16, and aspect 1.77 gives 19.5. A
		// taller 2.0 screen gives 19.5 + (−0.23 / 0.44) × (−3.5) ≈ 21.33.
		currentCam = OrthgraphicSizeForiPhone + (1.77f - aspect) / (1.77f - 1.33f) * (OrthgraphicSizeForiPad - OrthgraphicSizeForiPhone); //1.77f = iPhone16by9; 1.33=iPad4by3;
		NGUI_Manager._instance.gameplay.Maincam.orthographicSize = currentCam;
	}
	
	
	
	//Set data
	public void SetData ()
	{
		// A stored value of 1 means on and any other value means off, for speed, music and sound
		// alike.
		if (GameData.SpeedSetting == 1) {
			NGUI_Manager._instance.mainMenu.SpeedPinkSprite.fillAmount = 1;
		} else {
			NGUI_Manager._instance.mainMenu.SpeedPinkSprite.fillAmount = 0;
		}
		
		if (GameData.MusicSetting == 1) {
			GameData.isMusic = true;
			NGUITools.SetActiveSelf (NGUI_Manager._instance.setting.MusicOn, true);
			NGUITools.SetActiveSelf (NGUI_Manager._instance.setting.MusicOff, false);
		} else {
			GameData.isMusic = false;
			NGUITools.SetActiveSelf (NGUI_Manager._instance.setting.MusicOn, false);
			NGUITools.SetActiveSelf (NGUI_Manager._instance.setting.MusicOff, true);
		}
		
		// Runs after isMusic is set, so AudioManager sees the new value. Sound follows the same
		// order below.
		AudioManager._instance.MusicChange ();
		
		if (GameData.SoundSetting == 1) {
			GameData.isSound = true;
			NGUITools.SetActiveSelf (NGUI_Manager._instance.setting.soundOn, true);
			NGUITools.SetActiveSelf (NGUI_Manager._instance.setting.soundOff, false);
		} else {
			GameData.isSound = false;
			NGUITools.SetActiveSelf (NGUI_Manager._instance.setting.soundOn, false);
			NGUITools.SetActiveSelf (NGUI_Manager._instance.setting.soundOff, true);
		}
		AudioManager._instance.SoundChange ();

		// Hides the remove-ads button once premium is owned.
		if (GameData.Ach_Premium == 1) {
			NGUITools.SetActiveSelf (NGUI_Manager._instance.setting.RemoveAd, false);
		}
		
		
		//Players Coin
		if (GameData.coinCount > 500000) { //500,000
			//Corrupt data
			GameData.coinCount = 0;
			// The zeroed count is saved at once, so the reset survives the next load.
			GameData.Write_Achievement_Data ();
		}



		NGUI_Manager._instance.gameplay.coin.text = GameData.coinCount.ToString ();

		// scoretoBeat is refreshed before the label is built. The label is the best-score label's
		// own text, a space, and the number.
		GetScoretoBeat ();
		NGUI_Manager._instance.gameover.HighScore.text = NGUI_Manager._instance.gameover.bestscore_Label.text + " " + GameData.scoretoBeat.ToString ();

		//Rewards
		NGUI_Manager._instance.gameplay.earn_Rewardlbl1.text = "+" + GameData.Set_RewardPoint.ToString ();
		NGUI_Manager._instance.gameplay.earn_Rewardlbl2.text = "+" + GameData.Set_RewardPoint.ToString ();
		NGUI_Manager._instance.gameplay.gift_Rewardlbl1.text = "+" + GameData.Set_PrizePoint.ToString ();


		// GraphicsSetting 0 ticks the Low checkmark, and any other value ticks Default, matching
		// SetAndroidQuality forcing the lowest cap for 0.
		if (GameData.GraphicsSetting == 0) {
			NGUITools.SetActiveSelf (NGUI_Manager._instance.optimization.GQ_DefaultCheckmark, false);
			NGUITools.SetActiveSelf (NGUI_Manager._instance.optimization.GQ_LowCheckmark, true);
		} else {	
			NGUITools.SetActiveSelf (NGUI_Manager._instance.optimization.GQ_DefaultCheckmark, true);
			NGUITools.SetActiveSelf (NGUI_Manager._instance.optimization.GQ_LowCheckmark, false);
		}
		
		
		
	}
	
	//Sets highscore in Games normal mode..
	public void SaveHighScore ()
	{
		// Copies currentScore without comparing it to the stored best, then saves.
		GameData.normalHighScore = GameData.currentScore;
		GameData.WriteFastData ();
	}
	
	//Starts Game
	public void StartGame ()
	{
		
		// Counters and UI come first. isStarted then turns on the in-play timers in Update, and
		// ResetGame clears scores and restarts the hero.
		AudioManager.coinClipCount = 0;
		
		GameData.overallPlay_Count++;
		
		NGUI_Manager._instance.GamePlay_ShowInstruction ();
		
		NGUITools.SetActiveSelf (NGUI_Manager._instance.gameplay.coinDispaly, true);
		NGUITools.SetActiveSelf (NGUI_Manager._instance.gameover.score.gameObject, true);
		
		GameData.isTutorial = false;

		NGUITools.SetActiveSelf (NGUI_Manager._instance.windows.gameplay_Window, true);
		GameData.isStarted = true;
		
		Player.isPlayerTweenAvaialbe = false;
		
		NGUITools.SetActiveSelf (NGUI_Manager._instance.previewCharacters.window, false);
		
		NGUI_Manager._instance.mainMenu.overLayTweenAlpha.PlayForward ();
		NGUI_Manager._instance.gameplay.bestScoreParentTweenPos.PlayForward ();
		
		ResetGame ();
		
		//Some delay to avoid some glith..
		Invoke ("DisableMenuCameras", 0.01f);
		
		// Both calls run about 0.01 s later, after ResetGame. GameOver turns the two menu cameras
		// back on.
		Invoke ("HideExtraButtons", 0.01f);
		
		GameData.currentScreen = GameData.CurrentScreen.GamePlay;
	}


	public void Character_ForceExit ()
	{
		Characters_cls.instance.ForceExit ();
	}
	
	public void GetScoretoBeat ()
	{
		// The score to beat is the stored normal-mode high score.
		GameData.scoretoBeat = GameData.normalHighScore;
	}
	
	void ResetReadytoPlay ()
	{
		// Reached only through Invoke from GameOver, so isReadytoplay stays false at least for
		// that short delay.
		GameData.isReadytoplay = true;
	}
	
	public void DisableMenuCameras ()
	{		
		NGUI_Manager._instance.cameras.NGUI_PreviewCam.enabled = false;
		NGUI_Manager._instance.cameras.NGUI_3dCam.enabled = false;
	}
	
	public void SwtichControls ()
	{
	}
	
	public void HideExtraButtons ()
	{
		NGUITools.SetActiveSelf (NGUI_Manager._instance.gameplay.VideoEarnButton, false);
		NGUITools.SetActiveSelf (NGUI_Manager._instance.gameplay.RewardButton, false);
		NGUITools.SetActiveSelf (NGUI_Manager._instance.gameplay.CharacterUnlockButton, false);
		NGUITools.SetActiveSelf (NGUI_Manager._instance.gameplay.PrizeBtn, false);
		NGUITools.SetActiveSelf (NGUI_Manager._instance.gameplay.PrizeEarnBtn, false);
		
	}
	
	void DealyReleseResource ()
	{
		Resources.UnloadUnusedAssets ();
	}
	
	
	
	public void ResetGame ()
	{

		// Clears per-run score state, resets GameData through ResetGameData, re-reads the score to
		// beat and restarts the hero.
		NGUI_Manager._instance.gameplay.grandSetupTween.transform.localPosition = Vector3.zero;

		tempScore = 0;
		
		GameData.flatCount = 0;
		GameData.currentScore = 0;
		NGUI_Manager._instance.gameplay.score.text = GameData.currentScore.ToString ();

		//Reset all data
		GameData.ResetGameData ();
		// Clearing isScoreBeat stops Update from flashing the best-score labels.
		GameData.isScoreBeat = false;
		GetScoretoBeat ();
		
		NGUI_Manager._instance._3d.hero.RestartGame ();
		
		NGUI_Manager._instance.previewCharacters.window.SetActive (false);
		
	}
	
	
	
	/// <summary>
	/// Restores the menu cameras and label colours, saves, and bumps the ad and prize counters. It
	/// then schedules at most one interstitial and enables at most one extra button, because each
	/// branch hides the others first. When an interstitial is scheduled, ShowBefore defers the
	/// button pop-in by setting isExtratoShow, which HeyZap_InterstitialFinished reads later.
	/// </summary>
	public void GameOver ()
	{
		NGUI_Manager._instance.cameras.NGUI_PreviewCam.enabled = true;
		NGUI_Manager._instance.cameras.NGUI_3dCam.enabled = true;
		
		// Unloads unused assets one second later.
		Invoke ("DealyReleseResource", 1f);
		
		
		//Resetting best score color..
		NGUI_Manager._instance.gameover.bestscore_Label.color = new Color32 (255, 255, 255, 147);
		NGUI_Manager._instance.gameover.HighScore.color = new Color32 (255, 255, 255, 255);
		
		
		//Began Tweening..
		
		
		NGUI_Manager._instance.gameplay.bestScoreParentTweenPos.PlayReverse ();
		// Random.Range with int bounds excludes the upper bound, so index 0–3 is picked, and
		// shapeColors needs at least four entries.
		NGUI_Manager._instance._3d.platfromMat.color = GameData.shapeColors [Random.Range (0, 4)];
		

		NGUITools.SetActiveSelf (NGUI_Manager._instance.windows.gameplay_Window, false);
		
		
		NGUI_Manager._instance.mainMenu.overLayTweenAlpha.PlayReverse ();
		
		
		//Check Player unlock Data upon starting game..
		Characters_cls.instance.CheckForUnlock ();
		
		
		//Reset Screen
		GameData.currentScreen = GameData.CurrentScreen.MainMenu;
		
		//Reset Ready to start
		GameData.isReadytoplay = false;
		// isReadytoplay goes false here and back to true through ResetReadytoPlay after the 0.001
		// s Invoke.
		Invoke ("ResetReadytoPlay", 0.001f);
		
		//Write best
		GameData.Write_Achievement_Data ();
		
		
		
		
		//Ad Management
		GameData.gameover_Count++;
		GameData.video_Count++;
		GameData.prize_Count++;
		
		
		//Special case
		//Reset reward count...
		NGUITools.SetActiveSelf (NGUI_Manager._instance.gameplay.RewardButton, false);
		
		//Reset noitification color to pink..
		NGUI_Manager._instance.ResetNotification ();
		
		GameData.isinitStarted = false;

		// With isStarted off, Update stops ADTimer and floor_Timer, and the reward methods accept
		// calls again.
		GameData.isStarted = false;
		
		if (GameData.isScoreBeat) {
			AudioManager._instance.Play_Effect_NewRecord ();	//Play PB effect
		}
		#region Heyzap ---- Reset Interst
		
		// Requests a new rewarded video only when the device has a network connection and no video
		// is loaded.
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			if (!Custom_Heyzap.instance.isHeyZapRewardedVideoAvaialble ()) {
				
				//Re cache interstial as soon as it plays..
				Custom_Heyzap.instance.fetchHeyZapRewardedVideo ();  
				
			}
		}
		
		#endregion
		
		
		// Called directly here, not through Invoke.
		DelayNGUIGameover ();


		
		// Records whether an interstitial was scheduled on this game over.
		bool ShowBefore = false;
		
		GameData.Counter_AD++;
		
		if (GameData.ADMethod == 1) {
			// ADTimer is truncated to whole seconds before the comparison. With ADSeconds 30, 30.9
			// seconds of play is not enough, and 31.0 is.
			if ((int)GameData.ADTimer > GameData.ADSeconds) {
				if (Custom_Heyzap.instance.isHeyZapInterstitalAvaialble ()) {
					if (GameData.Ach_Premium != 1) {
						ShowBefore = true;
						Invoke ("ShowDealyAd", 0.01f);
					}
				}
			}
		} else { //Else use Count..
			// Counter_AD was incremented just above, so with ADCount 3, the third game over after
			// a reset qualifies.
			if (GameData.Counter_AD >= GameData.ADCount) {
				if (Custom_Heyzap.instance.isHeyZapInterstitalAvaialble ()) {
					if (GameData.Ach_Premium != 1) {
						
						if (GameData.video_Count >= GameData.ADVideoCount) {
							// Pulls video_Count below ADVideoCount so the rewarded-video offer
							// below does not also fire on this game over. For example,
							// ADVideoCount 5 and video_Count 6 gives 3, and 3 >= 5 fails.
							GameData.video_Count = GameData.ADVideoCount - 2;
						}
						
						ShowBefore = true;
						Invoke ("ShowDealyAd", 0.01f);
						
					}
				}
			}
		}
		
		
		// Rewarded video has first priority when one is ready. Otherwise the order is character
		// unlock, then prize, else only the menu tween. The same unlock-then-prize chain runs when
		// video_Count is still below ADVideoCount.
		if (GameData.video_Count >= GameData.ADVideoCount) {
			if (Custom_Heyzap.instance.isHeyZapRewardedVideoAvaialble ()) {
				
				GameData.video_Count = 0;	//Reset..
				// Setting Counter_AD to 100 makes the count rule pass at the next game over for
				// any ADCount up to 101. Values from 0 to 2 are left as they are.
				if (GameData.Counter_AD > 2)
					GameData.Counter_AD = 100;	//Reset Counter..
				
				HideExtraButtons ();
				
				NGUITools.SetActiveSelf (NGUI_Manager._instance.gameplay.VideoEarnButton, true);
				
				// Without an interstitial, the ping, the button pop-in after 0.02 s and the menu
				// tween after 1 s start now. With one, isExtratoShow defers them to
				// HeyZap_InterstitialFinished.
				if (!ShowBefore) {
					AudioManager._instance.Play_Effect_ReceivePing ();
					Invoke ("MenuiTween", 1f);
					Invoke ("ExtraButtoniTween", 0.02f);
				} else {
					GameData.isExtratoShow = true;
				}
				
			} else {
				//No Video Follow in chronial;)
				
				if (Characters_cls.instance.isUnlockAvailable ()) {
					HideExtraButtons ();
					NGUITools.SetActiveSelf (NGUI_Manager._instance.gameplay.CharacterUnlockButton, true);
					
					if (!ShowBefore) {
						AudioManager._instance.Play_Effect_ReceivePing ();
						Invoke ("MenuiTween", 1f);
						Invoke ("ExtraButtoniTween", 0.02f);
					} else {
						GameData.isExtratoShow = true;
					}
				
				} else if ((GameData.prize_Count >= GameData.Set_PrizeCount) || ((GameData.SurPrizeGift == 0) && (GameData.gameover_Count >= 2))) {
					
					///First Try Sure..	
					if ((GameData.SurPrizeGift == 0) && (GameData.Set_SurPrizePoint != 72)) {//Special Offer..
						// The label shows what GivePrize will pay: Set_SurPrizePoint under this
						// same condition, otherwise currentPrice. Random.Range(0, 2) sets
						// currentPrice to Set_PrizePoint or Set_PrizePoint + 5 with even odds.
						NGUI_Manager._instance.gameplay.gift_Rewardlbl1.text = "+" + GameData.Set_SurPrizePoint.ToString ();
					} else {
						//Select random value for rquest..
						if (Random.Range (0, 2) == 0) {
							GameData.currentPrice = GameData.Set_PrizePoint;
						} else {
							GameData.currentPrice = GameData.Set_PrizePoint + 5;
						}
						NGUI_Manager._instance.gameplay.gift_Rewardlbl1.text = "+" + GameData.currentPrice.ToString ();
					}
					
					HideExtraButtons ();
					NGUITools.SetActiveSelf (NGUI_Manager._instance.gameplay.PrizeBtn, true);
					
					if (!ShowBefore) {
						AudioManager._instance.Play_Effect_ReceivePing ();
						Invoke ("MenuiTween", 1f);
						Invoke ("ExtraButtoniTween", 0.02f);
					} else {
						GameData.isExtratoShow = true;
					}
					
					
				} else {
					if (!ShowBefore) {
						// With no extra button and no interstitial, the menus tween back in at
						// once.
						MenuiTween ();
					}
				}
			}
		} else {
			
			//Multiple checker for having if character is available for unlock..
			if (Characters_cls.instance.isUnlockAvailable ()) {
				HideExtraButtons ();
				NGUITools.SetActiveSelf (NGUI_Manager._instance.gameplay.CharacterUnlockButton, true);
				
				if (!ShowBefore) {
					AudioManager._instance.Play_Effect_ReceivePing ();
					Invoke ("MenuiTween", 1f);
					Invoke ("ExtraButtoniTween", 0.02f);
				} else {
					GameData.isExtratoShow = true;
				}
			
			} else if ((GameData.prize_Count >= GameData.Set_PrizeCount) || ((GameData.SurPrizeGift == 0) && (GameData.gameover_Count >= 2))) {
				///First Try Sure..	
				if ((GameData.SurPrizeGift == 0) && (GameData.Set_SurPrizePoint != 72)) {//Special Offer..
					NGUI_Manager._instance.gameplay.gift_Rewardlbl1.text = "+" + GameData.Set_SurPrizePoint.ToString ();
				} else {
					//Select random value for rquest..
					if (Random.Range (0, 2) == 0) {
						GameData.currentPrice = GameData.Set_PrizePoint;
					} else {
						GameData.currentPrice = GameData.Set_PrizePoint + 5;
					}
					NGUI_Manager._instance.gameplay.gift_Rewardlbl1.text = "+" + GameData.currentPrice.ToString ();
				}
				
				HideExtraButtons ();
				NGUITools.SetActiveSelf (NGUI_Manager._instance.gameplay.PrizeBtn, true);
				
				if (!ShowBefore) {
					AudioManager._instance.Play_Effect_ReceivePing ();
					Invoke ("MenuiTween", 1f);
					Invoke ("ExtraButtoniTween", 0.02f);
				} else {
					GameData.isExtratoShow = true;
				}
				
				
			} else {
				if (!ShowBefore) {
					MenuiTween ();
				}
			}
			
		}
		
		
		//Banner Ads show after sometime..
		if (GameData.gameover_Count % 6 == 1 && !Custom_Heyzap.isBannerLoaded && GameData.gameover_Count > 2 || GameData.gameover_Count == 1) {		//Only if Ad is not avaialble avaialble..
			
			// && binds tighter than ||, so this block runs on the first game over, and on game
			// overs 7, 13, 19 and so on while no banner is loaded. For premium or ADBanner 0, this
			// return ends GameOver, which has nothing after the block.
			if (GameData.Ach_Premium == 1 || GameData.ADBanner == 0) {	//Force..No Ad
				return;
			}

			// Hides any current banner before showing it again.
			Custom_Heyzap.instance.HideHeyZapBanner();
			Custom_Heyzap.instance.ShowHeyZapBanner();
			
		}

	}
	
	void DelayNGUIGameover ()
	{
		NGUI_Manager._instance.GameOver ();
	}
	
	void ExtraButtoniTween ()
	{
		NGUI_Manager._instance.intitialExtraButtonTween ();
	}
	
	void MenuiTween ()
	{
		// Plays the top and bottom menu tweens in reverse to bring the menu back. GameOver and
		// HeyZap_InterstitialFinished call it both directly and through Invoke.
		NGUI_Manager._instance.mainMenu.BottomMenuTween.PlayReverse ();
		NGUI_Manager._instance.mainMenu.TopMenuTween.PlayReverse ();
	}
	
	/// <summary>
	/// Shows the character chosen by FindRandomCharacter in the preview window. The returned code
	/// is used as an index into previewCharacters.characters, so it must fall inside that array.
	/// All preview characters are hidden first, so only that one is visible.
	/// </summary>
	public void GiveUnlockRandom ()
	{
		//Free Character Unlock..
		AudioManager._instance.Play_Effect_NewCharEffect ();
		
		//New Additons..
		int tempCharaterCode = Characters_cls.instance.FindRandomCharacter ();
		
		NGUI_Manager._instance.previewCharacters.window.SetActive (true);
		
		for (int i = 0; i < NGUI_Manager._instance.previewCharacters.characters.Length; i++) {
			NGUI_Manager._instance.previewCharacters.characters [i].SetActive (false);
		}
		NGUI_Manager._instance.previewCharacters.characters [tempCharaterCode].SetActive (true);
		
		//Remove charater Unlock Signal
		NGUITools.SetActiveSelf (NGUI_Manager._instance.gameplay.CharacterUnlockButton, false);
		
		//Show New Char Effects..
		NGUI_Manager._instance.gameplay.characterbtnTweenScale.enabled = true;
		
		
		
		NGUITools.SetActiveSelf (NGUI_Manager._instance.gameplay.characterBtnEffetobject, true);
		
		NGUI_Manager._instance._3d.RewardParticleSys.gameObject.SetActive (true);
		// The particle system is moved to a fixed world point before Play(true), which also plays
		// its children.
		NGUI_Manager._instance._3d.RewardParticleSys.transform.position = new Vector3 (0.1f, 5, 0);
		NGUI_Manager._instance._3d.RewardParticleSys.Play (true);
	}
	
	
	/// <summary>
	/// Pays the amount GameOver put on the prize label, using the same condition to choose between
	/// Set_SurPrizePoint and currentPrice. It does nothing during play. Setting SurPrizeGift to 1
	/// means later prizes pay currentPrice.
	/// </summary>
	public void GivePrize ()
	{
		
		if (GameData.isStarted) {//Level started.
			return;
		}
		
		GameData.prize_Count = 0;	//Reset prize Count.
		
		if ((GameData.SurPrizeGift == 0) && (GameData.Set_SurPrizePoint != 72)) {//Special Offer..
			GameData.coinCount += GameData.Set_SurPrizePoint;
		} else {
			GameData.coinCount += GameData.currentPrice;
		}
		
		//Reset SurPrize flag..
		GameData.SurPrizeGift = 1;
		
		// Runs after the coins are added, so the check sees the new total, and the result is then
		// saved.
		Characters_cls.instance.CheckForUnlock ();	//Check if new character is avaialble..
		GameData.Write_Achievement_Data ();					//Save New Prize Count..
		
		NGUI_Manager._instance.gameplay.coin.text = GameData.coinCount.ToString ();
		NGUI_Manager._instance.gameplay.coinTween.ResetToBeginning ();
		NGUI_Manager._instance.gameplay.coinTween.PlayForward ();
		
		NGUITools.SetActiveSelf (NGUI_Manager._instance.gameplay.PrizeBtn, false);
		
		if (Characters_cls.instance.isUnlockAvailable ()) {//Check for any heday unlock..
			// After one second the unlock button pops in, unless a game has started by then.
			Invoke ("dealyShowCharacterButton", 1f);
		}
		
		//Earn Sound..
		
		AudioManager._instance.Play_Effect_VideoSuccess ();
		
		
		NGUI_Manager._instance._3d.RewardParticleSysCharacter.gameObject.SetActive (true);
		NGUI_Manager._instance._3d.RewardParticleSysCharacter.transform.position = new Vector3 (0.1f, 5, 0);
		NGUI_Manager._instance._3d.RewardParticleSysCharacter.Play (true);
		
		NGUITools.SetActiveSelf (NGUI_Manager._instance.gameplay.PrizeEarnBtn, true);

	}
	
	void dealyShowCharacterButton ()
	{
		// Checked again because this runs a second after it was scheduled, and a game may have
		// started in the meantime.
		if (GameData.isStarted) {//Level started.
			return;
		}
		
		HideExtraButtons ();				
		
		//Pop the character menu Button..
		ExtraButtoniTween ();	//Same..
		
		
		AudioManager._instance.Play_Effect_ReceivePing ();
		NGUITools.SetActiveSelf (NGUI_Manager._instance.gameplay.CharacterUnlockButton, true);

	}

	
	/// <summary>
	/// Pays Set_RewardPoint coins for a finished rewarded video and is ignored during play. Zeroing
	/// Counter_AD and ADTimer makes both interstitial rules in GameOver count again from zero.
	/// </summary>
	public void HeyZap_GiveReward ()
	{

		if (GameData.isStarted) {
			return;//Level started
		}

		AudioManager._instance.UnMuteAllClip ();
		
		GameData.Counter_AD = 0;
		GameData.ADTimer = 0;
		
		GameData.coinCount += GameData.Set_RewardPoint;
		Characters_cls.instance.CheckForUnlock ();	//Check if new character is avaialble..
		GameData.Write_Achievement_Data ();					//Save New Coin Count..
		
		NGUI_Manager._instance.gameplay.coin.text = GameData.coinCount.ToString ();
		NGUI_Manager._instance.gameplay.coinTween.ResetToBeginning ();
		NGUI_Manager._instance.gameplay.coinTween.PlayForward ();

		NGUITools.SetActiveSelf (NGUI_Manager._instance.gameplay.VideoEarnButton, false);
		
		if (Characters_cls.instance.isUnlockAvailable ()) {//Check for any heady unlock..
			Invoke ("dealyShowCharacterButton", 1f);
		}
		
		AudioManager._instance.Play_Effect_VideoSuccess ();
		
		NGUI_Manager._instance._3d.RewardParticleSysCharacter.gameObject.SetActive (true);
		NGUI_Manager._instance._3d.RewardParticleSysCharacter.transform.position = new Vector3 (0.1f, 5, 0);
		NGUI_Manager._instance._3d.RewardParticleSysCharacter.Play (true);
		
		NGUITools.SetActiveSelf (NGUI_Manager._instance.gameplay.RewardButton, true);
	}
	
	public void Delay_show_InterstitialFinished ()
	{
		// Handles the end of an interstitial 0.1 s later.
		Invoke ("HeyZap_InterstitialFinished", 0.1f);
	}


	
	public void HeyZap_InterstitialFinished ()
	{
		// When GameOver deferred an extra button, plays the ping and the same delayed tweens
		// GameOver would have played. Otherwise it hides the extra buttons and brings the menu
		// back at once.
		if(GameData.isExtratoShow)
		{
			AudioManager._instance.Play_Effect_ReceivePing ();
			
			Invoke ("MenuiTween", 1f);
			Invoke ("ExtraButtoniTween", 0.02f);
			
		}
		else
		{
			HideExtraButtons ();				
			MenuiTween();
			//Pop the character menu Button..
			ExtraButtoniTween ();	//Same..
		}
		
	}


	public void HeyZap_VideoStarted ()
	{
	}

	public void HeyZap_VideoStopped ()
	{
		// A stopped video hides the video earn button and restores audio.
		NGUITools.SetActiveSelf (NGUI_Manager._instance.gameplay.VideoEarnButton, false);
		AudioManager._instance.UnMuteAllClip ();
	}
	
	public void HeyZap_AudioStarted ()
	{
		// Pairs with the unmute in HeyZap_AudioFinished.
		AudioManager._instance.MuteAllClip();
	}
	
	public void HeyZap_AudioFinished ()
	{
		AudioManager._instance.UnMuteAllClip ();
	}

	#region Heyzap Stuffs
	public void Heyzap_Showing_Interstital ()
	{
		//We had triggered heyzap showing move to reset Counters for Ad
		GameData.Counter_AD = 0;
		GameData.ADTimer = 0;
	}
	
	public void ShowDealyAd ()
	{
		
		// Premium is checked again at display time, because this runs through Invoke after the
		// decision made in GameOver.
		if (GameData.Ach_Premium == 1) {//Force..Premium
			return;
		}
		
		//Ad management
		Custom_Heyzap.instance.ShowHeyZapInterstital ();
		
	}
	#endregion

	
}
