/*
 * Describes a reminder attached to an event, linked back by EventUId and EventRId. It carries an
 * action kind, a trigger text, a description, the time it last fired and a copy of the event's
 * start time.
 */
using System;

namespace Selvetix.PearlTodo.Entity {
    /// <summary>
    /// 闹铃
    /// </summary>
    public sealed class Alarm {
        private string _uid;
        private string _eventUId;
        /// <summary>
        /// Defaults to empty like Event.Rid, so an alarm not tied to a recurrence instance refers
        /// to the master item.
        /// </summary>
        private string _eventRId = ""; 
        private emAlarmAction _action;
        private string _trigger;
        private string _description;
        /// <summary>
        /// Stays at DateTime.MinValue until set, unlike the nullable EventDtStart.
        /// </summary>
        private DateTime _lastAlarm;
        private DateTime? _eventDtStart = null;

        public string UId {
            get { return _uid; }
            set { _uid = value; }
        }

        /// <summary>
        /// 所属事项Uid
        /// </summary>
        public string EventUId {
            get { return _eventUId; }
            set { _eventUId = value; }
        }

        public string EventRId {
            get { return _eventRId; }
            set { _eventRId = value; }
        }

        public emAlarmAction Action {
            get { return _action; }
            set { _action = value; }
        }

        public string Trigger {
            get { return _trigger; }
            set { _trigger = value; }
        }

        public string Description {
            get { return _description; }
            set { _description = value; }
        }

        /// <summary>
        /// 最后一次闹铃时间
        /// </summary>
        public DateTime LastAlarm {
            get { return _lastAlarm; }
            set { _lastAlarm = value; }
        }

        /// <summary>
        /// 事件开始时间
        /// </summary>
        public DateTime? EventDtStart {
            get { return _eventDtStart; }
            set { _eventDtStart = value; }
        }

        public string ToICalString() {
            return "";
        }

    }

    /// <summary>
    /// Display has value 0, so it is the action of a newly built Alarm.
    /// </summary>
    public enum emAlarmAction {
        Display,
        Email
    }
}
