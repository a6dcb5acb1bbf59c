// Stand-in for Telerik RadControls for WinForms (commercial, not available): RadTreeView is a WinForms TreeView of RadTreeNodes; themes do nothing.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls
{
    public enum ThemeStorageType { File, Resource }
    public static class ThemeResolutionService
    {
        /// <summary>
        /// Always returns true without reading the file or resource and registers no theme, whereas
        /// Telerik loads the theme from the given storage.
        /// </summary>
        public static bool RegisterThemeFromStorage(ThemeStorageType storage, string location) => true;
    }
}

namespace Telerik.WinControls.UI
{
    public enum ExpandAnimation { None, Opacity, Slide }

    public class RootElement { public Color ForeColor { get; set; } }

    public class RadTreeNodeCollection : IEnumerable
    {
        readonly TreeNodeCollection nodes;
        internal RadTreeNodeCollection(TreeNodeCollection n) { nodes = n; }
        public int Count => nodes.Count;
        public RadTreeNode this[int i] => (RadTreeNode)nodes[i];
        public int Add(RadTreeNode node) => nodes.Add(node);
        public void Insert(int index, RadTreeNode node) => nodes.Insert(index, node);
        public void Remove(RadTreeNode node) => nodes.Remove(node);
        public int IndexOf(RadTreeNode node) => nodes.IndexOf(node);
        public void Clear() => nodes.Clear();
        public IEnumerator GetEnumerator() => nodes.GetEnumerator();
    }

    public class RadTreeNode : TreeNode
    {
        TreeNodeCollection hiddenIn;
        public RadTreeNode() { }
        public RadTreeNode(string text) : base(text) { }
        public RadTreeNode(string text, int imageIndex, int selectedImageIndex) : base(text, imageIndex, selectedImageIndex) { }
        public new RadTreeNodeCollection Nodes => new RadTreeNodeCollection(base.Nodes);
        public new RadTreeNode Parent => (RadTreeNode)base.Parent;
        public bool Selected { get => IsSelected; set { if (value && TreeView != null) TreeView.SelectedNode = this; } }
        /// <summary>
        /// Hiding removes the node from its parent's collection, so Count and indexes change, and
        /// showing it again appends it at the end rather than at its old position; Telerik keeps a
        /// hidden node in its collection.
        /// </summary>
        public bool Visible
        {
            get => hiddenIn == null;
            set
            {
                if (!value && hiddenIn == null) { hiddenIn = base.Parent?.Nodes ?? TreeView?.Nodes; Remove(); }
                else if (value && hiddenIn != null) { hiddenIn.Add(this); hiddenIn = null; }
            }
        }
        public RadTreeNode GetParentByDepth(int depth)
        {
            TreeNode n = this;
            while (n != null && n.Level > depth) n = n.Parent;
            return n as RadTreeNode;
        }
    }

    public class RadTreeView : TreeView, System.ComponentModel.ISupportInitialize
    {
        public RadTreeView() { HideSelection = false; }
        public new RadTreeNodeCollection Nodes => new RadTreeNodeCollection(base.Nodes);
        public new RadTreeNode SelectedNode { get => (RadTreeNode)base.SelectedNode; set => base.SelectedNode = value; }
        public new RadTreeNode GetNodeAt(int x, int y) => (RadTreeNode)base.GetNodeAt(x, y);
        /// <summary>
        /// The name is only stored and no theme is applied, unlike Telerik.
        /// </summary>
        public string ThemeName { get; set; }
        public ExpandAnimation ExpandAnimation { get; set; }
        public RootElement RootElement { get; } = new RootElement();
        public bool AllowDragDropBetweenTreeViews { get; set; }
        public bool AllowEdit { get => LabelEdit; set => LabelEdit = value; }
        public bool IsEditing { get; private set; }
        public event EventHandler Selected;
        public void BringIntoView(RadTreeNode node) => node?.EnsureVisible();
        public void BeginEdit() => base.SelectedNode?.BeginEdit();
        public void EndEdit(bool cancel) => base.SelectedNode?.EndEdit(cancel);
        protected override void OnAfterSelect(TreeViewEventArgs e) { base.OnAfterSelect(e); Selected?.Invoke(e.Node, EventArgs.Empty); }
        protected override void OnBeforeLabelEdit(NodeLabelEditEventArgs e) { base.OnBeforeLabelEdit(e); IsEditing = !e.CancelEdit; }
        protected override void OnAfterLabelEdit(NodeLabelEditEventArgs e) { base.OnAfterLabelEdit(e); IsEditing = false; }
        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace Telerik.WinControls.Data { internal class NamespaceMarker { } }
namespace Telerik.WinControls.Primitives { internal class NamespaceMarker { } }
namespace Telerik.WinControls.Enumerations { internal class NamespaceMarker { } }
namespace Telerik.WinControls.RadTreeView { internal class NamespaceMarker { } }
