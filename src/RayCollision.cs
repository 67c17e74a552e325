using UnityEngine;

/// <summary>
/// On the bull: a short ray forward finds the thing it runs into. A hit thing plays its die or
/// explode animation, adds to the score and is handed to ThingsCollisionWithObjectType_.
/// </summary>
public class RayCollision : MonoBehaviour {

	public delegate void ThingsCollisionWithObjectType(GameObject collisionObject);
	public static event ThingsCollisionWithObjectType ThingsCollisionWithObjectType_;
	public static int score;
	public float rayLength = 2f;
	public int pointsPerHit = 10;
	private RaycastHit hit;

	void Update () {
		if (!Physics.Raycast (transform.position, transform.forward, out hit, rayLength)) return;
		GameObject thing = hit.collider.gameObject;
		if (thing.tag == "civilian") {
			thing.GetComponent<CivilianAnimatin> ().PlayDieAnimation ();
		} else if (thing.tag == "TrafficCar") {
			thing.GetComponent<CarAnimation> ().PlayDestroyAnimation ();
		} else if (thing.tag != "bike" && thing.tag != "hunter_parent") {
			return;
		}
		score += pointsPerHit;
		if (ThingsCollisionWithObjectType_ != null) {
			ThingsCollisionWithObjectType_ (thing);
		}
	}
}
