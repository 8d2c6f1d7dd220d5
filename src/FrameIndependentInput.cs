/*
 * Prints the real time since startup at most once every 0.05 real seconds, checking on each
 * physics step.
 */
using UnityEngine;

public class FrameIndependentInput : MonoBehaviour {
	
	private float TimeSinceLastInput;
	private float inverseTPS;
	
	private float TPS = 50f;

	// Use this for initialization
	void Start () {

		// Overrides the field's initial 50, so inverseTPS becomes 1/20 = 0.05 seconds.
		TPS = 20f;

		Application.targetFrameRate = 60;
		inverseTPS = 1f/TPS;

	}
	
	// Update is called once per frame
	void FixedUpdate () {
		Process();

	}


	void Update(){
		

	}

	private void TimeUpdate(){
		print ("Real Time : "+Time.realtimeSinceStartup);
	}


	private void Process()
	{
		float now = Time.realtimeSinceStartup;
		if (now - TimeSinceLastInput >= inverseTPS) {
			TimeSinceLastInput = now;
			TimeUpdate();
		}
	}

}
