using UnityEngine;

public class LevelSelectionScript : MonoBehaviour {

	// GameModeCanvasHandler shows the start interstitial once when this is set.
	public static bool isBackButtonPressed;

	public void LevelButtonOnClick(int level)
	{
		// A level above the highest unlocked one does nothing.
		if (level > PlayerPrefs.GetInt ("UnlockLevel", 1)) return;
		GameConstant.LEVEL_NO = level;
		Application.LoadLevel ("Level1");
	}

	public void BackButtonOnClick()
	{
		isBackButtonPressed = true;
		Application.LoadLevel ("MainMenu");
	}
}
