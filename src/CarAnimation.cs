using UnityEngine;

public class CarAnimation : MonoBehaviour {

	public Animator anim;
	public GameObject fire;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnEnable() {
		// The Animator is fetched again on every enable.
		anim = GetComponent<Animator>();
	}

	public void PlayDestroyAnimation() {
		// Both traffic scripts are turned off so they stop moving the car while the explosion clip
		// plays.
		GetComponent<TSSimpleCar>().enabled=false;
		GetComponent<TSTrafficAI>().enabled=false;
		anim.Play("explode_car_1");
	}

	public void carDestroyed() {
	}

}
