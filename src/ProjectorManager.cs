/*
 * Runs the projector for the current section of SectionManager. Target-found events restart it,
 * and target-lost events pause the player and hide the replay button. StartProjectedVideo uses
 * Qindex to decide between opening the projector, then playing the section's video from
 * persistentDataPath one second later, and closing it. CloseProjector and the end-of-video
 * callback re-enable replay.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProjectorManager : MonoBehaviour
{
    public static ProjectorManager MyVars;

    public string[] videoSource = new string[] { "Lesson13/NS_0.mp4", "Lesson13/NS_1.mp4", "Lesson13/NS_2.mp4" };

    public bool useProjector;
    public bool projectorOn;
    public GameObject projectorPlayer;
    public GameObject projectorAnimator;

    public GameObject replayVideo;
    public GameObject animatedTech;

    /// <summary>
    /// Set when tracking is lost; StartProjectingVideo then plays without calling Stop first.
    /// </summary>
    public bool VideoIsOnPause;
    void Awake()
    {
        MyVars = this;
    }

    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    public void OnTargetFoundActions()
    {
        // The first find plays only the intro; the projector starts with section 0 when it ends.
        if (!SectionManager.MyVars.firstSpawnDone)
            return;
        replayVideo.SetActive(true);
        StartProjectedVideo();
    }

    public void OnTargetLostActions()
    {
        replayVideo.SetActive(false);
       if (projectorPlayer.GetComponent<UMP.UniversalMediaPlayer>().IsPlaying)
        {
            projectorPlayer.GetComponent<UMP.UniversalMediaPlayer>().Pause();
        }
        VideoIsOnPause = true;

    }

    public void StartProjectedVideo()
    {
        print("projectedVideos" + SectionManager.MyVars.Qindex);
        if (SectionManager.MyVars.Qindex < 3)
        {
            replayVideo.GetComponent<Button>().interactable = false;
            projectorAnimator.GetComponent<Animator>().SetTrigger("ClosedToOpen");
            projectorOn = true;
            // TechActionManager's actions are switched off while a video is projected.
            TechActionManager.MyVars.techActions = false;
            animatedTech.SetActive(true);
            // Invoke looks up StartProjectingVideo by name and calls it one second after the open
            // trigger.
            Invoke("StartProjectingVideo", 1f);
        }
        else if (SectionManager.MyVars.Qindex == 3)
        {
            // For Qindex 3 replay ends up disabled, because the disable comes after
            // CloseProjector; for Qindex 4 CloseProjector runs last and leaves replay enabled.
            CloseProjector();
            replayVideo.GetComponent<Button>().interactable = false;
            animatedTech.SetActive(true);
            print("action? why not enter here?");
        }
        else if (SectionManager.MyVars.Qindex == 4)
        {
            replayVideo.GetComponent<Button>().interactable = false;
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
        if (VideoIsOnPause)
        {
            // Qindex 2 loads persistentDataPath + "/Lesson13/NS_2.mp4".
            projectorPlayer.GetComponent<UMP.UniversalMediaPlayer>().Path = Application.persistentDataPath + "/" + videoSource[SectionManager.MyVars.Qindex];
            projectorPlayer.GetComponent<UMP.UniversalMediaPlayer>().Play();
        }
        else
        {
            // When tracking was not lost, the player is stopped before the path is set and
            // playback begins again.
            projectorPlayer.GetComponent<UMP.UniversalMediaPlayer>().Stop();
            projectorPlayer.GetComponent<UMP.UniversalMediaPlayer>().Path = Application.persistentDataPath + "/" + videoSource[SectionManager.MyVars.Qindex];
            projectorPlayer.GetComponent<UMP.UniversalMediaPlayer>().Play();
        }
    }

    public void ProjectorVideoEndNextAction()
    {
        CloseProjector();
    }
}
