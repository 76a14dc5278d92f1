using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the narration text frame by frame and colours the part being read, in step with the
/// narration's play time. HandleAudioScript starts, pauses and stops it.
/// </summary>
public class HighlightDisplayer : MonoBehaviour
{
    [System.Serializable]
    public class HighlightFrame
    {
        /// <summary>
        /// Seconds into the narration at which this frame is shown.
        /// </summary>
        public float startTime;
        [TextArea] public string text;
        /// <summary>
        /// The part of the text coloured while this frame is shown; its first match is used.
        /// </summary>
        public string highlighted;
    }

    [SerializeField] private Text display;
    [SerializeField] private AudioSource myAudioSource;
    [SerializeField] private HighlightFrame[] frames;
    [SerializeField] private string highlightColor = "#00B9E9FF";

    /// <summary>
    /// Counts play time on from timeElapsed, so a resume after pause picks up the frame it left.
    /// At the clip's end the player is put back as its stop button does: first frame, play button,
    /// and the next play starting from the beginning.
    /// </summary>
    public IEnumerator HighlightCurrentAudioPlaying(float timeElapsed)
    {
        int shownFrame = -1;
        while (timeElapsed < myAudioSource.clip.length)
        {
            int frame = FrameAt(timeElapsed);
            if (frame != shownFrame)
            {
                shownFrame = frame;
                ShowFrame(frame);
            }
            yield return null;
            timeElapsed += Time.deltaTime;
        }
        FindObjectOfType<HandleAudioScript>().SendMessage("OnStopClick");
    }

    /// <summary>
    /// The last frame whose start time has passed; the first frame before any has.
    /// </summary>
    private int FrameAt(float time)
    {
        int frame = 0;
        for (int i = 0; i < frames.Length; i++)
        {
            if (frames[i].startTime <= time)
                frame = i;
        }
        return frame;
    }

    private void ShowFrame(int frame)
    {
        string text = frames[frame].text;
        int at = string.IsNullOrEmpty(frames[frame].highlighted) ? -1 : text.IndexOf(frames[frame].highlighted);
        if (at >= 0)
        {
            // The closing tag goes in first so the start index stays valid.
            text = text.Insert(at + frames[frame].highlighted.Length, "</color>");
            text = text.Insert(at, "<color=" + highlightColor + ">");
        }
        display.text = text;
    }

    public void RemoveColorTags()
    {
        display.text = display.text.Replace("</color>", "").Replace("<color=" + highlightColor + ">", "");
    }

    public void ResetToFirstFrame()
    {
        display.text = frames[0].text;
    }
}
