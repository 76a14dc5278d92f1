/*
 * A CustomEvent subclass with no data; only its type tells it apart.
 */
using lib;

public class UpdateGroupEvent : CustomEvent
{
	public UpdateGroupEvent() 
	{
	}
}
