/// <summary>
/// Posts sound events: the event's sound plays.
/// </summary>
public static class PS_Event
{
    public static void PostEvent(SoundEffect soundEvent, EventId id)
    {
        soundEvent.Play();
    }
}
