/*
 * Caches the Animator on enable. PlayDieAnimation turns off this object's TSSimpleCar and
 * TSTrafficAI components and plays the Die state.
 */
using UnityEngine;

public class CivilianAnimatin : MonoBehaviour {

	public Animator anim;

	// Use this for initialization
	void Start () {

	}
	
	void OnEnable () {
		anim = GetComponent<Animator>();
	}

	void Update () {
	
	}

	public void PlayDieAnimation() {
		GetComponent<TSSimpleCar>().enabled=false;
		GetComponent<TSTrafficAI>().enabled=false;
		anim.Play("Die");
	}
}
