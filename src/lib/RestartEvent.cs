namespace lib
{
    /// <summary>
    /// Asks the running activity to start over. Carries no data.
    /// </summary>
    public class RestartEvent : CustomEvent
    {
    }
}
