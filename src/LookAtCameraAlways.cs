/*
 * Turns this object to face the main camera every frame. Awake caches the camera, takes the
 * TrailRenderer on the grandparent and hides the parent. Each later enable copies this renderer's
 * shared material onto that trail.
 */
using UnityEngine;

[AddComponentMenu("Game Tools/Add Always Look At Camera")]
public class LookAtCameraAlways : MonoBehaviour {

	Transform MainCameraTransform;
	Transform myTransform;

	TrailRenderer trailRenderer;

	void Awake () {
		MainCameraTransform  = Camera.main.transform;
		myTransform = transform;
		trailRenderer = transform.parent.parent.GetComponent<TrailRenderer>();
		transform.parent.gameObject.SetActive(false);

	}

	void OnEnable () {
		trailRenderer.material = renderer.sharedMaterial;
	}
	
	// Update is called once per frame
	void Update () {
		myTransform.LookAt(MainCameraTransform);
	}
}
