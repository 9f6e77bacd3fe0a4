/*
 * Supplies fresh identifier strings from a new random GUID in hyphenated form.
 */
using System;

namespace Selvetix.PearlTodo.Entity {
    public sealed class Comm {
        public static string GetGuid() {
            return Guid.NewGuid().ToString();
        }
    }

}
