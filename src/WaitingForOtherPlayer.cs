/*
 * Shows or hides the loader object, reached through the static Instance set in Awake.
 */
using UnityEngine;

public class WaitingForOtherPlayer : MonoBehaviour {

	public static WaitingForOtherPlayer Instance;

	public GameObject loader;

	void Awake(){
		Instance = this;
	}

	public void ShowWaitLoader(){
		loader.SetActive(true);
	}

	public void HideWaitLoader(){
		loader.SetActive(false);
	}
}
