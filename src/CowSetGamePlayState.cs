/*
 * Marks the saved state as in gameplay and, on the first play only, counts one attempt and clears
 * the first-play flag.
 */
using UnityEngine;

public class CowSetGamePlayState : MonoBehaviour {


    public void SetGameState()
    {
        SpaceCowGameSceneScript.MyGamevars.Save.gamePlayState = true;
        if (SpaceCowGameSceneScript.MyGamevars.Save.firstPlay)
        {
            SpaceCowGameSceneScript.MyGamevars.activityData.attempts++;
			SpaceCowGameSceneScript.MyGamevars.Save.firstPlay = false;
        }


    }
}
