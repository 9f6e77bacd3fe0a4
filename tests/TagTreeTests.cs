/*
 * Drives UcTagList through its private fields and handlers by reflection and checks three views of
 * each change: the TreeView text, the rows in tbTag and tbEvent_Tag, and the cached tags from
 * TagSys.GetFromCache. Each node shows a tag name with its event count in parentheses, and the
 * recursive Text helper flattens a tree into one comparable string. Tags are added with TagSys.Add
 * under a cached parent, with TagSys.TagAllCache standing for the top level. A fresh database
 * starts with the fixed tags Inbox and GTD.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Selvetix.PearlTodo.Entity;
using Selvetix.PearlTodo.Sys;
using Selvetix.PearlTodo.WinUI;
using Selvetix.PearlTodo.WinUI.Comm;
using Selvetix.PearlTodo.WinUI.EventList;
using Selvetix.PearlTodo.WinUI.Tags;
using Xunit;
using static Selvetix.PearlTodo.Tests.TestDb;

namespace Selvetix.PearlTodo.Tests
{
    /// <summary>
    /// The tag tree of the events screen (Tags.UcTagList): the nodes it builds from the cached tag
    /// hierarchy, and the changes its menu, label edit and drag make through TagSys.
    /// </summary>
    public class TagTreeTests
    {
        /// <summary>
        /// tvTag is the control's private TreeView.
        /// </summary>
        static TreeView Tree(UcTagList ls) { return Field<TreeView>(ls, "tvTag"); }

        /// <summary>A tree of all tags, shown in f as on the events screen.</summary>
        static UcTagList Show(Form f)
        {
            var ls = new UcTagList { DisRange = emTagStatus.all, Dock = DockStyle.Fill };
            f.Controls.Add(ls);
            f.Show();
            // The form is shown and messages pumped around BindTag so the nodes have on-screen
            // bounds, which the click and drag tests turn into mouse points.
            ls.BindTag();
            Application.DoEvents();
            return ls;
        }

        static TreeNode Node(UcTagList ls, Tag t)
        {
            // Node keys are tag UIds; searching all levels with Single asserts each tag has
            // exactly one node.
            return Tree(ls).Nodes.Find(t.UId, true).Single();
        }

        /// <summary>"a(1)[b(0),c(0)]" for a node with children b and c.</summary>
        static string Text(TreeNodeCollection ns)
        {
            return string.Join(",", ns.Cast<TreeNode>().Select(n => n.Text + (n.Nodes.Count == 0 ? "" : "[" + Text(n.Nodes) + "]")));
        }

        /// <summary>Adds a tag the way FrmTagAdd does.</summary>
        static Tag Add(string name, Tag parent, emTagType type = emTagType.general, string value = "")
        {
            Tag t = new Tag { Name = name, TagType = type, TagValue = value };
            // Add returns 1 on success and fills the tag's UId through ref.
            Assert.Equal(1, new TagSys().Add(ref t, parent));
            return t;
        }

        /// <summary>Adds a quick-entry line and reads back the stored event.</summary>
        static Event AddEvent(string summary, string marks = "")
        {
            AddLine(summary + marks);
            // Single requires the summary to be unique among the test's events.
            return new EventSys().GetBySearch(summary, emEventStatus.all, false).Single();
        }

        static object Db(string sql, string uid)
        {
            return TestDb.Scalar(sql, uid);
        }

        [Fact]
        public void BothTreesFollowAddedTagsWithTheirCounts()
        {
            TestDb.Fresh();
            using (var all = new UcTagList { DisRange = emTagStatus.all })
            using (var gtd = new UcTagList { DisRange = emTagStatus.all, TagId = "GTD" })
            {
                all.BindTag();
                gtd.BindTag();
                Assert.Equal("Inbox(0),GTD(0)", Text(Tree(all).Nodes));
                Assert.Equal("GTD(0)", Text(Tree(gtd).Nodes));

                Tag work = Add("工作", TagSys.TagAllCache);
                Tag a = Add("项目A", work);
                Add("下一步", TagSys.GetFromCache("GTD"));
                Assert.Equal(work.UId, Db("select ParentId from tbTag where UId=@p0", a.UId));
                // A top-level tag is found by the path a typed "#工作" gives.
                Assert.Equal(work.UId, TagSys.GetByFullName("工作", TagSys.TagAllCache).UId);

                // Dropping a tag on an event (UcEvList) raises the count shown; time and
                // combination tags count their matching events.
                Event ev = AddEvent("交报告", " &" + DateTime.Now.AddDays(1).ToString("yyyy-MM-dd"));
                // EventAddTag returns 1 once the link is stored.
                Assert.Equal(1, new TagSys().EventAddTag(ev, a, true));
                // This date tag counts 交报告, which is due tomorrow.
                Add("近两天", TagSys.TagAllCache, emTagType.date, "R:0d+1d");
                Add("A或收集", TagSys.TagAllCache, emTagType.complex, a.UId + "|Inbox");
                // Neither tree is bound again, yet both show the new tags and counts; Inbox stays
                // at zero although 交报告 matches the complex tag.
                Assert.Equal("Inbox(0),GTD(0)[下一步(0)],工作(0)[项目A(1)],近两天(1),A或收集(1)", Text(Tree(all).Nodes));
                Assert.Equal("GTD(0)[下一步(0)]", Text(Tree(gtd).Nodes));
            }
        }

        [Fact]
        public void ClickOnATagListsItEvenWhenItIsSelectedAlready()
        {
            TestDb.Fresh();
            FrmMain main = TestDb.ShowMain();
            // tagListUser is the tag tree on the events screen inside the main window.
            var ls = Field<UcTagList>(WinUIConfig.InnerForm, "tagListUser");
            // Read each time, since the event list's display term changes with every click.
            Func<EventListDisTerm> term = () => Field<UcEvList>(WinUIConfig.InnerForm, "ucEvList").DisTerm;
            // A click as the mouse gives it to the tree.
            Action click = () =>
            {
                Rectangle r = Node(ls, TagSys.GetFromCache("Inbox")).Bounds;
                var at = new MouseEventArgs(MouseButtons.Left, 1, r.X + 2, r.Y + 2, 0);
                // The protected mouse handlers are called with a point just inside the Inbox node.
                Call(Tree(ls), "OnMouseDown", at);
                Call(Tree(ls), "OnMouseUp", at);
            };
            click();
            Click(main, "tsbtnEventAll_Click");
            Assert.Equal(emEventDisType.AllEvent, term().DisType);
            // Inbox is still the selected node here, so this second click must list it again over
            // the all-events view.
            click();
            Assert.Equal(emEventDisType.Tag, term().DisType);
            Assert.Equal("Inbox", ((Tag)term().Term).UId);
            // Disposed so the next test's ShowMain starts with no main window.
            main.Dispose();
        }

        [Fact]
        public void LabelEditRenamesAndMergesIntoASiblingOfTheSameName()
        {
            TestDb.Fresh();
            Tag work = Add("工作", TagSys.TagAllCache);
            Tag a = Add("项目A", work);
            Tag b = Add("项目B", work);
            Tag sub = Add("子", b);
            Event ev = AddEvent("开会");
            Assert.Equal(1, new TagSys().EventAddTag(ev, b, true));
            // A task on both merged tags keeps one link and is counted once.
            Event both = AddEvent("周报");
            Assert.Equal(1, new TagSys().EventAddTag(both, a, true));
            Assert.Equal(1, new TagSys().EventAddTag(both, b, true));
            using (var f = new Form())
            {
                UcTagList ls = Show(f);
                // The menu starts the edit box; the tree's handler takes what was typed.
                Action<Tag, string> rename = (t, name) =>
                {
                    // _menuTag is the tag the context menu acts on; it is taken from the cache as
                    // the menu would.
                    SetField(ls, "_menuTag", TagSys.GetFromCache(t.UId));
                    Call(ls, "tsmiRename_Click", null, EventArgs.Empty);
                    Call(ls, "tvTag_AfterLabelEdit", null, new NodeLabelEditEventArgs(Node(ls, t), name));
                };

                // Renaming the parent changes its row and cache entry, and a child's full name
                // follows with a dot between names.
                rename(work, "事业");
                rename(a, "项目C");
                Assert.Equal("事业", Db("select Name from tbTag where UId=@p0", work.UId));
                Assert.Equal("事业", TagSys.GetFromCache(work.UId).FullName);
                Assert.Equal("事业.项目C", TagSys.GetFromCache(a.UId).FullName);

                // 项目B takes its sibling's name, so it merges into 项目A: its row goes, its event
                // link and child move to 项目A, and 周报, linked to both, keeps one link.
                rename(b, "项目C");
                Assert.Equal(0L, Db("select count(*) from tbTag where UId=@p0", b.UId));
                Assert.Equal(a.UId, Db("select TagId from tbEvent_Tag where TagId<>'Inbox' and EventId=@p0", ev.UId));
                Assert.Equal(a.UId, Db("select ParentId from tbTag where UId=@p0", sub.UId));
                Assert.Equal(1L, Db("select count(*) from tbEvent_Tag where TagId<>'Inbox' and EventId=@p0", both.UId));
                // EventSum of the merged tag counts 开会 and 周报 once each.
                Assert.Equal(2L, Db("select EventSum from tbTag where UId=@p0", a.UId));
                Assert.Equal("Inbox(2),GTD(0),事业(0)[项目C(2)[子(0)]]", Text(Tree(ls).Nodes));

                // Fixed tags keep their name, and the node gets its count back.
                rename(TagSys.GetFromCache("Inbox"), "收件箱");
                Assert.Equal("Inbox", Db("select Name from tbTag where UId=@p0", "Inbox"));
                Assert.Equal("Inbox(2)", Node(ls, TagSys.GetFromCache("Inbox")).Text);
            }
        }

        [Fact]
        public void DraggingATagMovesItUnderAnotherButNotUnderItself()
        {
            TestDb.Fresh();
            Tag work = Add("工作", TagSys.TagAllCache);
            Tag a = Add("项目A", work);
            // A second 项目A under GTD sets up the name clash used at the end.
            Add("项目A", TagSys.GetFromCache("GTD"));
            using (var f = new Form())
            {
                UcTagList ls = Show(f);
                Func<Tag, Tag, DragEventArgs> drag = (t, to) =>
                {
                    // DragEventArgs coordinates are screen points, so the target node's bounds are
                    // converted from tree coordinates.
                    Point p = Tree(ls).PointToScreen(Node(ls, to).Bounds.Location + new Size(2, 2));
                    return new DragEventArgs(new DataObject(t), 0, p.X, p.Y, DragDropEffects.Move, DragDropEffects.None);
                };

                // Dropping 工作 onto its own child 项目A is refused during drag over.
                DragEventArgs e = drag(work, a);
                Call(ls, "tvTag_DragOver", null, e);
                Assert.Equal(DragDropEffects.None, e.Effect);
                e = drag(work, TagSys.GetFromCache("Inbox"));
                Call(ls, "tvTag_DragOver", null, e);
                Assert.Equal(DragDropEffects.Move, e.Effect);
                // The dropped tag moves with its whole subtree under Inbox.
                Call(ls, "tvTag_DragDrop", null, e);
                Assert.Equal("Inbox", Db("select ParentId from tbTag where UId=@p0", work.UId));
                Assert.Equal("Inbox(0)[工作(0)[项目A(0)]],GTD(0)[项目A(0)]", Text(Tree(ls).Nodes));

                // GTD already holds a 项目A, so this move is refused.
                Call(ls, "tvTag_DragDrop", null, drag(a, TagSys.GetFromCache("GTD")));
                Assert.Equal(work.UId, Db("select ParentId from tbTag where UId=@p0", a.UId));
                Assert.Equal(work.UId, TagSys.GetFromCache(a.UId).ParentId);
            }
        }

        [Fact]
        public void MenuHidesShowsAndDeletesTagsButNotFixedOnes()
        {
            TestDb.Fresh();
            Tag work = Add("工作", TagSys.TagAllCache);
            Tag a = Add("项目A", work);
            Event ev = AddEvent("开会");
            Assert.Equal(1, new TagSys().EventAddTag(ev, a, true));
            // One tree lists all tags and the other only those shown, so hiding a tag changes the
            // second tree alone.
            using (var all = new UcTagList { DisRange = emTagStatus.all })
            using (var shown = new UcTagList { DisRange = emTagStatus.dis })
            {
                all.BindTag();
                shown.BindTag();
                SetField(all, "_menuTag", TagSys.GetFromCache(work.UId));
                // The hidden tag stays in the full tree in the hide colour and leaves the shown
                // tree with its child.
                Call(all, "tsmiHide_Click", null, EventArgs.Empty);
                Assert.Equal(201L, Db("select Status from tbTag where UId=@p0", work.UId));
                Assert.Equal(TagHelper.TAG_HIDE_COLOR, Node(all, work).ForeColor);
                Assert.Equal("Inbox(1),GTD(0)", Text(Tree(shown).Nodes));

                SetField(all, "_menuTag", TagSys.GetFromCache(work.UId));
                // The same menu item on a hidden tag shows it again.
                Call(all, "tsmiHide_Click", null, EventArgs.Empty);
                Assert.Equal(0L, Db("select Status from tbTag where UId=@p0", work.UId));
                Assert.Equal("Inbox(1),GTD(0),工作(0)[项目A(1)]", Text(Tree(shown).Nodes));

                Action<string> del = uid =>
                {
                    SetField(all, "_menuTag", TagSys.GetFromCache(uid));
                    // The OK answer is queued before the click so the confirm dialog closes from
                    // inside its modal loop.
                    Answer(DialogResult.OK);
                    Click(all, "tsmiDel_Click");
                };
                // The fixed Inbox survives delete.
                del("Inbox");
                Assert.Equal(1L, Db("select count(*) from tbTag where UId=@p0", "Inbox"));
                // Deleting a tag removes its child tags and their event links too.
                del(work.UId);
                Assert.Equal(0L, Db("select count(*) from tbTag where UId=@p0", work.UId));
                Assert.Equal(0L, Db("select count(*) from tbTag where UId=@p0", a.UId));
                Assert.Equal(0L, Db("select count(*) from tbEvent_Tag where TagId=@p0", a.UId));
                Assert.Equal("Inbox(1),GTD(0)", Text(Tree(all).Nodes));
            }
        }
    }
}
