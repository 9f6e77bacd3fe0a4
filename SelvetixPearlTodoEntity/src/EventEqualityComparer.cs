/*
 * Treats two events as equal only when both UId and Rid match, so a master and its instances stay
 * distinct; the hash combines the same two fields.
 */
using System.Collections.Generic;

namespace Selvetix.PearlTodo.Entity {
    public sealed class EventEqualityComparer : IEqualityComparer<Event> {
        public bool Equals(Event e1, Event e2) {
            return ((e1.UId == e2.UId) && (e1.Rid == e2.Rid));
        }

        public int GetHashCode(Event ev) {
            return (ev.UId + ev.Rid).GetHashCode();
        }
    }
}
