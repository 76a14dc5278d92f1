/*
 * Vuforia target handler for a cover page: its animators run only while the target is tracked. Its
 * audio clip plays from the start on the first find, pauses when tracking is lost and resumes on
 * later finds. targetState mirrors tracking, and MyVars points to the last instance to run Awake.
 */
using UnityEngine;
using Vuforia;

public class OnTrackFoundManagerCover : DefaultTrackableEventHandler
{
    public static OnTrackFoundManagerCover MyVars;

    public AudioSource coverAudio;
    public bool coverEnter;
    public Animator[] coverAnimators;

    public bool targetState;

    void Update()
    {
    }

    void Awake()
    {
        MyVars = this;
    }

    /// <summary>
    /// Animators are stopped on enable, so the cover stays still until the first OnTrackingFound.
    /// </summary>
    void OnEnable()
    {
        for (int i = 0; i < coverAnimators.Length; i++)
        {
            coverAnimators[i].enabled = false;
        }
    }

    protected override void OnTrackingFound()
    {
        base.OnTrackingFound();

        if (!coverEnter)
        {
            coverEnter = true;
            coverAudio.Play();
        }
        else
        {
            coverAudio.UnPause();
        }
        for (int i = 0; i < coverAnimators.Length; i++)
        {
            coverAnimators[i].enabled = true;
        }

        targetState = true;

    }

    protected override void OnTrackingLost()
    {
        base.OnTrackingLost();

        if (coverAudio.isPlaying)
        {
            coverAudio.Pause();
        }
        for (int i = 0; i < coverAnimators.Length; i++)
        {
            coverAnimators[i].enabled = false;
        }

        targetState = false;
    }
}
