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
		Vector3 toRetu = Vector3.zero;
		Vector3 MainPlrPos = MainPlayerTransform.position;
		HitParameters hp = BallController.Instance.hitParameters;
		toRetu.x = -MainPlrPos.x/hp.width;
		toRetu.y = hp.Center.y + 1f;
		toRetu.z = Random.Range(1f,6f);
		return toRetu;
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
		Transform tr = myTransform;
		Vector3 ss = BallController.Instance.StartPosition;
		Vector3 sp = BallController.Instance.BouncePosition;
		// A vertical line in x has no finite slope, so the target is the bounce x.
		if(sp.x - ss.x == 0) {
			LerpPoint = new Vector3(sp.x,tr.position.y,tr.position.z);
			return;
		}
		float m = (sp.z- ss.z)/(sp.x-ss.x);
		// A zero slope never reaches this z, so the NPC holds its position.
		if(m == 0 || float.IsNaN(m)) {
			LerpPoint = tr.position;
			return;
		}
		float c = sp.z - m * sp.x;

		float x = (tr.position.z - c)/m;

		LerpPoint = new Vector3(x,BallTransform.position.y,tr.position.z);
	}
	
}
