/*
 * Waits one second, then finds the two PlayerControllers and takes the one named "Player" as the
 * main player. It also caches the ball and its own transform, then enables itself. The toggle
 * methods forward to ToogleCanHit only while the component is enabled, so trigger hits before Init
 * are ignored.
 */
using UnityEngine;

public class NetAndTurnController : MonoBehaviour {

	public static NetAndTurnController Instance;

	Transform BallTransform;
	Transform myTransform;

	public PlayerController mainPlayerController;
	public PlayerController opponentPlayerController;

	private void Init(){
		enabled = true;
		PlayerController[] plrs = FindObjectsOfType(typeof(PlayerController)) as PlayerController[];
		if(plrs[0].gameObject.name == "Player"){
			mainPlayerController = plrs[0];
			opponentPlayerController = plrs[1];
		} else {
			mainPlayerController = plrs[1];
			opponentPlayerController = plrs[0];
		}
		BallTransform = BallController.Instance.transform;
		myTransform = transform;
		// Cancels every pending Invoke on this component.
		CancelInvoke();
	}

	// Use this for initialization
	void Start () {
		Instance = this;
		enabled = false;
		Invoke("Init",1f);

	}

	void TurnChecker(){

		Invoke("TurnChecker",Random.Range(0.1f,0.2f));
	}

	public void ToggleMainPlayerCanControl(){
		if(enabled) mainPlayerController.ToogleCanHit();
	}

	public void ToggleOpponentPlayerCanControl(){
		if(enabled) opponentPlayerController.ToogleCanHit();
	}
}
