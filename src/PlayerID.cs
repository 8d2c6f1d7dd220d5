/*
 * A player's name and ID, shown joined as "name : id".
 */
using UnityEngine;

[System.Serializable]
public class PlayerID {

	public string playerName;
	public string playerID;

	public string ToStringFormat(){
		return playerName + " : " + playerID;
	}
}
