/*
 * Controls sound-effect volume with a slider and a mute button, and closes a popup after a delay.
 * Start collects the scene's AudioSources once, restores the slider from MainSettings.SFXVolume
 * and starts the close timer. Update then copies the slider value to every source whose clip name
 * starts with "fx_". Any slider change restarts the timer, and the value is written back to
 * MainSettings when the component is disabled.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;

public class SFXHandler : MonoBehaviour, IPointerClickHandler
{
    public GameObject popup;
    public Slider slider;
    public Button mute;

    /// <summary>
    /// This is a snapshot taken once in Start, so sources created later keep their own volume.
    /// </summary>
    AudioSource[] audiosources = null;

    [Space(20)]
    public float delay;

    void Start()
    {
        slider.onValueChanged.AddListener((a) => ValueChangeCheck());

        audiosources = (AudioSource[])Object.FindObjectsOfType(typeof(AudioSource));

        slider.value = MainSettings.Instance.SFXVolume;

        mute.interactable = slider.value != 0f;

        StartCoroutine(closePopup());
    }

    /// <summary>
    /// Stops pending coroutines on the MusicHandler, SFXHandler and ToggleGameMusic that are found,
    /// then starts a fresh timer, so each slider move delays the close by another delay seconds.
    /// </summary>
    void ValueChangeCheck()
    {
        var musicHandler = Object.FindObjectOfType(typeof(MusicHandler)) as MusicHandler;
        var sfxHandler = Object.FindObjectOfType(typeof(SFXHandler)) as SFXHandler;
        var toggleMusic = Object.FindObjectOfType(typeof(ToggleGameMusic)) as ToggleGameMusic;

        if (musicHandler)
            musicHandler.stopAllCoroutines();
        if (sfxHandler)
            sfxHandler.stopAllCoroutines();
        if (toggleMusic)
            toggleMusic.stopAllCoroutines();

        StartCoroutine(closePopup());
    }

    public void stopAllCoroutines()
    {
        StopAllCoroutines();
    }

    public IEnumerator closePopup()
    {
        yield return new WaitForSeconds(delay);

        if (popup != null)
            Destroy(popup);
    }

    void Update()
    {
        foreach (AudioSource audiosource in audiosources)
        {
            if (audiosource)
            {
                if (audiosource.clip)
                {
                    // The length check keeps Substring(0, 3) from throwing on clip names shorter
                    // than three characters.
                    if (audiosource.clip.name.Length > 2 && audiosource.clip.name.Substring(0, 3) == "fx_")
                    {
                        audiosource.volume = slider.value;
                    }
                }
            }
        }

        mute.interactable = slider.value != 0f;
    }

    void OnDisable()
    {
        MainSettings.Instance.SFXVolume = slider.value;
    }

    /// <summary>
    /// Works as a mute toggle. A nonzero value is stored in both SFXVolume and SFXValue before the
    /// slider drops to 0, and the next click restores SFXValue, so 0.7 goes to 0 and back to 0.7.
    /// Each change also fires ValueChangeCheck.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        if(slider.value > 0f)
        {
            MainSettings.Instance.SFXVolume = slider.value;
            MainSettings.Instance.SFXValue = slider.value;

            slider.value = 0f;
        }
        else
        {
            slider.value = MainSettings.Instance.SFXValue;
        }
            
    }
}
