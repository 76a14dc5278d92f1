/*
 * Marks gameplay as started in the save data and counts an attempt only on the first play.
 */
using UnityEngine;
using DentedPixel;
using UnityEngine.UI;

public class GolfSetGamePlayState : MonoBehaviour
{
    public GameObject startScene;
    public GameObject gameScene;
    public void SetGameState()
	{
		CrazyGolfGameSceneScript.MyGamevars.Save.gamePlayState = true;

        // firstPlay is cleared right away, so later calls add no attempts.
        if (CrazyGolfGameSceneScript.MyGamevars.Save.firstPlay)
		{
			CrazyGolfGameSceneScript.MyGamevars.activityData.attempts += 1;
			CrazyGolfGameSceneScript.MyGamevars.Save.firstPlay = false;
        }
    }
}
