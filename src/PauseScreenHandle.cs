/*
 * Pauses by showing the panel, setting isActive and stopping scaled time.
 */
using UnityEngine;

public class PauseScreenHandle : MonoBehaviour {

	public bool isActive = false;

	public GameObject panel;

	public void InitPause(){
		isActive = true;
		panel.SetActive(true);
		Time.timeScale = 0;
	}
}
