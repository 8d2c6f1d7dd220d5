using UnityEngine;

public class PowerShotController : MonoBehaviour {

	public static PowerShotController Instance;

	public bool isPowerShot = false;

	void Awake(){
		Instance = this;
	}

	/// <summary>
	/// Spends one saved power ball to make the player's next hit twice as fast.
	/// </summary>
	public void PowerShot(){
		if(isPowerShot || Constants.purchases.powerBalls <= 0) return;
		Constants.purchases.powerBalls --;
		isPowerShot = true;
		BallController.Instance.ballTheme.SetPower();
	}

	public void ResetMe(){
		isPowerShot = false;
	}
}
