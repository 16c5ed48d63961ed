/*
 * Keeps a WinForms tree view in step with a document's objects. Callers pass object IDs and a
 * parent ID, and the controller creates, refreshes, reorders or removes nodes for them, recording
 * every node that shows each object in a map from object ID to nodes. Text, colour, font and image
 * come from a property provider, sibling order from an index provider, and drag and drop
 * permission from a drag-drop provider; all three get the document through the Document setter.
 * Display, Redisplay and the erase calls hand themselves to the tree view's thread with Invoke
 * when needed, and the last ResumeUpdate re-sorts parents queued by Redisplay. Selection flows
 * both ways through the same map.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.UI.Common
{
	public sealed partial class DataViewController : SelectionView, IDisplayView, IEqualityComparer<TreeNode>
	{
		#region Members

		#region Constants

		//special id which marks the root node for children objects
		public const int RootObject = -1;

		#endregion

		#region Private data

		private INodePropertyProvider myNodePropertyProvider;
		private INodeIndexProvider myNodeIndexProvider;
		private INodeDragDropProvider myNodeDragDropProvider;
		/// <summary>
		/// Object ID to every node that shows it; one object can sit under several parents, so each
		/// value is a list. addObjectNode adds entries, and the erase and remove paths drop an
		/// entry once its list is empty.
		/// </summary>
		private Dictionary<int, List<TreeNode>> myKeyToNodeMap;
		private CProTreeView myTreeView;
		private ViewType myType;
		/// <summary>
		/// Nesting depth of SuspendUpdate calls; BeginUpdate and EndUpdate on the tree view run
		/// only when the depth moves between zero and one.
		/// </summary>
		private int mySuspended;
		/// <summary>
		/// Parents whose children may need reordering after Redisplay changed their texts; emptied
		/// by the outermost ResumeUpdate.
		/// </summary>
		private IList<TreeNode> myNodesToSort;
		public static readonly System.Drawing.Color SecondCopy = Color.Blue;
		/// <summary>
		/// Delegates bound in the constructor to this instance's own methods, so a call from
		/// another thread can be replayed on the tree view's thread through Invoke.
		/// </summary>
		private ConditionalDisplayDelegate myConditionalDisplayDelegate;
		private EraseAllDelegate myEraseAllDelegate;
		private ConditionalEraseDelegate myConditionalEraseDelegate;
		private RedisplayListDelegate myRedisplayListDelegate;
		private UpdateViewDelegate myUpdateViewDelegate;

		#endregion

		#endregion

		#region properties
		public INodePropertyProvider NodePropertyProvider
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { myNodePropertyProvider = value; }
		}

		public INodeIndexProvider NodeIndexProvider
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { myNodeIndexProvider = value; }
		}

		public INodeDragDropProvider NodeDragDropProvider
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set 
			{ 
				// Dropping is enabled on the tree view only while a provider is set; with null,
				// the three drag handlers also do nothing.
				myNodeDragDropProvider = value;
				myTreeView.AllowDrop = myNodeDragDropProvider != null;
			}
		}

		/// <summary>
		/// Hands out the live map itself, so changes made through it affect IsDisplayed and every
		/// later lookup here.
		/// </summary>
		public Dictionary<int, List<TreeNode>> KeyToNodeMap
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return myKeyToNodeMap; }
		}
		#endregion

		#region constructors
		/// <summary>
		/// Shows the document's objects as nodes of the given tree; the default providers name, order
		/// and refuse to drag them until the caller sets its own.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DataViewController(CProTreeView theTreeView, ViewType theType)
		{
			myTreeView = theTreeView;
			myType = theType;
			myKeyToNodeMap = new Dictionary<int, List<TreeNode>>();
			myNodesToSort = new List<TreeNode>();
			// One default object serves as both property and index provider; its GetNodeIndexes
			// returns null, so siblings are placed by object ID until another index provider is
			// set.
			var aProvider = new DefaultNodePropertiesProvider();
			myNodePropertyProvider = aProvider;
			myNodeIndexProvider = aProvider;
			myNodeDragDropProvider = new DefaultNodeDragDropProvider();
			myConditionalDisplayDelegate = Display;
			myEraseAllDelegate = EraseAll;
			myConditionalEraseDelegate = EraseObjects;
			myRedisplayListDelegate = Redisplay;
			myUpdateViewDelegate = UpdateView;
			// The tree view compares nodes through this controller's Equals, which counts two
			// nodes as equal when their tags carry the same first object ID.
			myTreeView.NodesEqualityComparer = this;
			myTreeView.ImageList = getImageList();
			myTreeView.AfterSelect += onNodeSelectionChanged;
			// Only the right button raises the popup request; MouseEventArgs gives the position in
			// the tree view's own coordinates.
			myTreeView.MouseUp += (s, e) => { if (e.Button == MouseButtons.Right) onPopupRequested(s, e); };
			myTreeView.ItemDrag += onTreeViewItemDrag;
			myTreeView.DragOver += onTreeViewDragOver;
			myTreeView.DragDrop += onTreeViewDragDrop;
		}
		#endregion

		#region methods

		[MethodImpl(MethodImplOptions.NoInlining)]
		private ImageList getImageList()
		{
			//Dynamically retrieve AttributeGroupCreator instances
			var creatorClass = typeof(AttributeGroupCreator);		
			// Images come from the static non-public properties declared on AttributeGroupCreator
			// whose names start with IMAGE_KEY_PREFIX; each is stored under the property name,
			// which is the key a node's ImageKey must match.
			var classProperties = creatorClass.GetProperties(BindingFlags.Static | BindingFlags.DeclaredOnly | BindingFlags.NonPublic);

			ImageList instanceImages = new ImageList();
			foreach (var property in classProperties)
			{
				string key = property.Name;
				if (!key.Trim().StartsWith("IMAGE_KEY_PREFIX")) continue;

				object o = null;
				try
				{
					// A getter that throws is treated like one returning null, so that property is
					// skipped and the rest are still loaded.
					o = property.GetValue(null, null);
				}
				catch
				{
					o = null;
				}

				if (o == null) continue;

				if (o is Icon)
				{
					// Icons are scaled to 16 by 16 and turned into bitmaps; a value that is
					// already an Image is added as it is.
					instanceImages.Images.Add(key, new Icon((Icon)o, 16, 16).ToBitmap());
				}

				if (o is Image)
				{
					instanceImages.Images.Add(key, (Image)o);
				}
			}

			return instanceImages;
		}

		#region IView members
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override ViewType Type()
		{
			return myType;
		}

		public override IDocument Document
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				base.Document = value;

				// Providers receive the document only here, so a provider assigned after this
				// setter has run has no document until Document is set again.
				myNodePropertyProvider.Document = value;
				myNodeIndexProvider.Document = value;
				myNodeDragDropProvider.Document = value;
			}

		}

		public override bool MultiSelection
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set 
			{ 
				base.MultiSelection = value;
				// Multi-selection maps to extended selection on the tree view, single selection to
				// one node at a time.
				myTreeView.SupportedSelectionMode =  value ? SelectionMode.MultiExtended: SelectionMode.One;	
			}
		}
		#endregion

		#region event handling
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void onNodeSelectionChanged(object theSender, EventArgs theArgs)
		{
			raiseSelectionChanged();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void onPopupRequested(object theSender, MouseEventArgs theArgs)
		{
			raisePopupRequested(theSender as Control, theArgs.X, theArgs.Y);
		}
		#endregion

		#endregion

		#region IDisplayView members

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SuspendUpdate()
		{
			// Only the outermost call shows the wait cursor and suspends painting; nested calls
			// just raise the count.
			if (mySuspended == 0 && myTreeView != null)
			{
				myTreeView.UseWaitCursor = true;
				myTreeView.BeginUpdate();
			}
			mySuspended++;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ResumeUpdate()
		{
			// A call without a matching SuspendUpdate clamps the count at zero and returns, so
			// EndUpdate runs only after a BeginUpdate.
			mySuspended--;
			if (mySuspended < 0)
			{
				mySuspended = 0;
			}
			else if (mySuspended == 0)
			{
				// Queued parents are re-sorted before EndUpdate, so the reordering happens while
				// painting is still suspended.
				if (myNodesToSort != null)
				{
					if (myNodesToSort.Count > 0)
					{
						foreach (var node in myNodesToSort)
						{
							sortChildNodes(node);
						}
						myNodesToSort.Clear();
					}
				}
				myTreeView.EndUpdate();
				// The cursor returns to the application-wide setting rather than simply being
				// turned off.
				myTreeView.UseWaitCursor = Application.UseWaitCursor;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Redisplay(int theObjectId)
		{
			Redisplay(new List<int> { theObjectId }, null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Redisplay(IList<int> theObjectIds, IProgressable theProgress)
		{
			// Nothing happens for a null or empty list or while no document is set.
			if (theObjectIds == null || theObjectIds.Count == 0 || Document == null) return;
			if (myTreeView.InvokeRequired)
			{
				myTreeView.Invoke(myRedisplayListDelegate, new object[] { theObjectIds, theProgress });
			}
			else
			{
				SuspendUpdate();

				string newText;
				TreeNode parent;

				foreach (int id in theObjectIds)
				{
					// IDs without nodes are skipped; this only refreshes existing nodes and never
					// creates one.
					if (myKeyToNodeMap.ContainsKey(id))
					{
						newText = myNodePropertyProvider.GetNodeText(id);
						foreach (var node in myKeyToNodeMap[id])
						{
							node.Text = newText;
							if (node is ILocalizable) ((ILocalizable)node).LocalizeObject(this);

							// Colour is derived from the node's current colour, the font from the
							// tree view's font in regular style, and the image key is fetched
							// again.
							node.ForeColor = myNodePropertyProvider.ChangeNodeColor(node.ForeColor, id);
							node.NodeFont = myNodePropertyProvider.ChangeNodeFont(id, myTreeView.Font, FontStyle.Regular);
							node.ImageKey = myNodePropertyProvider.GetNodeImageKey(id);

							parent = node.Parent;
							// A new text can change the order, so each parent is queued once for
							// sorting in the ResumeUpdate below, or in the caller's if the caller
							// had suspended first; top-level nodes have no parent and are not
							// re-sorted.
							if (parent != null && !myNodesToSort.Contains(parent)) myNodesToSort.Add(parent);
						}
					}
				}

				ResumeUpdate();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Redisplay(int theParentId, int theObjectIDToRemove, int theObjectIDToAdd, Color theColor)
		{
			if (myTreeView.InvokeRequired)
			{

				// Replaces one child object with another under every node of the parent;
				// RootObject as parent means the top level, and RootObject as either object ID
				// skips that half of the swap.
				myTreeView.Invoke((MethodInvoker)delegate { Redisplay(theParentId, theObjectIDToRemove, theObjectIDToAdd, theColor); });
			}
			else
			{
				List<TreeNodeCollection> parents = new List<TreeNodeCollection>();
				if (theParentId != DataViewController.RootObject )
				{
					TreeNode theNode = null;
					if(IsDisplayed(theParentId))
					{
						IList<TreeNode> parentNodes = myKeyToNodeMap[theParentId];
						if (parentNodes != null)
						{
							foreach (var parentNode in parentNodes)
							{
								parents.Add(parentNode.Nodes);
							}
						}
					}
					else
					{
						// A parent that is not yet shown is created at the top level with no order
						// key, and the new child goes under that single node.
						theNode = addObjectNode(theParentId, this.myTreeView.Nodes, theColor, -1, 0, true);
						parents.Add(theNode.Nodes);
					}
				}
				else
				{
					parents.Add(this.myTreeView.Nodes);
				}

				// Only nodes lying directly in one of the parent collections are removed; nodes of
				// the same object elsewhere in the tree stay, together with their map entries.
				if(theObjectIDToRemove != DataViewController.RootObject && myKeyToNodeMap.ContainsKey(theObjectIDToRemove))
				{
					List<TreeNode> removedNodes = new List<TreeNode>();
					foreach (var nodeToRemove in myKeyToNodeMap[theObjectIDToRemove])
					{
						foreach (var theParent in parents)
						{
							if (theParent.Contains(nodeToRemove))
							{
								theParent.Remove(nodeToRemove);
								removedNodes.Add(nodeToRemove);
							}
						}
					}

					foreach(var nodeToRemove in removedNodes)
					{
						myKeyToNodeMap[theObjectIDToRemove].Remove(nodeToRemove);
					}
					if (myKeyToNodeMap[theObjectIDToRemove].Count == 0)
					{
						myKeyToNodeMap.Remove(theObjectIDToRemove);
					}
				}

				if (theObjectIDToAdd != DataViewController.RootObject)
				{
					// For each parent, the new object is added to the IDs of its current children
					// so the index provider can place it among them; existing siblings get fresh
					// order keys and the new node gets its own, or -1 when the provider has none.
					ObjectType theObjectType = Document.GetObjectType(theObjectIDToAdd);
					int theOrderKey = -1;

					foreach (var theParent in parents)
					{
						IDictionary<int, ObjectType> theObjectIDs = getObjectIDs(theParent);

						if (theObjectIDs != null)
						{
							theObjectIDs[theObjectIDToAdd] = theObjectType;

							IDictionary<int, int> nodeIndexes = myNodeIndexProvider.GetNodeIndexes(theObjectIDs, theParentId);
							if (nodeIndexes != null && nodeIndexes.Count > 0)
							{
								updateNodeIndexes(theParent, nodeIndexes, false);

								if (nodeIndexes.ContainsKey(theObjectIDToAdd))
								{
									theOrderKey = nodeIndexes[theObjectIDToAdd];
								}
							}
						}

						var theNode = addObjectNode(theObjectIDToAdd, theParent, theColor, theOrderKey, 0, true);
						// The tag is replaced even when addObjectNode returned a node that already
						// existed, so its order key matches the value just computed.
						theNode.Tag = new NodeAttributes(theObjectIDToAdd, theObjectType, theOrderKey);
					}
				}
			}
		}

		
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void sortChildNodes(TreeNode theParent)
		{
			// RootObject stands for the parent when it carries no NodeAttributes, which is how the
			// provider is asked about top-level order.
			var theParentID = DataViewController.RootObject;
			if (theParent.Tag is NodeAttributes)
			{
				theParentID = ((NodeAttributes)theParent.Tag).FirstObjectID;
			}
			// For a parent without children getObjectIDs gives null; updateNodeIndexes ignores a
			// null or empty order map, so the provider's answer then has no effect.
			var theOrderMap = myNodeIndexProvider.GetNodeIndexes(getObjectIDs(theParent.Nodes), theParentID);
			updateNodeIndexes(theParent.Nodes, theOrderMap, true);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void updateNodeIndexes(TreeNodeCollection theNodes, IDictionary<int, int> theOrderMap, bool theDoSort)
		{
			// Each child's order key is taken from the map, or set to -1 when the map lacks it or
			// holds a negative value; with theDoSort the nodes are also moved into that order. A
			// null or empty map or collection leaves everything untouched.
			if (theOrderMap != null && theOrderMap.Count > 0 && theNodes != null && theNodes.Count > 0)
			{
				// Ordered nodes are grouped by order key and, inside a group, kept ordered by
				// first object ID; untagged and unordered nodes keep their relative order after
				// all ordered ones. Example: map {12:1, 5:0, 8:1} over children 12, 5, 8, 3 gives
				// groups {0:[5], 1:[8,12]} and the target 5, 8, 12, 3.
				var sortedNodeMap = new SortedDictionary<int, List<TreeNode>>();
				var unsortedNodes = new List<TreeNode>();
				foreach (TreeNode node in theNodes)
				{
					var theAttributes = node.Tag as NodeAttributes;
					if (theAttributes != null)
					{
						if (theOrderMap.ContainsKey(theAttributes.FirstObjectID) &&
							theOrderMap[theAttributes.FirstObjectID] >= 0)
						{
							theAttributes.OrderKey = theOrderMap[theAttributes.FirstObjectID];

							if (theDoSort)
							{
								SortedDictionary<int, TreeNode> sortedNodes = new SortedDictionary<int, TreeNode>();
								if (sortedNodeMap.ContainsKey(theAttributes.NodeIndex))
								{
									foreach (var otherNode in sortedNodeMap[theAttributes.NodeIndex])
									{
										var otherNodeAttributes = otherNode.Tag as NodeAttributes;
										if (otherNodeAttributes != null)
										{
											sortedNodes[otherNodeAttributes.FirstObjectID] = otherNode;
										}
									}
								}

								sortedNodes[(theAttributes).FirstObjectID] = node;

								sortedNodeMap[theAttributes.NodeIndex] = new List<TreeNode>(sortedNodes.Values);
							}
						}
						else
						{
							theAttributes.OrderKey = -1;

							if (theDoSort)
							{
								unsortedNodes.Add(node);
							}
						}
					}
					else
					{
						if (theDoSort)
						{
							unsortedNodes.Add(node);
						}
					}
				}
			
				if (theDoSort)
				{
					// Moving happens only when the tree view's last clicked node is in this
					// collection; otherwise only the order keys change. A marker node whose text
					// is as long as the clicked node's takes its position for the duration of the
					// moves and is removed at the end.
					var theSelectedNode = theNodes.IndexOf(myTreeView.LastClickedNode);
					if (theSelectedNode >= 0)
					{
						var theText = "";
						for (var i = 0; i < myTreeView.LastClickedNode.Text.Length; i++)
						{
							theText += "ó";
						}

						var markerNode = new TreeNode(theText);

						theNodes.Insert(theSelectedNode, markerNode);

						var theSortedNodes = new List<TreeNode>();
						foreach (List<TreeNode> nodes in sortedNodeMap.Values)
						{
							theSortedNodes.AddRange(nodes);
						}
						theSortedNodes.AddRange(unsortedNodes);

						foreach (var sortedNode in theSortedNodes)
						{
							// Target positions in theSortedNodes do not count the marker, so a
							// position at or after the marker's current index is shifted by one.
							var sortedIndex = theSortedNodes.IndexOf(sortedNode);
							if (sortedIndex >= theNodes.IndexOf(markerNode))
							{
								sortedIndex++;
							}
							TreeNode node = theNodes[sortedIndex];
							// When another node holds the slot, both nodes are taken out, the
							// sorted node goes into the slot and the displaced node is put back at
							// its own target position.
							if (!node.Equals(sortedNode))
							{
								theNodes.RemoveAt(sortedIndex);
								theNodes.Remove(sortedNode);
								theNodes.Insert(sortedIndex, sortedNode);

								var theIndex = theSortedNodes.IndexOf(node);
								if (theIndex >= theNodes.IndexOf(markerNode))
								{
									theIndex++;
								}

								theNodes.Insert(theIndex, node);
							}
						}

						theNodes.RemoveAt(theNodes.IndexOf(markerNode));
					}
				}
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		private TreeNode addObjectNode(int theObjectId, TreeNodeCollection theCollectionToAppend, Color theColor, int theOrderKey, int theStartIndex, bool theInsert)
		{
			// Returns the object's node in the given collection, creating one when none is there
			// yet; in both cases colour, font, text, localization and image are reapplied from the
			// property provider.
			TreeNode node = null;

			// An object may already have nodes under other parents; only a node already in this
			// collection is reused.
			if (myKeyToNodeMap.ContainsKey(theObjectId))
			{
				foreach (var existingNode in myKeyToNodeMap[theObjectId])
				{
					if (theCollectionToAppend.Contains(existingNode))
					{
						node = existingNode;
						break;
					}
				}
			}
			else
			{
				myKeyToNodeMap.Add(theObjectId, new List<TreeNode>());
			}

			if (node == null)
			{
				ObjectType theObjectType = Document.GetObjectType(theObjectId);
				string theText = myNodePropertyProvider.GetNodeText(theObjectId);

				// Names that TranslationController reports as localizable get a node type that can
				// localize itself, which the LocalizeObject call below relies on.
				bool localizable = TranslationController.IsLocalizableObjectName(theObjectType , theText );

				if (localizable)
				{
					node = new CProTreeNode(theText, typeof(ILocalizable));
				}
				else
				{
					node = new TreeNode(theText);
				}

				// The tag carries object ID, type and order key, which every later order
				// comparison, selection lookup and drag handler reads.
				var theAttributes = new NodeAttributes(theObjectId, theObjectType, theOrderKey);
				node.Tag = theAttributes;
				myKeyToNodeMap[theObjectId].Add(node);

				int index = theStartIndex;

				// Scanning from theStartIndex, an ordered node goes before the first unordered
				// neighbour or the first neighbour with a larger NodeIndex, while an unordered
				// node only passes ordered neighbours and stops before a larger unordered one.
				// Example: neighbours with keys 0 and 2 then an unordered ID 30; key 1 lands
				// before key 2, unordered ID 20 lands before 30.
				while (index < theCollectionToAppend.Count)
				{
					var neighbourAttributes = theCollectionToAppend[index].Tag as NodeAttributes;
					if (neighbourAttributes != null)
					{
						if (theOrderKey != -1 && neighbourAttributes.OrderKey == -1)
						{
							theCollectionToAppend.Insert(index, node);
							break;
						}

						if ((theOrderKey != -1 || neighbourAttributes.OrderKey <= -1) &&
							theAttributes.NodeIndex < neighbourAttributes.NodeIndex)
						{
							theCollectionToAppend.Insert(index, node);
							break;
						}
					}

					index++;
				}

				// If the scan ends without inserting, the node is appended only when theInsert is
				// true; otherwise it is returned still detached and the caller must add it.
				if (theInsert && index >= theCollectionToAppend.Count)
				{
					theCollectionToAppend.Add(node);
				}
			}

			// Colour starts from theColor here, while Redisplay starts from the node's current
			// colour.
			node.ForeColor = myNodePropertyProvider.ChangeNodeColor(theColor, theObjectId);

			node.NodeFont = myNodePropertyProvider.ChangeNodeFont(theObjectId, myTreeView.Font, FontStyle.Regular);

			node.Text = myNodePropertyProvider.GetNodeText(theObjectId);

			if (node is ILocalizable)
			{
				((ILocalizable)node).LocalizeObject(this);
			}

			node.ImageKey = myNodePropertyProvider.GetNodeImageKey(theObjectId);

			return node;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Display(IList<int> theObjectIds, int theParentNodeID, Color theColor, IProgressable theProgress)
		{
			// Same as the full overload with no filter parent.
			Display(theObjectIds, theParentNodeID, theColor, null, theProgress);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Display(IList<int> theObjectIDs, int theParentID, Color theColor, object theParameter, IProgressable theProgress)
		{
			// Shows the objects as children of every node of theParentID, or at the top level for
			// RootObject, in the provider's order; an int in theParameter limits the parents to
			// nodes lying below a node of that object ID.
			if (theObjectIDs == null || theObjectIDs.Count == 0) return;

			if (myTreeView.InvokeRequired)
			{
				myTreeView.Invoke(myConditionalDisplayDelegate, new object[] { theObjectIDs, theParentID, theColor, theParameter, theProgress });
			}
			else
			{
				SuspendUpdate();

				int filterParentID = DataViewController.RootObject;

				if (theParameter != null && theParameter is int)
				{
					filterParentID = (int)theParameter;
				}

				// Above 500 IDs the map is rebuilt with room for the existing and the new entries
				// before the many additions below.
				if (theObjectIDs.Count > 500)
				{
					Dictionary<int, List<TreeNode>> filteredNodes = new Dictionary<int, List<TreeNode>>(myKeyToNodeMap.Count + theObjectIDs.Count);
					foreach (var kvp in myKeyToNodeMap)
					{
						filteredNodes.Add(kvp.Key, kvp.Value);
					}
					myKeyToNodeMap = filteredNodes;
				}

				Dictionary<int, ObjectType> theTypes;
				Dictionary<ObjectType, IList<int>> theIDs;
				// Yields the type of each ID, which is handed to the index provider together with
				// the IDs.
				ObjectsUtilities.SortObjectsByType(Document, theObjectIDs, out theTypes, out theIDs);
				Document.GetObjectType(theParentID);

				IList<TreeNodeCollection> parents = new List<TreeNodeCollection>();
				if (theParentID != DataViewController.RootObject)
				{
					TreeNode theNode = null;
					if (IsDisplayed(theParentID))
					{
						foreach (var node in myKeyToNodeMap[theParentID])
						{
							bool isTreeNodeAncestor = true;

							if (filterParentID != DataViewController.RootObject)
							{
								isTreeNodeAncestor = isParent(filterParentID, node);
							}
							
							// A parent node is used when it lies below a node of the filter ID, or
							// when the filter ID is the parent itself.
							if(isTreeNodeAncestor || theParentID == filterParentID)
							{
								parents.Add(node.Nodes);
							}
						}
					}
					else
					{
						theNode = addObjectNode(theParentID, this.myTreeView.Nodes, theColor, -1, 0, true);
						parents.Add(theNode.Nodes);
					}
				}
				else
				{
					parents.Add(this.myTreeView.Nodes);
				}

				foreach (var theParent in parents)
				{
					// The provider sees current children and new objects together, so it orders
					// the whole sibling set; existing children get their order keys refreshed
					// before the new nodes are placed.
					IDictionary<int, ObjectType> theChildObjectIDs = getObjectIDs(theParent);

					if (theChildObjectIDs == null)
					{
						theChildObjectIDs = new Dictionary<int, ObjectType>(theTypes);
					}
					else
					{
						foreach (var theObjectID in theTypes)
						{
							theChildObjectIDs[theObjectID.Key] = theObjectID.Value;
						}
					}

					IDictionary<int, int> theOrderMap = myNodeIndexProvider.GetNodeIndexes(theChildObjectIDs, theParentID);

					if (theOrderMap != null && theOrderMap.Count > 0)
					{
						updateNodeIndexes(theParent, theOrderMap, false);
					}

					List<int> theIndexedObjects = new List<int>(theObjectIDs.Count);
					List<int> theUnsortedObjects = new List<int>(theObjectIDs);
					// Objects with a non-negative order value come first, grouped by value with
					// IDs ascending in each group, then the rest by ID. Example: IDs 9, 3, 7, 5
					// with map {7:0, 3:1, 9:1} give 7, 3, 9, 5.
					if (theOrderMap != null && theOrderMap.Count > 0)
					{
						SortedDictionary<int, List<int>> theIndexed = new SortedDictionary<int, List<int>>();
						foreach (int theObjectID in theObjectIDs)
						{
							if (theOrderMap.ContainsKey(theObjectID) && theOrderMap[theObjectID] >= 0)
							{
								if (!theIndexed.ContainsKey(theOrderMap[theObjectID]))
								{
									theIndexed[theOrderMap[theObjectID]] = new List<int>();
								}

								theIndexed[theOrderMap[theObjectID]].Add(theObjectID);
								theUnsortedObjects.Remove(theObjectID);
							}
						}
						if (theIndexed.Count > 0)
						{
							foreach (var theObjectIDList in theIndexed.Values)
							{
								theObjectIDList.Sort();
								theIndexedObjects.AddRange(theObjectIDList);
							}
						}
					}
					if (theUnsortedObjects.Count > 0)
					{
						theUnsortedObjects.Sort();
						theIndexedObjects.AddRange(theUnsortedObjects);
					}

					int index = 0;

					List<TreeNode> newNodes = new List<TreeNode>( theIndexedObjects.Count);
					foreach (var objectId in theIndexedObjects)
					{
						int value = -1;
						if (theOrderMap != null && theOrderMap.ContainsKey(objectId))
						{
							value = theOrderMap[objectId];
						}

						// While index is inside the collection, each node is placed by a scan
						// starting at the node placed before it, since the list is already in
						// order; once past the end, nodes are collected and added with one
						// AddRange.
						bool insert = index < theParent.Count;

						var theNode = addObjectNode(objectId, theParent, theColor, value, index, insert);
						if (insert)
						{
							index = theNode.Index;
						}
						else
						{
							newNodes.Add(theNode);
						}
					}

					if (newNodes.Count > 0)
					{
						theParent.AddRange(newNodes.ToArray());
					}
					
				}
				ResumeUpdate();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ExpandNode(int theObjectID)
		{
			// Expands every node of the object; an ID that is not shown is ignored.
			if (myKeyToNodeMap.ContainsKey(theObjectID))
			{
				foreach (var node in myKeyToNodeMap[theObjectID])
				{
					if (!node.IsExpanded)
					{
						node.Expand();
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private IList<TreeNodeCollection> filterParentChains(int theDesiredParentID, IList<TreeNodeCollection> theParentNodes)
		{
			IList<TreeNodeCollection> theResult = new List<TreeNodeCollection>();
			foreach (var parent in theParentNodes)
			{
				foreach (TreeNode node in parent)
				{
					if ((int)node.Tag == theDesiredParentID)
					{
						theResult.Add(parent);
						break;
					}
				}
			}

			return theResult;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void EraseObjects(IList<int> theObjectIds)
		{
			EraseObjects(theObjectIds, null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void EraseObjects(IList<int> theObjectIDs, object theParameter)
		{
			// Removes the nodes of the given objects, with an int parameter limiting them to nodes
			// below a node of that object ID; top-level nodes go at once, nested ones are gathered
			// per parent and removed afterwards.
			if (myTreeView.InvokeRequired)
			{
				myTreeView.Invoke(myConditionalEraseDelegate, new object[] { theObjectIDs, theParameter });
			}
			else
			{
				SuspendUpdate();
				bool hasFilterParent = false;
				int filterParentID = DataViewController.RootObject;

				if (theParameter != null && theParameter is int)
				{
					hasFilterParent = true;
					filterParentID = (int)theParameter;
				}

				// Per parent, nodes are keyed by negative index, so they are removed from the
				// highest index down and a node listed twice is kept once. Example: indexes 2 and
				// 5 give keys -5 and -2, so index 5 goes first.
				Dictionary<TreeNode, SortedDictionary<int, TreeNode>> nodesToRemove = new Dictionary<TreeNode, SortedDictionary<int, TreeNode>>();
				IDictionary<TreeNode, bool> parentsWithSuccessorsToRemove = new Dictionary<TreeNode, bool>();

				foreach (var id in theObjectIDs)
				{
					if (myKeyToNodeMap.ContainsKey(id))
					{
						foreach (var node in myKeyToNodeMap[id])
						{
							bool isTreeNodeAncestor = true;

							if (hasFilterParent)
							{
								isTreeNodeAncestor = isParent(filterParentID, node);
							}

							if (isTreeNodeAncestor)
							{
								// A node with children goes as a whole subtree: it is marked so
								// children erased later in this call are not queued on their own,
								// and children already queued under it are dropped from the queue.
								if (node.GetNodeCount(false) > 0)
								{
									parentsWithSuccessorsToRemove[node] = false;

									if (nodesToRemove.ContainsKey(node))
									{
										nodesToRemove.Remove(node);
									}
								}

								if (node.Parent == null)
								{
									node.Remove();
								}
								else
								{
									if (!parentsWithSuccessorsToRemove.ContainsKey(node.Parent))
									{
										if (!nodesToRemove.ContainsKey(node.Parent))
										{
											nodesToRemove.Add(node.Parent, new SortedDictionary<int, TreeNode>());
										}

										if (!nodesToRemove[node.Parent].ContainsKey(-node.Index))
										{
											nodesToRemove[node.Parent].Add(-node.Index, node);
										}
									}
								}
							}
						}
						// Only nodes already detached here, the top-level ones removed above,
						// leave the map now; queued nodes leave it when the queue is processed
						// below.
						myKeyToNodeMap[id].RemoveAll(n => n.Parent == null && n.TreeView == null);
						if (myKeyToNodeMap[id].Count == 0)
						{
							myKeyToNodeMap.Remove(id);
						}
					}
				}

				foreach (var sortedNodesToRemove in nodesToRemove.Values)
				{
					foreach (TreeNode node in sortedNodesToRemove.Values)
					{
						// A queued node's object is read back from its tag, and the map entry goes
						// once no node of that object is left.
						int id = ((NodeAttributes)node.Tag).FirstObjectID;
						myKeyToNodeMap[id].Remove(node);
						if (myKeyToNodeMap[id].Count == 0)
						{
							myKeyToNodeMap.Remove(id);
						}

						node.Remove();
					}
				}

				ResumeUpdate();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool isParent(int theParentID, TreeNode theNode)
		{
			// Walks up the ancestors one parent at a time and is true when any of them carries
			// theParentID as first object ID; the node itself is not checked, and ancestors with
			// no tag are passed over.
			bool theResult = false;

			TreeNode theParentNode = theNode.Parent;

			if (theParentNode != null)
			{
				if (theParentNode.Tag != null && ((NodeAttributes)theParentNode.Tag).FirstObjectID == theParentID)
				{
					theResult = true;
				}
				else
				{
					theResult = isParent(theParentID, theParentNode);
				}
			}

			return theResult;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void EraseAll()
		{
			// Does nothing once the tree view is disposed; otherwise the map and the tree are
			// cleared together on the tree view's thread.
			if ( myTreeView != null && myTreeView.IsDisposed )
			{
				return;
			}

			if ( myTreeView != null && myTreeView.InvokeRequired)
			{
				myTreeView.Invoke(myEraseAllDelegate);
			}
			else
			{
				if ( myTreeView != null && myKeyToNodeMap != null )
				{
					myKeyToNodeMap.Clear();

					myTreeView.Clear();
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool IsDisplayed(int theObjectId)
		{
			// True while the object has at least one node, since erase paths drop entries whose
			// node list is empty.
			return myKeyToNodeMap.ContainsKey(theObjectId);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void UpdateView()
		{
			// Repaints the tree view on its own thread; the tree's contents are not changed.
			if ( myTreeView != null && myTreeView.InvokeRequired)
			{
				myTreeView.Invoke(myUpdateViewDelegate);
			}
			else if ( myTreeView != null )
			{
				myTreeView.Refresh();
			}
		}
		#endregion

		#region ISelectionView members
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Selected(ref ISelectionData theSelection, bool theAppend)
		{
			// Every object ID of every selected node is collected once through the dictionary keys
			// and handed to theSelection with theAppend as given.
			Dictionary<int, bool> newSelection = new Dictionary<int, bool>();
			
			if (myTreeView != null)
			{
				foreach (TreeNode node in myTreeView.SelectedNodes)
				{
					IList<int> objectIDs = (node.Tag as NodeAttributes).ObjectIDs;
					foreach (var id in objectIDs)
					{
						newSelection[id] = true;
					}
				}
			}
			theSelection.SetSelected(newSelection.Keys, theAppend);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void SetSelected(ISelectionData theSelection, ISelectionView theSource)
		{
			IList<int> selection = null;
			if (myTreeView != null)
			{
				List<TreeNode> newSelection = null;

				// Each selected ID is turned into all nodes showing it; IDs without nodes are
				// ignored, and a null or empty selection passes null to the tree view.
				selection = theSelection.GetSelected();

				if (selection != null && selection.Count > 0)
				{
					newSelection = new List<TreeNode>(selection.Count);

					foreach (int item in selection)
					{
						if (myKeyToNodeMap.ContainsKey(item))
						{
							newSelection.AddRange(myKeyToNodeMap[item]);
						}
					}
				}

				myTreeView.SelectedNodes = newSelection;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void SetSelectedWithHighlight(ISelectionData theHighlighted, ISelectionData theSelection, ISelectionView theSource)
		{
			if (myTreeView != null)
			{
				IList<int> selected;
				Dictionary<int, bool> hightLighted;
				IList<int> highlighted;
				int selectedNodeCount = 0;
				List<TreeNode> selectedNodes = null;
				List<TreeNode> highlightedNodes = null;

				// Each ID gets one flag, false when highlighted and true when selected, so a
				// selected ID wins over its highlight. Example: highlighted {1, 2} and selected
				// {2} mark node 1 highlighted and node 2 selected. With nothing highlighted, both
				// node lists stay null.
				highlighted = theHighlighted.GetSelected();
				selected = theSelection.GetSelected();

				if (highlighted != null && highlighted.Count > 0)
				{
					hightLighted = new Dictionary<int, bool>(highlighted.Count);
					foreach (var objectID in highlighted)
					{
						hightLighted[objectID] = false;
					}

					if (selected != null && selected.Count > 0)
					{
						selectedNodeCount = selected.Count;
						foreach (var objectID in selected)
						{
							hightLighted[objectID] = true;
						}
					}

					if (selectedNodeCount > 0)
					{
						selectedNodes = new List<TreeNode>(selectedNodeCount);
					}

					highlightedNodes = new List<TreeNode>(highlighted.Count - selectedNodeCount);
					foreach (var kvp in hightLighted)
					{
						if (!myKeyToNodeMap.ContainsKey(kvp.Key)) continue;

						if (kvp.Value)
						{
							selectedNodes.AddRange(myKeyToNodeMap[kvp.Key]);

						}
						else
						{
							highlightedNodes.AddRange(myKeyToNodeMap[kvp.Key]);
						}
					}
				}

				myTreeView.SetSelectedNodes(selectedNodes, highlightedNodes);
			}
		}
		#endregion

		public IEnumerable<int> Displayed
		{
			// Returns the live key collection of the map, so it changes as objects are shown or
			// erased.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return myKeyToNodeMap.Keys; }
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IList<int> ChildObjects(int theObjectId)
		{
			// Null when the object is not shown; otherwise the child IDs under every node of the
			// object, so a child under two copies of it appears twice.
			if (myKeyToNodeMap.ContainsKey(theObjectId))
			{
				var theResult = new List<int>();
				foreach (var node in myKeyToNodeMap[theObjectId])
				{
					if (node.Nodes != null && node.Nodes.Count > 0)
					{
						theResult.AddRange(getObjectIDs(node.Nodes).Keys);
					}
				}
				return theResult;
			}
			else
			{
				return null;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IList<int> ParentObject(int theChildObjectId)
		{
			// IDs come from the tags of each parent node; top-level nodes add nothing, and an
			// unknown ID gives an empty list.
			var theResult = new List<int>();
			if (myKeyToNodeMap.ContainsKey(theChildObjectId))
			{
				foreach (var node in myKeyToNodeMap[theChildObjectId])
				{
					TreeNode theParentNode = node.Parent;
					if (theParentNode != null )
					{
						theResult.AddRange(((NodeAttributes)theParentNode.Tag).ObjectIDs);
					}
				}
			}
			return theResult;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void onTreeViewItemDrag(object sender, ItemDragEventArgs e)
		{
			var theNode = e.Item as TreeNode;
			NodeAttributes theItem = null;
			if (theNode != null && myNodeDragDropProvider != null)
			{
				theItem = theNode.Tag as NodeAttributes;

				// A drag starts only for a tagged node that the provider allows, given its object
				// and its parent's object; the node's NodeAttributes is the dragged data and Move
				// the only effect offered.
				if (theItem != null && myNodeDragDropProvider.GetIsAllowToDrag(theItem.FirstObjectID, getParentObjectID(theNode)))
				{
					myTreeView.DoDragDrop(theItem, DragDropEffects.Move);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void onTreeViewDragOver(object sender, DragEventArgs e)
		{
			if (myNodeDragDropProvider != null)
			{
				// Drag coordinates are screen coordinates and are converted to the tree view's
				// client area before the hit test; over empty space the effect is left as it was.
				var theDestinationNode = myTreeView.GetNodeAt(myTreeView.PointToClient(new Point(e.X, e.Y)));
				if (theDestinationNode == null)
				{
					return;
				}

				NodeAttributes theTarget = theDestinationNode.Tag as NodeAttributes;

				// The provider decides from the target object and its parent; anything else under
				// the cursor refuses the drop.
				if (theTarget != null && myNodeDragDropProvider.GetIsAllowToDrop(theTarget.FirstObjectID, getParentObjectID(theDestinationNode)))
				{
					e.Effect = DragDropEffects.Move;
				}
				else
				{
					e.Effect = DragDropEffects.None;
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void onTreeViewDragDrop(object sender, DragEventArgs e)
		{
			if (myNodeDragDropProvider != null)
			{
				TreeNode theDestinationNode = myTreeView.GetNodeAt(myTreeView.PointToClient(new Point(e.X, e.Y)));
				if (theDestinationNode == null)
				{
					return;
				}

				NodeAttributes theTarget = theDestinationNode.Tag as NodeAttributes;
				if (theTarget == null)
				{
					return;
				}

				// The provider learns only the target object and its parent; any change to the
				// tree after the drop is left to it.
				myNodeDragDropProvider.DoDropAction(theTarget.FirstObjectID, getParentObjectID(theDestinationNode));

				// A target with children is expanded so the result of the drop can be seen.
				if (theDestinationNode.Nodes != null && theDestinationNode.Nodes.Count > 0 && theDestinationNode.IsExpanded != true)
				{
					theDestinationNode.Expand();
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private int getParentObjectID(TreeNode theChildNode)
		{
			// RootObject is returned for a top-level node or a parent without NodeAttributes, the
			// same value used for the top level elsewhere.
			int theObjectID = DataViewController.RootObject;

			if (theChildNode != null && theChildNode.Parent != null)
			{
				NodeAttributes theAttributes = theChildNode.Parent.Tag as NodeAttributes;

				if (theAttributes != null)
				{
					theObjectID = theAttributes.FirstObjectID;
				}
			}

			return theObjectID;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private IDictionary<int, ObjectType> getObjectIDs(TreeNodeCollection theNodes)
		{
			// A null or empty collection gives null rather than an empty map, which Display and
			// Redisplay check for.
			if (theNodes == null || theNodes.Count == 0) return null;

			IDictionary<int, ObjectType> theResult = new Dictionary<int, ObjectType>(theNodes.Count);
			NodeAttributes theAttributes;

			foreach (TreeNode node in theNodes)
			{
				theAttributes = node.Tag as NodeAttributes;
				if (theAttributes != null)
				{
					// Every ID carried by a tag is mapped to the node's type; untagged nodes are
					// skipped.
					foreach (var theObjectId in theAttributes.ObjectIDs)
					{
						theResult[theObjectId] = theAttributes.ObjectType;
					}
				}
			}
			return theResult;
		}

		#region IEqualityComparer interface implementations
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool Equals(TreeNode theNode1, TreeNode theNode2)
		{
			// Nodes without NodeAttributes tags are never equal, not even to themselves.
			if (theNode1 != null	&&	theNode1.Tag != null	&&	theNode1.Tag is NodeAttributes
			 && theNode2 != null	&&	theNode2.Tag != null	&&	theNode2.Tag is NodeAttributes)
			{
				return ((NodeAttributes)theNode1.Tag).FirstObjectID == ((NodeAttributes)theNode2.Tag).FirstObjectID; 
			}
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int GetHashCode(TreeNode theObj)
		{
			return theObj.GetHashCode();
		}
		#endregion

		#region internal types
		/// <summary>
		/// Fallback provider: names come from the document, colour and font are left plain, no
		/// order is given, and images depend only on the object type.
		/// </summary>
		public class DefaultNodePropertiesProvider : INodePropertyProvider, INodeIndexProvider
		{
			private IDocument myDocument;

			public virtual IDocument Document
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get { return myDocument; }
				[MethodImpl(MethodImplOptions.NoInlining)]
				set { myDocument = value; }
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public DefaultNodePropertiesProvider()
			{
				myNodeImageKeys = new Dictionary<ObjectType, string>();
			}

			#region implementation of INodePropertyProvider
			private Dictionary<ObjectType, string> myNodeImageKeys;

			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual string GetNodeText(int theObjectID)
			{
				return Document.GetObjectName(theObjectID);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual Color ChangeNodeColor(Color theCurrentColor, int theObjectID)
			{
				//Do-nothing
				return Color.Empty;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual Font ChangeNodeFont(int theObjectId, Font theFont, FontStyle theStyle)
			{
				// A new font is made on every call, whatever the object ID.
				return new Font(theFont, theStyle);
			}
			#endregion

			#region implementation of INodeIndexProvider
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual IDictionary<int, int> GetNodeIndexes(IDictionary<int, ObjectType> theObjectIDs, int theParentID)
			{
				// Null tells every caller that there is no order, so siblings fall back to object
				// ID order.
				return null;
			}
			#endregion

			#region object specific APIs that don't really belong here
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual string GetNodeImageKey(int theObjectID)
			{
				// Point, line, start line and stop line objects get fixed keys, with input and
				// output points sharing one.
				ObjectType theTyp = Document.GetObjectType(theObjectID);

				switch (theTyp)
				{
					case ObjectType.InputPoint:
					case ObjectType.OutputPoint:
					{
						return "Attributes[Point]";
					}
					case ObjectType.Line:
					{
						return "Attributes[Line]";
					}
					case ObjectType.StartLine:
					{
						return "Attributes[StartLine]";
					}
					case ObjectType.StopLine:
					{
						return "Attributes[StopLine]";
					}
				}

				// Other types get no image for non-negative IDs; negative IDs get the default key.
				if (theObjectID >= 0)
				{
					return string.Empty;
				}

				return "Attributes[Default]";
			}
			#endregion
		}

		public interface INodePropertyProvider
		{
			IDocument Document { set; }
			string GetNodeText(int theObjectID);
			string GetNodeImageKey(int theObjectID);
			Color ChangeNodeColor(Color theCurrentColor, int theObjectID);
			Font ChangeNodeFont(int theObjectId, Font theFont, FontStyle theStyle);
		}

		public interface INodeIndexProvider
		{
			IDocument Document { set; }
			IDictionary<int, int> GetNodeIndexes(IDictionary<int, ObjectType> theObjectIDs, int theParentID);
		}

		/// <summary>
		/// Fallback provider that refuses every drag and every drop and does nothing on a drop.
		/// </summary>
		public class DefaultNodeDragDropProvider : INodeDragDropProvider
		{
			private IDocument myDocument;

			public virtual IDocument Document
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get { return myDocument; }
				[MethodImpl(MethodImplOptions.NoInlining)]
				set { myDocument = value; }
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public DefaultNodeDragDropProvider()
			{
			}

			#region implementation of INodeDragDropProvider
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual bool GetIsAllowToDrag(int theObjectID, int theParentObjectID)
			{
				return false;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual bool GetIsAllowToDrop(int theTargetObjectID, int theParentObjectID)
			{
				return false;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual void DoDropAction(int theTargetObjectID, int theParentObjectID)
			{

			}
			#endregion
		}

		public interface INodeDragDropProvider
		{
			IDocument Document { set; }
			bool GetIsAllowToDrag(int theObjectID, int theParentObjectID);
			bool GetIsAllowToDrop(int theTargetObjectID, int theParentObjectID);
			void DoDropAction(int theTargetObjectID, int theParentObjectID);
		}

		internal partial class NodeAttributes
		{
			/// <summary>
			/// Object IDs shown by one node; the constructors start it with exactly one ID.
			/// </summary>
			private List<int> myObjectIDs;
			private ObjectType myType;
			private int myOrderKey;

			public IList<int> ObjectIDs
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get { return myObjectIDs; }
				[MethodImpl(MethodImplOptions.NoInlining)]
				set
				{
					// New IDs are copied into the list held since construction, so lists obtained
					// earlier from the getter see them.
					myObjectIDs.Clear();
					myObjectIDs.AddRange(value);
				}
			}

			public bool IsMultipleObjects
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get { return myObjectIDs.Count > 1; }
			}

			public int FirstObjectID
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get { return myObjectIDs[0]; }
			}

			public ObjectType ObjectType
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get { return myType; }
				[MethodImpl(MethodImplOptions.NoInlining)]
				set { myType = value; }
			}

			public int OrderKey
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get { return myOrderKey; }
				[MethodImpl(MethodImplOptions.NoInlining)]
				set { myOrderKey = value; }
			}

			/// <summary>
			/// Single key used to compare ordered and unordered nodes: order key when set,
			/// otherwise the first object ID. Example: OrderKey -1 with first ID 42 gives 42,
			/// OrderKey 3 gives 3.
			/// </summary>
			public int NodeIndex
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					if (myOrderKey == -1)
					{ 
						return FirstObjectID;
					}	
					return myOrderKey;
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public NodeAttributes(int theObjectID, ObjectType theType, int theOrderKey)
				: this(theObjectID, theType)
			{
				myOrderKey = theOrderKey;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public NodeAttributes(int theObjectID, ObjectType theType)
			{
				myObjectIDs = new List<int>(1);

				myObjectIDs.Add(theObjectID);

				myType = theType;
				// -1 marks a node without order key, which NodeIndex, addObjectNode and
				// updateNodeIndexes all test for.
				myOrderKey = -1;
			}
		}
		#endregion
	}
}
