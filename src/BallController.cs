using UnityEngine;

/// <summary>
/// The target half court: Center is the middle of the court at the net, width half its breadth.
/// </summary>
[System.Serializable]
public class HitParameters {
	public float width;
	public Vector3 Center;
}

/// <summary>
/// The power look is an object under the ball, shown while a power shot is in play.
/// </summary>
[System.Serializable]
public class BallTheme {
	public GameObject powerLook;

	public void SetPower(){
		powerLook.SetActive(true);
	}

	public void RevertToNormal(){
		powerLook.SetActive(false);
	}
}

public class BallController : MonoBehaviour {

	public static BallController Instance;

	public Transform myTransform;

	public BallTheme ballTheme;
	public HitParameters hitParameters;

	public Vector3 StartPosition;
	public Vector3 BouncePosition;

	public Vector3 playerServeSpot;
	public Vector3 opponentServeSpot;

	bool isFlying = false;
	bool hasBounced = false;
	float speed;
	float arcHeight;
	float travelled;

	void Start(){
		Instance = this;
		myTransform = transform;
		ResetGame(!MultiplayerCode.canMainPlayerHitFirst);
	}

	/// <summary>
	/// Sends the ball from where it is to a bounce point on the other half of the court: x across
	/// the width, z at direction.z from the net, and an arc of direction.y high.
	/// </summary>
	public void Hit(Vector3 direction, float hitSpeed){
		StartPosition = myTransform.position;
		float side = StartPosition.z > hitParameters.Center.z ? -1f : 1f;
		BouncePosition = new Vector3(hitParameters.Center.x + direction.x * hitParameters.width, 0f, hitParameters.Center.z + side * direction.z);
		speed = hitSpeed;
		arcHeight = direction.y;
		travelled = 0;
		hasBounced = false;
		isFlying = true;
	}

	/// <summary>
	/// Stops the ball at the serve spot of the opponent (true) or of the main player (false).
	/// </summary>
	public void ResetGame(bool opposite){
		isFlying = false;
		myTransform.position = StartPosition = BouncePosition = opposite ? opponentServeSpot : playerServeSpot;
	}

	void Update(){
		if(!isFlying) return;
		travelled += speed * Time.deltaTime;
		Vector3 line = BouncePosition - StartPosition;
		line.y = 0;
		float t = travelled / line.magnitude;
		// One arc down to the bounce, then one more of the same height along the same line.
		float arc = t < 1f ? t : t - 1f;
		Vector3 pos = StartPosition + line * t;
		pos.y = (t < 1f ? StartPosition.y * (1f - t) : 0f) + arcHeight * 4f * arc * (1f - arc);
		if(pos.y < 0) pos.y = 0;
		myTransform.position = pos;

		if(t >= 1f && !hasBounced){
			hasBounced = true;
			GameController.Instance.CheckBallBouncePosition(BouncePosition);
		}

		Bounds ground = GameController.Instance.GroundBoundingBox;
		if(hasBounced && (pos.z > ground.max.z || pos.z < ground.min.z)){
			isFlying = false;
			GameController.Instance.CheckBallMissedPlayer();
		}
	}
}
