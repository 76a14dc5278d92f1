/*
 * Each time the object is enabled, opens a projector and plays one of three videos chosen by
 * SectionManager's Qindex; on disable it pauses the player. StartProjectedVideo triggers the open
 * animation, and a one-second Invoke then calls StartProjectingVideo to load and play the clip.
 * CloseProjector plays the close animation and re-enables the replay button, which stays locked
 * while a video is projected.
 */
using UnityEngine;
using UnityEngine.UI;

public class PaintingVideoManager : MonoBehaviour
{
    public static PaintingVideoManager MyVars;

    public string[] videoSource = new string[] { "Lesson23/P_0.mp4", "Lesson23/P_1.mp4", "Lesson23/P_2.mp4" };

    public bool useProjector;
    public bool projectorOn;
    public GameObject projectorPlayer;
    public GameObject projectorAnimator;

    public GameObject replayVideo;
    public GameObject animatedTech;

    void Awake()
    {
        MyVars = this;
    }

    // Use this for initialization
    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {

    }

    void OnDisable()
    {
        // A video still waiting for the projector is dropped; OnEnable schedules it again.
        CancelInvoke();
        replayVideo.SetActive(false);
        projectorPlayer.GetComponent<UMP.UniversalMediaPlayer>().Pause();
    }

    private void OnEnable()
    {
        replayVideo.SetActive(true);
        StartProjectedVideo();
    }

    /// <summary>
    /// Qindex below 3 projects a video, 3 closes the projector and shows animatedTech, and 4 only
    /// closes it; higher values change nothing.
    /// </summary>
    public void StartProjectedVideo()
    {
        print("projectedVideos" + SectionManager.MyVars.Qindex);
        if (SectionManager.MyVars.Qindex < 3)
        {
            replayVideo.GetComponent<Button>().interactable = false;
            projectorAnimator.GetComponent<Animator>().SetTrigger("ClosedToOpen");
            projectorOn = true;
            animatedTech.SetActive(false);
            // Invoke finds the method by its name string, so renaming StartProjectingVideo
            // silently stops playback.
            Invoke("StartProjectingVideo", 1f);
        }
        else if (SectionManager.MyVars.Qindex == 3)
        {
            CloseProjector();
            animatedTech.SetActive(true);
        }
        else if (SectionManager.MyVars.Qindex == 4)
        {
            CloseProjector();
        }

    }

    public void CloseProjector()
    {
        replayVideo.GetComponent<Button>().interactable = true;
        projectorAnimator.GetComponent<Animator>().SetTrigger("OpenToClosed");
        projectorOn = false;
    }

    public void StartProjectingVideo()
    {
        projectorPlayer.GetComponent<UMP.UniversalMediaPlayer>().Path = "file:///ARVideos/" + videoSource[SectionManager.MyVars.Qindex];
        projectorPlayer.GetComponent<UMP.UniversalMediaPlayer>().Play();
    }

    public void ProjectorVideoEndNextAction()
    {
        CloseProjector();
    }
}
