/*
 * Plays its click sound through the event manager and toggles the settings popup: a click destroys
 * an open popup, or otherwise opens a new one.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using lib;

public class SettingsButton : MonoBehaviour, IPointerClickHandler
{
    public PopupWindow settingsPopup { get; set; }
    public AudioClip clickSound;

    public void OnPointerClick(PointerEventData eventData)
    {
        EventManager.Instance.Dispatch(new SoundClipEvent() { audioClip = clickSound });

        if (settingsPopup)
        {
            settingsPopup.destroy();
            return;
        }

        settingsPopup = PopupManager.Instance.popUp("settingsPopup", "Settings", 0f);
    }
}
