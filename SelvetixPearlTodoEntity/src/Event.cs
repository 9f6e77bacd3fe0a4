/*
 * Models a to-do item with optional start, end and completion times, a clamped priority, a
 * deletion flag, recurrence text, and attached alarm and tag lists. The recurrence kind is derived
 * on each read from Rid and RRule. IsTimeout builds on that kind together with Status, DTEnd and
 * Completed. Clone makes a field-by-field copy that reuses the same alarm and tag lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Selvetix.PearlTodo.Entity {
    /// <summary>
    /// 活动
    /// </summary>
    public sealed class Event {
        private string _uid;
        private string _summary;
        private string _description;
        private DateTime? _dtStart;
        private DateTime? _dtEnd;
        private DateTime? _completed;
        private emEventStatus _status;
        /// <summary>
        /// Starts at 1, the lowest value the Priority setter allows.
        /// </summary>
        private int _priority = 1;
        /// <summary>
        /// Both timestamps default to the local clock at the moment the object is built.
        /// </summary>
        private DateTime _created = DateTime.Now;
        private DateTime _lastMod = DateTime.Now;
        /// <summary>
        /// RRule, ExDate and Rid start as empty strings because RecuType compares them against
        /// string.Empty, and a null there counts as non-empty.
        /// </summary>
        private string _rrule = "";
        private string _exDate = "";
        private string _rid = "";
        private bool _isDel;

        /// <summary>
        /// Both lists stay null until assigned; nothing in this class creates them.
        /// </summary>
        private IList<Alarm> _alarmList;
        private IList<Tag> _tagList;

        /// <summary>
        /// 唯一 uid
        /// </summary>
        public string UId {
            get { return _uid; }
            set { _uid = value; }
        }

        public string Summary {
            get { return _summary; }
            set { _summary = value; }
        }

        public string Description {
            get { return _description; }
            set { _description = value; }
        }

        public DateTime? DTStart {
            get { return _dtStart; }
            set { _dtStart = value; }
        }

        public DateTime? DTEnd {
            get { return _dtEnd; }
            set { _dtEnd = value; }
        }

        /// <summary>
        /// 完成时间
        /// </summary>
        public DateTime? Completed {
            get { return _completed; }
            set { _completed = value; }
        }

        /// <summary>
        /// 状态
        /// </summary>
        public emEventStatus Status {
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// priority
        /// </summary>
        public int Priority {
            get { return _priority; }
            set {
                // Out-of-range values are clamped instead of rejected, so 0 is stored as 1 and 9
                // as 5.
                if (value < 1) {
                    value = 1;
                } else if (value > 5) {
                    value = 5;
                }
                _priority = value;
            }
        }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime Created {
            get { return _created; }
            set { _created = value; }
        }

        /// <summary>
        /// 最后修改时间
        /// </summary>
        public DateTime LastMod {
            get { return _lastMod; }
            set { _lastMod = value; }
        }

        public string RRule {
            get { return _rrule; }
            set { _rrule = value; }
        }

        public string ExDate {
            get { return _exDate; }
            set { _exDate = value; }
        }

        /// <summary>
        /// rid 为空表示此为Master
        /// </summary>
        public string Rid {
            get { return _rid; }
            set { _rid = value; }
        }

        /// <summary>
        /// 是否删除
        /// </summary>
        public bool IsDel {
            get { return _isDel; }
            set { _isDel = value; }
        }

        /// <summary>
        /// 提醒
        /// </summary>
        public IList<Alarm> AlarmList {
            get { return _alarmList; }
            set { _alarmList = value; }
        }

        /// <summary>
        /// 标签
        /// </summary>
        public IList<Tag> TagList {
            get { return _tagList; }
            set { _tagList = value; }
        }

        /// <summary>
        /// Computed on every read: an empty Rid with an empty RRule is noRecu, an empty Rid with
        /// any other RRule is metaRecu, and any other Rid, null included, is evRecu.
        /// </summary>
        public emEventRecuType RecuType {
            get {
                if (_rid == string.Empty) {
                    if (_rrule != string.Empty) {
                        return emEventRecuType.metaRecu;
                    } else {
                        return emEventRecuType.noRecu;
                    }
                } else {
                    return emEventRecuType.evRecu;
                }
            }
        }

        public string ToICalString() {
            StringBuilder sd = new StringBuilder();
            foreach (Alarm alarm in _alarmList ?? Enumerable.Empty<Alarm>()) {
                sd.Append(alarm.ToICalString());
            }

            return "";
        }

        /// <summary>
        /// metaRecu items and items without DTEnd are never late. A finished item is late only when
        /// Completed is after DTEnd, and one finished without a Completed time is not. Any other
        /// status, all included, is compared with the current local time. Example: Status finish
        /// with DTEnd 10:00 and Completed 10:30 returns true.
        /// </summary>
        public bool IsTimeout() {
            if ((RecuType != emEventRecuType.metaRecu) && (DTEnd != null)) {
                if (Status == emEventStatus.finish) {
                    if (Completed != null) {
                        return DTEnd.Value < Completed.Value;
                    } else {
                        return false;
                    }
                } else {
                    return DTEnd.Value < DateTime.Now;
                }
            } else {
                return false;
            }
        }

        /// <summary>
        /// Copies through the property setters, so the copy's AlarmList and TagList are the same
        /// list objects and an alarm added through one shows in the other.
        /// </summary>
        public Event Clone() {
            Event ev = new Event();
            ev.UId = _uid;
            ev.AlarmList = _alarmList;
            ev.Completed = _completed;
            ev.Created = _created;
            ev.Description = _description;
            ev.DTEnd = _dtEnd;
            ev.DTStart = _dtStart;
            ev.ExDate = _exDate;
            ev.IsDel = _isDel;
            ev.LastMod = _lastMod;
            ev.Priority = _priority;
            ev.Rid = _rid;
            ev.RRule = _rrule;
            ev.Status = _status;
            ev.Summary = _summary;
            ev.TagList = _tagList;
            return ev;
        }

    }
}
