namespace lib
{
    /// <summary>
    /// Tells the running activity that its panels were switched. Carries no data.
    /// </summary>
    public class SwitchEvent : CustomEvent
    {
    }
}
