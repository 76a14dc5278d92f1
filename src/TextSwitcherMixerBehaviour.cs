using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;

public class TextSwitcherMixerBehaviour : PlayableBehaviour
{
    Color m_DefaultColor;
    string m_DefaultText;
    bool m_FirstFrameHappened;

    public override void ProcessFrame(Playable playable, FrameData info, object playerData)
    {
        Text trackBinding = playerData as Text;
        if (trackBinding == null)
            return;

        // The Text's own values are captured on the first frame; they keep the unweighted share.
        if (!m_FirstFrameHappened)
        {
            m_DefaultColor = trackBinding.color;
            m_DefaultText = trackBinding.text;
            m_FirstFrameHappened = true;
        }

        int inputCount = playable.GetInputCount();
        float totalWeight = 0f;
        float greatestWeight = 0f;
        Color blendedColor = Color.clear;
        string text = m_DefaultText;

        for (int i = 0; i < inputCount; i++)
        {
            float weight = playable.GetInputWeight(i);
            var inputPlayable = (ScriptPlayable<TextSwitcherBehaviour>)playable.GetInput(i);
            TextSwitcherBehaviour input = inputPlayable.GetBehaviour();

            blendedColor += input.color * weight;
            totalWeight += weight;
            // The text cannot blend, so the heaviest clip shows its own.
            if (weight > greatestWeight)
            {
                greatestWeight = weight;
                text = input.text;
            }
        }

        // Example: one clip at weight 0.3 leaves 0.7 to the default, so the default text stays.
        trackBinding.color = blendedColor + m_DefaultColor * (1f - totalWeight);
        trackBinding.text = greatestWeight >= 1f - totalWeight ? text : m_DefaultText;
    }
}
