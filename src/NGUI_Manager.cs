/*
 * Groups the scene's UI and world references into serializable nested classes, filled from the
 * inspector or by GameScene.Build, behind a singleton that is made on first use and survives scene
 * loads. Its methods turn GameData into label text, show and hide windows, and drive tweens. The
 * menus slide in by playing their tweens in reverse, and the cross promo starts one tween duration
 * later. A camera fade plays forward and then reverses after its duration. Pause and the cross
 * promo stop time with Time.timeScale 0, and resumeGame sets it back to 1.
 */
using UnityEngine;

/// <summary>
/// The UI hub: the scene's windows, menus, labels and 3D references in inspector groups, and the
/// calls that update them.
/// </summary>
public class NGUI_Manager : MonoBehaviour {

	/// <summary>
	/// Marked serializable so Unity shows and saves each group's fields in the inspector.
	/// </summary>
	[System.Serializable]
	public class ThreeD {
		public HeroGame hero;
		public Transform gameBound;
		public BG_Shapes set1, set2, Par_set1, Par_set2;
		public Material hotspotMat, bonusMat, platfromMat;
		public ParticleSystem coinParticle, RewardParticleSys, RewardParticleSysCharacter;
		public GameObject[] Cubes;
	}

	[System.Serializable]
	public class Windows {
		public GameObject progress_Window, gameplay_Window, pause_Window;
		public TweenAlpha cameraFade;
	}

	[System.Serializable]
	public class MainMenu {
		public UISlider progresslider;
		public UISprite SpeedPinkSprite;
		public TweenAlpha overLayTweenAlpha;
		public TweenPosition TopMenuTween, BottomMenuTween;
	}

	[System.Serializable]
	public class GamePlay {
		public Camera Maincam, HUDCam;
		public UILabel score, coin, Awesome, scoreIndicator, earn_Rewardlbl1, earn_Rewardlbl2, gift_Rewardlbl1;
		public UISprite coinSprite1_TopRight, LightingSprite, mainmenu_videoearn_Coinsprite2, notification;
		public GameObject instruction, coinDispaly, VideoEarnButton, RewardButton, CharacterUnlockButton, PrizeBtn, PrizeEarnBtn, characterBtnEffetobject;
		public TweenPosition bestScoreParentTweenPos, grandSetupTween, scoreIndicator_tp;
		public TweenAlpha scoreIndicator_ta, scoreTweenAlpha;
		public TweenScale coinTween, characterbtnTweenScale, extraButtonTween;
	}

	[System.Serializable]
	public class GameOverScreen {
		public UILabel score, HighScore, bestscore_Label;
	}

	[System.Serializable]
	public class Optimization {
		public GameObject GraphicsQualityButton, GQ_DefaultCheckmark, GQ_LowCheckmark;
		public GameObject[] UnityParticle, NormalParticle;
		public Transform ParticleSetup;
	}

	[System.Serializable]
	public class TestSettings {
		public int TestSettingQualityNumber;
	}

	[System.Serializable]
	public class Setting {
		public GameObject MusicOn, MusicOff, soundOn, soundOff, RemoveAd;
	}

	[System.Serializable]
	public class PreviewCharacters {
		public GameObject window;
		public GameObject[] characters;
	}

	[System.Serializable]
	public class Cameras {
		public Camera NGUI_PreviewCam, NGUI_3dCam;
	}

	public ThreeD _3d;
	public Windows windows;
	public MainMenu mainMenu;
	public GamePlay gameplay;
	public GameOverScreen gameover;
	public Optimization optimization;
	public TestSettings testSettings;
	public Setting setting;
	public PreviewCharacters previewCharacters;
	public Cameras cameras;

	/// <summary>
	/// The notification's usual tint. ResetNotification puts it back after the color has been
	/// changed elsewhere.
	/// </summary>
	public Color notificationColor = new Color32(246, 72, 147, 255);

	#region Instance
	private static NGUI_Manager m_instance = null;

	public static NGUI_Manager _instance
	{
		get
		{
			if (m_instance == null)
			{
				m_instance = new GameObject("NGUI_Manager").AddComponent<NGUI_Manager>();
			}
			return m_instance;
		}
	}

	void Awake()
	{
		if(m_instance == null)
		m_instance = this;
		else if(m_instance != this) Destroy(gameObject);

		DontDestroyOnLoad(gameObject);
	}
	#endregion

	public void CoinUpdate()
	{
		gameplay.coin.text = GameData.coinCount.ToString();
	}

	public void ScoreUpdate(int score)
	{
		gameplay.score.text = score.ToString();

		// Runs on every update above scoretoBeat, not only the first. With scoretoBeat 10, scores
		// 11, 12 and 13 each save the high score again and rewrite the label as "BEST 13".
		if (score > GameData.scoretoBeat)
		{
			GameData.isScoreBeat = true;
			GameLogic._instance.SaveHighScore();
			// The label is built from bestscore_Label's text, so changing that label's text
			// changes this prefix too.
			gameover.HighScore.text = gameover.bestscore_Label.text + " " + GameData.normalHighScore.ToString();
		}
	}

	public void GameOver()
	{
		gameover.score.text = GameData.currentScore.ToString();
		gameover.HighScore.text = gameover.bestscore_Label.text + " " + GameData.normalHighScore.ToString();
	}

	public void GamePlay_ShowInstruction()
	{
		NGUITools.SetActiveSelf(gameplay.instruction, true);
	}

	public void GamePlay_HideInstruction()
	{
		NGUITools.SetActiveSelf(gameplay.instruction, false);
	}

	//Menus come in after loading, then the cross promo..
	public void initialMenuITween()
	{
		mainMenu.TopMenuTween.PlayReverse();
		mainMenu.BottomMenuTween.PlayReverse();
		// Invoke finds the method by its name as a string, and it waits in scaled time, so with
		// timeScale at 0 the cross promo does not start.
		Invoke("DealyCrossPromo", mainMenu.TopMenuTween.duration);
	}

	void DealyCrossPromo()
	{
		CustomCrossPromo.instance.initCrossPromo();
	}

	public void intitialExtraButtonTween()
	{
		// Reset first so each play starts again from zero scale, even if the tween ran before.
		gameplay.extraButtonTween.ResetToBeginning();
		gameplay.extraButtonTween.PlayForward();
	}

	public void ResetNotification()
	{
		gameplay.notification.color = notificationColor;
	}

	public void DoCameraFade(float duration, Color color, float from, float to)
	{
		UIWidget fade = windows.cameraFade.GetComponent<UIWidget>();
		fade.color = color;
		windows.cameraFade.from = from;
		windows.cameraFade.to = to;
		windows.cameraFade.duration = duration;
		// Reset so each fade starts at from, whatever state an earlier fade left it in.
		windows.cameraFade.ResetToBeginning();
		windows.cameraFade.PlayForward();
		// Each call schedules its own EndCameraFade, which reverses the fade after duration
		// seconds.
		Invoke("EndCameraFade", duration);
	}

	//The flash fades back out the way it came..
	void EndCameraFade()
	{
		windows.cameraFade.PlayReverse();
	}

	public void pauseGame()
	{
		Time.timeScale = 0;
		NGUITools.SetActiveSelf(windows.pause_Window, true);
	}

	public void CrossPromoPause()
	{
		Time.timeScale = 0;
	}

	//The pause window's button and the cross promo's buttons..
	public void resumeGame()
	{
		// Clears the time stop set by pauseGame or CrossPromoPause, and hides the pause window
		// whichever of the two caused it.
		Time.timeScale = 1;
		NGUITools.SetActiveSelf(windows.pause_Window, false);
	}
}
