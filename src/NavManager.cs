/*
 * Drives the tech character's walk along a PathMagic route with stops at houses. ReachedHouse
 * pauses the path and advances currentPos. A chain of Invoke calls then opens the scroll after 1.3
 * s, the door after 1 s and resumes running after another 1 s. The flag rises 2 s after that. Each
 * step uses index currentPos - 1 of its animator array. ResetLoop cancels the chain, returns every
 * flag, door and scroll to its hidden or closed state, and stops then replays the path.
 */
using UnityEngine;
using Jacovone;

public class NavManager : MonoBehaviour
{
    public static NavManager MyVars;

    public int currentPos;

    public Animator[] flagAnimator;
    public Animator[] doorAnimator;

    public Animator[] scrollAnimator;
    public GameObject techCharacter;
    public GameObject techScroll;
    public Animator techHair;
    public GameObject pathMagic;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void Awake()
    {
        MyVars = this;
    }


    private void OnEnable()
    {
    }

    public void ReachedHouse()
    {
        print("how many times?reached house");

        pathMagic.GetComponent<PathMagic>().Pause();
        techHair.SetTrigger("canClose");
        techCharacter.GetComponent<Animator>().SetTrigger("canOpen");
        // The first house makes currentPos 1, so the following steps use index 0; each array needs
        // at least as many entries as houses reached.
        currentPos = currentPos + 1;
        Invoke("ScrollAppear", 1.3f);
    }
     
    public void ScrollAppear()
    {
        print("currentPos: " + currentPos);
        // The carried scroll is hidden while the house's own scroll opens, and FlagAppear shows it
        // again.
        techScroll.SetActive(false);
        scrollAnimator[currentPos - 1].SetTrigger("canOpen");
        Invoke("OpenDoor", 1f);
    }

    public void OpenDoor()
    {
        doorAnimator[currentPos - 1].SetTrigger("canOpen");

        Invoke("CanRunAgain", 1.0f);
    }

    public void CanRunAgain()
    {
        // Resumes the path paused in ReachedHouse and sets the hair and character back to running.
        pathMagic.GetComponent<PathMagic>().Play();
        techHair.SetTrigger("canOpen");
        techCharacter.GetComponent<Animator>().SetTrigger("canRun");
        Invoke("FlagAppear", 2f);
    }

    public void FlagAppear()
    {
        flagAnimator[currentPos - 1].SetTrigger("canOpen");
        techScroll.SetActive(true);
    }

    public void ResetLoop()
    {
        // A house stop still under way would index its arrays with currentPos - 1 = -1.
        CancelInvoke();
        currentPos = 0;
        techScroll.SetActive(true);
        // Loops by flagAnimator.Length but also indexes doorAnimator and scrollAnimator, so those
        // two must be at least as long.
        for (int i = 0; i < flagAnimator.Length; i++)
        {
            flagAnimator[i].Play("Flag_hided");
            doorAnimator[i].Play("DoorClosed");
            scrollAnimator[i].Play("Scroll_Hided");

        }

        pathMagic.GetComponent<PathMagic>().Stop();
        pathMagic.GetComponent<PathMagic>().Play();

        techCharacter.GetComponent<Animator>().Play("TechEgyp_Running");
    }

    public void PlayCurrentPosAnimation()
    {
    }

}
