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
        setLev = 52,
        SetStatus = 53,
        AddTag = 54,
        EventUp = 61,
        EventDown = 62,
        EventMove = 63,
        AddReturnSub = 64,
        SetDo = 71,
        SetNotDo = 72,
        SetNone = 73,
        关闭 = 81
    }

    public enum emEventDisType
    {
        Tag,
        Event,
        Search,
        Date,
        OutTime,
        AllEvent,
        以某个人为主,
        CurWeek,
        SelWeek
    }
}
