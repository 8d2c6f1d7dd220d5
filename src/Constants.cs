/*
 * Holds the score and power-ball count in the static Purchases, written to PlayerPrefs by AddScore
 * and SavePowerBallData and read back by LoadPurchases, 0 when never saved; Init reads the sound
 * switch.
 */
using UnityEngine;

[System.Serializable]
public class Purchases {

	public int score;
	public int powerBalls;

	public void AddScore(int points){
		score += points;
		PlayerPrefs.SetInt("Score",score);
		PlayerPrefs.Save();
	}

	public void SavePowerBallData(){
		PlayerPrefs.SetInt("PowerBalls",powerBalls);
		PlayerPrefs.Save();
	}
}

public class Constants : MonoBehaviour {

	public static Constants Instance;

	public static bool isSoundOn = true;
	public static Purchases purchases = new Purchases();

	void Awake(){
		Instance = this;
	}

	public void Init(){
		// Sound is on until the player turns it off.
		isSoundOn = PlayerPrefs.GetInt("SoundOn",1) == 1;
	}

	public void LoadPurchases(){
		purchases = new Purchases();
		purchases.score = PlayerPrefs.GetInt("Score");
		purchases.powerBalls = PlayerPrefs.GetInt("PowerBalls");
	}
}
