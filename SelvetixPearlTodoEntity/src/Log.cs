/*
 * Holds one activity log entry: an identifier, a note and the time it was created. It is filled
 * either by the three-argument constructor or through the settable properties after the empty one.
 */
using System;

namespace Selvetix.PearlTodo.Entity {
    /// <summary>
    /// 活动日志
    /// </summary>
    public sealed class Log {
        private string _uid;
        private string _note;
        private DateTime _created;


        /// <summary>
        /// Leaves the strings null and Created at DateTime.MinValue until they are set.
        /// </summary>
        public Log() { }

        public Log(string id, string note, DateTime createTime) {
            _uid = id;
            _note = note;
            _created = createTime;
        }

        public string UId {
            get { return _uid;}
            set { _uid = value;}
        }

        public string Note {
            get {return _note;}
            set {_note = value;}
        }

        public DateTime Created {
            get { return _created; }
            set { _created = value; }
        }
    }
}
