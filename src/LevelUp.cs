using UnityEngine;

public class LevelUp : MonoBehaviour {

	public static LevelUp Instance;

	public TextMesh oppPlayerText;
	public TextMesh mainPlayerText;

	public Material MainPlayerMaterial;
	public Material OpponentPlayerMaterial;

	void Awake(){
		Instance = this;
	}

	/// <summary>
	/// Turns input back on, which MatchMakerSuccess turned off, on the side that decides.
	/// </summary>
	public void EnableControlIfHasSuperControl(){
		if(MultiplayerCode.hasSuperControl){
			InputX.Enabled = true;
		}
	}
}
