/*
 * Moves the object along x at speed units per second, wrapping from endX back to startX, at a
 * fixed y and z.
 */
using UnityEngine;

public class CameraRotator : MonoBehaviour {

	public  float startX = 0;
	private float curX;
	public	float endX = 1000;
	public	float speed = 5;


	void Start () {
		curX = startX;
	}

	void Update(){
		curX += Time.deltaTime * speed;
		if (curX > endX) curX = startX;
		transform.position = new Vector3 (curX, 67.74f, 0);
	}

	


}
