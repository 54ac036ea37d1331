// The loading screen, a run and its rounds, coins and the best score, played through the start.
using UnityEngine;
using Xunit;
using static GameHelper;

/// <summary>
/// Each test starts a fresh game, drives it through commands or held input, and checks the scene,
/// the score labels and the saved best.
/// </summary>
public class RoundTests
{
	[Fact]
	public void LoadingEndsInTheMenuWithMusic ()
	{
		Start ();
		// Start returns only after loading has finished: the window is closed, the slider has
		// passed 1, and the menu is up with music playing.
		Assert.False (UI.windows.progress_Window.activeSelf);
		Assert.True (UI.mainMenu.progresslider.value > 1f);
		Assert.Equal (UI.mainMenu.TopMenuTween.from, UI.mainMenu.TopMenuTween.transform.localPosition);
		Assert.True (AudioManager._instance.musicSource.isPlaying);
		Assert.Contains ("up: menu", Program.Describe ());
	}

	[Fact]
	public void PlayStartsARunAtZeroWithBlocksLaid ()
	{
		Start ();
		string shown = Program.Do ("play");
		Assert.True (GameData.isStarted, shown);
		Assert.Equal ("0", UI.gameplay.score.text);
		// The run begins on the first block of the set, with the next block laid at a gap within
		// the game's distance range and the player at the origin.
		Assert.Same (HoleManager._instance.blockSet [0], Block.ActiveBlock);
		float gap = Block.NextBlock.transform.position.x - Block.ActiveBlock.transform.position.x;
		Assert.InRange (gap, HeroGame.minDistance, HeroGame.maxDistance);
		Assert.Equal (Vector3.zero, HoleManager._instance.player.transform.position);
	}

	[Fact]
	public void ALandingScoresOneLaysABlockAndScrolls ()
	{
		Start ();
		Program.Do ("play");
		Block target = Block.NextBlock;
		// Ending just past the next block's near edge is a plain landing worth one point. The
		// target becomes the active block, a new next block is laid at least minDistance further
		// on, and the scene and background scroll left.
		HoldTo (NextEdge);
		Assert.Equal (1, GameData.currentScore);
		Assert.Equal ("1", UI.gameplay.score.text);
		Assert.Same (target, Block.ActiveBlock);
		Assert.NotSame (target, Block.NextBlock);
		Assert.True (Block.NextBlock.transform.position.x > target.transform.position.x + HeroGame.minDistance - 0.01f);
		Assert.True (UI._3d.gameBound.position.x < 0);
		Assert.True (UI._3d.set1.transform.localPosition.x < 0);
		Assert.False (UI.gameplay.Awesome.gameObject.activeSelf);
	}

	[Fact]
	public void AHotspotLandingScoresTwoWithAwesome ()
	{
		Start ();
		Program.Do ("play");
		// Ending at the middle of the hotspot scores two and shows Awesome.
		string screen = HoldTo (NextHotspot);
		Assert.Equal (2, GameData.currentScore);
		Assert.Equal ("+2", UI.gameplay.scoreIndicator.text);
		Assert.Contains ("Awesome", screen);
	}

	[Fact]
	public void AMissEndsTheRunASecondLaterAndTheBestSurvivesARestart ()
	{
		Start ();
		Program.Do ("play");
		HoldTo (NextEdge);
		// After one landing, holding for 0.2 seconds gives a bridge that misses. The frames then
		// step until the run ends, and the game-over screen replaces gameplay between 0.95 and
		// 1.05 seconds later.
		Input.touchHeld = true;
		EngineLoop.Run (0.2f);
		Input.touchHeld = false;
		while (GameData.isStarted)
			EngineLoop.Step ();
		EngineLoop.Run (0.95f);
		Assert.True (UI.windows.gameplay_Window.activeSelf);
		EngineLoop.Run (0.1f);
		Assert.False (UI.windows.gameplay_Window.activeSelf);
		Assert.Equal ("BEST 1", UI.gameover.HighScore.text);
		Assert.Equal ("1", UI.gameover.score.text);
		Assert.Same (AudioManager._instance.newRecordClip, AudioManager._instance.effectSource.lastPlayed);

		// Starting again on the same save folder reloads the best score of 1.
		Start (save: Save);
		Assert.Equal (1, GameData.normalHighScore);
		Assert.Equal ("BEST 1", UI.gameover.HighScore.text);
	}

	[Fact]
	public void ACoinOnTheBridgeIsCollectedAndCounted ()
	{
		Start ();
		// Set after Start so the restore does not undo it. At 100, the first landing collects a
		// coin, counts it, and hides the bonus cube.
		GameData.Set_InGameCubeFrequency = 100;
		Program.Do ("play");
		HoldTo (NextEdge);
		Assert.Equal (1, GameData.coinCount);
		Assert.Equal ("1", UI.gameplay.coin.text);
		Assert.False (HoleManager._instance.bonusCube.activeSelf);
	}

	[Fact]
	public void ABestNotBeatenIsKeptAndNotFlashed ()
	{
		// A saved best of 5 followed by a one-point run leaves the best and its label unchanged,
		// with isScoreBeat false.
		Start (new System.Collections.Generic.Dictionary<string, string> { { "normalHighScore", "5" } });
		Assert.Equal ("BEST 5", UI.gameover.HighScore.text);
		Program.Do ("play");
		HoldTo (NextEdge);
		PlayAndFall ();
		Assert.False (GameData.isScoreBeat);
		Assert.Equal (5, GameData.normalHighScore);
		Assert.Equal ("BEST 5", UI.gameover.HighScore.text);
	}
}
