/*
 * Every frame casts a one-unit ray from eventPoint, pointing forward and tilted slightly down in
 * eventPoint's local space, and calls hoMove.ChangeSpeed(0) on each frame the ray hits something.
 * When no eventPoint is set, the ray step is skipped. When a collider named MotorBike touches this
 * object, that collider's Animator is switched off.
 */
using UnityEngine;

public class Bikecollision : MonoBehaviour {

	public hoMove hoMove;
	public Transform myBike;
	public Transform player;

	public Transform eventPoint;
	public AudioSource crashSound;


	void Start () {
	}

	void Update () {
		if(eventPoint == null) return;

		Vector3 fwd = eventPoint.TransformDirection(0f,-0.25f,1f);
		RaycastHit hit;
		if (Physics.Raycast(eventPoint.position, fwd, out hit, 1f))
		{
			hoMove.ChangeSpeed(0);
		}
	}
	// Enables and disables the ragdoll modded player
	private void EnableRagdoll (bool active)
	{
		Component[] rigidbodies = player.GetComponentsInChildren (typeof(Rigidbody));
		foreach (Rigidbody rb in rigidbodies) {
			rb.isKinematic = !active;
		}
		Component[] colliders = player.GetComponentsInChildren (typeof(Collider));
		foreach (Collider col in colliders) {
			col.enabled = active;
		}
	}

	void OnCollisionEnter(Collision collision)
	{
		if (collision.collider.gameObject.name.Equals("MotorBike")) {
			Debug.Log ("motohit");
			collision.collider.gameObject.GetComponent<Rigidbody> ().gameObject.GetComponent<Animator> ().enabled = false;
		}

	}


}
