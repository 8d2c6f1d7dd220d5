/*
 * Each fact loads the Menu scene and drives MultiplayerCode by direct calls or SendMessage.
 * Outgoing peer messages are read from the list GameCenterMultiplayerBinding records. The facts
 * cover start-up state, player names and pictures, the match handshake, the choice of who serves
 * and the ready exchange that loads the game.
 */
using System;
using System.Linq;
using Prime31;
using UnityEngine;
using Xunit;

public class MenuTests {
	static MultiplayerCode Code { get { return MultiplayerCode.Instance; } }
	/// <summary>
	/// Each recorded send is an array of target object, method name, payload and a flag.
	/// </summary>
	static object[] LastSent { get { return GameCenterMultiplayerBinding.sent.Last(); } }

	[Fact]
	public void MenuStartResetsCountersAndLoadsNamesAndPictures(){
		// A leftover win count shows that menu start resets it.
		GameController.win1 = 3;
		Play.Menu(powerBalls: 2);
		Assert.Equal(0, GameController.win1);
		Assert.Equal(2, Constants.purchases.powerBalls);
		Assert.True(Constants.isSoundOn);
		Assert.Equal("You", MultiplayerCode.currentPlayerID.playerName);
		// The player ID is five groups of four digits joined by underscores.
		Assert.Matches(@"^\d{4}(_\d{4}){4}$", MultiplayerCode.currentPlayerID.playerID);
		Assert.Equal(MultiplayerCode.opponentPlayerID.playerName, LevelUp.Instance.oppPlayerText.text);
		// The opponent's name appears as a line of the names file and on the opponent text.
		Assert.Contains(MultiplayerCode.opponentPlayerID.playerName + "\n", Code.playerNameData.text);
		Assert.InRange(NPCController.speedOfMovement, 3, 15);
		Assert.Same(Code.BotProfileImg, LevelUp.Instance.OpponentPlayerMaterial.mainTexture);
	}

	[Fact]
	public void SignedInNameIsShownAndReadBackByTheNextStart(){
		Play.Menu();
		MultiplayerCode.currentPlayerID.playerName = "Ann";
		Code.PlayerAuthenticated();
		Assert.Equal("Ann", LevelUp.Instance.mainPlayerText.text);
		// PlayerPrefs are not cleared on this reload, so the next start reads "Ann" back.
		Host.Load("Menu");
		Host.Step(Scenes.FrameTime);
		Assert.Equal("Ann", MultiplayerCode.currentPlayerID.playerName);
	}

	[Fact]
	public void NamesFileWithCrlfAndFinalNewlineGivesCleanNames(){
		Play.Menu();
		Host.Load("Menu");
		// The names asset is replaced before the reloaded menu's first frame, so start parses
		// these CRLF lines.
		GameObject.Find("MultiplayerCode").GetComponent<MultiplayerCode>().playerNameData = new TextAsset("Ann\r\nBob\r\n");
		Host.Step(Scenes.FrameTime);
		// Forty draws reduce to exactly Ann and Bob, so no name keeps a carriage return and no
		// empty name comes from the final newline.
		string[] names = Enumerable.Range(0, 40).Select(i => { Code.AllocateNewNPCName(); return MultiplayerCode.opponentPlayerID.playerName; }).Distinct().OrderBy(n => n).ToArray();
		Assert.Equal(new[]{ "Ann", "Bob" }, names);
	}

	[Fact]
	public void MatchHandshakeSendsNameAndPhotoThenTheLargerIdDecidesTheServe(){
		Play.Menu();
		Code.ShowMatchMaker();
		Assert.Equal(new[]{ 2, 2 }, GameCenterMultiplayerBinding.matchmakerRequests.Last());
		Code.MatchMakerSuccess();
		Assert.False(InputX.Enabled);
		Assert.True(WaitingForOtherPlayer.Instance.loader.activeSelf);
		// After 10.01 seconds my name and ID are sent joined by a newline, with the flag true.
		Host.Run(10.01f);
		PlayerID me = MultiplayerCode.currentPlayerID;
		Assert.Equal(new object[]{ "MultiplayerCode", "GetOpponentName", me.playerName + "\n" + me.playerID, true }, LastSent);
		Host.Run(1);
		Assert.Equal("GetOpponentProfilePhoto", LastSent[1]);
		// One second later the PNG of sendThisImage is sent as the payload.
		Assert.Same(Code.sendThisImage.EncodeToPNG(), LastSent[2]);

		// With my ID 2 above the peer's 1, this side decides and sends the opposite of its own
		// serve flag.
		me.playerID = "2";
		Code.gameObject.SendMessage("GetOpponentName", "Bea\n1");
		Assert.Equal("Bea", LevelUp.Instance.oppPlayerText.text);
		Assert.Equal(MultiplayerCode.canMainPlayerHitFirst ? "Set_False_canMainPlayerHitFirst" : "Set_True_canMainPlayerHitFirst", LastSent[1]);
		Assert.False(WaitingForOtherPlayer.Instance.loader.activeSelf);
		// The reply also hides the loader and shows the first screen.
		Assert.True(GameObject.Find("ScreenManager").GetComponent<_AllScreenManager>().screens[0].activeSelf);
	}

	[Fact]
	public void IdsWithTheSameDigitsInAnotherOrderStillLetOneSideDecide(){
		Play.Menu();
		Code.MatchMakerSuccess();
		MultiplayerCode.currentPlayerID.playerID = "21";
		int sent = GameCenterMultiplayerBinding.sent.Count;
		// IDs 21 and 12 use the same digits, yet exactly one message is sent, so one side still
		// decides.
		Code.gameObject.SendMessage("GetOpponentName", "Bea\n12");
		Assert.Equal(sent + 1, GameCenterMultiplayerBinding.sent.Count);
		// A payload with no newline has no ID part and throws IndexOutOfRangeException.
		Assert.Throws<IndexOutOfRangeException>(() => Code.gameObject.SendMessage("GetOpponentName", "Bea"));
	}

	[Fact]
	public void ReceivedPhotoTakesThePngSize(){
		Play.Menu();
		// The received PNG is decoded at its own size, 8 pixels wide, and put on the opponent
		// material.
		MultiplayerCode.GetOpponentProfilePhoto(Code.sendThisImage.EncodeToPNG());
		Assert.Equal(8, MultiplayerCode.OpponentProfilePhoto.width);
		Assert.Same(MultiplayerCode.OpponentProfilePhoto, LevelUp.Instance.OpponentPlayerMaterial.mainTexture);
	}

	[Theory]
	[InlineData("Set_True_canMainPlayerHitFirst", true)]
	[InlineData("Set_False_canMainPlayerHitFirst", false)]
	public void ReadyExchangeEnablesControlOnlyOnTheDecidingSide(string told, bool decides){
		Play.Menu();
		Code.MatchMakerSuccess();
		// The message from the peer sets canMainPlayerHitFirst.
		Code.gameObject.SendMessage(told);
		Assert.Equal(decides, MultiplayerCode.canMainPlayerHitFirst);
		// A peer's ready before this side's own leaves input off.
		Code.gameObject.SendMessage("ExecuteImReadyInRemote");
		Assert.False(InputX.Enabled);
		Code.SendImReady();
		Assert.Equal("ExecuteImReadyInRemote", LastSent[1]);
		// Once both sides are ready, only the side allowed to hit first gets input.
		Code.gameObject.SendMessage("ExecuteImReadyInRemote");
		Assert.Equal(decides, InputX.Enabled);
		// The start message loads MainGameScene within one frame.
		Code.gameObject.SendMessage("BothAreReadyStartGame");
		Host.Step(Scenes.FrameTime);
		Assert.Equal("MainGameScene", Application.loadedLevelName);
	}
}
