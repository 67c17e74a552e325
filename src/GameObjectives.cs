/*
 * Tracks how many civilians, cars, bikes and hunters the player must still hit in the current
 * level, and ends the level when none remain. initilizeValuesPerLevel sets the counts from
 * GameConstant.LEVEL_NO, and UpdatePanel shows them. While enabled, the object listens to
 * RayCollision.ThingsCollisionWithObjectType_. Each reported object lowers the count for its tag,
 * refreshes the score and checks for completion. Completion hides the controls, unlocks the next
 * level and, two seconds later, shows the level-complete dialogue.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using UnityEngine.Advertisements;


public class GameObjectives : MonoBehaviour {

	
	/// <summary>
	/// A count of -1 or 0 means that objective is already met, since completion needs every count
	/// below 1. Levels only set the counts they use. For example, level 3 sets bikeCount to 3 and
	/// leaves civilians and cars at -1.
	/// </summary>
	public int civilionCount = -1;
	public int carCount = -1 ;
	public int bikeCount = -1;
    private int HunterCount = -1;
    private int totalcivilionCount;
    private int totalcarCount ;
    private int totalbikeCount;
	private int totalHunterCount;
	private bool firstDisplay=true;
	public GameObject objectivesDialouge;
	public Text civilionObjective;
	public Text carObjective;
	public Text bikeObjective;
	public Text HunterObjective;
    public Text currentLevel;
	public AudioClip onclickSound;
	public AudioClip levelCompleteSound;
	public Image[] objectiveImage;
	public Sprite carSprite;
	public Sprite civilianSprite;
	public Sprite bikeSprite;

	public CanvasManager canvasManager;

    private static Dictionary<String, int> an;

    void Start () 
	{
		initilizeValuesPerLevel ();
	}

	void OnEnable()
	{
		RayCollision.ThingsCollisionWithObjectType_ += ThingsCollidedWithObjectType;
		foreach (Image image in objectiveImage) {
			image.enabled = false;
		}
	}


    void Update () 
	{
	}

	public void RestartButtonLevelCompleteOnClick()
	{
		canvasManager.getAudioSource1.PlayOneShot (onclickSound);
		canvasManager.levelCompleteDialogue.gameObject.SetActive (false);
		Application.LoadLevel(Application.loadedLevel);
	}

	public void NextButtonOnClick()
	{
		canvasManager.getAudioSource1.PlayOneShot (onclickSound);
		// Every level loads the Level1 scene. The raised static LEVEL_NO is read again by
		// initilizeValuesPerLevel on Start.
		GameConstant.LEVEL_NO++;
		Application.LoadLevel("Level1");

	}


	public void ThingsCollidedWithObjectType(GameObject collisionObject){
		decreaseCountAccordingtoTag (collisionObject.tag);
		// Retagging after counting means a second report of the same object matches no case in the
		// tag switch, so the object is counted only once.
		collisionObject.transform.tag = "Untagged";
	}


public void initilizeValuesPerLevel(){
	int levelno = GameConstant.LEVEL_NO;
	switch(levelno){
	case 1:
		civilionCount =2;
		carCount =2;
		break;
	case 2:
		carCount = 3;
		bikeCount = 2;
		break;
	case 3:
		bikeCount = 3;
		break;
	case 4:
		civilionCount =3;
		carCount =2;
		break;

	case 5:
		civilionCount=3;
		bikeCount = 2;
		break;
	case 6:
		civilionCount = 5;
		break;
	case 7:
		carCount = 3;
		bikeCount = 3;
		break;
	case 8:
		civilionCount = 2;
		carCount = 2;
		bikeCount=2;
		break;
	case 9:
		bikeCount=5;
		break;
	case 10:
		carCount = 5;
		bikeCount = 5;
		civilionCount = 5;
		break;
	}

		totalcivilionCount = civilionCount;
		totalcarCount = carCount ;
		totalbikeCount = bikeCount;
		totalHunterCount = HunterCount;

	}


	private void decreaseCountAccordingtoTag(string tag){

		switch (tag) {
		case "civilian" : if(civilionCount > 0 ) civilionCount--; break;
		case "TrafficCar" : if(carCount > 0 ) carCount--; break;	
		case "bike": if(bikeCount > 0 ) bikeCount--; break;
		case "hunter_parent": if(HunterCount > 0 ) HunterCount--; break;
		}
		// The score is refreshed on every report, even when the tag matched no objective.
		canvasManager.SetScore (RayCollision.score);

		if (checkLevelForComplete ()) {
			canvasManager.joystick.gameObject.SetActive (false);
			canvasManager.actionButton.gameObject.SetActive (false);
			canvasManager.pauseBtn.gameObject.SetActive (false);
		}

	} 


		private bool checkLevelForComplete(){
		if (civilionCount < 1 && carCount < 1 && bikeCount < 1 && HunterCount < 1) {
	

			Debug.Log ("levelNumber:" + GameConstant.LEVEL_NO + " -- UnlockedLeveNumber:" +PlayerPrefs.GetInt("UnlockLevel",1));
			StartCoroutine (Level_Complete());
			// unlock levels on sucessful completion.
			if (GameConstant.LEVEL_NO == PlayerPrefs.GetInt ("UnlockLevel", 1)) {
				PlayerPrefs.SetInt ("UnlockLevel", GameConstant.LEVEL_NO + 1);
				PlayerPrefs.SetInt ("HowToPlays", 1);
				PlayerPrefs.Save ();
			}



			// Level 10 has no next level, so its Next button is hidden.
			if(GameConstant.LEVEL_NO == 10)
			{
				canvasManager.NextLevelBtn.gameObject.SetActive (false);
			}
			return true;
		}
		return false;
	}

	IEnumerator Level_Complete()
	{
		yield return new WaitForSeconds (2);
		canvasManager.getAudioSource1.PlayOneShot (levelCompleteSound);
		canvasManager.levelCompleteDialogue.gameObject.SetActive (true);
		PlayerPrefs.SetInt ("WinLevelCheck", PlayerPrefs.GetInt ("WinLevelCheck") + 1);
		// logic for rate us dialogue
		if(PlayerPrefs.GetInt ("WinLevelCheck") == 3 && PlayerPrefs.GetInt ("IsReviewBtnPressed") == 0){
			canvasManager.RateUsDialogue.gameObject.SetActive (true);
			PlayerPrefs.SetInt("WinLevelCheck",0);
		}
    }



	private void playGameButtonAction(GameObject obj){
		Time.timeScale = 1;
	}

	void OnDisable()
	{
		RayCollision.ThingsCollisionWithObjectType_ -= ThingsCollidedWithObjectType;
	}


	/// <summary>
	/// Active objectives are packed into the lowest image slots in the order civilians, bikes,
	/// cars, hunters. A met objective hides the label of the slot the next one would use. For level
	/// 2, civilians hide slot 0's label, bikes fill slot 0, cars fill slot 1, and hunters hide slot
	/// 2's label. Level 10 reaches index 3 for the hunter row, so objectiveImage needs four
	/// entries.
	/// </summary>
	public void UpdatePanel(){
		int index = 0;
		if (civilionCount > 0) {
			objectiveImage [index].enabled = true;
			objectiveImage [index].transform.GetChild (0).gameObject.SetActive (true);
			objectiveImage [index].transform.GetChild (0).GetComponent<Text> ().text = "Hit " + civilionCount + " Civilians";
			objectiveImage [index].sprite = civilianSprite;
			index++;
		}
		else{
			objectiveImage [index].transform.GetChild (0).gameObject.SetActive (false);
		}


		if (bikeCount > 0) {
			objectiveImage [index].enabled = true;
			objectiveImage [index].transform.GetChild (0).gameObject.SetActive (true);
			objectiveImage [index].transform.GetChild (0).GetComponent<Text> ().text = "Damaged " + bikeCount + " Bikes";
			objectiveImage [index].sprite = bikeSprite;
			index++;
		}
		else{
			objectiveImage [index].transform.GetChild (0).gameObject.SetActive (false);
		}

		if (carCount > 0) {
			objectiveImage [index].enabled = true;
			objectiveImage [index].transform.GetChild (0).gameObject.SetActive (true);
			objectiveImage [index].transform.GetChild (0).GetComponent<Text> ().text = "Destroy " + carCount + " Cars";
			objectiveImage [index].sprite = carSprite;
			index++;
		}
		else{
			objectiveImage [index].transform.GetChild (0).gameObject.SetActive (false);
		}


		if (HunterCount > 0) {
			objectiveImage [index].enabled = true;
			objectiveImage [index].transform.GetChild (0).gameObject.SetActive (true);
			objectiveImage [index].transform.GetChild (0).GetComponent<Text> ().text = "Kill " + HunterCount + " Hunters";
			objectiveImage [index].sprite = carSprite;	//Hunter sprite not yet there for now using car sprite
			index++;
		}
		else{
			objectiveImage [index].transform.GetChild (0).gameObject.SetActive (false);
		}
	}
}
