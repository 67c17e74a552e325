/*
 * On Start, places the bull at the spawn point for the current level, read from the static
 * GameConstant.LEVEL_NO.
 */
using UnityEngine;

public class GameLevelManager : MonoBehaviour {

	public GameObject bull = null;
	public Transform[] bullPosition = null;
	private int levelno;

	void Start () {
		levelno = GameConstant.LEVEL_NO;
		// Level n uses bullPosition[n - 1]; for example, level 3 uses index 2. The array therefore
		// needs at least LEVEL_NO entries. A level number outside 1 to 10 leaves the bull where
		// the scene put it.
		if (levelno == 1) {
			bull.transform.position = bullPosition[0].transform.position;
		}
		else if(levelno == 2){
			bull.transform.position= bullPosition[1].transform.position;
		}
		else if(levelno == 3)
		{
			bull.transform.position= bullPosition[2].transform.position;
		}
		else if(levelno == 4)
		{
			bull.transform.position= bullPosition[3].transform.position;
		}
		else if(levelno == 5)
		{
			bull.transform.position= bullPosition[4].transform.position;
		}
		else if(levelno == 6)
		{
			bull.transform.position= bullPosition[5].transform.position;
		}
		else if(levelno == 7)
		{
			bull.transform.position= bullPosition[6].transform.position;
		}
		else if(levelno == 8)
		{
			bull.transform.position= bullPosition[7].transform.position;
		}
		else if(levelno == 9)
		{
			bull.transform.position= bullPosition[8].transform.position;
		}
		else if(levelno == 10)
		{
			bull.transform.position= bullPosition[9].transform.position;
		}
	}
}
