/*
 * Plays one word row's clip when its button is clicked and highlights that row. After the clip's
 * length, it reports the word as played to AddWordsVars so play-all can move on to the next word.
 * The static fields hold the word, coroutine and button currently playing, shared by every row,
 * and PlayOneWordVars gives other scripts an instance on which to call ResetPreviousPlayingAudio.
 */
using FindAndPlayClip;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using AddWords;

public class PlayOneWord : MonoBehaviour, IPointerClickHandler
{
    public static PlayOneWord PlayOneWordVars;
    static GameObject currentPlayingWord;
    static Coroutine coroutine;
    // The button that started the coroutine: only that behaviour can stop it.
    static PlayOneWord playingButton;
    private void Awake()
    {
        PlayOneWordVars = this;
        gameObject.GetComponent<Button>().onClick.AddListener(PlayCurrentWord);
    }

    /// <summary>
    /// Stopping the previous word first leaves only one clip and one highlight running.
    /// </summary>
    private void PlayCurrentWord()
    {
        ResetPreviousPlayingAudio();
        GetComponentInParent<AudioSource>().clip = FindAndPlayClipVars.PlayCurrentSound(transform.parent.name);
        GetComponentInParent<AudioSource>().Play();

        currentPlayingWord = transform.parent.gameObject;
        currentPlayingWord.GetComponent<WordContainer>().highlight.transform.localPosition = new Vector3(currentPlayingWord.GetComponent<WordContainer>().wordEnglish.transform.localPosition.x-5, 0, 0);
        currentPlayingWord.GetComponent<WordContainer>().highlight.gameObject.SetActive(true);
        // The highlight starts 5 units left of the English text, is 1060 wide, and is 10 taller
        // than the row.
        currentPlayingWord.GetComponent<WordContainer>().highlight.rectTransform.sizeDelta = new Vector2(1060, currentPlayingWord.GetComponent<RectTransform>().rect.height + 10);

        coroutine = StartCoroutine(OnAudioComplete());
        playingButton = this;
    }

    public void ResetPreviousPlayingAudio()
    {
        if (currentPlayingWord != null)
        {
            currentPlayingWord.GetComponent<WordContainer>().highlight.gameObject.SetActive(false);
            playingButton.GetComponentInParent<AudioSource>().Stop();
            playingButton.StopCoroutine(coroutine);
        }
    }

    IEnumerator OnAudioComplete()
    {
        // Completion is judged by elapsed clip length, not by the AudioSource's playing state.
        yield return new WaitForSeconds(GetComponentInParent<AudioSource>().clip.length);
        AddWordsVars.RemoveCurrentPlayedSoundFromList();
        AddWordsVars.SetCurrentWordHasPlayed(currentPlayingWord);
        AddWordsVars.FindNextWordToPlay();
    }

    /// <summary>
    /// A direct click on a word leaves play-all mode by clearing its flag and its list.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        AddWordsVars.playAllClicked = false;
        AddWordsVars.EmptyPlayAllList();
    }
}
