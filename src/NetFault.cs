/*
 * Any trigger entry counts as a net fault and scores for the last hitter's opponent.
 */
using UnityEngine;

public class NetFault : MonoBehaviour {

	void OnTriggerEnter(){
		GameController.Instance.NetFault();
	}
}
