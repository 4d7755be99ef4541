/*
 * Each test builds its own Tennis scene, sends it text commands through TennisHost.Command in
 * order, and then checks the GameManager, score, panels, settings and the console lines that the
 * scene prints. Console output goes into a StringWriter so the printed sound, notification, ad and
 * animation lines can be asserted. Several tests drive a full rally first with Rally and then
 * follow the scoring and the change of server.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The scripts keep statics and the engine's stand-in keeps one scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The jobs of the Tennis scene, each on a scene of its own, driven as the host drives it.
/// </summary>
public class TennisTests
{
	/// <summary>
	/// xUnit makes a new instance for each test, so every test starts on a freshly built scene.
	/// </summary>
	readonly GameManager game = TennisHost.Build();
	readonly StringWriter output = new StringWriter();

	/// <summary>
	/// Field initializers run before this body, so anything printed while the scene is built is not
	/// captured.
	/// </summary>
	public TennisTests() => Console.SetOut(output);

	void Do(params string[] commands) => Array.ForEach(commands, TennisHost.Command);

	/// <summary>The human's opening serve, over the net.</summary>
	void Rally() => Do("start", "wait 5", "cross");

	(int, int) Score() => (game.score.player1Score, game.score.player2Score);

	[Fact]
	public void SceneStartPlacesPlayersAndHidesTheBall()
	{
		Assert.Equal(game.player.servePosition.position, game.player.transform.position);
		Assert.Equal(game.ai.servePosition.position, game.ai.transform.position);
		Assert.Equal((PlayerState.serving, PlayerState.waitingForServe), (game.player.playerState, game.ai.playerState));
		// One second in, the ball is still hidden and kinematic.
		Do("wait 1");
		Assert.False(game.ball.render.activeSelf);
		Assert.True(game.ball.GetComponent<Rigidbody>().isKinematic);
	}

	[Fact]
	public void StartButtonServesForTheHuman()
	{
		Do("start");
		Assert.False(UIMan.instance.tutorialPanel.activeSelf);
		Do("wait 5");
		Assert.False(game.GetComponent<ScreenFader>().sceneStarting);
		Assert.Equal(game.player.servingPointForBall.position, game.ball.transform.position);
		Assert.True(game.ball.render.activeSelf);
		Assert.False(game.ball.GetComponent<Rigidbody>().isKinematic);
		Assert.Same(game.player, game.ball.owner);
		Assert.Contains("Player model animation", output.ToString());
	}

	[Fact]
	public void ServeCrossingTheNetPutsTheBallInPlay()
	{
		Do("start", "wait 5");
		Assert.Equal(GameState.serving, game.gameState);
		Do("cross");
		Assert.Equal(GameState.ballInPlay, game.gameState);
	}

	[Fact]
	public void GroundBallScoresForItsHitterWhoServesNext()
	{
		Rally();
		Do("ground", "wait 2");
		Assert.True(game.ball.GetComponent<Rigidbody>().isKinematic);
		// Two seconds after the ground contact the ball is frozen; by six seconds the point has
		// been scored and the next serve set up.
		Do("wait 4");
		Assert.Equal((1, 0), Score());
		Assert.True(game.player.isServer);
		Assert.Equal(GameState.serving, game.gameState);
	}

	[Fact]
	public void BallOutChargesItsHitterAndTheOtherSideServes()
	{
		Rally();
		Do("out", "wait 6");
		Assert.Equal((0, 1), Score());
		Assert.True(game.ai.isServer);
		Assert.Same(game.ai, game.ball.owner);
	}

	[Fact]
	public void NetBallChargesItsHitterTwoSecondsLater()
	{
		Rally();
		Do("net", "ground");
		// The charge lands between 1.9 and 2.0 seconds after the net contact.
		Do("wait 1.9");
		Assert.Equal((0, 0), Score());
		Do("wait 0.1");
		Assert.Equal((0, 1), Score());
	}

	[Fact]
	public void GameOverShowsTheFinalScoreAndEndsScoring()
	{
		Rally();
		// Each ground contact gives the human a point, so the third one ends the game at 3 - 0.
		Do("ground", "wait 6", "cross", "ground", "wait 6", "cross", "ground", "wait 6", "cross", "ground");
		Assert.Equal("Game over: 3 - 0", UIMan.instance.gameOverText);
		Assert.True(UIMan.instance.gameOverPanel.activeSelf);
		// Contacts after the game is over leave the score unchanged.
		Do("wait 6", "cross", "ground", "out");
		Assert.Equal((3, 0), Score());
	}

	[Fact]
	public void GameOverButtonsPickTheSceneToLoad()
	{
		Do("rematch");
		Assert.Equal("Tennis", XPSettings.CurrentLevelToLoad);
		Do("menu");
		Assert.Equal("MainMenuCar", XPSettings.CurrentLevelToLoad);
	}

	[Fact]
	public void LookAheadFlagFollowsOutAndEachServeResetsIt()
	{
		Rally();
		Do("heading-out");
		Assert.True(game.ballGoingOutOfPlay);
		Do("heading-in");
		Assert.False(game.ballGoingOutOfPlay);
		Do("heading-out", "ground");
		Assert.False(game.ballGoingOutOfPlay);
	}

	[Fact]
	public void FireButtonOnlyForACpuBallWithinSixUnits()
	{
		Rally();
		// The same ball spot fails during the human's serve and passes once the CPU serves; moving
		// it to z = -6 fails again.
		Do("ball 2 -7", "wait 0.02");
		Assert.False(game.CanPressFireButton());
		Do("out", "wait 6", "ball 2 -7", "wait 0.02");
		Assert.True(game.CanPressFireButton());
		Do("ball 2 -6", "wait 0.02");
		Assert.False(game.CanPressFireButton());
	}

	[Fact]
	public void SwingPicksTheSideAndAimsDuringItOnly()
	{
		Do("ball -3 -12", "wait 0.02");
		Assert.Equal(BallDirection.right, game.ai.ballDirection);
		game.player.animationHelper.HitBall();
		// The second call prints nothing more, so the output holds exactly one animation line.
		game.player.animationHelper.HitBall();
		Assert.Equal("Player model animation: BackHand" + Environment.NewLine, output.ToString());
		var solver = game.player.animationHelper.GetComponent<RootMotion.FinalIK.AimIK>().solver;
		// The aim weight rises during the swing and falls back by two seconds.
		Do("wait 0.5");
		Assert.True(solver.IKPositionWeight > 0.5f);
		Do("wait 1.5");
		Assert.True(solver.IKPositionWeight < 0.1f);
	}

	[Theory]
	[InlineData(true, false)]
	[InlineData(false, false)]
	[InlineData(true, true)]
	[InlineData(false, true)]
	public void AGameNeedsATwoPointLead(bool human, bool byFoul)
	{
		// The four cases cover human and CPU leaders, each scoring by winning the ground or by the
		// other side's foul.
		PlayerMove leader = human ? game.player : game.ai, trailer = human ? game.ai : game.player;
		void PointFrom(int lead, int trail)
		{
			(game.score.player1Score, game.score.player2Score) = human ? (lead, trail) : (trail, lead);
			game.gameState = GameState.ballInPlay;
			if (byFoul) game.FoulGround(trailer); else game.WinGround(leader);
		}
		// A point from 2 - 2 raises the target to 4, and one from 3 - 3 raises it to 5. With the
		// target set back to 4, a point from 3 - 2 reaches it and ends the game.
		PointFrom(2, 2);
		Assert.Equal(4, game.scoreToWinGame);
		PointFrom(3, 3);
		Assert.Equal(5, game.scoreToWinGame);
		Assert.False(UIMan.instance.gameOverPanel.activeSelf);
		game.scoreToWinGame = 4;
		PointFrom(3, 2);
		Assert.Contains(leader.tag + " won", output.ToString());
	}

	[Fact]
	public void ContactsOutsideARallyScoreNothing()
	{
		// Contacts before the serve crosses the net score nothing.
		Do("start", "wait 5", "ground", "out", "net", "wait 2");
		Assert.Equal((0, 0), Score());
		// After the point is scored, later contacts in the same wait add nothing.
		Do("cross", "ground", "wait 1", "out", "net", "ground", "wait 2");
		Assert.Equal((1, 0), Score());
	}

	[Fact]
	public void SmashMeterEmptiesOnlyWhenTheCpuServes()
	{
		Rally();
		game.player.smashMeter.fill = 1;
		// The human wins and serves again, so the meter stays full until the CPU serves.
		Do("ground", "wait 6", "cross");
		Assert.Equal(1, game.player.smashMeter.fill);
		Do("out");
		Assert.Equal(0, game.player.smashMeter.fill);
	}
}
