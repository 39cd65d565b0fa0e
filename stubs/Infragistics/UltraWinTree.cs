// Stand-in for the Infragistics control library (Infragistics.Win.UltraWinTree): a WinForms
// TreeView whose nodes carry keys, raising the before/after events when the user expands, selects
// or renames a node.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTree
{
    public enum ScrollBounds { ScrollToLastItem, ScrollToFill }
    public enum ShowExpansionIndicator { Default, Always, Never, CheckOnExpand, CheckOnDisplay }

    public class Override
    {
        private readonly UltraTree tree;
        private DefaultableBoolean labelEdit;

        internal Override(UltraTree tree)
        {
            this.tree = tree;
            NodeAppearance = new Appearance();
            ExpandedNodeAppearance = new Appearance();
        }

        /// <summary>
        /// These appearances are only stored and nothing here applies them to nodes, while in
        /// Infragistics they set how nodes are drawn.
        /// </summary>
        public Appearance NodeAppearance { get; set; }
        public Appearance ExpandedNodeAppearance { get; set; }
        public ShowExpansionIndicator ShowExpansionIndicator { get; set; }

        public DefaultableBoolean LabelEdit
        {
            get { return labelEdit; }
            set { labelEdit = value; if (tree != null) tree.LabelEdit = value == DefaultableBoolean.True; }
        }
    }

    public class UltraTreeNode : TreeNode
    {
        public UltraTreeNode(string key, string text) : base(text)
        {
            Name = key;
            // This Override has no tree, so setting LabelEdit on a node changes nothing here; in
            // Infragistics a node's Override.LabelEdit decides whether that node can be edited.
            Override = new Override(null);
        }

        public string Key { get { return Name; } set { Name = value; } }
        public new TreeNodesCollection Nodes { get { return new TreeNodesCollection(base.Nodes); } }
        public Override Override { get; private set; }
        public bool HasNodes { get { return base.Nodes.Count > 0; } }

        public UltraTreeNode RootNode
        {
            get { TreeNode node = this; while (node.Parent != null) node = node.Parent; return (UltraTreeNode)node; }
        }

        public bool Expanded
        {
            get { return IsExpanded; }
            set { if (value) Expand(); else Collapse(); }
        }

        public bool Selected
        {
            get { return TreeView != null && TreeView.SelectedNode == this; }
            // Setting false does nothing here, while Infragistics deselects the node.
            set { if (value && TreeView != null) TreeView.SelectedNode = this; }
        }

        public void BringIntoView() { EnsureVisible(); }
    }

    public class TreeNodesCollection : IEnumerable<UltraTreeNode>
    {
        private readonly TreeNodeCollection nodes;
        internal TreeNodesCollection(TreeNodeCollection nodes) { this.nodes = nodes; }

        public int Count { get { return nodes.Count; } }
        public UltraTreeNode this[string key] { get { return (UltraTreeNode)nodes[key]; } }
        public bool Exists(string key) { return nodes.ContainsKey(key); }
        public void Clear() { nodes.Clear(); }
        public void Add(UltraTreeNode node) { nodes.Add(node); }

        public UltraTreeNode Add(string key, string text)
        {
            var node = new UltraTreeNode(key, text);
            nodes.Add(node);
            return node;
        }

        public IEnumerator<UltraTreeNode> GetEnumerator() { return nodes.Cast<UltraTreeNode>().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>
    /// Holds the active node or nothing, so at most one node, whereas UltraTree can report several
    /// selected nodes.
    /// </summary>
    public class SelectedNodesCollection
    {
        private readonly UltraTreeNode[] nodes;
        internal SelectedNodesCollection(UltraTreeNode node) { nodes = node == null ? new UltraTreeNode[0] : new[] { node }; }
        public int Count { get { return nodes.Length; } }
        public UltraTreeNode this[int index] { get { return nodes[index]; } }
        public object[] All { get { return nodes.Cast<object>().ToArray(); } }
    }

    public class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(UltraTreeNode node) { TreeNode = node; }
        public UltraTreeNode TreeNode { get; private set; }
    }

    public class CancelableNodeEventArgs : System.ComponentModel.CancelEventArgs
    {
        public CancelableNodeEventArgs(UltraTreeNode node) { TreeNode = node; }
        public UltraTreeNode TreeNode { get; private set; }
    }

    public class SelectEventArgs : EventArgs
    {
        public SelectEventArgs(UltraTreeNode node) { NewSelections = new SelectedNodesCollection(node); }
        public SelectedNodesCollection NewSelections { get; private set; }
    }

    public delegate void AfterNodeChangedEventHandler(object sender, NodeEventArgs e);
    public delegate void BeforeNodeChangedEventHandler(object sender, CancelableNodeEventArgs e);
    public delegate void AfterNodeSelectEventHandler(object sender, SelectEventArgs e);

    /// <summary>
    /// With ShowExpansionIndicator.CheckOnDisplay, the children of an expanded node are checked as
    /// they come into view (BeforeExpand is raised for each childless one), so those that have
    /// children show an expansion indicator.
    /// </summary>
    public class UltraTree : TreeView, System.ComponentModel.ISupportInitialize
    {
        public UltraTree()
        {
            Override = new Override(this);
        }

        public Override Override { get; private set; }
        public new TreeNodesCollection Nodes { get { return new TreeNodesCollection(base.Nodes); } }
        public SelectedNodesCollection SelectedNodes { get { return new SelectedNodesCollection(ActiveNode); } }
        public UltraTreeNode ActiveNode { get { return SelectedNode as UltraTreeNode; } }
        public new UltraTreeNode TopNode { get { return base.TopNode as UltraTreeNode; } }
        public ScrollBounds ScrollBounds { get; set; }
        /// <summary>
        /// Style library settings are kept but no style is applied here, unlike Infragistics
        /// application styling.
        /// </summary>
        public string StyleLibraryName { get; set; }
        public bool UseAppStyling { get; set; }

        public new event AfterNodeChangedEventHandler AfterLabelEdit;
        public new event AfterNodeSelectEventHandler AfterSelect;
        public new event BeforeNodeChangedEventHandler BeforeLabelEdit;
        public new event BeforeNodeChangedEventHandler BeforeExpand;

        public void BeginInit() { }
        public void EndInit() { }

        public UltraTreeNode GetNodeByKey(string key)
        {
            var found = base.Nodes.Find(key, true);
            return found.Length > 0 ? (UltraTreeNode)found[0] : null;
        }

        protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
        {
            base.OnBeforeExpand(e);
            e.Cancel = RaiseBeforeExpand((UltraTreeNode)e.Node);
        }

        protected override void OnAfterExpand(TreeViewEventArgs e)
        {
            base.OnAfterExpand(e);
            if (Override.ShowExpansionIndicator != ShowExpansionIndicator.CheckOnDisplay) return;
            foreach (var child in ((UltraTreeNode)e.Node).Nodes.Where(n => !n.HasNodes).ToArray())
            {
                RaiseBeforeExpand(child);
            }
        }

        private bool RaiseBeforeExpand(UltraTreeNode node)
        {
            if (BeforeExpand == null) return false;
            var args = new CancelableNodeEventArgs(node);
            BeforeExpand(this, args);
            return args.Cancel;
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            if (AfterSelect != null) AfterSelect(this, new SelectEventArgs((UltraTreeNode)e.Node));
        }

        protected override void OnBeforeLabelEdit(NodeLabelEditEventArgs e)
        {
            base.OnBeforeLabelEdit(e);
            if (BeforeLabelEdit == null) return;
            var args = new CancelableNodeEventArgs((UltraTreeNode)e.Node);
            BeforeLabelEdit(this, args);
            e.CancelEdit = args.Cancel;
        }

        /// <summary>The new label is put on the node before AfterLabelEdit, which may change it again.</summary>
        protected override void OnAfterLabelEdit(NodeLabelEditEventArgs e)
        {
            base.OnAfterLabelEdit(e);
            if (e.Label != null) e.Node.Text = e.Label;
            e.CancelEdit = true;
            if (AfterLabelEdit != null) AfterLabelEdit(this, new NodeEventArgs((UltraTreeNode)e.Node));
        }
    }
}
