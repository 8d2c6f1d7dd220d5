/*
 * Any trigger entry toggles the main player's hit permission through the linked controller.
 */
using UnityEngine;

public class MainPlayerCollider : MonoBehaviour {

	public NetAndTurnController netTurnController;
	
	void OnTriggerEnter(){
		netTurnController.ToggleMainPlayerCanControl();
	}
}
