using lib;

/// <summary>
/// Says whether the next activity may be opened.
/// </summary>
public class NextActivityEvent : CustomEvent
{
    public bool isEnabled;
}
