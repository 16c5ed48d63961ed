using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;

using GALDELIO.Core.Utility;

namespace GALDELIO.Core.UI.Common.Customization
{
	/// <summary>
	/// List of UI Structure nodes
	/// </summary>
	public class UIStructNodeList : NamedObjectList<UIStructNode>
	{
	}

	/// <summary>
	/// UI structure node
	/// </summary>
	public class UIStructNode : XmlSerializable, ICloneable
	{
		#region -------------------- Fields ---------------------------------------------

		private string myName;

		private UIStructNode myParent;

		private UIStructNodeList myChildren;

		private UIStructNode myPrev;

		private UIStructNode myNext;

		private DisplayItemContainer myDisplayItemContainer;

		private CommandObject myCommand;

		private bool myIsActive;

		#endregion

		#region -------------------- Properties ---------------------------------------------

		/// <summary>
		/// Name of structure node
		/// </summary>
		public override string Name
		{
			get
			{
				return myName;
			}
			set
			{
				myName = value;
			}
		}

		/// <summary>
		/// Parent of structure node
		/// </summary>
		public UIStructNode Parent
		{
			get
			{
				return myParent;
			}
			set
			{
				myParent = value;
			}
		}

		/// <summary>
		/// Child List ofstructure node
		/// </summary>
		public UIStructNodeList Children
		{
			get
			{
				return myChildren;
			}
			set
			{
				myChildren = value;
			}
		}

		/// <summary>
		/// Link to Prev element
		/// </summary>
		public UIStructNode Prev
		{
			get
			{
				return myPrev;
			}

			set
			{
				myPrev = value;
			}
		}
		/// <summary>
		/// Link to Next element
		/// </summary>
		public UIStructNode Next
		{
			get
			{
				return myNext;
			}

			set
			{
				myNext = value;
			}
		}

		/// <summary>
		/// DisplayItemContainer of structure node
		/// </summary>
		public DisplayItemContainer DisplayItemContainer
		{
			get
			{
				return this.myDisplayItemContainer;
			}
			set
			{
				this.myDisplayItemContainer = value;
			}
		}

		/// <summary>
		/// CommandObject of structure node
		/// </summary>
		public CommandObject Command
		{
			get
			{
				return this.myCommand;
			}
			set
			{
				this.myCommand = value;
			}
		}
		/// <summary>
		/// Active state of the node; setting it also sets all children.
		/// </summary>
		public bool IsActive
		{
			get
			{
				return this.myIsActive;
			}
			set
			{
				this.myIsActive = value;
				// Setting the value recurses through every descendant, so the whole subtree ends
				// up with one state. The getter reports only this node. Children must not be null,
				// and a child list that leads back to an ancestor would recurse without end.
				foreach (UIStructNode child in this.myChildren)
				{
					child.IsActive = value;
				}
			}
		}

		/// <summary>
		/// True if the node has no parent
		/// </summary>
		[XmlIgnore]
		public bool IsTopNode
		{
			get
			{
				return (this.myParent == null);
			}
		}

		/// <summary>
		/// True if the node has a DisplayItemContainer
		/// </summary>
		[XmlIgnore]
		public bool HasDisplayItemContainer
		{
			get
			{
				return (!(this.myDisplayItemContainer == null));
			}
		}
	
		#endregion

		#region -------------------- Construction ---------------------------------------------

		/// <summary>
		/// Default Constructor (use Create to instanciate this class)
		/// </summary>
		private UIStructNode()
		{
			this.myChildren = new UIStructNodeList();
			// New nodes start active. A fresh Children list is created so IsActive and the child
			// walks never see null.
			this.myIsActive = true;
		}

		/// <summary>
		/// Create a new UIStructNode and set the given name to the property Name of the new one.
		/// </summary>
		/// <param name="theName">Name of the new node</param>
		/// <returns>The new UIStructNode</returns>
		internal static UIStructNode Create(String theName)
		{
			UIStructNode node = new UIStructNode();
			node.Name = theName;
			return node;
		}


		#endregion
		#region -------------------- Methods ---------------------------------------------

		/// <summary>
		/// Iterate through all neighbors, including this one,
		/// until the very first neighbor is found.
		/// </summary>
		/// <returns>The first neighbor in the list of all neighbors, i.e. the
		/// first one in the chain of previous nodes.</returns>
		public UIStructNode GetVeryFirstNeighbor()
		{
			// "this" may not be the very first neighbor.
			UIStructNode vfn = this;
			// The Prev chain must be acyclic, or this loop never ends.
			while (vfn.Prev != null)
			{
				vfn = vfn.Prev;
			}
			return vfn;
		}

		/// <summary>
		/// Iterate through all neighbors, including this one,
		/// until the very last neighbor found.
		/// </summary>
		/// <returns>The last neighbor in the list of all neighbors, i.e.
		/// the last node in the chain of next nodes.</returns>
		public UIStructNode GetVeryLastNeighbor()
		{
			// "this" may not be the very last neighbor.
			UIStructNode vln = this;
			while (vln.Next != null)
			{
				vln = vln.Next;
			}
			return vln;
		}

		/// <summary>
		/// Determine the index of this node in the list of all neighbors,
		/// including this one.
		/// </summary>
		/// <returns>The index in the list of all neighbors of this node,
		/// starting at 0.</returns>
		public int GetNeighborIndex()
		{
			// Count the previous neighbors to get the index of this node.
			int idx = 0;
			// Use another variable so that our node will not be overwritten.
			UIStructNode node = this;
			// The index equals the number of Prev links. For chain A-B-C, C returns 2.
			while (node.Prev != null)
			{
				node = node.Prev;
				idx++;
			}
			return idx;
		}

        /// <summary>
        /// Determine the number of all neighbors, excluding this one.
        /// </summary>
        /// <returns>The number of all neighbors of the node.</returns>
        public int GetNeighborsCount()
        {
            // Count the previous neighbors and then the next ones until the very last one.
            int count = GetNeighborIndex();
            // The result is previous count plus following count, which leaves this node out. For
            // chain A-B-C-D, B gives 1 + 2 = 3.
            UIStructNode node = this;
            while (node.Next != null)
            {
                node = node.Next;
                count++;
            }
            return count;
        }

		/// <summary>
		/// Return the neighbor at the given index
		/// </summary>
		/// <param name="theIndex">The index of the neighbor of interest, starting at 0.</param>
		/// <returns>The UIS node at the given index.</returns>
		public UIStructNode GetNeighborAtIndex(int theIndex)
		{
			// Start searching from the very first neighbor.
			UIStructNode nghb = this.GetVeryFirstNeighbor();
			// The walk stops at the end of the chain, so an index past the end returns the last
			// neighbour. A negative index returns the first.
			for (int i = 0; nghb.Next != null && i < theIndex; i++)
			{
				nghb = nghb.Next;
				if (nghb == null)
				{
					break;
				}
			}
			return nghb;
		}

		/// <summary>
		/// Get the list of all neighbors, excluding this node.
		/// </summary>
		/// <returns>A list of all neighbors.</returns>
		public List<UIStructNode> GetAllNeighbors()
		{
			// Previous neighbours come nearest-first, followed by next neighbours in chain order.
			// For chain A-B-C-D seen from C, the result is [B, A, D]. This node is never included.
			List<UIStructNode> neighbors = new List<UIStructNode>();

			UIStructNode node = this;
			// Get all the previous neighbors
			while (node.Prev != null)
			{

				node = node.Prev;
				neighbors.Add(node);
			}
			// Get all the next neighbors
			node = this;
			while (node.Next != null)
			{

				node = node.Next;
				neighbors.Add(node);
			}
			return neighbors;
		}

		/// <summary>
		/// This node is added only if it is reached through its parent, a child or a neighbour. A
		/// node that has already been added under the same name is not added again.
		/// </summary>
		public void GetAllReferencedNodes(Dictionary<string, UIStructNode> theNodesDict)
		{
			List<UIStructNode> newNodes = new List<UIStructNode>();

			// Add all nodes referenced by this node
			if (this.Parent != null)
			{
				if (!theNodesDict.ContainsKey(this.Parent.Name))
				{
					theNodesDict.Add(this.Parent.Name, this.Parent);
					newNodes.Add(this.Parent);
				}
			}
			foreach (UIStructNode node in this.Children)
			{
				if (!theNodesDict.ContainsKey(node.Name))
				{
					theNodesDict.Add(node.Name, node);
					newNodes.Add(node);
				}
			}
			List<UIStructNode> neighbors = this.GetAllNeighbors();
			foreach (UIStructNode node in neighbors)
			{
				if (!theNodesDict.ContainsKey(node.Name))
				{
					theNodesDict.Add(node.Name, node);
					newNodes.Add(node);
				}
			}

			// Loop through all nodes newly added to the dictionary to make sure
			// none of their children or neighbors is missed in the other loops
			foreach (UIStructNode newNode in newNodes)
			{
				// Each newly added node expands its own links. The ContainsKey checks keep the
				// recursion from revisiting names, and that check is what ends it.
				newNode.GetAllReferencedNodes(theNodesDict);
			}
		}
		/// <summary>
		/// Returns the top Parent of this Node
		/// </summary>
		/// <returns>Top Parent Node</returns>
		public UIStructNode GetTopParent()
		{
			// A top node returns null, not itself. If C's parent is B and B's parent is A, C and B
			// both return A.
			UIStructNode pn = this.Parent;
			UIStructNode fpn = null;
			while (pn != null)
			{
				fpn = pn;
				pn = pn.Parent;
			}
			return fpn;
		}

		#region Begin Helper (copying)

		/// <summary>
		/// Initiate a copy of this reference
		/// </summary>
		public object Clone()
		{
			// This is a shallow copy. Prev, Next, Parent, Command and DisplayItemContainer are
			// shared with the original. The children are the same objects, and their Parent still
			// points at the original node. IsActive is not copied, so the clone starts active.
			UIStructNode node = new UIStructNode();
			node.Name = this.Name;
			node.Prev = this.Prev;
			node.Next = this.Next;
			node.Parent = this.Parent;
			node.DisplayItemContainer = this.DisplayItemContainer;
			node.Command = this.Command;
			foreach (UIStructNode child in this.Children)
			{
				node.Children.Add(child);
			}
			return node;
		}

		/// <summary>
		/// Overwrites base method (only for debugging purposes)
		/// </summary>
		/// <returns>The name of the node</returns>
		public override string ToString()
		{
			return this.Name;
		}

		#endregion End Helper (copying)

		#region Begin ToggleFunc (additional methods for new command processing)

		/// <summary>
        /// Get all exclusive DisplayItems (menu & toolbar) of the given nodes.
		/// </summary>
		/// <param name="theNodes">List of Nodes, which contain DisplayItems</param>
		/// <returns>A list of DisplayItems</returns>
		public List<DisplayItem> GetExclusiveDisplayItems(List<UIStructNode> theNodes)
        {
			List<DisplayItem> exclDisplayItems = new List<DisplayItem>();

			// Look for Nodes, which contain DisplayItems
			foreach (UIStructNode node in theNodes)
			{
				// Nodes without a container contribute nothing. Within each node, menu items are
				// listed before toolbar items.
				if (node.DisplayItemContainer != null)
				{
					foreach (DisplayItem di in node.DisplayItemContainer.MenuItems)
					{
						if (di.Exclusive)
						{
							exclDisplayItems.Add(di);
						}
					}
                    foreach (DisplayItem di in node.DisplayItemContainer.ToolbarItems)
                    {
                        if (di.Exclusive)
                        {
                            exclDisplayItems.Add(di);
                        }
                    }
				}
			}

			return exclDisplayItems;
		}

		/// <summary>
        /// Get all exclusive DisplayItems of the children of this node.
		/// </summary>
		/// <returns>A list of DisplayItems</returns>
		public List<DisplayItem> GetExclusiveChildrenDisplayItems()
		{
			// Only direct children are included, not deeper descendants.
			return GetExclusiveDisplayItems(this.Children);
		}

		/// <summary>
        /// Get all exclusive DisplayItems of the neighbors of this node.
		/// </summary>
		/// <returns>A list of DisplayItems</returns>
		public List<DisplayItem> GetExclusiveNeighborDisplayItems()
		{
			// The neighbour list excludes this node, so this node's own items are never changed by
			// the neighbour variant.
			return GetExclusiveDisplayItems(this.GetAllNeighbors());
		}

		/// <summary>
		/// Set the checked state of the windows items of the given DisplayItems
		/// to given state, skipping all exceptions in given list.
		/// </summary>
		/// <param name="theChecked">State of Checkable</param>
		/// <param name="theDisplayItems">List of DisplayItems</param>
		/// <param name="theExceptions">List of exceptions</param>
		public void CheckExclusiveWindowsItems(bool theChecked, List<DisplayItem> theDisplayItems, List<DisplayItem> theExceptions)
		{
            // theDisplayItems and theExceptions must be non-null. Exceptions are matched with
            // List.Contains, so DisplayItem's Equals decides the match.
            foreach (DisplayItem di in theDisplayItems)
            {
                if (di.WindowsItem != null && !theExceptions.Contains(di))
                {
                    // Items with no Windows item, or whose item is neither a ToolStripMenuItem nor
                    // a ToolStripButton, are left unchanged.
                    if (di.WindowsItem is ToolStripMenuItem)
                    {
                        ToolStripMenuItem mi = (ToolStripMenuItem)di.WindowsItem;
                        if (mi.Checked != theChecked)
                            mi.Checked = theChecked;
                    }
                    else if (di.WindowsItem is ToolStripButton)
                    {
                        ToolStripButton tb = (ToolStripButton)di.WindowsItem;
                        if (tb.Checked != theChecked)
                            tb.Checked = theChecked;
                    }
                }
            }
		}

		/// <summary>
        /// Set the state of all exclusive items contained by the children of this node to given state.
		/// </summary>
		/// <param name="theChecked">State of Checkable</param>
		/// <param name="theExceptions">List of exceptions</param>
		public void CheckExclusiveChildrenWindowsItems(bool theChecked, List<DisplayItem> theExceptions)
		{
			// This affects only the exclusive items of direct children, including their toolbar
			// items.
			CheckExclusiveWindowsItems(theChecked, this.GetExclusiveChildrenDisplayItems(), theExceptions);
		}

		/// <summary>
        /// Set the state of all exclusive items contained by neighbors of this node to given state.
		/// </summary>
		/// <param name="theChecked">State of Checkable</param>
		/// <param name="theExceptions">List of exceptions</param>
		public void CheckExclusiveNeighborWindowsItems(bool theChecked, List<DisplayItem> theExceptions)
		{
			CheckExclusiveWindowsItems(theChecked, this.GetExclusiveNeighborDisplayItems(), theExceptions);
		}
		#endregion End ToggleFunc
		#endregion
	}
}
