/*
 * Holds the session's static player state and runs a two-player handshake over Game Center
 * messages. Start resets the counters, gives the local player a saved or default name and a random
 * ID, and sets up a bot opponent with a random name. After MatchMakerSuccess, DataSend runs ten
 * seconds later and sends the name and ID, then sends the PNG photo a second after that. The
 * peer's GetOpponentName stores these, and once matchDone is set, AllocateControls picks who
 * serves. Messages name the receiving method as a string and target the object with this
 * gameObject's name.
 */
using UnityEngine;
using Prime31;

public class MultiplayerCode : MonoBehaviour {

	public static MultiplayerCode Instance;

	public static bool isMultiplayer = false;

	public static string opponentPlayerGameCenterIdentifier;

	public static PlayerID currentPlayerID;
	public static PlayerID opponentPlayerID;

	public static bool hasSuperControl = false;
	public static bool canMainPlayerHitFirst = true;

	public static Texture2D OpponentProfilePhoto;
	public static Texture2D PlayerProfilePhoto;
	public static int SizeOfImage = 200;
	public static bool hasLoadedPhoto = false;

	public TextAsset playerNameData;

	string[] playerNames;

	public Texture2D BotProfileImg;

	public Texture2D sendThisImage;

	private int RandomNumber(){
		// The upper bound is exclusive, so each value has four digits, from 1000 to 9998.
		return Random.Range(1000,9999);
	}

	private string GenerateRandomID(){
		// Five four-digit groups joined by underscores, always 24 characters long.
		return RandomNumber() + "_" + RandomNumber() + "_"+ RandomNumber() + "_"+ RandomNumber()  + "_"+ RandomNumber() ;
	}

	private void LoadPlayerName(){
		// Splits on both line-end characters and drops empty entries, so CRLF files and a final
		// newline give clean names only.
		playerNames = playerNameData.text.Split(new char[]{'\r','\n'},System.StringSplitOptions.RemoveEmptyEntries);
	}

	private string GetRandomPlayerName(){
		// The upper bound is exclusive, so every name can be picked.
		return playerNames [Random.Range (0, playerNames.Length)];
	}

	public void AllocateNewNPCName(){
		opponentPlayerID.playerName = GetRandomPlayerName ();
		LevelUp.Instance.oppPlayerText.text = opponentPlayerID.playerName;
	}

	// Use this for initialization
	void Start () {

		// These statics outlive scene loads, so a new session starts from zero games and zero
		// wins.
		GameController.NumberOfMatchesPlayed = 0;
		GameController.win1 = 0;
		GameController.win2 = 0;

		LoadPlayerName ();

		Constants.Instance.Init ();
		Constants.Instance.LoadPurchases ();

		isMultiplayer = false;
		matchDone = false;
		isOpponentReady = false;
		isSelfReady = false;

		// Destroys the last opponent photo; the local player's photo is reused as it stands.
		if(OpponentProfilePhoto)	Destroy(OpponentProfilePhoto);
		if(PlayerProfilePhoto) LevelUp.Instance.MainPlayerMaterial.mainTexture = PlayerProfilePhoto;
		hasLoadedPhoto = false;

		// Also scales the coin reward that GameController pays for a won game.
		NPCController.speedOfMovement = Random.Range(3f,15f);

		// Both IDs are new random strings on every Start.
		currentPlayerID = new PlayerID();
		string playerName = "You";
		if (PlayerPrefs.HasKey("PlayerName22")) {
			playerName = PlayerPrefs.GetString("PlayerName22");
		}
		currentPlayerID.playerName = playerName;
		currentPlayerID.playerID = GenerateRandomID();

		opponentPlayerID = new PlayerID();
		// opponentPlayerID must exist before AllocateNewNPCName writes its name.
		AllocateNewNPCName();
		opponentPlayerID.playerID = GenerateRandomID();



		LevelUp.Instance.OpponentPlayerMaterial.mainTexture = BotProfileImg;

		Instance = this;
	}

	public void PlayerAuthenticated(){
		// Saved under the key that Start reads back.
		PlayerPrefs.SetString("PlayerName22",currentPlayerID.playerName);
		PlayerPrefs.Save();

		print("My Data "+currentPlayerID.ToStringFormat());

		LevelUp.Instance.mainPlayerText.text = currentPlayerID.playerName;

		LoadScores();
	}




	public void LoadScores(){
	}

	public void ScoresLoaded(){
	}

	public void inviteRequestReceived(){
		Debug.Log("inviteRequestWasReceived. ");
	}

	public void ShowMatchMaker(){
		// The matchmaker asks for exactly two players.
		GameCenterMultiplayerBinding.showMatchmakerWithMinMaxPlayers(2,2);
	}


	public void SendMyProfilePhoto(){
		GameCenterMultiplayerBinding.sendRawMessageToAllPeers(gameObject.name,"GetOpponentProfilePhoto",sendThisImage.EncodeToPNG(),true);
	}

	public static void GetOpponentProfilePhoto(byte[] imageData){
		print("received : "+imageData.Length);
		// LoadImage resizes the texture to the decoded image, so 200 is only the starting size.
		OpponentProfilePhoto = new Texture2D(SizeOfImage,SizeOfImage);
		OpponentProfilePhoto.LoadImage(imageData);
		LevelUp.Instance.OpponentPlayerMaterial.mainTexture = OpponentProfilePhoto;
		imageData = null;
		System.GC.Collect();
	}

	public void Set_False_canMainPlayerHitFirst(){
		canMainPlayerHitFirst = false;
		hasSuperControl = false;
	}

	public void Set_True_canMainPlayerHitFirst(){
		canMainPlayerHitFirst = true;
		hasSuperControl = true;
	}

	public bool matchDone;

	public void MatchMakerSuccess(){
		// Clears the ready flags and blocks input before the wait screen is shown; data goes out
		// ten seconds later.
		isOpponentReady = false;
		isSelfReady = false;
		matchDone = true;
		isMultiplayer = true;
		InputX.Enabled = false;
		WaitingForOtherPlayer.Instance.ShowWaitLoader();
		Invoke("DataSend",10f);
	}
	
	private void AllocateControls(){

		LevelUp.Instance.oppPlayerText.text = opponentPlayerID.playerName;

		// Only the side whose ID value is larger chooses who serves and tells the peer;
		// the other side waits for that message.
		if(PlayerIdToInt(currentPlayerID.playerID) > PlayerIdToInt(opponentPlayerGameCenterIdentifier)){
			// 500 of the 1000 possible values are even, so each side serves first about half the
			// time.
			if(Random.Range (0, 1000)%2==0){
				canMainPlayerHitFirst = true;
				hasSuperControl = true;
				// Each branch sends the opposite setter, so the peer ends up with the opposite
				// flags.
				GameCenterMultiplayerBinding.sendMessageToAllPeers(gameObject.name,"Set_False_canMainPlayerHitFirst",null,true);
			} else {
				hasSuperControl = false;
				canMainPlayerHitFirst = false;
				GameCenterMultiplayerBinding.sendMessageToAllPeers(gameObject.name,"Set_True_canMainPlayerHitFirst",null,true);
			}
		}
		// Both sides reach this point, the deciding side and the waiting side.
		WaitingForOtherPlayer.Instance.HideWaitLoader();
		_AllScreenManager.Instance.SetScreen(_AllScreenManager.ScreenType.LevelUp);
	}
	
	private void DataSend(){
		SendMyName();
		Invoke("SendMyProfilePhoto",1f);
	}

	private void SendMyName(){
		// The peer splits on the newline, taking part 0 as the name and part 1 as the ID.
		GameCenterMultiplayerBinding.sendMessageToAllPeers(gameObject.name,"GetOpponentName",currentPlayerID.playerName + "\n" + currentPlayerID.playerID,true);
	}

	private void OpponentAllocation(){
		// Polls every second until matchDone is set, then allocates controls.
		if (!matchDone) {
			Invoke("OpponentAllocation", 1f);
		} else {
			AllocateControls();
		}
	}

	private void GetOpponentName(string data){
		string[] nameIdentity = data.Split ('\n');
		opponentPlayerID.playerName = nameIdentity[0];
		opponentPlayerGameCenterIdentifier = opponentPlayerID.playerID = nameIdentity[1];
		print ("New Update :: "+ opponentPlayerID.playerName+","+opponentPlayerGameCenterIdentifier);
		if (!matchDone) {
			Invoke("OpponentAllocation", 1f);
		} else {
			AllocateControls();
		}
	}

	public bool isOpponentReady = false;
	public bool isSelfReady = false;

	public void SendImReady(){
		isSelfReady = true;
		GameCenterMultiplayerBinding.sendMessageToAllPeers(gameObject.name,"ExecuteImReadyInRemote",null,true);
	}

	private void ExecuteImReadyInRemote(){
		isOpponentReady = true;

		// Control is enabled here only if this side has super control and has already sent its own
		// ready message.
		if(hasSuperControl && isSelfReady){
			LevelUp.Instance.EnableControlIfHasSuperControl();
		}
	}

	/// <summary>
	/// Weighs each character by its place, so IDs with the same characters in another order give
	/// different values, for example "12" gives 1569 and "21" gives 1599.
	/// </summary>
	private int PlayerIdToInt(string ID){
		int count = 0;
		for (int i = 0; i < ID.Length; i++) {
			// Int arithmetic wraps on overflow, which 24-character IDs reach, but both devices
			// wrap the same way and so agree on which value is larger.
			count = count * 31 + ID[i];
		}
		return count;
	}

	private void BothAreReadyStartGame(){
		LoadingScreen.LoadLevel("MainGameScene");
	}
}
