// The engine's part for this project, not the game: lays out the scenes in code, runs frames, takes the
// player's taps as lines "seconds x y" on standard input and prints what the game shows, until
// PlayerWonScreen or the end of the simulated time.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds both scenes in code; Host runs a builder when its scene name is loaded.
/// </summary>
public static class Scenes {

	/// <summary>
	/// Seconds a frame both here and in Program's loop, so one simulated second is 50 steps.
	/// </summary>
	public const float FrameTime = 0.02f;

	/// <summary>
	/// Must precede any Load; an unregistered name loads an empty scene.
	/// </summary>
	public static void Register(){
		Host.Register("Menu", Menu);
		Host.Register("MainGameScene", Game);
	}

	// The menu's first frame, then the game, as the menu's play button would load it.
	public static void Start(){
		Register();
		Host.Load("Menu");
		Host.Step(FrameTime);
		// Only records the scene: the next Step destroys the menu at its end and builds the game,
		// whose Start methods run on the loop's first step. Static fields set by the menu survive.
		LoadingScreen.LoadLevel("MainGameScene");
		Host.Step(FrameTime);
	}

	static void Menu(){
		new GameObject("Constants").AddComponent<Constants>();
		LevelUp levelUp = new GameObject("LevelUp").AddComponent<LevelUp>();
		levelUp.mainPlayerText = Text("MainPlayerName");
		levelUp.oppPlayerText = Text("OpponentPlayerName");
		levelUp.MainPlayerMaterial = new Material();
		levelUp.OpponentPlayerMaterial = new Material();
		MultiplayerCode code = new GameObject("MultiplayerCode").AddComponent<MultiplayerCode>();
		code.playerNameData = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "PlayerNames.txt")));
		code.BotProfileImg = Picture();
		code.sendThisImage = Picture();
		new GameObject("WaitingForOtherPlayer").AddComponent<WaitingForOtherPlayer>().loader = Hidden("Loader");
		new GameObject("ScreenManager").AddComponent<_AllScreenManager>().screens = new[]{ Hidden("LevelUpScreen") };
	}

	// The court runs along z with the net at 0: the player at -9, the bot at 9. Each side's zone lies low
	// between the net and the player, where the ball coming in bounces and the ball going out flies above.
	static void Game(){
		new GameObject("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0, 5, -15);
		// Spans x -2.5 to 2.5 and z -10 to 10 around the origin, the whole court with the net at
		// 0.
		Box(new GameObject("GroundBoundingBox"), Vector3.zero, new Vector3(5, 2, 20));

		GameController game = new GameObject("GameController").AddComponent<GameController>();
		game.scorePlayer1 = Board("Player1");
		game.scorePlayer2 = Board("Player2");
		game.ScoreBoardObject = new GameObject("ScoreBoard");

		Side("Player", -9);
		Side("Bot", 9).isNPC = true;

		BallController ball = new GameObject("Ball").AddComponent<BallController>();
		// A small non-trigger box, so its overlap with the net and the zones, which are triggers,
		// sends OnTriggerEnter.
		Box(ball.gameObject, Vector3.zero, new Vector3(0.2f, 0.2f, 0.2f));
		ball.gameObject.AddComponent<TrailRenderer>();
		// Bounce x is direction.x times 3; z is direction.z from the net on the far side: a hit
		// from z -9 with direction.z 4 lands at z 4, inside the opponent zone's z 0.2 to 7.
		ball.hitParameters = new HitParameters{ width = 3, Center = new Vector3(0, 1, 0) };
		// Serve spots match the sides' positions, so a served ball lies inside that side's 3x4x2
		// hit box.
		ball.playerServeSpot = new Vector3(0, 1, -9);
		ball.opponentServeSpot = new Vector3(0, 1, 9);
		GameObject powerLook = new GameObject("PowerLook");
		powerLook.transform.parent = ball.transform;
		GameObject glow = new GameObject("PowerGlow");
		glow.transform.parent = powerLook.transform;
		glow.AddComponent<Renderer>().material = new Material{ name = "PowerGlow" };
		glow.AddComponent<LookAtCameraAlways>();
		ball.ballTheme = new BallTheme{ powerLook = powerLook };

		GameObject net = new GameObject("Net");
		Box(net, new Vector3(0, 0.45f, 0), new Vector3(6, 0.9f, 0.3f)).isTrigger = true;
		net.AddComponent<NetFault>();
		NetAndTurnController turns = new GameObject("NetAndTurnController").AddComponent<NetAndTurnController>();
		GameObject mine = new GameObject("MainPlayerZone");
		Box(mine, new Vector3(0, -0.25f, -3.6f), new Vector3(12, 1.5f, 6.8f)).isTrigger = true;
		mine.AddComponent<MainPlayerCollider>().netTurnController = turns;
		GameObject theirs = new GameObject("OpponentPlayerZone");
		Box(theirs, new Vector3(0, -0.25f, 3.6f), new Vector3(12, 1.5f, 6.8f)).isTrigger = true;
		theirs.AddComponent<OpponentPlayerCollider>().netTurnController = turns;

		new GameObject("PowerShotController").AddComponent<PowerShotController>();
		PauseScreenHandle pauseScreen = new GameObject("PauseScreen").AddComponent<PauseScreenHandle>();
		pauseScreen.panel = Hidden("PausePanel");
		new GameObject("PauseChecker").AddComponent<PauseChecker>().pauseScreen = pauseScreen;
		GroundTextureHandler ground = new GameObject("Ground").AddComponent<GroundTextureHandler>();
		ground.groundTextures = new[]{ Picture(), Picture(), Picture() };
		ground.groundMaterial = new Material();
	}

	// Both sides are built alike; the bot's controller removes itself from the side that is no bot.
	static PlayerController Side(string name, float z){
		GameObject side = new GameObject(name);
		side.transform.position = new Vector3(0, 1, z);
		// renderer.bounds of this size is the box where PlayerController takes a tap as a hit.
		side.AddComponent<Renderer>().size = new Vector3(3, 4, 2);
		PlayerController player = side.AddComponent<PlayerController>();
		NPCController npc = side.AddComponent<NPCController>();
		npc.plrController = player;
		npc.canHitBoundsReference = player.renderer;
		return player;
	}

	static BoxCollider Box(GameObject o, Vector3 position, Vector3 size){
		o.transform.position = position;
		BoxCollider box = o.AddComponent<BoxCollider>();
		box.size = size;
		return box;
	}

	static ScoreBoard Board(string name){
		return new ScoreBoard{ playerName = Text(name + "Name"), playerScore = Text(name + "Score"), playerTotalWins = Text(name + "Wins") };
	}

	static TextMesh Text(string name){ return new GameObject(name).AddComponent<TextMesh>(); }

	static GameObject Hidden(string name){
		GameObject o = new GameObject(name);
		// Inactive from the start, so GameObject.Find skips it until something calls
		// SetActive(true).
		o.SetActive(false);
		return o;
	}

	// The blank placeholder picture.
	static Texture2D Picture(){
		Texture2D picture = new Texture2D(2, 2);
		// LoadImage takes the size from the PNG header; if the bytes are not a PNG the texture
		// stays 2x2.
		picture.LoadImage(File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "blank.png")));
		return picture;
	}
}

public static class Program {

	const float SimulatedSeconds = 3600;

	public static void Main(){
		List<float[]> taps = new List<float[]>();
		string line;
		// Only redirected input is read; lines without exactly three fields are skipped, and a
		// field that is not a number throws.
		while(Console.IsInputRedirected && (line = Console.ReadLine()) != null){
			string[] parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if(parts.Length == 3) taps.Add(parts.Select(p => float.Parse(p, CultureInfo.InvariantCulture)).ToArray());
		}
		taps = taps.OrderBy(t => t[0]).ToList();

		Scenes.Start();
		int next = 0;
		// When PlayerWonScreen is loaded, Host.Load sets loadedLevelName though no builder is
		// registered for it, and that ends the loop.
		while(Time.realtimeSinceStartup < SimulatedSeconds && Application.loadedLevelName != "PlayerWonScreen"){
			// A tap is due once its time is at or before the clock that Step advances.
			bool tapped = next < taps.Count && taps[next][0] <= Time.realtimeSinceStartup;
			if(tapped){
				// Taps due in the same frame give one press at the first one's place; x over the
				// 640-pixel screen aims from -1 to 1, so x 480 aims at 0.5.
				Host.mousePosition = new Vector3(taps[next][1], taps[next][2], 0);
				Host.Press(0);
				while(next < taps.Count && taps[next][0] <= Time.realtimeSinceStartup) next++;
			}
			Host.Step(Scenes.FrameTime);
			// Pressed before Step and released after it, so GetMouseButtonDown sees the tap in
			// exactly one frame and the release shows as up in the next.
			if(tapped) Host.Release(0);
		}
		if(Application.loadedLevelName == "PlayerWonScreen") Console.WriteLine("PlayerWonScreen: " + GameController.playerWhoWon);
		else Console.WriteLine("No winner after " + SimulatedSeconds + " simulated seconds");
	}
}
