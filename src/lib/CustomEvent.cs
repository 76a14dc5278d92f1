namespace lib
{
    /// <summary>
    /// Base of every event sent through the EventManager; listeners are picked by the event's own
    /// type.
    /// </summary>
    public class CustomEvent
    {
    }
}
