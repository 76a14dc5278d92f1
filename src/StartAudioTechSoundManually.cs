using UnityEngine;
using UnityEngine.UI;

public class StartAudioTechSoundManually : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void StartAudioManually()
    {

        // The cover sound restarts only while its image target is tracked; Stop first restarts it
        // from the start.
        if (OnTrackFoundManagerCover.MyVars.targetState)
        {
            OnTrackFoundManagerCover.MyVars.coverAudio.Stop();
            OnTrackFoundManagerCover.MyVars.coverAudio.Play();

        }

    }
}
