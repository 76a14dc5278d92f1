/*
 * Drives the TV media player and its replay button, and registers itself in the static MyVars.
 * StartProjectedVideo waits 0.2 seconds, then plays the clip chosen by SectionManager's Qindex
 * from persistentDataPath. Tracking found resumes the player and tracking lost pauses it, and
 * videoIsPlaying follows these calls.
 */
using UnityEngine;
using UMP;

public class MemoryVideoManager : MonoBehaviour
{
    public UniversalMediaPlayer videoTVPlayer;
    public GameObject replayVideo;

    public string[] videoNames = { "Lesson34/NS_0.mp4", "Lesson34/NS_1.mp4", "Lesson34/NS_2.mp4" };

    public static MemoryVideoManager MyVars;

    public bool videoIsPlaying;

	void Awake()
	{
        MyVars = this;
	}


	// Start is called before the first frame update
	void Start()
    {
        
    }

    public void OnTrackFound()
    {
        if ( videoTVPlayer.IsReady)
        {
            videoTVPlayer.Play();
            videoIsPlaying = true;
        }

    }

    public void OnTrackLosted()
    {
        if (videoTVPlayer.IsPlaying)
        {
            videoTVPlayer.Pause();
            videoIsPlaying = false;
        }
    }

    public void OnVideoEnd()
    {
        replayVideo.GetComponent<UnityEngine.UI.Button>().interactable = true;
        videoIsPlaying = false;
    }

    public void StartProjectedVideo()
    {
        replayVideo.GetComponent<UnityEngine.UI.Button>().interactable = false;
        videoIsPlaying = true;
        Invoke("StartProjectingVideo",0.2f);
    }

    public void StartProjectingVideo()
    {
        // Example: Qindex 1 plays persistentDataPath/Lesson34/NS_1.mp4; Qindex must be 0 to 2 to
        // stay within videoNames.
        videoTVPlayer.Path = Application.persistentDataPath + "/" + videoNames[SectionManager.MyVars.Qindex];
        videoTVPlayer.Play();
            videoIsPlaying = true;
    }

    // Update is called once per frame
    void Update()
    {
        // Re-applied every frame: while videoIsPlaying is set, the replay button stays disabled;
        // otherwise it is enabled once MemoryManager's intro flag is true, repeating what
        // OnVideoEnd does.
        if(videoIsPlaying)
        {
            replayVideo.GetComponent<UnityEngine.UI.Button>().interactable = false;
        }
        else if(!videoIsPlaying && MemoryManager.MyVars.AnimationIntroTechCompleted)
        {
            print("videoisplaing:" + videoIsPlaying.ToString() + "Fiirstspawn" + SectionManager.MyVars.firstSpawnDone.ToString());
            replayVideo.GetComponent<UnityEngine.UI.Button>().interactable = true;
        }
    }
}
