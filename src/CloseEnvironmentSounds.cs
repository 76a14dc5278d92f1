using UnityEngine;

/// <summary>
/// This script is used for turning off the environment sounds when we start guessing the answers.
/// </summary>
public class CloseEnvironmentSounds : MonoBehaviour
{
    public AudioSource EnvironmentAudioSource;

    void OnEnable()
    {
        EnvironmentAudioSource.volume = 0;
    }

    private void OnDisable()
    {
        // AudioSource volume is clamped to 0..1, so 100 acts as full volume.
        EnvironmentAudioSource.volume = 100;
    }
}
