/*
 * The titled tag tree of the events screen. BindTag fills a SelvetixTreeView from
 * TagSys.TagAllCache, or with the tag named by TagId and its subtree, keeping the tags DisRange
 * lets through; hidden tags are drawn in TagHelper.TAG_HIDE_COLOR and each node shows the count
 * from TagSys.GetEventSum. Choosing a node raises AfterSelect. A dragged node carries its Tag, which
 * the shortcut strip, the event list and this tree (a move under another tag) accept. The context
 * menu adds, renames (a sibling of the same name merges), hides or shows and deletes tags, and adds
 * them as shortcut buttons or desk windows; blank space in the tree stands for the tree's root.
 * Every TagSys.TagDoAfter and EventSys.EventDoAfter rebinds the tree, so both trees follow changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Selvetix.PearlTodo.Entity;
using Selvetix.PearlTodo.Sys;
using Selvetix.PearlTodo.WinUI.Comm;

namespace Selvetix.PearlTodo.WinUI.Tags
{
    [DefaultEvent("AfterSelect")]
    public sealed partial class UcTagList : UserControl
    {
        #region 成员
        public event EventHandler AfterSelect;

        /// <summary>
        /// 显示范围：dis 只显示未隐藏的，hide 只显示隐藏的，all 全部
        /// </summary>
        public emTagStatus DisRange { get; set; }

        /// <summary>
        /// 选中的标签，null 为不选中
        /// <para>设置时选中同一 UId 的节点，并引发 AfterSelect</para>
        /// </summary>
        public Tag SelectedTag
        {
            get { return tvTag.SelectedNode == null ? null : (Tag)tvTag.SelectedNode.Tag; }
            set
            {
                TreeNode[] ns = value == null ? new TreeNode[0] : tvTag.Nodes.Find(value.UId, true);
                tvTag.SelectedNode = ns.Length > 0 ? ns[0] : null;
            }
        }

        /// <summary>
        /// 标题
        /// </summary>
        public string Title
        {
            get { return lblTitle.Text; }
            set { lblTitle.Text = value; }
        }

        /// <summary>
        /// 只显示此标签及其子标签，空为所有标签
        /// </summary>
        public string TagId { get; set; }

        /// <summary>
        /// The tag named by TagId, or the synthetic root "0" of all tags. Blank space in the tree
        /// stands for it when adding and when dropping.
        /// </summary>
        private Tag RootTag
        {
            get { return TagSys.GetFromCache(string.IsNullOrEmpty(TagId) ? "0" : TagId); }
        }

        /// <summary>
        /// True while BindTag reselects the former node, so rebinding raises no AfterSelect.
        /// </summary>
        private bool _isBinding;

        /// <summary>
        /// The tag the context menu acts on, fixed when the menu opens.
        /// </summary>
        private Tag _menuTag;
        #endregion

        public UcTagList()
        {
            InitializeComponent();
            // Static events keep this control alive until they are dropped in UcTagList_Disposed.
            TagSys.TagDoAfter += TagSys_TagDoAfter;
            EventSys.EventDoAfter += EventSys_EventDoAfter;
            this.Disposed += new EventHandler(UcTagList_Disposed);
        }

        private void UcTagList_Disposed(object sender, EventArgs e)
        {
            TagSys.TagDoAfter -= TagSys_TagDoAfter;
            EventSys.EventDoAfter -= EventSys_EventDoAfter;
        }

        private void TagSys_TagDoAfter(TagDoArgs arg)
        {
            BindTag();
        }

        /// <summary>
        /// Adding, finishing or recycling events changes the counts and may add tags.
        /// </summary>
        private void EventSys_EventDoAfter(EventDoArgs arg)
        {
            BindTag();
        }

        #region 绑定
        /// <summary>
        /// 绑定标签树，保留选中的标签
        /// </summary>
        public void BindTag()
        {
            Tag sel = SelectedTag;
            Tag root = RootTag;
            _isBinding = true;
            tvTag.BeginUpdate();
            tvTag.Nodes.Clear();
            // The whole tree lists the first level; a TagId tree shows that tag itself on top.
            BindNode(tvTag.Nodes, root.UId == "0" ? root.ChildTags : new Tag[] { root });
            tvTag.ExpandAll();
            tvTag.EndUpdate();
            SelectedTag = sel;
            _isBinding = false;
        }

        private void BindNode(TreeNodeCollection nodes, IList<Tag> ls)
        {
            foreach (Tag t in ls)
            {
                if (DisRange != emTagStatus.all && t.Status != DisRange)
                    continue;
                // The node's key is the UId, which SelectedTag finds it by.
                TreeNode n = nodes.Add(t.UId, t.Name + "(" + TagSys.GetEventSum(t) + ")");
                n.Tag = t;
                if (t.Status == emTagStatus.hide)
                    n.ForeColor = TagHelper.TAG_HIDE_COLOR;
                BindNode(n.Nodes, t.ChildTags);
            }
        }

        private void tvTag_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (!_isBinding && AfterSelect != null)
                AfterSelect(this, EventArgs.Empty);
        }

        /// <summary>
        /// The tree raises no AfterSelect for a click on the node already selected; that click
        /// lists the tag again too. A click on another node comes before its selection.
        /// </summary>
        private void tvTag_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button == MouseButtons.Left && e.Node == tvTag.SelectedNode)
                tvTag_AfterSelect(sender, null);
        }
        #endregion

        #region 拖拽
        private void tvTag_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // The dragged node is not selected, so the event list stays on the events it may be
            // dropped on. The strip, the list and this tree read the data by its Tag type.
            tvTag.DoDragDrop(((TreeNode)e.Item).Tag, DragDropEffects.Move);
        }

        /// <summary>
        /// The tag under the drag point, or the tree's root over blank space.
        /// </summary>
        private Tag GetDropTag(DragEventArgs e)
        {
            TreeNode n = tvTag.GetNodeAt(tvTag.PointToClient(new System.Drawing.Point(e.X, e.Y)));
            return n == null ? RootTag : (Tag)n.Tag;
        }

        private void tvTag_DragOver(object sender, DragEventArgs e)
        {
            Tag t = (Tag)e.Data.GetData(typeof(Tag));
            // A tag cannot go under itself or under one of its own descendants.
            e.Effect = t == null || TagSys.Get(GetDropTag(e).UId, t) != null ? DragDropEffects.None : DragDropEffects.Move;
        }

        private void tvTag_DragDrop(object sender, DragEventArgs e)
        {
            Tag t = (Tag)e.Data.GetData(typeof(Tag));
            if (t == null)
                return;
            string s = "";
            // ReSetParent sets ParentId on the tag it gets, so a failed write leaves the cache alone.
            switch (new TagSys().ReSetParent(t.Clone(), GetDropTag(e)))
            {
                case 0:
                    s = "移动失败";
                    break;
                case -2:
                    s = "移动失败，目标标签下已有同名标签";
                    break;
            }
            Common.DisFrmMsg(s, this.FindForm());
        }
        #endregion

        #region 右键菜单
        private void cmsTag_Opening(object sender, CancelEventArgs e)
        {
            TreeNode n = tvTag.GetNodeAt(tvTag.PointToClient(Control.MousePosition));
            _menuTag = n == null ? RootTag : (Tag)n.Tag;
            // The root of all tags is no tag of its own: only adding under it applies.
            bool isTag = _menuTag.UId != "0";
            tsmiRename.Enabled = tsmiHide.Enabled = tsmiDel.Enabled = tsmiToolBtn.Enabled = tsmiDesk.Enabled = isTag;
            tsmiHide.Text = _menuTag.Status == emTagStatus.hide ? "显示(&H)" : "隐藏(&H)";
        }

        private void tsmiAdd_Click(object sender, EventArgs e)
        {
            // FrmTagAdd calls TagSys.Add and shows its own messages; the tree follows by TagDoAfter.
            using (FrmTagAdd f = new FrmTagAdd(_menuTag))
            {
                f.ShowDialog(this.FindForm());
            }
        }

        private void tsmiRename_Click(object sender, EventArgs e)
        {
            TreeNode n = tvTag.Nodes.Find(_menuTag.UId, true)[0];
            // The edit box holds the name alone, without the count.
            n.Text = _menuTag.Name;
            tvTag.LabelEdit = true;
            n.BeginEdit();
        }

        private void tvTag_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            tvTag.LabelEdit = false;
            // The tree is rebuilt from the cache rather than taking the edit box's text.
            e.CancelEdit = true;
            Tag t = ((Tag)e.Node.Tag).Clone();
            string name = e.Label == null ? "" : e.Label.Trim();
            int ret = 0;
            string s = "";
            if (name != string.Empty && name != t.Name)
            {
                t.Name = name;
                ret = new TagSys().EditName(t);
                switch (ret)
                {
                    case 2:
                        // A merge drops the cache without TagDoAfter; the setter raises reCache, so
                        // both trees rebind.
                        TagSys.TagAllCache = null;
                        s = "已与同名标签合并";
                        break;
                    case 1:
                        s = "改名成功";
                        break;
                    case -1:
                        s = "合并失败";
                        break;
                    case -2:
                        s = "固定标签不能改名";
                        break;
                    case -3:
                        s = "只有同为普通类的标签才能合并";
                        break;
                    default:
                        s = "改名失败";
                        break;
                }
            }
            // Nothing rebinds after a refusal or an unchanged name, so the count is put back here.
            if (ret < 1)
                BindTag();
            Common.DisFrmMsg(s, this.FindForm());
        }

        private void tsmiHide_Click(object sender, EventArgs e)
        {
            Tag t = _menuTag.Clone();
            t.Status = t.Status == emTagStatus.hide ? emTagStatus.dis : emTagStatus.hide;
            if (!new TagSys().EditState(t))
                Common.DisFrmMsg("修改失败", this.FindForm());
        }

        private void tsmiDel_Click(object sender, EventArgs e)
        {
            if (MessageBoxMy.MsgBoxMy(this.FindForm(), "确定删除标签“" + _menuTag.Name + "”及其子标签？事务不会被删除。", false) != DialogResult.OK)
                return;
            // Del refuses fixed tags such as Inbox and GTD.
            if (!new TagSys().Del(_menuTag))
                Common.DisFrmMsg(_menuTag.IsFix ? "固定标签不能删除" : "删除失败", this.FindForm());
        }

        private void tsmiToolBtn_Click(object sender, EventArgs e)
        {
            ToolBtnDeskWinConfig ts = new ToolBtnDeskWinConfig { Text = _menuTag.Name, Type = emEventDisType.Tag, Factor = _menuTag.UId };
            if (new ConfigSys().IsHaveToolBtnOrMinWin(ts, true))
            {
                Common.DisFrmMsg("已有此快捷按钮", this.FindForm());
                return;
            }
            // WinUIConfig.AddToolBtn only puts the button on the strip, so the list is saved here;
            // reassigning it runs the setter that stores it.
            ConfigSys.ToolBtnConfig.Add(ts);
            ConfigSys.ToolBtnConfig = ConfigSys.ToolBtnConfig;
            new WinUIConfig().AddToolBtn(ts);
            Common.DisFrmMsg("添加快捷按钮成功", this.FindForm());
        }

        private void tsmiDesk_Click(object sender, EventArgs e)
        {
            new WinUIConfig().AddDeskWin(this.FindForm(), _menuTag.UId, _menuTag.Name, emEventDisType.Tag);
        }
        #endregion
    }
}
