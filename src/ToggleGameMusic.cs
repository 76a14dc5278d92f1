using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Music mute button: a click turns the music slider to 0, and the next click brings back the level
/// it had.
/// </summary>
public class ToggleGameMusic : MonoBehaviour, IPointerClickHandler
{
    public Slider slider;

    /// <summary>
    /// The level before muting; full volume if the music was already off.
    /// </summary>
    float musicValue = 1f;

    public void stopAllCoroutines()
    {
        StopAllCoroutines();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Moving the slider lets MusicHandler store the volume and restart the popup's close.
        if (slider.value > 0f)
        {
            musicValue = slider.value;
            slider.value = 0f;
        }
        else
        {
            slider.value = musicValue;
        }
    }
}
