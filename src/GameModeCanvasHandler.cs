/*
 * Drives the main menu. Awake sets up and shows the top-left banner and requests the start and
 * exit interstitials. Start shows the start interstitial only when
 * LevelSelectionScript.isBackButtonPressed is set. The buttons play a click and then open links,
 * load LevelSelection or quit.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class GameModeCanvasHandler : MonoBehaviour {

	public GameObject logoImage;
	public GameObject playButton;
	public GameObject moreAppsButton;
	public GameObject exitDialogue;
	public GameObject loadingImage;
	public AudioClip onClicksound;
	private AudioSource audiosource;

	void Awake()
	{
		//initialize banner here
		MoPubAds.initBanner (MoPubAds._bannerAdUnitId, MoPubAdPosition.TopLeft);
		MoPubAds.hideBanner (false);

		MoPubAds.loadAd (MoPubAds._interstitialOnStartId, MoPubAds._locMainMenuScene);
		MoPubAds.loadAd (MoPubAds._interstitialOnExit, MoPubAds._locGameExit);
	}

	void Start () {
		if (LevelSelectionScript.isBackButtonPressed) {
			MoPubAds.showAd (MoPubAds._interstitialOnStartId, MoPubAds._locMainMenuScene);
			// Clearing the flag means the start interstitial shows once per back-button return,
			// not on later plain visits.
			LevelSelectionScript.isBackButtonPressed = false;
		}
		loadingImage.gameObject.SetActive (false);
		// Click sounds come from the main camera's AudioSource, so the button handlers rely on
		// Start having run.
		audiosource = Camera.main.gameObject.transform.GetComponent<AudioSource> ();
		exitDialogue.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	 
	if(Input.GetKeyDown(KeyCode.Escape))
	{
		MoPubAds.showAd (MoPubAds._interstitialOnExit, MoPubAds._locGameExit);
		exitDialogue.gameObject.SetActive(true);
			// The exit dialogue slides to local y 4 over 1.5 seconds. NoButtonOnClick slides it
			// back to -616 rather than deactivating it.
			iTween.MoveTo(exitDialogue,iTween.Hash("y",4,"time",1.5f,"islocal",true));
	}
	}

	public void YesButtonOnClick()
	{
		audiosource.PlayOneShot (onClicksound);
		Application.Quit ();
	}

	public void NoButtonOnClick()
	{
		audiosource.PlayOneShot (onClicksound);
		iTween.MoveTo(exitDialogue,iTween.Hash("y",-616,"time",1.5f,"islocal",true));
	}




	public void playPressed()
	{
		logoImage.SetActive (false);
		moreAppsButton.SetActive (false);
		playButton.SetActive (false);
		loadingImage.gameObject.SetActive (true);
		Application.LoadLevel ("LevelSelection");
		audiosource.PlayOneShot (onClicksound);

	}


	public void moreAppsPressed()
	{
		audiosource.PlayOneShot (onClicksound);
		AGameUtils.moreAppsLink ();
	}


	public void RateUsPressed()
	{
		audiosource.PlayOneShot (onClicksound);
		AGameUtils.rateUsLink ();
	}
}
