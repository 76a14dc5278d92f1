/*
 * Marks play as started in the quiz's save, counts one attempt only on the first play, and
 * refreshes the player.
 */
using UnityEngine;
using UnityEngine.UI;

public class FishingSetGamePlayState : MonoBehaviour {

  public void SetGameState()
    {
         FishGameSceneScript.MyGamevars.Save.gamePlayState = true;
        if(FishGameSceneScript.MyGamevars.Save.firstPlay)
        {
            FishGameSceneScript.MyGamevars.activityData.attempts += 1;
            FishGameSceneScript.MyGamevars.Save.firstPlay = false;
        }
        
        DynamicPlayer.Instance.SetPlayer();
    }
}
