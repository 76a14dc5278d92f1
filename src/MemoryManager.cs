/*
 * Coordinates the scene's four animators with MemoryVideoManager. AnimationIntroCompleted sets the
 * flag, fires the button-push triggers, idles the helmet and starts the projected video. On enable
 * or when tracking is found, all four animators are reset to idle and the video resumes, but only
 * once SectionManager reports firstSpawnDone and the flag is set. When tracking is lost, the video
 * is paused.
 */
using UnityEngine;
using UMP;

public class MemoryManager : MonoBehaviour
{

    /// <summary>
    /// Starts true, so the tracking-found branch depends only on firstSpawnDone unless something
    /// clears this flag.
    /// </summary>
    public bool AnimationIntroTechCompleted = true;
    public static MemoryManager MyVars;
    public GameObject techContainer;

    public Animator techAnimator;
    public Animator helmetAnimator;
    public Animator remoteAnimator;
    public Animator pipeAnimator;


	void Awake()
	{
        MyVars = this;
	}

	// Start is called before the first frame update
	void Start()
    {

    }

    public void AnimationIntroCompleted()
    {
        AnimationIntroTechCompleted = true;
        StartVideoOnTv();
    }

    public void StartVideoOnTv()
    {
        print("intro animation completed");
        techAnimator.SetTrigger("pushTheButton");
        remoteAnimator.SetTrigger("pushTheButton");
        helmetAnimator.Play("Helmet_Idle");
        MemoryVideoManager.MyVars.StartProjectedVideo();
    }


    public void OnEnable()
    {
        OnTrackingFoundActions();

    }

    public void OnTrackingFoundActions()
    {
        if(SectionManager.MyVars.firstSpawnDone && AnimationIntroTechCompleted)
        {
        techAnimator.Play("Tech_idle");
        helmetAnimator.Play("Helmet_Idle");
        remoteAnimator.Play("Remote_Idle");
        pipeAnimator.Play("Pipe_Idle");
        MemoryVideoManager.MyVars.OnTrackFound();


        }

    }

    public void OnTrackingLostActions()
    {
        MemoryVideoManager.MyVars.OnTrackLosted();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
