/*
 * Models a hierarchical label with a parent id, a lazily created child list, display and status
 * data, and a type and value. Names are normalized by turning dots into hyphens, while FullName is
 * stored as given. Equality and hashing rest on UId alone. Clone makes a shallow copy that shares
 * the child list and the Aider object.
 */
using System;
using System.Collections.Generic;

namespace Selvetix.PearlTodo.Entity {
    /// <summary>
    /// 标签
    /// </summary>
    public sealed class Tag : IEquatable<Tag>{
        private string _uid;
        private string _parentId;
        private string _name;
        /// <summary>
        /// Note, Img, TagValue and FullName start empty; UId, ParentId and Name start null.
        /// </summary>
        private string _note = "";
        private emTagStatus _status;
        private int _eventSum;
        private string _img = "";
        private bool _isFix;
        private emTagType _tagType;
        private string _tagValue = string.Empty;
        private DateTime _created;
        private DateTime _lastMod;
        /// <summary>
        /// Stays null until ChildTags is read or assigned, and the getter then creates an empty
        /// list.
        /// </summary>
        private IList<Tag> _childTags = null;

        /// <summary>
        /// Copied by reference in Clone, so the original and the copy see the same object.
        /// </summary>
        private object _aider = null;

        private string _fullName = "";

        public Tag() { }

        /// <summary>
        /// The name passes through FilterStr, so a null name throws here.
        /// </summary>
        public Tag(string name, string fullName) {
            _name = FilterStr(name);
            _fullName = fullName;
        }

        /// <summary>
        /// 唯一 uid
        /// </summary>
        public string UId {
            get { return _uid; }
            set { _uid = value; }
        }

        /// <summary>
        /// 父Tag的Uid
        /// </summary>
        public string ParentId {
            get { return _parentId; }
            set { _parentId = value; }
        }

        public string Name {
            get { return _name; }
            // Every assigned name is filtered, so "Work.Home" is stored as "Work-Home"; assigning
            // null throws.
            set { _name = FilterStr(value); }
        }

        public string Note {
            get { return _note; }
            set { _note = value; }
        }

        /// <summary>
        /// 状态
        /// </summary>
        public emTagStatus Status {
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// 拥有的事项的数量
        /// </summary>
        public int EventSum {
            get { return _eventSum; }
            set { _eventSum = value; }
        }

        public string Img {
            get { return _img; }
            set { _img = value; }
        }

        /// <summary>
        /// 为固定标签，表示标签不允许修改名称，不允许删除
        /// </summary>
        public bool IsFix {
            get { return _isFix; }
            set { _isFix = value; }
        }

        public emTagType TagType {
            get { return _tagType; }
            set { _tagType = value; }
        }

        public string TagValue {
            get {
                return _tagValue;
            }
            set {
                _tagValue = value;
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

        /// <summary>
        /// 子标签
        /// </summary>
        public IList<Tag> ChildTags {
            get {
                // The list is created on first read, so this getter never returns null, even after
                // null was assigned.
                if (_childTags == null) {
                    _childTags = new List<Tag>();
                }
                return _childTags;
            }
            set {
                _childTags = value;
            }
        }

        /// <summary>
        /// 临时数据：事件处理辅助
        /// </summary>
        public object Aider {
            get { return _aider; }
            set { _aider = value; }
        }
        
        public string FullName {
            get { return _fullName; }
            set { _fullName = value; }
        }

        /// <summary>
        /// Name is copied as stored, past the filtering setter, so a tag whose Name was never set
        /// clones with a null name. ChildTags is copied from the field, so a clone of a tag whose
        /// list was never created gets its own list on first read. An existing list is shared
        /// between the original and the clone.
        /// </summary>
        public Tag Clone() {
            Tag td = new Tag();
            td.Aider = _aider;
            td.UId = _uid;
            td._name = _name;
            td.Created = _created;
            td.EventSum = _eventSum;
            td.Img = _img;
            td.LastMod = _lastMod;
            td.Note = _note;
            td.ParentId = _parentId;
            td.Status = _status;
            td.ChildTags = _childTags;
            td.FullName = this.FullName;
            td.TagType = this.TagType;
            td.IsFix = this.IsFix;
            td.TagValue = this.TagValue;
            return td;
        }

        private string FilterStr(string s) {
            return s.Replace('.', '-');
        }

        /// <summary>
        /// Two tags are equal when their UIds are equal, regardless of name or parent; a null UId
        /// on this tag throws.
        /// </summary>
        public bool Equals(Tag other) {
            if (ReferenceEquals(other,null)) {
                return false;
            }
            if (ReferenceEquals(this,other)) {
                return true;
            }
            return this.UId.Equals(other.UId);
        }

        /// <summary>
        /// Hashes UId only, matching Equals.
        /// </summary>
        public override int GetHashCode() {
            return this.UId.GetHashCode();
        }

    }

    /// <summary>
    /// 标签类型
    /// </summary>
    public enum emTagType{
        /// <summary>
        /// 一般标签
        /// </summary>
        general = 0,
        /// <summary>
        /// 辅助标签-日期
        /// </summary>
        date = 11,
        /// <summary>
        /// 辅助标签-复杂
        /// </summary>
        complex = 21,
        EventInviteForUser = 31
    }

    /// <summary>
    /// dis is 0, so it is the status of a newly built Tag.
    /// </summary>
    public enum emTagStatus {
        dis,
        hide = 201,
        all = 255
    }

    public enum emTagAddType {
        /// <summary>
        /// 新增一个标签
        /// </summary>
        newTag,
        /// <summary>
        /// 新增一个父标签
        /// </summary>
        newParent,
        /// <summary>
        /// 已有标签，给标签添加事项
        /// </summary>
        existTagAddEvent,
        /// <summary>
        /// 已有标签，给标签删除事项
        /// </summary>
        existTagMinusEvent
    }

}
