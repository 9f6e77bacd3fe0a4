/*
 * Declares the callback for event actions, the numbered event action kinds, and the ways events
 * can be listed.
 */
namespace Selvetix.PearlTodo.Sys
{
    public delegate void EventDoHandler(EventDoArgs arg);

    public enum emEventDoType
    {
        add = 0,
        edit = 3,
        toRecycle = 5,
        revert = 7,
        setTime = 9,
        setCompleted = 11,
        clearRecy = 19,
        clearAll = 20,
        del = 21,
        setAlarm= 41,
        setSummary = 51,
        setLev = 52
    }

    public enum emEventDisType
    {
        Tag,
        Event,
        Search,
        Date,
        OutTime,
        AllEvent
    }
}
