// The game-over offers, the ads and their callbacks, the prize and the character unlock, reached
// through the start's commands from saved state that makes them due.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static GameHelper;

/// <summary>
/// Each test starts a fresh game from a saved preferences dictionary that makes one offer due,
/// drops the hero with a short bridge through PlayAndFall, then checks the buttons, counters and
/// saved values left after the fall.
/// </summary>
public class OfferTests
{
	/// <summary>
	/// Builds the saved preferences from alternating key and value arguments, so Saved ("a", "1",
	/// "b", "2") gives a=1 and b=2. A repeated key keeps its last value, and an odd count reads
	/// past the end and throws.
	/// </summary>
	static Dictionary<string, string> Saved (params string[] pairs)
	{
		Dictionary<string, string> d = new Dictionary<string, string> ();
		for (int i = 0; i < pairs.Length; i += 2)
			d [pairs [i]] = pairs [i + 1];
		return d;
	}

	/// <summary>
	/// Returns the visible offers among the video, unlock and prize buttons, in that order, joined
	/// by commas. It uses each object's name rather than the field name, so the prize field reads
	/// as PrizeButton. An empty string means nothing is offered.
	/// </summary>
	static string OfferAfterFall (Dictionary<string, string> saved)
	{
		Start (saved);
		PlayAndFall ();
		NGUI_Manager.GamePlay p = UI.gameplay;
		return string.Join (",", new[] { p.VideoEarnButton, p.CharacterUnlockButton, p.PrizeBtn }.Where (b => b.activeSelf).Select (b => b.name));
	}

	[Fact]
	public void TheOfferFollowsTheCounters ()
	{
		// Each save selects one outcome. Two earlier videos give the video offer. 100 coins with
		// one game over give the unlock. One game over alone gives the prize. Once the surprise
		// gift is taken, the prize returns only with prize_Count at 4, and otherwise nothing is
		// offered.
		Assert.Equal ("VideoEarnButton", OfferAfterFall (Saved ("video_Count", "2", "coinCount", "500")));
		Assert.Equal ("CharacterUnlockButton", OfferAfterFall (Saved ("coinCount", "100", "gameover_Count", "1")));
		Assert.Equal ("PrizeButton", OfferAfterFall (Saved ("gameover_Count", "1")));
		Assert.Equal ("PrizeButton", OfferAfterFall (Saved ("gameover_Count", "9", "SurPrizeGift", "1", "prize_Count", "4")));
		Assert.Equal ("", OfferAfterFall (Saved ("gameover_Count", "9", "SurPrizeGift", "1")));
	}

	[Fact]
	public void TheRewardedVideoPaysAndRestoresTheSavedAudio ()
	{
		// MusicSetting 0 is a saved mute, so after the video the music must be muted as saved
		// while effects stay audible.
		Start (Saved ("video_Count", "2", "MusicSetting", "0"));
		PlayAndFall ();
		Program.Do ("video");
		// Starting from no coins, the video pays exactly Set_RewardPoint, which shows as 25. The
		// reward button then replaces the video button.
		Assert.Equal (GameData.Set_RewardPoint, GameData.coinCount);
		Assert.Equal ("25", UI.gameplay.coin.text);
		Assert.True (UI.gameplay.RewardButton.activeSelf);
		Assert.False (UI.gameplay.VideoEarnButton.activeSelf);
		Assert.True (AudioManager._instance.musicSource.mute);
		Assert.False (AudioManager._instance.effectSource.mute);
		// The video also sets the interstitial counter back to 0.
		Assert.Equal (0, GameData.Counter_AD);
	}

	[Fact]
	public void AVideoNotWatchedToTheEndPaysNothingAndHidesTheButton ()
	{
		Start (Saved ("video_Count", "2"));
		PlayAndFall ();
		// Set after Start, because Start sets it back to true. The video's callback then reports a
		// view that did not reach the end.
		Heyzap.HZAdUnit.watchedToEnd = false;
		Program.Do ("video");
		Assert.Equal (0, GameData.coinCount);
		Assert.False (UI.gameplay.VideoEarnButton.activeSelf);
		Assert.False (UI.gameplay.RewardButton.activeSelf);
		Assert.False (AudioManager._instance.musicSource.mute);
	}

	[Fact]
	public void ThePrizePaysTheAmountShown ()
	{
		Start (Saved ("gameover_Count", "1"));
		// Set after Start, because Start restores every game static to its first-loaded value and
		// would undo it. The label then shows +50.
		GameData.Set_SurPrizePoint = 50;
		PlayAndFall ();
		Assert.Equal ("+50", UI.gameplay.gift_Rewardlbl1.text);
		Program.Do ("prize");
		Assert.Equal (50, GameData.coinCount);
		Assert.True (UI.gameplay.PrizeEarnBtn.activeSelf);
		// Taking the surprise prize saves SurPrizeGift as 1, and later prizes then depend on
		// prize_Count.
		Assert.Equal ("1", PlayerPrefs.GetString ("SurPrizeGift"));

		// This is one short of Set_PrizeCount, so the next fall makes the regular prize due. It
		// shows Set_PrizePoint or five more, and taking it adds that to the 50 already held and
		// clears prize_Count.
		GameData.prize_Count = GameData.Set_PrizeCount - 1;
		PlayAndFall ();
		int shown = int.Parse (UI.gameplay.gift_Rewardlbl1.text.TrimStart ('+'));
		Assert.Contains (shown, new[] { GameData.Set_PrizePoint, GameData.Set_PrizePoint + 5 });
		Program.Do ("prize");
		Assert.Equal (50 + shown, GameData.coinCount);
		Assert.Equal (0, GameData.prize_Count);
	}

	[Fact]
	public void AnUnlockTakesThePriceAndShowsANewCharacter ()
	{
		// The save has 150 coins with character 2 already unlocked. The unlock takes 100, leaving
		// 50, and must reveal a character other than 0 and 2.
		Start (Saved ("coinCount", "150", "Character2", "1"));
		PlayAndFall ();
		Program.Do ("unlock");
		Assert.Equal (50, GameData.coinCount);
		Assert.Equal ("50", PlayerPrefs.GetString ("coinCount"));
		GameObject[] chars = UI.previewCharacters.characters;
		int shown = System.Array.FindIndex (chars, c => c.activeSelf);
		// This excludes only index 0. The count check below, requiring exactly one visible
		// character, also excludes the -1 that FindIndex returns when none is visible.
		Assert.NotInRange (shown, 0, 0);
		Assert.NotEqual (2, shown);
		Assert.Equal (1, chars.Count (c => c.activeSelf));
		Assert.Equal ("1", PlayerPrefs.GetString ("Character" + shown));
		Assert.False (UI.gameplay.CharacterUnlockButton.activeSelf);
		Program.Do ("close");
		Assert.False (UI.previewCharacters.window.activeSelf);
	}

	[Fact]
	public void NoUnlockIsOfferedWhenAllAreUnlockedOrCoinsAreShort ()
	{
		// 99 coins is one short of the 100 the unlock takes, so no offer and no notification
		// appear.
		Assert.Equal ("", OfferAfterFall (Saved ("coinCount", "99")));
		Assert.False (UI.gameplay.notification.gameObject.activeSelf);
		Dictionary<string, string> all = Saved ("coinCount", "500");
		// Characters 1 to 5 are all marked unlocked, so even 500 coins bring no unlock offer.
		for (int i = 1; i < 6; i++)
			all ["Character" + i] = "1";
		Assert.Equal ("", OfferAfterFall (all));
	}

	[Fact]
	public void AnInterstitialComesByCountOrTimeAndBringsTheMenuBack ()
	{
		Start ();
		PlayAndFall ();
		Assert.True (Custom_Heyzap.isBannerLoaded);
		PlayAndFall ();
		// With the default settings each fall raises Counter_AD, and the third fall shows an
		// interstitial and resets it to 0 while the prize offer stays visible.
		Assert.Equal (2, GameData.Counter_AD);
		PlayAndFall ();
		Assert.Equal (0, GameData.Counter_AD);
		Assert.True (UI.gameplay.PrizeBtn.activeSelf);
		// Half a second of frames lets the interstitial close and the menu come back.
		EngineLoop.Run (0.5f);
		Assert.Contains ("menu", Program.Describe ());

		// ADMethod 1 with ADSeconds 0 makes the next fall's interstitial due by time at once,
		// after which both Counter_AD and ADTimer read 0.
		GameData.ADMethod = 1;
		GameData.ADSeconds = 0;
		PlayAndFall ();
		Assert.Equal (0, GameData.Counter_AD);
		Assert.Equal (0f, GameData.ADTimer);
	}

	[Fact]
	public void APremiumPlayerSeesNoAds ()
	{
		// A premium save: after three falls ADTimer has not been cleared, no banner is loaded, and
		// the remove-ads button is hidden.
		Start (Saved ("Ach_Premium", "1"));
		for (int i = 0; i < 3; i++)
			PlayAndFall ();
		Assert.True (GameData.ADTimer > 0);
		Assert.False (Custom_Heyzap.isBannerLoaded);
		Assert.False (UI.setting.RemoveAd.activeSelf);
	}
}
