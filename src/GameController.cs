/*
 * Keeps a tennis-style score for two players and turns faults into points. ScoreBoard steps
 * through 0, 15, 30 and 40, uses 50 for advantage and 60 for a won game, and writes each change to
 * its TextMesh labels; the two boards reach each other through otherPlayer. GameController
 * registers both players one second after Start. Every fault path leads to one point award,
 * guarded by isFaultRegistered. After a point the game pauses for five seconds with the scoreboard
 * shown. It then either resets the rally, or, when a game is won, counts games and loads the
 * winner screen or reloads the scene.
 */
using UnityEngine;

[System.Serializable]
public class ScoreBoard{

	public TextMesh playerName;
	public TextMesh playerScore;
	public TextMesh playerTotalWins;

	public int score;
	/// <summary>
	/// Shared by both boards: a board that reaches 60 sets it, and GameController.Start clears it.
	/// </summary>
	public static bool matchFinished = false;
	public ScoreBoard otherPlayer;

	public void Reset(){
		score = 0;
		playerScore.text = "0";
	}

	/// <summary>
	/// Returns true only for the point that wins the game.
	/// </summary>
	public bool IncrementScore(){
		if(score == 0){
			score = 15;
			playerScore.text = score.ToString();
		} else if(score == 15){
			score = 30;
			playerScore.text = score.ToString();
		} else if (score == 30) {
			score = 40;
			playerScore.text = score.ToString();
		} else {
			if(score == 50) {
				score = 60;
				playerScore.text = "Won";
				matchFinished = true;
				return true;
			}
			// From 40: against 40 this side takes advantage (50); against advantage the other side
			// drops back to 40; against 30 or less the game is won.
			if(otherPlayer.score == 40){
				score = 50;
				playerScore.text = "Adv";
			} else if(otherPlayer.score > 40){
				otherPlayer.score = 40;
				otherPlayer.playerScore.text = otherPlayer.score.ToString();
			} else {
				score = 60;
				playerScore.text = "Won";
				matchFinished = true;
				return true;
			}
		}

		otherPlayer.LostAdvIfExist();
		return false;
	}

	public void SetWin(int win){
		playerTotalWins.text = win.ToString();
	}

	public void LostAdvIfExist(){
		if(score == 50){
			score = 40;
			playerScore.text = score.ToString();
		}
	}


};


public class GameController : MonoBehaviour {

	public static int NumberOfMatchesPlayed = 0;

	public static GameController Instance;

	public PlayerID lastPlayerWhoHitted;
	public PlayerID player1;
	public PlayerID player2;

	public ScoreBoard scorePlayer1;
	public ScoreBoard scorePlayer2;
	public static bool GameScorePause = false;

	PlayerController[] plrCntrls;

	public Bounds GroundBoundingBox;

	/// <summary>
	/// Matches the winner by ID, so two players with the same name are told apart.
	/// </summary>
	void SetIncrement(PlayerID p){
		if(p.playerID == player1.playerID){
			if(scorePlayer1.IncrementScore()){
				win1 ++;
			}
		} else {
			if(scorePlayer2.IncrementScore()){
				win2 ++;
			}
		}
		// win1 and win2 are static, so the totals survive the scene reloads between games.
		scorePlayer1.SetWin(win1);
		scorePlayer2.SetWin(win2);
	}

	PlayerID GetOtherPlayer(PlayerID plr){
		if(plr.playerID == player1.playerID) {
			return player2;
		} else {
			return player1;
		}
	}

	private void RegisterPlayers(){
		// Needs two PlayerControllers; whichever comes first in the returned array becomes
		// player1.
		plrCntrls =  FindObjectsOfType(typeof(PlayerController)) as PlayerController[];

		player1 = plrCntrls[0].currentPlayerId;
		player2 = plrCntrls[1].currentPlayerId;

		scorePlayer1.otherPlayer = scorePlayer2;
		scorePlayer2.otherPlayer = scorePlayer1;

		print ( plrCntrls[0].gameObject.name+ " player1 : "+player1);
		print ( plrCntrls[1].gameObject.name+ " player2 : "+player2);

		scorePlayer1.playerName.text = player1.playerName;
		scorePlayer2.playerName.text = player2.playerName;

		scorePlayer1.score = 0;
		scorePlayer2.score = 0;

		scorePlayer1.Reset();
		scorePlayer2.Reset();
	}

	// Use this for initialization
	void Start () {
		Instance = this;
		BoxCollider bc = GameObject.Find("GroundBoundingBox").GetComponent<BoxCollider>();
		GroundBoundingBox = bc.bounds;
		// Only the Bounds are kept for bounce checks; the collider itself is removed at once.
		DestroyImmediate(bc);
		ScoreBoardObject.SetActive(false);
		Invoke("RegisterPlayers",1f);
		ScoreBoard.matchFinished = false;
		Time.timeScale = 1f;
	}

	public void CheckBallBouncePosition(Vector3 position){
		if(!GroundBoundingBox.Contains(position)){
			// Out-of-bounds bounce: the point goes to the last hitter's opponent.
			Fault(true);
		}
	}

	public void CheckBallMissedPlayer(){
		// A missed ball scores for the last hitter.
		Fault(false);
	}

	public void NetFault(){
		Fault(true);
	}

	bool isFaultRegistered = false;

	public GameObject ScoreBoardObject;

	private void FaultRemoteCall(string isTrue){
		print ("Called FaultRemoteCall ");
		// The flag arrives as text; any non-zero number means true, the same form that
		// boolToString produces.
		Fault(int.Parse(isTrue) != 0);
	}

	private string boolToString(bool _value){
		return _value ? "1" : "0";
	}

	private void Fault_MM(string idWhoWon){
		if(!isFaultRegistered){
			isFaultRegistered = true;

			// Any ID other than the local player's credits the opponent.
			if(MultiplayerCode.currentPlayerID.playerID == idWhoWon){
				playerWonForDebuging = MultiplayerCode.currentPlayerID;
			} else {
				playerWonForDebuging = MultiplayerCode.opponentPlayerID;
			}
			SetIncrement(playerWonForDebuging);

			GameScorePause = true;
			BallController.Instance.collider.enabled= false;
			ScoreBoardObject.SetActive(true);
			Invoke("ResumeGameFromScorePause",5f);
		}
	}

	public PlayerID playerWonForDebuging;
	public static string playerWhoWon;

	public static int win1, win2;

	private void Fault(bool oppositeWon){
		if(!isFaultRegistered){
			isFaultRegistered = true;

			playerWonForDebuging = lastPlayerWhoHitted;
			if(oppositeWon){
				playerWonForDebuging = GetOtherPlayer(lastPlayerWhoHitted);
			}

			SetIncrement(playerWonForDebuging);

			GameScorePause = true;
			BallController.Instance.collider.enabled= false;
			ScoreBoardObject.SetActive(true);

			Invoke("ResumeGameFromScorePause",5f);
		}
	}


	private bool GetIfOppositePlayer(){
		if(playerWonForDebuging.playerID == MultiplayerCode.currentPlayerID.playerID){
			return false;
		} else {
			return true;
		}
	}

	private bool RoundCheck(){
		NumberOfMatchesPlayed ++;

		// For example, after game one the count is 1 and the scene reloads; after game two a 2–0
		// lead ends the series, while 1–1 plays on.
		if(NumberOfMatchesPlayed >= 2){
			if(win1 != win2){
				playerWhoWon = playerWonForDebuging.playerID;
				LoadingScreen.LoadLevel("PlayerWonScreen");
				return true;
			}
		}
		return false;
	}

	private void ResumeGameFromScorePause(){
		BallController.Instance.ballTheme.RevertToNormal();
		GameScorePause = false;
		if(ScoreBoard.matchFinished){
			PowerShotController.Instance.ResetMe();
			
			if(playerWonForDebuging.playerID == MultiplayerCode.currentPlayerID.playerID){
				// Only a local winner is paid: 100 per unit of bot speed, so a speed of 7.46 gives
				// 746.
				Constants.purchases.AddScore(Mathf.RoundToInt(100 * NPCController.speedOfMovement));
			}
			if(RoundCheck()) return;

			LoadingScreen.LoadLevel(Application.loadedLevelName);
		}else{
			FullReset();
			ScoreBoardObject.SetActive(false);
			InputX.Enabled = false;
			// Input, fault registration and the ball collider all come back together after 0.4
			// seconds.
			Invoke("EnableInput",0.4f);
		}
	}

	private void EnableInput(){
		InputX.Enabled = true;
		isFaultRegistered = false;
		BallController.Instance.collider.enabled= true;
	}

	private void FullReset(){
		Time.timeScale = 1f;
		// The point winner gets the delayed canHit and the other side can't hit; this relies on
		// plrCntrls keeping the order set in RegisterPlayers.
		if(playerWonForDebuging.playerID == player1.playerID){
			plrCntrls[0].SetCanHitTrueDelay();
			plrCntrls[1].canHit= false;
		} else {
			plrCntrls[0].canHit= false;
			plrCntrls[1].SetCanHitTrueDelay();
		}
		BallController.Instance.ResetGame(GetIfOppositePlayer());
	}
}
