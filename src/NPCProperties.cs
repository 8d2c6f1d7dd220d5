/*
 * Snaps a target's x to the ball's x on each Movement call once CacheBallTransform has run; any
 * earlier call does nothing.
 */
using UnityEngine;

[ System.Serializable ]
public class NPCProperties {

	public float intelligence = 0;
	public float speed = 0;

	Transform _Ball;
	bool initialized = false;

	public void CacheBallTransform(){
		_Ball = BallController.Instance.myTransform;
		initialized = true;
	}

	public void Movement(Transform target){
		if(!initialized) return;
		Vector3 pos = target.position;
		pos.x = _Ball.position.x;
		target.position = pos;
	}
}
