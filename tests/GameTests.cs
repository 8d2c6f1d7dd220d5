/*
 * Each fact plays a match scene started by Play.Game, which waits 1.1 seconds so start-up has run.
 * The facts then push scoring, faults, game wins, bot movement and power shots through the
 * GameController singleton and the simulated clock. Points are reset during a run of about five
 * seconds, so facts advance Host time between points.
 */
using UnityEngine;
using Xunit;

public class GameTests {
	/// <summary>
	/// Both properties read the static IDs on each use, so they always match whatever the current
	/// scene left in MultiplayerCode.
	/// </summary>
	static PlayerID Me { get { return MultiplayerCode.currentPlayerID; } }
	static PlayerID Bot { get { return MultiplayerCode.opponentPlayerID; } }

	[Fact]
	public void ScoreGoesThroughDeuceAndAdvantageToTheGame(){
		GameController game = Play.Game();
		ScoreBoard me = game.scorePlayer1, bot = game.scorePlayer2;
		string shown = "";
		// Each pass scores for me, records my text, then scores for the bot. My text reads 15, 30,
		// 40, and the scores end level at 40-40.
		for(int i = 0; i < 3; i++){ me.IncrementScore(); shown += me.playerScore.text + " "; bot.IncrementScore(); }
		Assert.Equal("15 30 40 ", shown);
		// A point at 40-40 does not win the game; it returns false and shows Adv.
		Assert.False(me.IncrementScore());
		Assert.Equal("Adv", me.playerScore.text);
		// A point to the other side from advantage puts both back at 40.
		bot.IncrementScore();
		Assert.Equal(new[]{ "40", "40" }, new[]{ me.playerScore.text, bot.playerScore.text });
		// From 40-40 two points in a row give Adv, then true and "Won".
		me.IncrementScore();
		Assert.True(me.IncrementScore());
		Assert.Equal("Won", me.playerScore.text);
	}

	[Fact]
	public void FaultScoresOncePerRallyShowsTheBoardAndResetsForTheWinner(){
		GameController game = Play.Game();
		game.lastPlayerWhoHitted = Me;
		// A bounce at the origin after my hit is in play, so no one scores.
		game.CheckBallBouncePosition(Vector3.zero);
		Assert.Equal("0", Play.Text("Player2Score"));
		game.CheckBallBouncePosition(new Vector3(10, 0, 5));
		// An out bounce followed by a missed ball in the same rally adds only one point, 15 to
		// Player2.
		game.CheckBallMissedPlayer();
		Assert.Equal(new[]{ "0", "15" }, new[]{ Play.Text("Player1Score"), Play.Text("Player2Score") });
		Assert.True(game.ScoreBoardObject.activeSelf);
		// By 5.1 seconds the board is hidden, but input stays off and the ball waits at (0, 1, 9)
		// for the next serve.
		Host.Run(5.1f);
		Assert.False(game.ScoreBoardObject.activeSelf);
		Assert.False(InputX.Enabled);
		Assert.Equal(new Vector3(0, 1, 9), BallController.Instance.myTransform.position);
		// After 0.6 more seconds input returns, the bot counts as last hitter and the player side
		// cannot hit.
		Host.Run(0.6f);
		Assert.True(InputX.Enabled);
		Assert.Same(Bot, game.lastPlayerWhoHitted);
		Assert.False(Play.Side("Player").canHit);
	}

	[Theory]
	[InlineData("NetFault", "Player2Score")]
	[InlineData("CheckBallMissedPlayer", "Player1Score")]
	public void NetGivesThePointAwayAndAMissedBallToTheHitterEvenWithOneName(string fault, string scorer){
		GameController game = Play.Game();
		// Both players are given the same name, so the scorer must be chosen by more than the
		// name.
		Bot.playerName = Me.playerName;
		game.lastPlayerWhoHitted = Me;
		// NetFault after my hit gives Player2 the point, while CheckBallMissedPlayer gives it to
		// Player1.
		game.gameObject.SendMessage(fault);
		Assert.Equal("15", Play.Text(scorer));
	}

	[Fact]
	public void GamesReloadTheSceneUntilTwoAreWonApart(){
		GameController game = Play.Game(powerBalls: 1);
		PowerShotController shot = PowerShotController.Instance;
		// A power shot is armed before the game ends, and the next assertion shows the win clears
		// it.
		shot.PowerShot();
		Play.WinGame(Me);
		Assert.False(shot.isPowerShot);
		// A won game reloads the scene, so a new GameController instance takes over.
		Assert.NotSame(game, GameController.Instance);
		// The score reward is 100 times the bot speed, rounded; a speed of 7.5 gives 750.
		Assert.Equal(Mathf.RoundToInt(100 * NPCController.speedOfMovement), Constants.purchases.score);
		Assert.Equal(1, GameController.win1);
		// At one game each the match stays in MainGameScene.
		Play.WinGame(Bot);
		Assert.Equal("MainGameScene", Application.loadedLevelName);
		// My second game win, at two games to one, loads PlayerWonScreen and records my ID as the
		// winner.
		Play.WinGame(Me);
		Assert.Equal("PlayerWonScreen", Application.loadedLevelName);
		Assert.Equal(Me.playerID, GameController.playerWhoWon);
	}

	[Fact]
	public void PeerReportsPointsByFlagAndById(){
		GameController game = Play.Game();
		game.lastPlayerWhoHitted = Me;
		// The peer's flag string "1" and then, after the reset run, my ID passed to Fault_MM each
		// add one point, leaving 15-15.
		game.gameObject.SendMessage("FaultRemoteCall", "1");
		Host.Run(5.5f);
		game.gameObject.SendMessage("Fault_MM", Me.playerID);
		Assert.Equal(new[]{ "15", "15" }, new[]{ Play.Text("Player1Score"), Play.Text("Player2Score") });
	}

	[Fact]
	public void TapHitsTheBallWhichFliesBouncesAndPassesTheBot(){
		GameController game = Play.Game();
		// With NPCController removed the bot never returns the ball.
		Object.DestroyImmediate(GameObject.Find("Bot").GetComponent<NPCController>());
		// A fixed seed makes the random aim of the tap repeat on every run.
		Random.InitState(2);
		Play.Tap(320);
		Assert.Same(Me, game.lastPlayerWhoHitted);
		Assert.False(Play.Side("Player").canHit);
		// The tap at x 320 aims the bounce down the centre line, landing between 4 and 5 on the
		// bot's side.
		Assert.Equal(0, BallController.Instance.BouncePosition.x);
		Assert.InRange(BallController.Instance.BouncePosition.z, 4, 5);
		// Twenty seconds lets the ball pass the motionless bot, so Player1 scores.
		Host.Run(20);
		Assert.Equal("15", Play.Text("Player1Score"));
	}

	[Fact]
	public void ZonesToggleTheirSideOnceTheTurnControllerStarts(){
		Play.Game();
		Assert.Same(Play.Side("Player"), NetAndTurnController.Instance.mainPlayerController);
		// The ball at z 3 lets the bot's side hit; at z -3 the player's side cannot.
		BallController.Instance.myTransform.position = new Vector3(0, 0, 3);
		Host.Step(Scenes.FrameTime);
		Assert.True(Play.Side("Bot").canHit);
		BallController.Instance.myTransform.position = new Vector3(0, 0, -3);
		Host.Step(Scenes.FrameTime);
		Assert.False(Play.Side("Player").canHit);
	}

	[Fact]
	public void BotReturnsTheBallAwayFromThePlayer(){
		GameController game = Play.Game();
		GameObject.Find("Player").transform.position = new Vector3(1.2f, 1, -9);
		Random.InitState(2);
		Play.Tap(480);
		// Frames are stepped until the bot returns the ball, with 2000 frames as the limit.
		for(int i = 0; i < 2000 && game.lastPlayerWhoHitted != Bot; i++) Host.Step(Scenes.FrameTime);
		// The player stands at x 1.2, and the return bounces at -1.2, the mirror of that, to three
		// decimals.
		Assert.Equal(-1.2f, BallController.Instance.BouncePosition.x, 3);
	}

	[Theory]
	[InlineData(2, -5, 2, 3, 2)]
	[InlineData(0, 5, 3, 5, 0)]
	public void BotRunsToWhereTheLineCrossesItsDepth(float startX, float startZ, float bounceX, float bounceZ, float goal){
		Play.Game();
		BallController ball = BallController.Instance;
		ball.myTransform.position = new Vector3(0, 0.2f, -9);
		ball.StartPosition = new Vector3(startX, 1, startZ);
		ball.BouncePosition = new Vector3(bounceX, 0, bounceZ);
		// The bot's side is allowed to hit so that it moves during the two seconds.
		Play.Side("Bot").canHit = true;
		Host.Run(2);
		Assert.Equal(new Vector3(goal, 0.5f, 9), GameObject.Find("Bot").transform.position);
	}

	[Fact]
	public void BotControllerLeavesAPlayerThatIsNoBot(){
		Play.Game();
		Assert.Null(GameObject.Find("Player").GetComponent<NPCController>());
		Assert.NotNull(GameObject.Find("Bot").GetComponent<NPCController>());
	}

	[Fact]
	public void NPCPropertiesFollowTheBallOnceCached(){
		Play.Game();
		NPCProperties properties = new NPCProperties();
		Transform target = new GameObject("Target").transform;
		target.position = new Vector3(5, 2, 3);
		// Before the ball is cached, Movement leaves the target's x at 5.
		properties.Movement(target);
		Assert.Equal(5, target.position.x);
		properties.CacheBallTransform();
		// Once the ball is cached, the target takes the ball's x, 0 here, and keeps its y and z.
		properties.Movement(target);
		Assert.Equal(new Vector3(0, 2, 3), target.position);
	}

	[Fact]
	public void PowerShotSpendsASavedBallAndDoublesTheNextHit(){
		GameController game = Play.Game(powerBalls: 1);
		BallController ball = BallController.Instance;
		PowerShotController shot = PowerShotController.Instance;
		GameObject look = ball.ballTheme.powerLook;
		// Both taps use seed 3, so only the power shot differs between them.
		Random.InitState(3);
		Play.Tap(320);
		// This is the distance the ball covers in one frame after a normal hit.
		float normal = ball.myTransform.position.z - ball.StartPosition.z;
		ball.ResetGame(false);
		Play.Side("Player").canHit = true;
		// Arming spends the one saved ball, leaving 0, and shows the power look.
		shot.PowerShot();
		Assert.Equal(0, Constants.purchases.powerBalls);
		Assert.True(look.activeSelf);
		Random.InitState(3);
		Play.Tap(320);
		// The same tap with power covers twice the normal distance, to four decimals, and clears
		// the flag.
		Assert.Equal(2 * normal, ball.myTransform.position.z - ball.StartPosition.z, 4);
		Assert.False(shot.isPowerShot);
		// With no saved balls left, PowerShot does not arm again.
		shot.PowerShot();
		Assert.False(shot.isPowerShot);
		game.CheckBallMissedPlayer();
		// After the point's reset run the power look is hidden.
		Host.Run(5.1f);
		Assert.False(look.activeSelf);
	}
}
