using UnityEngine;

/// <summary>
/// Exposes a static freeze callback that other code can assign and invoke.
/// </summary>
public class FreezeTime : MonoBehaviour {


	public delegate void DoFreeze(bool _do);
	public static DoFreeze doFreeze;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
