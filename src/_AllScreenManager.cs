using UnityEngine;

public class _AllScreenManager : MonoBehaviour {

	public static _AllScreenManager Instance;

	public enum ScreenType { LevelUp }

	/// <summary>
	/// One object a screen, in the order of ScreenType.
	/// </summary>
	public GameObject[] screens;

	void Awake(){
		Instance = this;
	}

	public void SetScreen(ScreenType type){
		for(int i = 0; i < screens.Length; i++){
			screens[i].SetActive(i == (int)type);
		}
	}
}
