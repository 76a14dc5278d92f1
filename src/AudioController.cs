/*
 * Plays and pauses the current question's information clip through one shared AudioSource. It
 * keeps two buttons from SectionManager.audioPlayerBtns in step with that source: element 0 shows
 * the pause or play sprite, and element 1 is interactable only while sound runs. PlayAclip works
 * as a toggle. A silent source gets a clip and plays, and a playing one is paused. Update
 * reapplies the button state every frame from arAudioSource.isPlaying, so changes the tracking
 * handlers make from isPlayingClip last only until the next frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioController : MonoBehaviour
{
    public static AudioController MyVars;
    public AudioSource arAudioSource;
    public bool isStartedClip;
    public bool isPlayingClip;

    public Sprite pauseSprite;
    public Sprite playSprite;

    private void Awake()
    {
        MyVars = this;
    }

    public void PlayAclip()
    {

        // In Lesson13, while TechActionManager.techActions is true, the clip index is
        // currentAnimation + 4 instead of Qindex; for example, currentAnimation 2 plays
        // currentInfos[6].
        if (SectionManager.MyVars.currentScene == "Lesson13")
        {
            print("qindex:" + TechActionManager.MyVars.currentAnimation);
            print("qindex:" + (SectionManager.MyVars.Qindex + TechActionManager.MyVars.currentAnimation));
            if (!arAudioSource.isPlaying)
            {

                 if (TechActionManager.MyVars.techActions == false)
                 {
                          arAudioSource.clip = InformationManager.MyVars.currentInfos[SectionManager.MyVars.Qindex].myInfoClip;
                          arAudioSource.Play();
                          isPlayingClip = true;
                 }
                 else
                 {
                          arAudioSource.clip = InformationManager.MyVars.currentInfos[TechActionManager.MyVars.currentAnimation + 4].myInfoClip;
                          arAudioSource.Play();
                          isPlayingClip = true;
                 }
            }
            else
            {
                // Pause, not Stop, so isPlaying turns false and the next call takes the play
                // branch again.
                arAudioSource.Pause();
                isPlayingClip = false;

            }
        }
        else
        {
            if (!arAudioSource.isPlaying)
            {
                // Outside Lesson13 the clip always comes from the current question index Qindex.
                arAudioSource.clip = InformationManager.MyVars.currentInfos[SectionManager.MyVars.Qindex].myInfoClip;
                arAudioSource.Play();
                isPlayingClip = true;
            }
            else
            {
                arAudioSource.Pause();
                isPlayingClip = false;

            }
        }

    }

    /// <summary>
    /// Sets the buttons from isPlayingClip, which only PlayAclip changes, so a clip that ended on
    /// its own still counts as playing here.
    /// </summary>
    public void OnTrackingFoundAudio()
    {
        if (isPlayingClip)
        {
            SectionManager.MyVars.audioPlayerBtns[0].GetComponent<Image>().sprite = pauseSprite;
            SectionManager.MyVars.audioPlayerBtns[1].GetComponent<Button>().interactable = true;
        }
        else
        {
            SectionManager.MyVars.audioPlayerBtns[0].GetComponent<Image>().sprite = playSprite;
            SectionManager.MyVars.audioPlayerBtns[1].GetComponent<Button>().interactable = false;
        }
    }

    public void OnTrackingLostAudio()
    {
        if(isPlayingClip)
        {
            SectionManager.MyVars.audioPlayerBtns[0].GetComponent<Image>().sprite = pauseSprite;
            SectionManager.MyVars.audioPlayerBtns[1].GetComponent<Button>().interactable = true;
        }
        else
        {
            SectionManager.MyVars.audioPlayerBtns[0].GetComponent<Image>().sprite = playSprite;
            SectionManager.MyVars.audioPlayerBtns[1].GetComponent<Button>().interactable = false;
        }
    }

    /// <summary>
    /// Leaves the sprite to Update, which switches it to playSprite on the next frame once the
    /// source stops.
    /// </summary>
    public void StopAclip()
    {
        arAudioSource.Stop();
        SectionManager.MyVars.audioPlayerBtns[1].GetComponent<Button>().interactable = false;
    }


    // Update is called once per frame
    void Update()
    {
      
            // Runs every frame, so the buttons follow the source even when a clip ends by itself.
            if (arAudioSource.isPlaying)
            {
                SectionManager.MyVars.audioPlayerBtns[0].GetComponent<Image>().sprite = pauseSprite;
                SectionManager.MyVars.audioPlayerBtns[1].GetComponent<Button>().interactable = true;
            }
            else 
            {
                SectionManager.MyVars.audioPlayerBtns[0].GetComponent<Image>().sprite = playSprite;
                SectionManager.MyVars.audioPlayerBtns[1].GetComponent<Button>().interactable = false;
            }       
    }
}
