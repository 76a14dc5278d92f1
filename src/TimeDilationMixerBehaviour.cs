/*
 * Sets the global Time.timeScale each frame by blending the clips' requested scales by weight. It
 * remembers the scale that was in effect when it was created and puts that scale back when it is
 * destroyed.
 */
using UnityEngine;
using UnityEngine.Playables;

public class TimeDilationMixerBehaviour : PlayableBehaviour
{
    float m_OldTimeScale = 1.0f;

    public override void OnPlayableCreate(Playable playable)
    {
        m_OldTimeScale = Time.timeScale;
    }

    public override void ProcessFrame(Playable playable, FrameData info, object playerData)
    {
        int inputCount = playable.GetInputCount();
        float inputWeight = 0f;
        float finalTimeScale = 0f;

        for (int i = 0; i < inputCount; i++)
        {
            float weight = playable.GetInputWeight(i);
            inputWeight += weight;
            var inputPlayable = (ScriptPlayable<TimeDilationBehaviour>)playable.GetInput(i);
            TimeDilationBehaviour input = inputPlayable.GetBehaviour();
            finalTimeScale += weight * input.timeScale;
        }
        // Any weight not covered by clips falls back to the remembered scale; for example, one
        // clip at weight 0.5 asking 0.2 with a remembered scale of 1 gives 0.1 + 0.5 = 0.6.
        Time.timeScale = finalTimeScale + m_OldTimeScale * (1f - inputWeight);
    }

    public override void OnPlayableDestroy(Playable playable)
    {
        Time.timeScale = m_OldTimeScale;
    }
}
