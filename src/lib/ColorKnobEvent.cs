namespace lib
{
    /// <summary>
    /// Sent when an already checked activity opens, so its knobs show their colours again.
    /// Carries no data.
    /// </summary>
    public class ColorKnobEvent : CustomEvent
    {
    }
}
