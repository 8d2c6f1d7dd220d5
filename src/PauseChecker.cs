/*
 * Applies the sound setting on every pause and resume. A pause after the first second also saves
 * power-ball data and opens the pause screen if it is not already shown.
 */
using UnityEngine;

public class PauseChecker : MonoBehaviour {

	float TimeStarted;

	public PauseScreenHandle pauseScreen;

	void Start(){
		TimeStarted = Time.time;
	}

	void OnApplicationPause(bool pause){
		AudioListener.volume =  Constants.isSoundOn ? 1 : 0;

		if(Time.time - TimeStarted > 1f){
			if(pause){
				Constants.purchases.SavePowerBallData();
				if(!pauseScreen.isActive){
					if(Time.time != 0) {
						pauseScreen.InitPause();
					}
				}
			}
		}
	}
}
