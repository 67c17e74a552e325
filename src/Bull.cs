/*
 * Moves a CharacterController-driven bull from the CnControls virtual axes and runs a small state
 * machine held in state. Update moves and turns the bull only while state is active. In any other
 * state, a nonzero axis switches it to standing. SitDown, Charge and the three ...Finished methods
 * are the other writers of state. Each frame, animate cross-fades the legacy Animation clip on
 * GorrilaObject that matches the current state. The two raycast methods share the hit field:
 * RayCastWater_Colision fills it and CheckRaycasting reads it.
 */
using UnityEngine;


[RequireComponent(typeof(CharacterController))]
public class Bull : MonoBehaviour {
	public enum BullState
	{ 
		Resting,
		sitting,
		standing,
		active,
		charging
	}	

	public GameObject GorrilaObject;
	new private Animation animation;
	private float finalSpeed;
	private CharacterController character;
	private Vector3 velocity;
	private int hitCount;
	private float distance;
	private  int enemyLayer;
	private GameObject[] List_of_Animals;
	public Camera cam1;
	public Camera cam2;
	public int chek;
	public Vector3 stuff;
	public GameObject camera;
	public float speed = 5;
	public float turnSpeed = 20;
	public float jumpSpeed = 1;
	public AudioSource audiosSource;
	public GameObject BullRunningSound;
	private bool canJump = true;
	private Vector3 moveDirection = Vector3.zero;
	public BullState state = BullState.active;
	public float radius = 5;
	public ParticleSystem Dustt;
	private RaycastHit hit;
	void Start () {
		animation = GorrilaObject.GetComponent<Animation> ();
		character = GetComponent<CharacterController> ();
	}

	 


	public void JumbButton_OnClick(GameObject sender)
	{
		moveDirection.y =jumpSpeed;
		GorrilaObject.GetComponent<Rigidbody> ().AddForce (Vector3.up * 1000f);
		GorrilaObject.GetComponent<Animation> ().Stop ("BullIdle");
		GorrilaObject.GetComponent<Animation> ().Play ("BullRodeo");

	}
	void Update () {
		
		float  v = CnControls.CnInputManager.GetAxis("Vertical");
		float h = CnControls.CnInputManager.GetAxis("Horizontal");

		if (state == BullState.active) {

			// finalSpeed is speed times the vertical axis. For example, speed 5 and v 0.5 give
			// 2.5. The same value moves the bull and sets the dust emission rate, so with v at 0
			// no dust is emitted.
			finalSpeed = speed*v;
			Vector3 forward = transform.forward;
			character.SimpleMove(forward * speed*v);
			transform.Rotate(0, h * turnSpeed * Time.deltaTime, 0);
			if ( Input.GetButtonDown("Jump"))
			{
				// Overwriting v here changes what animate receives this frame: with jumpSpeed 1,
				// the walking clip runs at speed 3.
				v = jumpSpeed;
				GorrilaObject.GetComponent<Rigidbody> ().AddForce (Vector3.up * 5000f);
				GorrilaObject.GetComponent<Animation> ().Play ("BullRodeo");
			}
			Debug.Log ("Speddddddd"+finalSpeed);
			Dustt.emissionRate=finalSpeed;
		} else if ((Mathf.Abs (v) > 0) | (Mathf.Abs (h) > 0)) {
			Debug.Log ("bull is in standing state");
			state = BullState.standing;
		}

		animate (h, v);

	}

	public void SitDown()
	{
		state = BullState.sitting;
	}

	public void Charge()
	{
		state = BullState.charging;
	}

	public void BullSitFindished()
	{
		state = BullState.Resting;
	}

	public void BullStandFindished()
	{
		state = BullState.active;
	}

	public void BullChargingFinished()
	{
		state = BullState.active;
	}

	/// <summary>
	/// Each non-active state cross-fades its clip only when that clip is not already playing, so
	/// calling this every frame does not restart it.
	/// </summary>
	void animate(float h, float v)
	{
		if (state == BullState.Resting) {
			if (!animation.IsPlaying ("BullSeatIdle")) {
				animation.CrossFade ("BullSeatIdle");	
			}
		} else if (state == BullState.sitting) {
			if (!animation.IsPlaying ("BullSitting")) {
				animation ["BullSitting"].speed = 2f;
				animation.CrossFade ("BullSitting");	
			}
		} else if (state == BullState.charging) {
			if (!animation.IsPlaying ("BullCharging")) {
				animation ["BullCharging"].speed = 3f;
				animation.CrossFade ("BullCharging");	
			}
		} else if (state == BullState.standing) {
			if (!animation.IsPlaying ("BullRaising")) {
				animation ["BullRaising"].speed = 3f;
				animation.CrossFade ("BullRaising");	
			}
		} else if (state ==BullState.active) {
			if (Mathf.Abs (v)>0) {
				// Clip speed follows the stick: v 0.5 plays walking at 1.5, and a backward push
				// gives a negative speed.
				animation ["BullWalking"].speed = v * 3f;
				if (!animation.IsPlaying ("BullWalking")) {
					animation.CrossFade ("BullWalking");
					BullRunningSound.gameObject.SetActive(true);
					Dustt.enableEmission=true;

				}
			} else if(h<=0.5&&h>=-0.5){
				if (!animation.IsPlaying ("BullIdle")) {
					animation.CrossFade ("BullIdle");
				}
				BullRunningSound.gameObject.SetActive(false);
				Dustt.enableEmission=false;

			}
		}
	}

	public void TurnRightAnimationEnded()
	{
		transform.Rotate(0, 15, 0);
		print ("Rotated");
	}

	public bool CheckRaycasting() {
		// This performs no raycast of its own. It reads the hit stored by the last
		// RayCastWater_Colision call, which holds no transform before any ray or after a miss.
		if (hit.transform != null && (hit.transform.tag == "Hurdle" || hit.transform.tag == "Enemy" ||hit.transform.tag == "enemy")) {
			GorrilaObject.GetComponent<Animation> ().CrossFade ("Jump");
			return true;
		}
		return false;
	}

	public bool RayCastWater_Colision() {
		// The ray starts 0.45 below the pivot and reaches 2.5 units down, so it only sees ground
		// close beneath the bull.
		var  start = new Vector3(transform.position.x, transform.position.y-0.45f, transform.position.z);
		if (Physics.Raycast(start,transform.TransformDirection(Vector3.down), out hit, 2.5f))
		{
			if (hit.transform.tag == "Death") {

				GorrilaObject.GetComponent<Animation>().CrossFade("Death");
				// Landing on a Death-tagged surface slows the whole game to 70 percent speed.
				// Time.timeScale is global and keeps this value until something else sets it.
				Time.timeScale=.7f;

				return true;
			}
		}
		return false;

	}


	void OnCollisionEnter(Collision collision)
	{

		if (collision.collider.tag == "civilian")
		{
			Debug.Log ("Bull collision  "+collision.collider.tag );	
			GorrilaObject.GetComponent<Rigidbody> ().AddForce (Vector3.up * 5000f);
			GorrilaObject.GetComponent<Animation> ().Play ("BullRodeo");	
		}

	}


}
