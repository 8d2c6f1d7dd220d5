/*
 * Reports network reachability, where only NotReachable counts as offline.
 */
using UnityEngine;
using Prime31;


public class StoreKitGUIManager : MonoBehaviourGUI
{
	

	#region UnityEngine methods

    public static bool isConnectedToNetwork() {
        if (Application.internetReachability==NetworkReachability.NotReachable) {
            return false;
        }
        return true;
    }

	#endregion
}
