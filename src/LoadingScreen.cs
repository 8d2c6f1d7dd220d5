/*
 * Hands a scene name straight to Application.LoadLevel.
 */
using UnityEngine;

public class LoadingScreen : MonoBehaviour {

	public static void LoadLevel(string name){
		Application.LoadLevel(name);
	}
}
