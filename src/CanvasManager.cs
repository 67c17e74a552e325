/*
 * Runs the in-level UI. Start shows the objectives dialogue and freezes time. Play only begins
 * when OkBtnOnClickToHideHelpDialgue or continuePressed sets Time.timeScale back to 1 and brings
 * the controls up. The how-to-play panel is shown on first launch only, tracked by the HowToPlays
 * PlayerPrefs key. The score lives in the static StaticScore, which outlives scene reloads, and
 * SetScore copies it into all four score texts. The health bar is the x scale of redHealthBar, and
 * reaching zero loads the Gameover scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class CanvasManager : MonoBehaviour {

	public GameObject gameObjectiveDialogueBG;
	public GameObject joystick;
	public GameObject actionButton;
	public GameObject pauseBtn;
	public GameObject pauseGameDialogueBg;
	public Text GamescoreText;
    public Text GameoverScoreText;
    public Text levelCompleteScoreText;
    public Text TimesUpScoreText;
	public GameObject attack2;
	public GameObject charge;
	public GameObject rest;
	public GameObject helpBtn;
	public GameObject okBtn,playBtn;
	public GameObject howToPlay;


	public GameObjectives gameObjectives;
	public Text civilianObjectivesPerLevel;
	public Text vehicleObjectivesPerLevel;
	public Text bikeObjectivesPerLevel;
	public Text showCurrentLevel;
	private int currentlevel;
	public GameObject levelCompleteDialogue;
	public GameObject GameOverDialogue;
	public GameObject timesUpDialogueBg;
	public GameObject RateUsDialogue;
	public GameObject RestartAgain;

	public GameObject NextLevelBtn;
	public GameObject healthBarBG,redHealthBar,LifeBarImage,ScoreBgImage,TimebarImage,Timetext;
	public AudioClip onclickSound;
	public AudioClip crashSound;
	public AudioSource getAudioSource1;

 	private float decreaseAmount = 0.2f;
	public static int StaticScore;
	public GameObjectives gameObjectiveClass;
	private static int howtoPlayInt=1;

	public static int time_chek=0;

	public Bull bull;


	void Awake()
	{
	MoPubAds.loadAd(MoPubAds._interstitialOnGpEndId, MoPubAds._locGameOver);
	MoPubAds.loadAd (MoPubAds._interstitialOnPause, MoPubAds._locGamePause);
	}


	void Start () {
		MoPubAds.hideBanner (true);
		if(PlayerPrefs.GetInt("HowToPlays")==0){
			howToPlay.gameObject.SetActive (true);
			PlayerPrefs.SetInt("HowToPlays",1);
			PlayerPrefs.Save();
		}else
		{
			howToPlay.gameObject.SetActive (false);
		}

		gameObjectives.initilizeValuesPerLevel ();
		gameObjectives.UpdatePanel ();
		gameObjectiveDialogueBG.SetActive (true);
		pauseBtn.SetActive (false);
		joystick.SetActive (false);
		actionButton.SetActive (false);
		attack2.SetActive (false);
		charge.SetActive (false);
		rest.SetActive (false);

		helpBtn.SetActive (true);
	

    	showCurrentLevel.text = " " + GameConstant.LEVEL_NO;
		levelCompleteDialogue.gameObject.SetActive (false);
		GameOverDialogue.gameObject.SetActive (false);
		timesUpDialogueBg.gameObject.SetActive (false);
		RateUsDialogue.gameObject.SetActive (false);

		okBtn.gameObject.SetActive (false);
		playBtn.SetActive (true);



		// Only a scale of exactly 1 is set to 0. Any other carried-over value, such as the 0.7 set
		// by Bull on a Death surface, stays as it is, because timeScale is global across scene
		// loads.
		if(Time.timeScale == 1){
		   Time.timeScale = 0;
		}

		// Negative stored scores are clamped to 0 before being written to the score key and shown.
		if (StaticScore <= 0)
		{
			StaticScore = 0;
		}
		PlayerPrefs.SetInt("score", StaticScore);
		GamescoreText.text = PlayerPrefs.GetInt("score").ToString ();
	}


    private IEnumerator HideHowToPlay()
    {

		// WaitForSeconds uses scaled time, so this wait only advances while Time.timeScale is
		// above 0. continuePressed sets it to 1 before starting this.
		yield return new WaitForSeconds(3f);
		howToPlay.gameObject.SetActive (false);



    }
    
	public void decreaseHealthBar()
	{
		// Each call removes decreaseAmount times the frame time. At 60 fps that is about 0.2 ×
		// 0.0167 ≈ 0.0033, so a full bar takes roughly 300 calls. Clamp01 keeps the scale between
		// 0 and 1. While time is frozen, deltaTime is 0, so nothing is lost.
		redHealthBar.transform.localScale = new Vector3(Mathf.Clamp01(redHealthBar.transform.localScale.x - decreaseAmount * Time.deltaTime), redHealthBar.transform.localScale.y, redHealthBar.transform.localScale.z);
		checkHealthBarValue (); 
	}

	public void checkHealthBarValue() {
		// Because Clamp01 lets the scale reach exactly 0, this check can trigger the Gameover
		// scene.
		if (redHealthBar.transform.localScale.x <= 0) {
			joystick.SetActive (false);
			actionButton.SetActive (false);
			Application.LoadLevel ("Gameover");
		}
	}
	public void OkBtnOnClickToHideHelpDialgue()
	{
		playBtn.SetActive (true);
		okBtn.SetActive (false);
		gameObjectiveDialogueBG.gameObject.SetActive (false);
		Time.timeScale = 1;
	}

	/// <summary>
	/// Help and OK work as a pair. Help pauses and swaps the play button for OK; OK resumes and
	/// swaps them back.
	/// </summary>
	public void HelpBtnOnClick()
	{
		playBtn.SetActive (false);
		okBtn.SetActive (true);
		gameObjectiveDialogueBG.gameObject.SetActive (true);
		Time.timeScale = 0;
	}


	void Update () 
	{
    }


    public void SetScore(int score)
	{
        GamescoreText.text = " " + score;
        GameoverScoreText.text = " " + score;
        levelCompleteScoreText.text = " " + score;
        TimesUpScoreText.text = " " + score;
        // Storing the score in the static field keeps it for the next Start after a scene reload.
        StaticScore = score;
	}


	public void pausePressed()
	{
		MoPubAds.showAd(MoPubAds._interstitialOnPause, MoPubAds._locGamePause);
		getAudioSource1.PlayOneShot (onclickSound);
		pauseBtn.gameObject.SetActive (false);
		joystick.SetActive (false);
		actionButton.SetActive (false);
		Time.timeScale = 0;
		pauseGameDialogueBg.gameObject.SetActive (true);


	}

	/// <summary>
	/// Unlike ResumedButtonOnClick, which closes the pause dialogue, this closes the starting
	/// objectives dialogue and starts the timed hide of the how-to-play panel.
	/// </summary>
	public void continuePressed()
	{
		getAudioSource1.PlayOneShot (onclickSound);
		pauseBtn.gameObject.SetActive (true);
		joystick.SetActive (true);
		actionButton.SetActive (true);
		Time.timeScale = 1;
		gameObjectiveDialogueBG.gameObject.SetActive (false);
		StartCoroutine (HideHowToPlay());
	}


	public void RestPressed()
	{
		bull.SitDown();
	}

	public void ResumedButtonOnClick()
	{
		getAudioSource1.PlayOneShot (onclickSound);
		pauseBtn.gameObject.SetActive (true);
		joystick.SetActive (true);
		actionButton.SetActive (true);
		Time.timeScale = 1;
		pauseGameDialogueBg.gameObject.SetActive (false);

	}


	public void Attack2Pressed()
	{

	}

	public void ChargePressed()
	{
		bull.Charge ();
	}



	public void RestartGameAgain()
	{
		getAudioSource1.PlayOneShot (onclickSound);
		gameObjectives.initilizeValuesPerLevel (); 
		gameObjectives.UpdatePanel ();
		Application.LoadLevel(Application.loadedLevel);
		timesUpDialogueBg.gameObject.SetActive (false);
		GameOverDialogue.gameObject.SetActive (false);
		levelCompleteDialogue.gameObject.SetActive (false);

	}

	public void ReviewButtonPressed()
	{
		
		AGameUtils.rateUsLink ();
		RateUsDialogue.gameObject.SetActive (false);
		PlayerPrefs.SetInt ("IsReviewBtnPressed", 1);
	}

	public void CancelButtonOnClick()
	{
		RateUsDialogue.gameObject.SetActive (false);
	}

	public void MainMenuButtonOnClick()
	{
		getAudioSource1.PlayOneShot (onclickSound);
		Application.LoadLevel ("MainMenu");
	}


}
