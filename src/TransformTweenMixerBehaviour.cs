using UnityEngine;
using UnityEngine.Playables;

public class TransformTweenMixerBehaviour : PlayableBehaviour
{
    Vector3 m_DefaultPosition;
    bool m_FirstFrameHappened;

    public override void ProcessFrame(Playable playable, FrameData info, object playerData)
    {
        Transform trackBinding = playerData as Transform;
        if (trackBinding == null)
            return;

        // The starting position is captured on the first frame; it keeps the unweighted share.
        if (!m_FirstFrameHappened)
        {
            m_DefaultPosition = trackBinding.position;
            m_FirstFrameHappened = true;
        }

        int inputCount = playable.GetInputCount();
        float totalWeight = 0f;
        Vector3 blendedPosition = Vector3.zero;

        for (int i = 0; i < inputCount; i++)
        {
            float weight = playable.GetInputWeight(i);
            // A clip outside its time range has no weight and is skipped.
            if (weight <= 0f)
                continue;

            var inputPlayable = (ScriptPlayable<TransformTweenBehaviour>)playable.GetInput(i);
            TransformTweenBehaviour input = inputPlayable.GetBehaviour();

            // Progress through the clip, 0 at its start and 1 at its end.
            float progress = (float)(inputPlayable.GetTime() / inputPlayable.GetDuration());
            blendedPosition += Vector3.Lerp(input.startLocation.position, input.endLocation.position, progress) * weight;
            totalWeight += weight;
        }

        // Example: a clip at weight 0.5 halfway through gives half its midpoint plus half the
        // starting position.
        trackBinding.position = blendedPosition + m_DefaultPosition * (1f - totalWeight);
    }
}
