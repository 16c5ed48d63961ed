/*
 * Drives a settings window made of a tree view beside a content area, where each item node is
 * bound to an object shown when that node is selected. Nodes are created through AddTreeNode and
 * AddTreeNodeItem, which store the untranslated key in the node's Name and any format arguments
 * separately, so TranslateTree can later re-render the labels of all nodes recursively. A Control
 * or a SettingsObjectBase's CustomPanel is docked into the tree panel, and any other object goes
 * to the property grid. The tree's selection event feeds showItemProperties, which hides the grid
 * and the registered panels before revealing the view for the chosen node.
 */
namespace GALDELIO.Core.UI.Common
{
	using GALDELIO.Core.Utility;
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Windows.Forms;

	public class SettingsPanelController
	{
		private ControlSettingsPanel m_SettingsPanel;
		/// <summary>
		/// Binds each item node to its object and display mode; nodes created by AddTreeNode alone
		/// have no entry here, so selecting them leaves the content area unchanged.
		/// </summary>
		private IDictionary<TreeNode, NodeItem> m_Items;
		/// <summary>
		/// Format arguments per node, kept so a label can be rebuilt from its Name key whenever the
		/// tree is translated again.
		/// </summary>
		private IDictionary<TreeNode, Object[]> m_LocalizationParams;

		public SettingsPanelController(ControlSettingsPanel theSettingsPanel)
		{
			m_SettingsPanel = theSettingsPanel;
			m_Items = new Dictionary<TreeNode, NodeItem>();
			m_LocalizationParams = new Dictionary<TreeNode, Object[]>();
			// Subscribing here makes tree selection drive the content area from construction
			// onward.
			theSettingsPanel.Tree.AfterSelect += onAfterSelect;
		}

		private void onAfterSelect(Object theSender, TreeViewEventArgs theArgs)
		{
			if (theArgs != null && theArgs.Node != null)
			{
				showItemProperties(theArgs.Node);
			}
		}

		public TreeNode AddTreeNode(TreeNode theParentNode, String theTreeSubNodeText)
		{
			return AddTreeNode(theParentNode, theTreeSubNodeText, null);
		}

		public TreeNode AddTreeNode(TreeNode theParentNode, String theTreeSubNodeText, Object[] theLocalizeParams)
		{
			TreeNode wTreeNode;

			m_SettingsPanel.Tree.BeginUpdate();
			wTreeNode = new TreeNode();
			// Name keeps the untranslated key that translateTtreeNode reuses; Text receives the
			// rendered label.
			wTreeNode.Name = theTreeSubNodeText;
			wTreeNode.Text = ((theLocalizeParams == null) ? TranslationController.tr(theTreeSubNodeText, this) : TranslationController.format(theTreeSubNodeText, this, theLocalizeParams));

			if (theParentNode != null)
			{
				theParentNode.Nodes.Add(wTreeNode);
			}
			else
			{
				m_SettingsPanel.Tree.Nodes.Add(wTreeNode);
			}

			if (theLocalizeParams != null)
			{
				m_LocalizationParams.Add(wTreeNode, theLocalizeParams);
			}

			m_SettingsPanel.Tree.EndUpdate();

			return wTreeNode;
		}

		public TreeNode AddTreeNodeItem(TreeNode theParentNode, String theNodeItemText, Object theObject)
		{
			return AddTreeNodeItem(theParentNode, theNodeItemText, theObject, null);
		}

		public TreeNode AddTreeNodeItem(TreeNode theParentNode, String theNodeItemText, Object theObject, Object[] theLocalizeParams)
		{
			TreeNode wTreeNode;
			NodeItem wNewItem = new NodeItem();
			Control wControl;

			// The node is first created without arguments; when arguments are given they are
			// stored below and the label is rendered again with them.
			wTreeNode = AddTreeNode(theParentNode, theNodeItemText);
			wNewItem.Object = theObject;

			if (theObject is Control)
			{
				wControl = (Control)theObject;
			}
			else if (theObject is SettingsObjectBase)
			{
				wControl = ((SettingsObjectBase)theObject).CustomPanel;
			}
			else
			{
				wControl = null;
			}

			if (wControl != null)
			{
				wNewItem.ItemType = ItemType.CustomPanel;
				wControl.Visible = false;
				// A control that is already hosted, for example one shared by two nodes, is not
				// added a second time, so both nodes record the same index.
				if (false == m_SettingsPanel.TreePanel.Controls.Contains(wControl))
				{
					wControl.Dock = DockStyle.Fill;
					m_SettingsPanel.TreePanel.Controls.Add(wControl);
					// PanelIndex is a position in TreePanel.Controls and is only correct while
					// that collection is not reordered or shrunk.
					wNewItem.PanelIndex = m_SettingsPanel.TreePanel.Controls.IndexOf(wControl);
				}
				else
				{
					wNewItem.PanelIndex = m_SettingsPanel.TreePanel.Controls.IndexOf(wControl);
				}
			}
			else
			{
				wNewItem.ItemType = ItemType.PropertyGridObject;
				wNewItem.PanelIndex = -1;
				// Hidden until a node bound to this object is selected.
				m_SettingsPanel.PropertyGrid.Visible = false;
			}

			if (theLocalizeParams != null)
			{
				m_LocalizationParams.Add(wTreeNode, theLocalizeParams);
				translateTtreeNode(wTreeNode);
			}

			m_Items.Add(wTreeNode, wNewItem);

			return wTreeNode;
		}

		public void DisableTreeNode(TreeNode theNode)
		{
			m_SettingsPanel.Tree.BeginUpdate();
			theNode.ForeColor = Color.Gray;
			m_SettingsPanel.Tree.EndUpdate();
		}

		public void EnableTreeNode(TreeNode theNode)
		{
			m_SettingsPanel.Tree.BeginUpdate();
			theNode.ForeColor = Color.Black;
			m_SettingsPanel.Tree.EndUpdate();
		}

		public Object GetTreeNodeItem(TreeNode theNode)
		{
			if (m_Items.ContainsKey(theNode))
			{
				return m_Items[theNode].Object;
			}

			return null;
		}

		public void RemoveTreeNode(TreeNode theNode)
		{
			if (m_Items.ContainsKey(theNode))
			{
				// Only the binding is dropped; the node is then detached from whichever collection
				// holds it.
				m_Items.Remove(theNode);
			}
			if (theNode.Parent != null)
			{
				theNode.Parent.Nodes.Remove(theNode);
			}
			else
			{
				m_SettingsPanel.Tree.Nodes.Remove(theNode);
			}
		}

		private void showItemProperties(TreeNode theNode)
		{
			if (false == m_Items.ContainsKey(theNode))
			{
				return;
			}

			// Everything is hidden first, so only the selected node's view ends up visible.
			m_SettingsPanel.PropertyGrid.Visible = false;
			foreach (NodeItem wItem in m_Items.Values)
			{
				if (wItem.PanelIndex > 0)
				{
					m_SettingsPanel.TreePanel.Controls[wItem.PanelIndex].Visible = false;
				}
			}

			if (ItemType.CustomPanel == m_Items[theNode].ItemType)
			{
				m_SettingsPanel.TreePanel.Controls[m_Items[theNode].PanelIndex].Visible = true;
			}
			else if (ItemType.PropertyGridObject == m_Items[theNode].ItemType)
			{
				m_SettingsPanel.PropertyGrid.SelectedObject = m_Items[theNode].Object;
				m_SettingsPanel.PropertyGrid.Visible = true;
			}
		}

		public void Refresh()
		{
			m_SettingsPanel.RefreshAll();
		}

		public void TranslateTree()
		{
			var wNodes = m_SettingsPanel.Tree.Nodes;

			foreach (TreeNode wNode in wNodes)
			{
				translateTtreeNode(wNode);
			}
		}

		private void translateTtreeNode(TreeNode theTreeNode)
		{
			// Without stored arguments the key is translated plainly; with them, e.g. a node named
			// "Display" holding {3}, format renders "Display" with 3. Children are handled
			// recursively.
			theTreeNode.Text = ((false == m_LocalizationParams.ContainsKey(theTreeNode)) ? TranslationController.tr(theTreeNode.Name, this) : TranslationController.format(theTreeNode.Name, this, m_LocalizationParams[theTreeNode]));

			foreach (TreeNode wNode in theTreeNode.Nodes)
			{
				translateTtreeNode(wNode);
			}
		}
	}
}
