using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Music volume control of the settings popup: the slider sets MainSettings.musicVolume, which
/// music players read when they start.
/// </summary>
public class MusicHandler : MonoBehaviour
{
    public GameObject popup;
    public Slider slider;

    [Space(20)]
    public float delay;

    void Start()
    {
        slider.value = MainSettings.Instance.musicVolume;
        slider.onValueChanged.AddListener((a) => ValueChangeCheck());

        // Like SFXHandler, the popup closes after delay seconds unless the slider moves.
        StartCoroutine(closePopup());
    }

    void ValueChangeCheck()
    {
        MainSettings.Instance.musicVolume = slider.value;

        var sfxHandler = Object.FindObjectOfType(typeof(SFXHandler)) as SFXHandler;
        var toggleMusic = Object.FindObjectOfType(typeof(ToggleGameMusic)) as ToggleGameMusic;

        if (sfxHandler)
            sfxHandler.stopAllCoroutines();
        if (toggleMusic)
            toggleMusic.stopAllCoroutines();
        StopAllCoroutines();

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
}
