/*
 * Any trigger entry toggles the opponent's hit permission through the linked NetAndTurnController
 * once it is enabled.
 */
using UnityEngine;

public class OpponentPlayerCollider : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	public NetAndTurnController netTurnController;
	
	void OnTriggerEnter(){
		netTurnController.ToggleOpponentPlayerCanControl();
	}
}
