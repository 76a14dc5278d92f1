/*
 * Controls the ball animator for the current question level: switching the animator, toggling that
 * level's cameras and playing a win or lose clip looked up in CrazyGolfmanager by level index.
 */
using UnityEngine;

public class CrazyGolfRemoveMyAnimator : MonoBehaviour
{
    GameObject CrazyGManager_I_;
    public Animator MyAnimator;
    public static CrazyGolfRemoveMyAnimator RemoveAnimVars;

    private void Awake()
	{
        RemoveAnimVars = this;

        MyAnimator = gameObject.GetComponent<Animator>();
        // The manager is found by this exact object name, which PlayBallAnimation depends on.
        CrazyGManager_I_ = GameObject.Find("CrazyGmanager");
	}

    public void DisableMyAnimator()
    {
        CrazyGolfGameSceneScript.MyGamevars.Check();
        MyAnimator.enabled = false;
    }

    public void ChangeCamera()
    {
        // Flips each direct child camera of the current level, so two calls restore the starting
        // view.
        foreach (Transform MyChild in CrazyGolfGameSceneScript.MyGamevars.QuestionLevels[CrazyGolfGameSceneScript.MyGamevars.Indexing].transform)
        {
            if (MyChild.GetComponent<Camera>())
            {
                MyChild.gameObject.SetActive(!MyChild.gameObject.activeSelf);
            }
        }
    }


    public void PlayBallAnimation(bool currentQuestionResult)
    {
        CrazyGolfmanager MyGol = CrazyGManager_I_.GetComponent<CrazyGolfmanager>();
        if (currentQuestionResult)
            gameObject.GetComponent<Animator>().Play(MyGol.DicWin[CrazyGolfGameSceneScript.MyGamevars.Indexing][0]);
        else
            gameObject.GetComponent<Animator>().Play(MyGol.DicLose[CrazyGolfGameSceneScript.MyGamevars.Indexing][0]);
    }


    public void EnableMyAnimator()
    {
        MyAnimator.enabled = true;
    }
}
