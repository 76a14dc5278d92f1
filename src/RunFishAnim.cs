/*
 * Plays the fish Animator's correct or wrong state. When unanswered questions remain, it asks the
 * fish game scene to fade its panels back in. MyFishAnimVars is refreshed every frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RunFishAnim : MonoBehaviour
{
    public static RunFishAnim MyFishAnimVars;
    public Animator FishAnim_;

    void Update() 
    {
        MyFishAnimVars = this;
    }

    public void function_Play_Correct()
    {
        FishAnim_.Play("correct");
    }

    public void function_Play_Wrong()
    {
        FishAnim_.Play("wrong");
    }

    public void PlayFadeInPanels()
    {
        if(FishGameSceneScript.MyGamevars.notAnsweredQuestionsList.Count != 0)
        {
            FishGameSceneScript.MyGamevars.FadeInPanels();
        }
    }
}
