/*
 * Shows the selected player's ship sprite. When play resumes, it fades the question panels back in
 * if unanswered questions remain and sets the last visited cow back to idle.
 */
using UnityEngine;
using UnityEngine.UI;

public class ModeSelected : MonoBehaviour
{
    public static ModeSelected Instance;

    public Sprite[] MyShipPlayers;

    public Image CurrentSprite;

    public void SetSelectedPlayer()
    {
        CurrentSprite.sprite = MyShipPlayers[SpaceCowGameSceneScript.MyGamevars.Save.playerSelected];
    }

    void Awake()
    {
        // Keeps only the first instance.
        if (Instance == null)
        {
            Instance = this;
        }
    }

    public void CallFadeInPanels()
    {
      
        CurrentSprite.sprite = MyShipPlayers[SpaceCowGameSceneScript.MyGamevars.Save.playerSelected];
        if (SpaceCowGameSceneScript.MyGamevars.notAnsweredQuestionsList.Count != 0)
        {
            SpaceCowGameSceneScript.MyGamevars.FadeInPanels();
        }
        if (CowGameManager.MyVars.MyCounterStep != 0)
        {
            // MyCounterStep was advanced after the travel clip, so step - 1 is the cow that just
            // played its win or loss clip; at 0 no cow has been visited.
            CowGameManager.MyVars.Cow_Players[CowGameManager.MyVars.MyCounterStep - 1].GetComponent<Animator>().Play("CowIdle");
        }
    }
}
