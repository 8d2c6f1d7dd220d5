using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the example's own scenes the way the program does, from a clean slate of saved settings.
static class Play {
	public static GameController Game(int powerBalls = 0){
		Reset(powerBalls);
		Scenes.Start();
		Host.Run(1.1f);
		return GameController.Instance;
	}

	public static void Menu(int powerBalls = 0){
		Reset(powerBalls);
		Scenes.Register();
		Host.Load("Menu");
		Host.Step(Scenes.FrameTime);
	}

	static void Reset(int powerBalls){
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("PowerBalls", powerBalls);
		InputX.Enabled = true;
		Time.timeScale = 1;
		MultiplayerCode.canMainPlayerHitFirst = true;
		MultiplayerCode.hasSuperControl = false;
	}

	public static PlayerController Side(string name){ return GameObject.Find(name).GetComponent<PlayerController>(); }
	public static string Text(string name){ return GameObject.Find(name).GetComponent<TextMesh>().text; }

	public static void Tap(float x){
		Host.mousePosition = new Vector3(x, 240, 0);
		Host.Press(0);
		Host.Step(Scenes.FrameTime);
		Host.Release(0);
	}

	// One rally lost by the last hitter's opponent: the ball passed them.
	public static void Point(PlayerID winner){
		GameController.Instance.lastPlayerWhoHitted = winner;
		GameController.Instance.CheckBallMissedPlayer();
		Host.Run(5.5f);
	}

	// Four points, then a second for the next game's players to register.
	public static void WinGame(PlayerID winner){
		for(int i = 0; i < 4; i++) Point(winner);
		Host.Run(1);
	}
}
