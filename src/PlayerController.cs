using UnityEngine;

public class PlayerController : MonoBehaviour {

	public PlayerID currentPlayerId;
	public bool canHit;
	public bool isNPC;

	NPCController npcController;

	/// <summary>
	/// The object named "Player" is this device's player; the other one is the opponent and
	/// serves when the main player does not.
	/// </summary>
	void Start(){
		npcController = GetComponent<NPCController>();
		if(gameObject.name == "Player"){
			currentPlayerId = MultiplayerCode.currentPlayerID;
			canHit = MultiplayerCode.canMainPlayerHitFirst;
		} else {
			currentPlayerId = MultiplayerCode.opponentPlayerID;
			canHit = !MultiplayerCode.canMainPlayerHitFirst;
		}
	}

	void Update(){
		// The bot runs only while it may hit, and only once its PostStart has found the ball.
		if(npcController && npcController.BallTransform) npcController.enabled = canHit;

		if(isNPC || !canHit || !InputX.GetMouseButtonDown(0)) return;
		if(!renderer.bounds.Contains(BallController.Instance.myTransform.position)) return;

		// The tap's place across the screen aims the ball from -1 (left) to 1 (right).
		HitParameters hp = BallController.Instance.hitParameters;
		Vector3 direction = Vector3.zero;
		direction.x = InputX.mousePosition.x / Screen.width * 2f - 1f;
		direction.y = hp.Center.y + 1f;
		direction.z = Random.Range(1f,6f);
		Hit(direction, Random.Range(1f,6f));
	}

	public void NPC_HitWithParameters(Vector3 direction, float speed){
		if(canHit) Hit(direction, speed);
	}

	private void Hit(Vector3 direction, float speed){
		canHit = false;
		GameController.Instance.lastPlayerWhoHitted = currentPlayerId;
		if(!isNPC && PowerShotController.Instance.isPowerShot){
			speed *= 2f;
			PowerShotController.Instance.ResetMe();
		}
		BallController.Instance.Hit(direction, speed);
	}

	public void SetCanHitTrueDelay(){
		Invoke("SetCanHitTrue", 0.5f);
	}

	private void SetCanHitTrue(){
		canHit = true;
	}

	public void ToogleCanHit(){
		canHit = !canHit;
	}
}
