// Stand-in for the platform's tree control (Welririx.UI.Web.Controls), written for this project: nodes with check
// boxes (checks cascade to children and up to parents), children loaded on demand (the OnExpand handler adds them) and
// context menu commands. The nodes live in the tree's value, a TreeSelectionState; the applet changes them with tree
// commands, which the page applies before it renders.
namespace Welririx.UI.Web.Controls
{
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Linq;
    using System.Web;
    using System.Web.UI;

    public enum TreeCheckedState { Un_Checked = 0, Checked = 1, Partial = 2 }

    /// <summary>A context menu entry of a node: its text and the applet method it runs.</summary>
    public class MenuCommand
    {
        public MenuCommand(string text, string handler) { Text = text; Handler = handler; }
        public string Text { get; private set; }
        public string Handler { get; private set; }
    }

    public class TreeNodeWeb
    {
        internal readonly List<TreeNodeWeb> Children = new List<TreeNodeWeb>();
        private readonly List<MenuCommand> m_menu = new List<MenuCommand>();

        public TreeNodeWeb() { MightHaveChildren = true; }
        public TreeNodeWeb(string nodeId, string displayText) : this() { NodeId = nodeId; DisplayText = displayText; }

        public string NodeId { get; set; }
        public string DisplayText { get; set; }
        public bool HasCheckBox { get; set; }
        public TreeCheckedState CheckedState { get; set; }
        /// <summary>Whether the node shows an expander while it has no children yet.</summary>
        public bool MightHaveChildren { get; set; }
        public List<MenuCommand> ContextMenu { get { return m_menu; } }

        /// <summary>The node and all nodes below it.</summary>
        internal IEnumerable<TreeNodeWeb> Subtree()
        {
            yield return this;
            foreach (TreeNodeWeb c in Children) foreach (TreeNodeWeb d in c.Subtree()) yield return d;
        }
    }

    /// <summary>The nodes of a tree, their check states and the node of the last expand or menu command.</summary>
    public class TreeSelectionState
    {
        internal readonly TreeNodeWeb Root = new TreeNodeWeb("Root", "");

        public bool CascadeChecks { get; set; }
        public string ActionNodeId { get; set; }
        public StringCollection CheckedNodeIds { get { return Ids(TreeCheckedState.Checked); } }
        /// <summary>The nodes with no check; partly checked nodes are in neither list.</summary>
        public StringCollection UncheckedNodeIds { get { return Ids(TreeCheckedState.Un_Checked); } }

        private StringCollection Ids(TreeCheckedState state)
        {
            var ids = new StringCollection();
            foreach (TreeNodeWeb n in Root.Subtree().Where(n => n.HasCheckBox && n.CheckedState == state)) ids.Add(n.NodeId);
            return ids;
        }

        private TreeNodeWeb Find(string id, out TreeNodeWeb parent)
        {
            parent = Root.Subtree().FirstOrDefault(p => p.Children.Any(c => c.NodeId == id));
            return parent == null ? null : parent.Children.First(c => c.NodeId == id);
        }

        internal void Add(string parentId, TreeNodeWeb node)
        {
            Delete(node.NodeId);
            TreeNodeWeb parent = parentId == Root.NodeId ? Root : Root.Subtree().FirstOrDefault(n => n.NodeId == parentId);
            if (parent == null) return;
            if (CascadeChecks && node.HasCheckBox && parent.HasCheckBox && parent.CheckedState == TreeCheckedState.Checked) node.CheckedState = TreeCheckedState.Checked;
            parent.Children.Add(node);
        }

        internal void Delete(string id)
        {
            TreeNodeWeb parent, node = Find(id, out parent);
            if (node != null) parent.Children.Remove(node);
        }

        internal void Replace(string id, TreeNodeWeb node)
        {
            TreeNodeWeb parent, old = Find(id, out parent);
            if (old == null) return;
            node.Children.AddRange(old.Children);
            parent.Children[parent.Children.IndexOf(old)] = node;
        }

        internal void Reset(string id)
        {
            TreeNodeWeb parent, node = Find(id, out parent);
            if (node != null) node.Children.Clear();
        }

        /// <summary>Takes the posted check states; a changed node passes its check to the nodes below it.</summary>
        internal void Take(TreeNodeWeb node, System.Func<string, string> posted)
        {
            foreach (TreeNodeWeb c in node.Children)
            {
                string v = posted(c.NodeId);
                var state = (TreeCheckedState)Welririx.Core.Converter.CastToInt(v);
                if (v != null && c.HasCheckBox && state != c.CheckedState)
                {
                    if (CascadeChecks && state != TreeCheckedState.Partial)
                    {
                        foreach (TreeNodeWeb d in c.Subtree().Where(d => d.HasCheckBox)) d.CheckedState = state;
                        continue;
                    }
                    c.CheckedState = state;
                }
                Take(c, posted);
            }
        }

        /// <summary>With cascading checks a node with checked children is checked, partly checked or not from them.</summary>
        internal void Derive(TreeNodeWeb node)
        {
            foreach (TreeNodeWeb c in node.Children) Derive(c);
            var boxes = node.Children.Where(c => c.HasCheckBox).ToList();
            if (!CascadeChecks || !node.HasCheckBox || boxes.Count == 0) return;
            node.CheckedState = boxes.All(c => c.CheckedState == TreeCheckedState.Checked) ? TreeCheckedState.Checked
                : boxes.All(c => c.CheckedState == TreeCheckedState.Un_Checked) ? TreeCheckedState.Un_Checked : TreeCheckedState.Partial;
        }
    }

    /// <summary>
    /// A tree. Each node with a check box posts its state (0, 1 or 2 for partly) as TREEID_s_NODEID; an expander or a
    /// menu command posts its handler with the tree as source and the node id as argument.
    /// </summary>
    public class Tree : FieldControl
    {
        private const string Script = "<script>wx.tc=function(cb,cascade){var set=function(c,v){c.checked=v==1;c.indeterminate=v==2;document.getElementById(c.id+'s').value=v;};"
            + "var v=cb.checked?1:0,li=cb.parentNode,i,b;set(cb,v);if(!cascade)return;b=li.querySelectorAll('ul input[type=checkbox]');for(i=0;i<b.length;i++)set(b[i],v);"
            + "for(li=li.parentNode.parentNode;li&&li.tagName=='LI';li=li.parentNode.parentNode){var own=li.querySelector('input[type=checkbox]'),ul=li.getElementsByTagName('ul')[0],n=0,p=0,t=0,c;"
            + "if(own.parentNode!=li)own=null;for(c=ul.firstChild;c;c=c.nextSibling){b=c.querySelector('input[type=checkbox]');if(b&&b.parentNode==c){t++;if(b.checked)n++;else if(b.indeterminate)p++;}}"
            + "if(own&&t)set(own,n==t?1:(n+p==0?0:2));}};</script>";

        public bool CascadeChecks { get; set; }
        /// <summary>Applet method that loads the children of a node (the node is the state's ActionNodeId).</summary>
        public string OnExpand { get; set; }

        /// <summary>The tree's nodes and selection, kept among the applet's control values.</summary>
        public TreeSelectionState State
        {
            get
            {
                TreeSelectionState state = KeptValue<TreeSelectionState>();
                state.CascadeChecks |= CascadeChecks;
                return state;
            }
        }

        public override object ReadPosted(HttpRequest request)
        {
            TreeSelectionState state = State;
            state.Take(state.Root, id => request.Form[DecoratedName + "_s_" + id]);
            state.Derive(state.Root);
            if (request.Form["__wxSource"] == ID && !string.IsNullOrEmpty(request.Form["__wxArg"])) state.ActionNodeId = request.Form["__wxArg"];
            return state;
        }

        private string Raise(string handler, string nodeId)
        {
            return "wx.raise('" + handler + "','" + ID + "','" + HttpUtility.JavaScriptStringEncode(nodeId) + "');return false;";
        }

        protected override void RenderContents(HtmlTextWriter w)
        {
            TreeSelectionState state = State;
            state.Derive(state.Root);
            w.Write(Script + "<ul class=\"wx-tree\" id=\"" + DecoratedName + "\">");
            foreach (TreeNodeWeb n in state.Root.Children) RenderNode(w, n, state.CascadeChecks);
            w.Write("</ul><script>var b=document.querySelectorAll('input[data-partial]');for(var i=0;i<b.length;i++)b[i].indeterminate=true;</script>");
        }

        private void RenderNode(HtmlTextWriter w, TreeNodeWeb n, bool cascade)
        {
            string id = HttpUtility.HtmlAttributeEncode(DecoratedName + "_c_" + n.NodeId);
            w.Write("<li>");
            if (n.MightHaveChildren && n.Children.Count == 0 && !string.IsNullOrEmpty(OnExpand))
                w.Write("<a href=\"#\" class=\"wx-expand\" onclick=\"" + Raise(OnExpand, n.NodeId) + "\">+</a> ");
            if (n.HasCheckBox)
                w.Write("<input type=\"hidden\" id=\"" + id + "s\" name=\"" + HttpUtility.HtmlAttributeEncode(DecoratedName + "_s_" + n.NodeId) + "\" value=\"" + (int)n.CheckedState + "\"/>"
                    + "<input type=\"checkbox\" id=\"" + id + "\"" + (n.CheckedState == TreeCheckedState.Checked ? " checked=\"checked\"" : "")
                    + (n.CheckedState == TreeCheckedState.Partial ? " data-partial=\"1\"" : "") + " onclick=\"wx.tc(this," + (cascade ? "1" : "0") + ")\"/> ");
            w.Write("<span class=\"wx-node\">" + HttpUtility.HtmlEncode(n.DisplayText) + "</span>");
            foreach (MenuCommand m in n.ContextMenu)
                w.Write(" <a href=\"#\" class=\"wx-menu\" onclick=\"" + Raise(m.Handler, n.NodeId) + "\">[" + HttpUtility.HtmlEncode(m.Text) + "]</a>");
            if (n.Children.Count > 0)
            {
                w.Write("<ul>");
                foreach (TreeNodeWeb c in n.Children) RenderNode(w, c, cascade);
                w.Write("</ul>");
            }
            w.Write("</li>");
        }
    }

    /// <summary>A change to the nodes of a tree, applied by the page before it renders (parents are checked from their children then).</summary>
    public abstract class TreeCommand : Command
    {
        protected TreeCommand(string treeId, string nodeId, TreeNodeWeb node) { TreeID = treeId; NodeID = nodeId; Node = node; }
        public string TreeID { get; private set; }
        public string NodeID { get; private set; }
        /// <summary>The node that the command adds or puts in place, if any.</summary>
        protected TreeNodeWeb Node { get; private set; }

        internal void Apply(Page page)
        {
            Tree tree = page.FindDeep(TreeID) as Tree;
            if (tree == null) return;
            Apply(tree.State);
        }

        internal abstract void Apply(TreeSelectionState state);
    }

    /// <summary>Adds a node under a parent ("Root" for the top level).</summary>
    public class CmdAddTreeNode : TreeCommand
    {
        public CmdAddTreeNode(string treeId, string parentId, TreeNodeWeb node) : base(treeId, parentId, node) { }
        internal override void Apply(TreeSelectionState state) { state.Add(NodeID, Node); }
    }

    public class CmdTreeDeleteNode : TreeCommand
    {
        public CmdTreeDeleteNode(string treeId, string nodeId) : base(treeId, nodeId, null) { }
        internal override void Apply(TreeSelectionState state) { state.Delete(NodeID); }
    }

    /// <summary>Puts a node in the place of another one.</summary>
    public class CmdTreeReplaceNode : TreeCommand
    {
        public CmdTreeReplaceNode(string treeId, string nodeId, TreeNodeWeb node) : base(treeId, nodeId, node) { }
        internal override void Apply(TreeSelectionState state) { state.Replace(NodeID, Node); }
    }

    /// <summary>Removes the children of a node, to be loaded again.</summary>
    public class CmdResetNode : TreeCommand
    {
        public CmdResetNode(string treeId, string nodeId) : base(treeId, nodeId, null) { }
        internal override void Apply(TreeSelectionState state) { state.Reset(NodeID); }
    }
}
