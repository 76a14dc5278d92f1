namespace lib
{
    /// <summary>
    /// Asks the running activity to check its answers. Carries no data.
    /// </summary>
    public class CheckEvent : CustomEvent
    {
    }
}
