/*
 * Declares the tag action kinds; the callback run after a tag action is in TagSys.cs.
 */
namespace Selvetix.PearlTodo.Sys
{
    public enum emTagDoType
    {
        add = 0,
        edit = 1,
        del = 2,
        setParnet = 3,
        tagSetOneEvent = 4,
        reCache = 5
    }
}
