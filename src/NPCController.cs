using UnityEngine;

public class NPCController : MonoBehaviour {

	public PlayerController plrController;

	Transform myTransform;

	public Transform BallTransform;

	public Renderer canHitBoundsReference;

	Transform MainPlayerTransform;

	public static float speedOfMovement = 5;


	void Start(){
		enabled = false;
		myTransform = transform;
		Invoke("PostStart",0.5f);
	}

	void PostStart () {
		if(!plrController.isNPC){
			Destroy(this);
			return;
		}
		BallTransform = BallController.Instance.transform;
		MainPlayerTransform = GameObject.Find ("Player").transform;
	}

	void OnEnable () {
		CalculatePointToLerp();
	}

	Vector3 LerpPoint;
	
	// Update is called once per frame
	void Update () {

		LerpPoint.y = BallTransform.position.y;

		// Keeps the target at least 0.5 high so the NPC does not sink toward the ground with a low
		// ball.
		if(LerpPoint.y < 0.5f) LerpPoint.y = 0.5f;

		myTransform.position = Vector3.MoveTowards(myTransform.position,LerpPoint,Time.deltaTime * speedOfMovement);


		if(canHitBoundsReference.bounds.Contains(BallTransform.position)){
			plrController.NPC_HitWithParameters(CalculateHitDirection(),CalculateHitSpeed());
		}

	}

	/// <summary>
	/// Aims x at the mirror of the main player's position scaled by the hit width, sending the ball
	/// away from them.
	/// </summary>
	private Vector3 CalculateHitDirection(){
		Vector3 direction = Vector3.zero;
		HitParameters hp = BallController.Instance.hitParameters;
		direction.x = -MainPlayerTransform.position.x/hp.width;
		direction.y = hp.Center.y + 1f;
		direction.z = Random.Range(1f,6f);
		return direction;
	}

	private float CalculateHitSpeed(){
		return Random.Range(1f,6f);
	}

	/// <summary>
	/// Extends the ball's line through start and bounce to find where it crosses this NPC's z, and
	/// uses that as the target x. Before Start there is no cached transform, and nothing to aim for.
	/// </summary>
	private void CalculatePointToLerp(){
		if(!BallController.Instance || !myTransform)return;
		Vector3 start = BallController.Instance.StartPosition;
		Vector3 bounce = BallController.Instance.BouncePosition;
		// A vertical line in x has no finite slope, so the target is the bounce x.
		if(bounce.x - start.x == 0) {
			LerpPoint = new Vector3(bounce.x,myTransform.position.y,myTransform.position.z);
			return;
		}
		float m = (bounce.z- start.z)/(bounce.x-start.x);
		// A zero slope never reaches this z, so the NPC holds its position.
		if(m == 0 || float.IsNaN(m)) {
			LerpPoint = myTransform.position;
			return;
		}
		float c = bounce.z - m * bounce.x;

		float x = (myTransform.position.z - c)/m;

		LerpPoint = new Vector3(x,BallTransform.position.y,myTransform.position.z);
	}
	
}
