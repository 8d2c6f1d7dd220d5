/*
 * Draws a translucent red sphere of radius 0.3 at this object's position in the scene view.
 */
using UnityEngine;

public class TargetPointGizmos : MonoBehaviour {

	void OnDrawGizmos () {
		Gizmos.color = new Color(1f,0f,0f,0.3f);
		Gizmos.DrawSphere(transform.position,0.3f);
	}
	
}
