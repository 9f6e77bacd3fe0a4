/*
 * Declares the callback run after a tag action, and the tag action kinds.
 */
namespace Selvetix.PearlTodo.Sys
{
    public delegate void TagDoAfter(TagDoArgs arg);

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
