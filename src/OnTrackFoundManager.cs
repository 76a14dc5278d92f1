/*
 * Reacts to the image target in the lesson scenes, branching on SectionManager.currentScene. On
 * found it sets InformationManager.targetFound and refreshes the audio buttons. It then starts the
 * intro video or shows the menu, and runs the current lesson's own handler. On lost it undoes most
 * of that: it pauses video and audio and hides the menu buttons. Outside Lesson13, Lesson23 and
 * Lesson34 it also hides the spawned tech container. Both handlers call base first.
 */
using UnityEngine;
using UMP;
using DG.Tweening;
public class OnTrackFoundManager : DefaultTrackableEventHandler
{
    public UniversalMediaPlayer myVideoPlayer;
    public UniversalMediaPlayer myVideoPlayerL13;

    // Update is called once per frame
    void Update()
    {
       
    }

    private void Awake()
    {
    }

    protected override void OnTrackingFound()
    {
        base.OnTrackingFound();
        InformationManager.MyVars.targetFound = true;
        AudioController.MyVars.OnTrackingFoundAudio();

        // The techCorona scene has no intro video, so it neither plays nor pauses one.
        if (SectionManager.MyVars.currentScene != "techCorona") 
        { 
            print("TRACKING FOUND PLAY VIDEO");
            // Before the first spawn the intro video plays; afterwards, finding the target again
            // only brings back the menu buttons.
            if (!SectionManager.MyVars.firstSpawnDone)
            {             
                myVideoPlayer.Play();
            }
            else
            {
                SectionManager.MyVars.ShowMenuButtons();
            }
        }

        if(SectionManager.MyVars.currentScene == "Lesson13")
        {
            ProjectorManager.MyVars.OnTargetFoundActions();
        }

        if(SectionManager.MyVars.currentScene == "Lesson25")
        {
            TechPlanesManager.MyVars.PlanesHide();
            TechPlanesManager.MyVars.PlanesToBoard();
        }

        if(SectionManager.MyVars.currentScene == "Lesson23")
        {
           

            // Lesson23 always resumes the character tween, but restarts the painting video only if
            // it is not already playing, its frame is enabled and currentPosTech is not 0.
            TechMuseumManager.MyVars.MyTechMoveTween.Play();
            if (!TechMuseumManager.MyVars.videoIsPlaying)
            {
                if (TechMuseumManager.MyVars.videoFrameIsEnabled)
                {
                    if(TechMuseumManager.MyVars.currentPosTech != 0)
                    {
                        TechMuseumManager.MyVars.paintingPlayer.Play();
                        // Marked playing so a repeated found event does not call Play again and
                        // the lost handler knows to pause it.
                        TechMuseumManager.MyVars.videoIsPlaying = true;
                    }
                   
                }
            }

        }

        if(SectionManager.MyVars.currentScene == "Lesson34")
        {
            MemoryManager.MyVars.OnTrackingFoundActions();
        }

    }

    protected override void OnTrackingLost()
    {
        base.OnTrackingLost();
        InformationManager.MyVars.targetFound = false;
        AudioController.MyVars.OnTrackingLostAudio();

        if(SectionManager.MyVars.currentScene == "Lesson13")
        {
            ProjectorManager.MyVars.OnTargetLostActions();
        }

        if(SectionManager.MyVars.currentScene == "Lesson34")
        {
            MemoryManager.MyVars.OnTrackingLostActions();
        }

        if (SectionManager.MyVars.currentScene != "techCorona") 
        {           
            myVideoPlayer.Pause();           
        }


        // The clip is paused, not stopped; AudioController.Update turns the buttons to the play
        // state on the next frame.
        if (AudioController.MyVars.arAudioSource.isPlaying)
        {
            AudioController.MyVars.arAudioSource.Pause();
        }

        SectionManager.MyVars.HideMenuButtons();


        // Lesson13, Lesson23 and Lesson34 keep their tech container visible when tracking is lost.
        if (SectionManager.MyVars.currentScene != "Lesson13"
            && SectionManager.MyVars.currentScene != "Lesson23"
            && SectionManager.MyVars.currentScene != "Lesson34"
            )
        {
            SpawnRestManager.MyVars.teckContainer.SetActive(false);
        }

        if(SectionManager.MyVars.currentScene == "Lesson25")
        {
            TechPlanesManager.MyVars.PlanesHide();
        }

        if (SectionManager.MyVars.currentScene == "Lesson23")
        {
            print("targer lost current scene23");
            // Only an active tween is paused; OnTrackingFound resumes it with Play.
            if (TechMuseumManager.MyVars.MyTechMoveTween.active)
            {
                TechMuseumManager.MyVars.MyTechMoveTween.Pause();
            }

            // Cleared so the next found event can restart the painting video.
            if (TechMuseumManager.MyVars.videoIsPlaying)
            {
                print("Museum VideoPlayerFound and is Playing3");
                TechMuseumManager.MyVars.paintingPlayer.Pause();
                TechMuseumManager.MyVars.videoIsPlaying = false;
            }

        }

    }

   
}
