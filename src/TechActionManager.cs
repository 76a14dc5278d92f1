/*
 * Shows, hides and runs the tech action buttons. ShowActionBtn stops the projector player and
 * slides each button to its preset anchor over 0.2 seconds. HideActionBtn disables the buttons and
 * slides them back to the origin. TechAction(k) loads info text set k + 4, shows the panels,
 * leaves only button k disabled and fires the doctor animator trigger named after k.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UMP;

public class TechActionManager : MonoBehaviour
{
    public static TechActionManager MyVars;
    public GameObject techDoctor;
    public int currentAnimation;
    /// <summary>
    /// Holds one anchor per button; ShowActionBtn indexes it by button, so more than three buttons
    /// raises an index exception.
    /// </summary>
    Vector2[] techActionPos = new Vector2[3] { new Vector2(-34,111), new Vector2(80, 94), new Vector2(122, -12) };
    public GameObject[] techActionBtns;

    public bool techActions;

	void Awake()
	{
        MyVars = this;
	}

	public void ShowActionBtn()
    {
        ProjectorManager.MyVars.projectorPlayer.GetComponent<UniversalMediaPlayer>().Stop();
        for (int e = 0; e < techActionBtns.Length; e++)
        {
            techActionBtns[e].GetComponent<Button>().interactable = true;
            techActionBtns[e].transform.GetComponent<RectTransform>().DOAnchorPos(techActionPos[e], 0.2f);
            
        }
        print("this called on ant presS?");

    }

    public void HideActionBtn()
    {
        for (int e = 0; e < techActionBtns.Length; e++)
        {
            techActionBtns[e].GetComponent<Button>().interactable =  false;
            techActionBtns[e].transform.GetComponent<RectTransform>().DOAnchorPos(new Vector2(0,0), 0.2f);
        }
    }

    public void TechAction(int k)
    {
        InformationManager.MyVars.HidePanels();
        InformationManager.MyVars.PrepareAndAsignTextfields(k + 4);
        techActions = true;
        ShowInfoPanel();
        currentAnimation = k;
        for (int e = 0; e < techActionBtns.Length; e++)
        {
            techActionBtns[e].GetComponent<Button>().interactable = true;
        }
        techActionBtns[k].GetComponent<Button>().interactable = false;
        // Example: k = 2 loads text set 6 and fires the trigger named 2.
        techDoctor.GetComponent<Animator>().SetTrigger(currentAnimation.ToString());
    }

    public void ShowInfoPanel()
    {
        InformationManager.MyVars.ShowPanels();
    }
}
