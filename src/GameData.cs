/*
 * Keeps the game's shared values as statics, so every script reads and writes the same copy
 * without an instance. Write_Achievement_Data stores the twelve saved values under keys equal to
 * their field names and saves them. Read_Achievement_Data loads them back, with each field's
 * current value as the default, so a first run keeps the values set here. WriteFastData saves only
 * the high score.
 */
using UnityEngine;

/// <summary>
/// The game's static data: the state of the current run, the data saved in PlayerPrefs, and the
/// tunables that set ads, offers and quality.
/// </summary>
public class GameData {

	/// <summary>
	/// Starts as MainMenu through currentScreen's initializer.
	/// </summary>
	public enum CurrentScreen {MainMenu, GamePlay}

	//Run state
	public static bool isStarted;
	public static bool isTutorial = true;
	/// <summary>
	/// Starts true. Program's play command also requires it, along with a run not yet started and
	/// time not stopped.
	/// </summary>
	public static bool isReadytoplay = true;
	public static bool isinitStarted;
	public static bool isScoreBeat;
	public static bool isExtratoShow;
	public static bool isMusic = true;
	public static bool isSound = true;
	/// <summary>
	/// Compared with scoretoBeat by NGUI_Manager.ScoreUpdate, which sets isScoreBeat once a score
	/// goes past it.
	/// </summary>
	public static int currentScore;
	public static int scoretoBeat;
	public static int flatCount;
	public static int flooringCubeIndex;
	public static int currentPrice;
	public static float ADTimer;
	public static int Counter_AD;
	public static CurrentScreen currentScreen = CurrentScreen.MainMenu;

	//Saved data
	public static int coinCount;
	public static int normalHighScore;
	public static int Ach_Premium = 0;
	public static int MusicSetting = 1;
	public static int SoundSetting = 1;
	public static int SpeedSetting = 0;
	public static int GraphicsSetting = 1;
	public static int SurPrizeGift = 0;
	public static int overallPlay_Count;
	public static int gameover_Count;
	public static int video_Count;
	public static int prize_Count;

	//Tunables
	public static int ADMethod = 0;			//1 by time, else by count..
	public static int ADSeconds = 30;
	public static int ADCount = 3;
	public static int ADVideoCount = 3;
	public static int ADBanner = 1;
	public static int Set_InGameCubeFrequency = 30;
	public static int Set_PrizeCount = 5;
	public static int Set_PrizePoint = 20;
	public static int Set_RewardPoint = 25;
	public static int Set_SurPrizePoint = 72;	//72 means no special offer..

	//Quality
	public static int CustomQualityLevel = 0;
	public static bool isoptimzation_LowEnemy;
	public static bool isoptimzation_particleDisabled;
	public static int android_Limit1 = 800;
	public static int android_Limit1_CAP = 5;
	public static int android_Limit2 = 1280;
	public static int android_Limit2_CAP = 4;
	public static int android_Limit3 = 1920;
	public static int android_Limit3_CAP = 1;
	public static int android_LowestCap = 6;

	/// <summary>
	/// Written as Color32 and converted to Color, so the byte values 0 to 255 become components
	/// from 0 to 1.
	/// </summary>
	public static Color[] shapeColors = new Color[] {
		new Color32(65, 148, 255, 255),
		new Color32(246, 72, 147, 255),
		new Color32(160, 95, 255, 255),
		new Color32(83, 226, 104, 255)
	};

	public static Color32[] BGColors = new Color32[] {
		new Color32(255, 214, 64, 255),
		new Color32(255, 110, 180, 255),
		new Color32(90, 220, 255, 255)
	};

	public static void Write_Achievement_Data()
	{
		// Each key equals the field's name, and the same twelve keys appear in
		// Read_Achievement_Data, so renaming one key means renaming it in both.
		PlayerPrefs.SetInt("coinCount", coinCount);
		PlayerPrefs.SetInt("normalHighScore", normalHighScore);
		PlayerPrefs.SetInt("Ach_Premium", Ach_Premium);
		PlayerPrefs.SetInt("MusicSetting", MusicSetting);
		PlayerPrefs.SetInt("SoundSetting", SoundSetting);
		PlayerPrefs.SetInt("SpeedSetting", SpeedSetting);
		PlayerPrefs.SetInt("GraphicsSetting", GraphicsSetting);
		PlayerPrefs.SetInt("SurPrizeGift", SurPrizeGift);
		PlayerPrefs.SetInt("overallPlay_Count", overallPlay_Count);
		PlayerPrefs.SetInt("gameover_Count", gameover_Count);
		PlayerPrefs.SetInt("video_Count", video_Count);
		PlayerPrefs.SetInt("prize_Count", prize_Count);
		PlayerPrefs.Save();
	}

	public static void WriteFastData()
	{
		// Writes only the high score, and still calls Save, so a new best is stored as soon as it
		// is set.
		PlayerPrefs.SetInt("normalHighScore", normalHighScore);
		PlayerPrefs.Save();
	}

	public static void Read_Achievement_Data()
	{
		// Passing the field itself as the default means a missing key leaves the value unchanged.
		// A coin count of 0 on a first run stays 0.
		coinCount = PlayerPrefs.GetInt("coinCount", coinCount);
		normalHighScore = PlayerPrefs.GetInt("normalHighScore", normalHighScore);
		Ach_Premium = PlayerPrefs.GetInt("Ach_Premium", Ach_Premium);
		MusicSetting = PlayerPrefs.GetInt("MusicSetting", MusicSetting);
		SoundSetting = PlayerPrefs.GetInt("SoundSetting", SoundSetting);
		SpeedSetting = PlayerPrefs.GetInt("SpeedSetting", SpeedSetting);
		GraphicsSetting = PlayerPrefs.GetInt("GraphicsSetting", GraphicsSetting);
		SurPrizeGift = PlayerPrefs.GetInt("SurPrizeGift", SurPrizeGift);
		overallPlay_Count = PlayerPrefs.GetInt("overallPlay_Count", overallPlay_Count);
		gameover_Count = PlayerPrefs.GetInt("gameover_Count", gameover_Count);
		video_Count = PlayerPrefs.GetInt("video_Count", video_Count);
		prize_Count = PlayerPrefs.GetInt("prize_Count", prize_Count);
	}

	//Per run values that GameLogic.ResetGame does not reset..
	public static void ResetGameData()
	{
		isExtratoShow = false;
		flooringCubeIndex = 0;
	}
}
