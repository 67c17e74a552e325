using UnityEngine;

public class GameConstant : MonoBehaviour {
	/// <summary>
	/// The current level, starting at 1. It is static so it survives scene loads. NextButtonOnClick
	/// raises it, and GameLevelManager and GameObjectives read it.
	/// </summary>
	public static int LEVEL_NO = 1;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
