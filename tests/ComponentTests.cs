/*
 * Each fact drives one component through the Host simulation of the engine, checking input gating,
 * the tick log rate, ground texture choice, the power glow, pausing, reachability and gizmo
 * drawing. Every fact except the reachability one starts from Play.Menu or Play.Game, which clear
 * PlayerPrefs and reset the static input, time and match flags. The facts share static state,
 * which is why Play turns off parallel runs.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ComponentTests {

	[Fact]
	public void InputXReportsNothingWhileDisabled(){
		Play.Menu();
		// One touch slot is supplied so that touchCount reads 1 once input is enabled again.
		Host.touches = new Touch[1];
		Host.Press(0);
		Host.Press(KeyCode.Space);
		InputX.Enabled = false;
		// The press and key are down, but with input disabled every query reads as empty: null
		// touches, a count of zero and false for each button and key.
		Assert.Equal(new object[]{ null, 0, false, false, false, false }, new object[]{ InputX.touches, InputX.touchCount, InputX.GetMouseButton(0), InputX.GetMouseButtonDown(0), InputX.GetKey(KeyCode.Space), InputX.GetKeyDown(KeyCode.Space) });
		InputX.Enabled = true;
		// Enabling input again in the same frame still reports both presses as Down, so disabling
		// hid them rather than consuming them.
		Assert.Equal(new object[]{ 1, true, true }, new object[]{ InputX.touchCount, InputX.GetMouseButtonDown(0), InputX.GetKeyDown(KeyCode.Space) });
		Host.Step(Scenes.FrameTime);
		Assert.False(InputX.GetMouseButtonDown(0));
		// Host input is static, so the presses and touches are released here to keep them from
		// reaching later facts.
		Host.Release(0);
		Host.Release(KeyCode.Space);
		Host.touches = new Touch[0];
	}

	[Fact]
	public void FrameIndependentInputTicksAtMostTwentyTimesASecond(){
		Play.Menu();
		new GameObject("Ticks").AddComponent<FrameIndependentInput>();
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		Host.Run(5);
		Console.SetOut(console);
		// Five seconds at no more than twenty ticks a second gives at most 100 "Real Time" lines;
		// the lower bound of 60 leaves room for slower frames.
		Assert.InRange(printed.ToString().Split('\n').Count(l => l.StartsWith("Real Time")), 60, 100);
	}

	[Fact]
	public void GroundKeepsTheChosenTextureAndReleasesTheRest(){
		Play.Menu();
		// The index is set before the scene loads so the handler reads 1 when it starts.
		PlayerGroundSelection.IndexOfPlayGround = 1;
		Host.Load("MainGameScene");
		GroundTextureHandler ground = GameObject.Find("Ground").GetComponent<GroundTextureHandler>();
		// The array is cloned because the handler nulls entries of its own array.
		Texture2D[] textures = (Texture2D[])ground.groundTextures.Clone();
		Host.Step(Scenes.FrameTime);
		// The selection changes after the first frame, and the next assertion shows the chosen
		// texture stays on the material.
		PlayerGroundSelection.IndexOfPlayGround = 0;
		Assert.Same(textures[1], ground.groundMaterial.mainTexture);
		Assert.Equal(new Texture2D[]{ null, textures[1], null }, ground.groundTextures);
		// Unity's bool conversion of an Object gives false for a destroyed object, so the unchosen
		// texture was released.
		Assert.False(textures[0]);
	}

	[Fact]
	public void BillboardStartsHiddenFacesTheCameraAndLendsTheTrailItsMaterial(){
		Play.Game();
		BallController ball = BallController.Instance;
		Assert.False(ball.ballTheme.powerLook.activeSelf);
		ball.ballTheme.SetPower();
		Host.Step(Scenes.FrameTime);
		GameObject glow = GameObject.Find("PowerGlow");
		// After one frame the glow's forward axis points from the glow toward the main camera.
		Assert.Equal((Camera.main.transform.position - glow.transform.position).normalized, glow.transform.forward);
		// Assert.Same requires the trail to use the very material instance of the glow's renderer.
		Assert.Same(glow.GetComponent<Renderer>().material, ball.GetComponent<TrailRenderer>().material);
	}

	[Fact]
	public void PauseAfterTheFirstSecondSavesAndShowsThePauseScreenOnce(){
		Play.Menu();
		LoadingScreen.LoadLevel("MainGameScene");
		Host.Run(0.5f);
		Constants.isSoundOn = false;
		Constants.purchases.powerBalls = 4;
		// This pause falls within the first second, so sound off silences the listener but the
		// changed power ball count is not yet saved.
		Host.Pause(true);
		Assert.Equal(0, AudioListener.volume);
		Assert.NotEqual(4, PlayerPrefs.GetInt("PowerBalls"));
		// At 1.2 seconds a pause saves PowerBalls, stops time and shows the panel.
		Host.Run(0.7f);
		Host.Pause(true);
		Assert.Equal(4, PlayerPrefs.GetInt("PowerBalls"));
		Assert.Equal(0, Time.timeScale);
		Assert.True(GameObject.Find("PauseScreen").GetComponent<PauseScreenHandle>().panel.activeSelf);
		// Once time is put back to 1, another pause leaves it at 1, so the pause screen is not
		// shown again.
		Time.timeScale = 1;
		Host.Pause(true);
		Assert.Equal(1, Time.timeScale);
		// The sound flag is static, so it is restored for later facts.
		Constants.isSoundOn = true;
	}

	[Fact]
	public void NetworkIsConnectedUnlessUnreachable(){
		Application.internetReachability = NetworkReachability.NotReachable;
		// Only NotReachable counts as offline; a carrier data connection counts as connected.
		Assert.False(StoreKitGUIManager.isConnectedToNetwork());
		Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
		Assert.True(StoreKitGUIManager.isConnectedToNetwork());
	}

	[Fact]
	public void TargetGizmoIsARedTranslucentSphereAtTheObject(){
		Play.Menu();
		new GameObject("Target").AddComponent<TargetPointGizmos>().transform.position = new Vector3(1, 2, 3);
		Host.DrawGizmos();
		// The last recorded sphere is a tuple of centre, radius and colour: radius 0.3 in red at
		// 30% alpha, centred on (1, 2, 3).
		Assert.Equal((new Vector3(1, 2, 3), 0.3f, new Color(1, 0, 0, 0.3f)), Gizmos.spheres.Last());
	}
}
