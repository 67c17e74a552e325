/*
 * For objects tagged Enemy or enemy, plays the idle clip at start, then each frame starts the
 * hoMove component once the object named Bull is within 30 units.
 */
using UnityEngine;

public class startrunning : MonoBehaviour {
	public float distance;
	private bool run;
	[HideInInspector]
	public Animator anim;

	public AnimationClip idleanim;

	void Start () 
	{
		if (gameObject.tag.Equals ("Enemy") || gameObject.tag.Equals ("enemy")) {
			anim = GetComponent<Animator>();
			anim.Play (idleanim.name);
		}
	}

	void Update () {
		if (gameObject.tag.Equals ("Enemy") || gameObject.tag.Equals ("enemy")) {
			distance = Vector3.Distance (transform.position, GameObject.Find ("Bull").transform.position);
			// run is never reset, so StartMove is called at most once per object.
			if (distance < 30f & !run) {
				run = true;
				gameObject.GetComponent<hoMove> ().StartMove();
			}
		}
	}
}
