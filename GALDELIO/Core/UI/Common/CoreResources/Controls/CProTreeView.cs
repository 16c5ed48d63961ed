using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.UI.Common.CoreResources.Controls
{
    /// <summary>Tree view of the kit: several nodes can be selected, nodes can be disabled.</summary>
    public class CProTreeView : TreeView, ILocalizable
    {
        private List<TreeNode> mySelectedNodes = new List<TreeNode>();

        public StyleTheme VisualTheme { get; set; }
        public SelectionMode SupportedSelectionMode { get; set; }
        public List<TreeNode> DisabledNodes { get; set; }
        public TreeNode LastClickedNode { get; set; }
        public IEqualityComparer<TreeNode> NodesEqualityComparer { get; set; }
        public Color TreeViewClosedNodeColor { get; set; }
        public Color TreeViewOpenedNodeColor { get; set; }
        public Color TreeViewSelectedNodeColor { get; set; }
        public Color TreeViewInactiveSelectedNodeColor { get; set; }
        public Color TreeViewNodeColorMouseOver { get; set; }
        public Color TreeViewDisabledNodeColor { get; set; }

        public List<TreeNode> SelectedNodes
        {
            get { return mySelectedNodes; }
            set { SetSelectedNodes(value, null); }
        }

        public void SetSelectedNodes(List<TreeNode> theSelected, List<TreeNode> theHighlighted)
        {
            foreach (TreeNode aNode in mySelectedNodes) aNode.BackColor = Color.Empty;
            mySelectedNodes = theSelected ?? new List<TreeNode>();
            foreach (TreeNode aNode in mySelectedNodes) aNode.BackColor = TreeViewSelectedNodeColor;
            if (theHighlighted != null) foreach (TreeNode aNode in theHighlighted) aNode.BackColor = TreeViewInactiveSelectedNodeColor;
            SelectedNode = mySelectedNodes.Count > 0 ? mySelectedNodes[0] : null;
        }

        public void Clear()
        {
            mySelectedNodes.Clear();
            LastClickedNode = null;
            Nodes.Clear();
        }

        /// <summary>An owner-drawn tree draws its nodes as the plain tree does.</summary>
        protected override void OnDrawNode(DrawTreeNodeEventArgs e)
        {
            e.DrawDefault = true;
            base.OnDrawNode(e);
        }

        protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
        {
            LastClickedNode = e.Node;
            base.OnNodeMouseClick(e);
        }

        protected override void OnBeforeSelect(TreeViewCancelEventArgs e)
        {
            if (DisabledNodes != null && DisabledNodes.Contains(e.Node)) e.Cancel = true;
            base.OnBeforeSelect(e);
        }

        public bool LocalizeObject(object theContext)
        {
            bool isLocalized = false;
            foreach (TreeNode aNode in Nodes)
                if (aNode is CProTreeNode) isLocalized |= ((CProTreeNode)aNode).LocalizeObject(theContext);
            return isLocalized;
        }
    }
}
