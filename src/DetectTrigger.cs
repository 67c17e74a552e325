/*
 * When a trigger collider tagged civilian, bike, TrafficCar, hunter or Enemy enters, shrinks the
 * health bar once through canvasObj. The delay coroutine does the same after waitTime seconds of
 * scaled time.
 */
using UnityEngine;
using System.Collections;



public class DetectTrigger : MonoBehaviour {

    public CanvasManager canvasObj;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
		}

    IEnumerator delay(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        canvasObj.decreaseHealthBar();
    }


	void OnTriggerEnter (Collider other)
	{
		if ((other.gameObject.tag == "civilian") || (other.gameObject.tag == "bike") 
			|| (other.gameObject.tag == "TrafficCar") || (other.gameObject.tag == "hunter")
						||(other.gameObject.tag == "Enemy")) {
			canvasObj.decreaseHealthBar();
			if (Constants.AttackCheck) {
			}
		}
	}
}
