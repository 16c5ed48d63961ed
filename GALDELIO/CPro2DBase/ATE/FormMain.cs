/*
 * Hosts a template editor: a tree whose single root node names the open file and whose child nodes
 * each carry a TemplateObject in their Tag, plus a format table, parameter controls and an
 * encoding picker. The New, Open, Save and Exit menu items only raise events, so loading and
 * saving happen in whichever code subscribes. ShowFile rebuilds the tree from a template list and
 * enables saving. Adding or deleting templates and editing the format table raise
 * apertureKeyPressed, and each table edit also calls saveFormat and then RequestCheckMatched.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Linq;
using GALDELIO.CPro2DBase.ATE.Core;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core;
using ApertureFlash = GALDELIO.CPro2DBase.ATE.Core.ApertureType;
using ApertureDraw = GALDELIO.CPro2DBase.ATE.Core.ApertureType;


namespace GALDELIO.CPro2DBase.ATE
{
	public partial class FormMain : CProBaseForm
	{
		public string DefTemplateFile
		{
			get { return myDefTemplateFile; }
			set { myDefTemplateFile = value; }
		}

		public event EventHandler CheckMatched
		{
			add { checkMatched += value; }
			remove { checkMatched -= value; }
		}

		public FormMain(string theDefTemplateFile) : base()
		{
			InitializeComponent();
			DefTemplateFile = theDefTemplateFile;
			myNDigits.Maximum = 9;
			myMDigits.Maximum = 9;
			myEncodingCombo.BeginUpdate();
			myEncodingCombo.Items.Clear();
			var aList = Encoding.GetEncodings();

			foreach (var anEncoding in aList)
			{
				var aCandidate = anEncoding.GetEncoding();
				// Only encodings that are single-byte, or whose BodyName is at most two characters
				// long, are offered.
				if (aCandidate.IsSingleByte || aCandidate.BodyName.Length <= 2)
					myEncodingCombo.Items.Add(aCandidate);
			}
			// BeginUpdate and EndUpdate batch the additions so the combo redraws once after being
			// filled and sorted.
			myEncodingCombo.Text = DefaultTemplateEncoding.BodyName;
			myEncodingCombo.Sorted = true;
			myEncodingCombo.EndUpdate();
			this.CloserPressed += new EventHandler<EventArgs>(onCloserPressed);
			myApertureToolEditor.FileOpened += onApertureFileOpened;
			myApertureToolEditor.CommitClicked += onCommitClicked;
			myApertureToolEditor.RequiredStringChanged += onRequiredStringChanged;
			myTablePanel.Enabled = false;
			myRemoveBtn.Enabled = false;
			myTreeView.AfterSelect += onSelectionChanged;
			// Each combo's handler is removed before it is added, so that combo keeps a single
			// onParamValueChanged subscription.
			enableEvents();
			myFlashMode.DataSource = EnumDescriptionConverter.GetSelection(typeof(ApertureFlash));
			myDrawMode.DataSource  = EnumDescriptionConverter.GetSelection(typeof(ApertureDraw));
			// At construction the tree is empty, so Add and Delete are disabled, and Save stays
			// off until ShowFile passes true.
			updateMenuState(false);
		}

		private void enableEvents()
		{
			myScale.ValueChanged += onParamValueChanged;
			myMDigits.ValueChanged += onParamValueChanged;
			myNDigits.ValueChanged += onParamValueChanged;
			foreach (ComboBox aCombo in new ComboBox[] { myConfig, myApertUnits, myCoordUnits, myCoordMode, myZeros })
			{
				aCombo.SelectedIndexChanged -= onParamValueChanged;
				aCombo.SelectedIndexChanged += onParamValueChanged;
			}
			myFormatTbl.CellValueChanged += onFormatTableChanged;
			myFormatTbl.RowStateChanged += onFormatTableChanged;
		}

		public event EventHandler NewDocumentPressed
		{
			add { newDocumentPressed += value; }
			remove { newDocumentPressed -= value; }
		}

		public event EventHandler OpenDocumentPressed
		{
			add { openDocumentPressed += value; }
			remove { openDocumentPressed -= value; }
		}

		public event EventHandler<SaveEventArgs> SavePressed
		{
			add { savePressed += value; }
			remove { savePressed -= value; }
		}

		public event EventHandler ExitPressed
		{
			add { exitPressed += value; }
			remove { exitPressed -= value; }
		}

		private void onNewMenuItemClicked(object sender, EventArgs e)
		{
			if (newDocumentPressed != null)
				newDocumentPressed(sender, e);
		}

		/// <summary>
		/// Add needs a root node, and Delete needs a selected node other than the root. Save and
		/// Save As simply follow theDefaultState.
		/// </summary>
		private void updateMenuState(bool theDefaultState)
		{
			TreeNode aSelectedNode = myTreeView.SelectedNode;
			TreeNode aRoot = myTreeView.Nodes.Count > 0 ? myTreeView.Nodes[0] : null;
			bool anIsActivated = aRoot != null;
			bool anIsSelected = aSelectedNode != null;
			bool anIsRootSelected = anIsActivated && anIsSelected && aRoot.IsSelected;
			myAddMenuItem.Enabled = anIsActivated;
			myDeleteMenuItem.Enabled = anIsSelected && !anIsRootSelected;
			mySaveMenuItem.Enabled = theDefaultState;
			mySaveAsMenuItem.Enabled = theDefaultState;
		}

		private void onOpenMenuItemClicked(object sender, EventArgs e)
		{
			if (openDocumentPressed != null)
				openDocumentPressed(sender, e);
		}

		private void onSaveMenuItemClicked(object sender, EventArgs e)
		{
			if (savePressed == null)
				return;
			// Any sender other than mySaveMenuItem is treated as Save As.
			var aMode = sender.Equals(mySaveMenuItem) ? SaveMode.Save : SaveMode.SaveAs;
			var aSaveEventArgs = new SaveEventArgs();
			aSaveEventArgs.Mode = aMode;
			savePressed(sender, aSaveEventArgs);
		}

		private void onExitMenuItemClicked(object sender, EventArgs e)
		{
			if (exitPressed != null)
				exitPressed(sender, e);
		}

		private void onAddMenuItemClicked(object sender, EventArgs e)
		{
			TemplateObject aNewTemplate = null;
			// GetNodeCount(true) counts every node, root included, so a root with two templates
			// puts 3 into the name.
			var aText = CoreStr.ADD_NEW_TEMPLATE.TranslateAndReplace("%N", myTreeView.GetNodeCount(true), this);
			if (myTreeView.Nodes.Count > 0 && myTreeView.Nodes[0] != null)
			{
				TreeNode aNewNode = null;
				var aCloneNumber = 0;
				// The suffix starts at the number of children whose text contains the base name.
				// With "X(0)" and "X(1)" present, the count is 2 and the new node is "X(2)". If
				// only "X(1)" remains, the count is 1, which is taken, so the suffix becomes 2.
				foreach (TreeNode aNode in myTreeView.Nodes[0].Nodes)
				{
					if (aNode.Text.Contains(aText))
						aCloneNumber++;
				}
				// Raised past any suffix still in use, so a delete does not bring back a taken name.
				while (myTreeView.Nodes[0].Nodes.Cast<TreeNode>().Any(aNode => aNode.Text == aText + "(" + aCloneNumber + ")"))
					aCloneNumber++;
				aNewTemplate = new TemplateObject(aText + "(" + aCloneNumber +")");
				aNewNode = appendTemplate(myTreeView.Nodes[0], aNewTemplate);
				if (aNewNode != null)
					myTreeView.SelectedNode = aNewNode;

				// Raised only when a root exists and a template was appended.
				if (apertureKeyPressed != null)
					apertureKeyPressed(sender, e);
			}
		}

		public void ShowFile(string theFileName, IList<TemplateObject> theTemplates)
		{
			// The tree, table and editor are cleared first, so a root always exists afterwards and
			// Add becomes available.
			myTreeView.Nodes.Clear();
			myFormatTbl.Rows.Clear();
			myApertureToolEditor.Clear();
			TreeNode aRoot = myTreeView.Nodes.Add(theFileName);
			if (theTemplates != null && theTemplates.Count > 0)
			{
				foreach (var aTemplate in theTemplates)
				{
					appendTemplate(aRoot, aTemplate);
				}
			}
			// select the root node or the first subnode (which might be collapsed at the moment)
			myTreeView.SelectedNode = aRoot.Nodes.Count > 0 ? aRoot.Nodes[0] : aRoot;
			updateMenuState(true);
		}

		/// <summary>
		/// Returns null when either argument is null, which is why callers check the result.
		/// </summary>
		private TreeNode appendTemplate(TreeNode theRoot, TemplateObject aNewTemplate)
		{
			TreeNode aChildNode = null;
			if (aNewTemplate != null && theRoot != null)
			{
				// append the TemplateObject to the root node (the fileNode)
				aChildNode = new TreeNode(aNewTemplate.ToString());
				// Delete relies on this Tag to tell template nodes from the root, which has no
				// Tag.
				aChildNode.Tag = aNewTemplate;
				theRoot.Nodes.Add(aChildNode);
			}
			return aChildNode;
		}

		private void onDeleteMenuItemClicked(object sender, EventArgs e)
		{
			// The root is created from a plain string with no Tag, so it can never be removed
			// here.
			if (myTreeView.SelectedNode != null && myTreeView.SelectedNode.Tag is TemplateObject)
			{
				TreeNode aSelectedNode = myTreeView.SelectedNode.Parent;
				myTreeView.SelectedNode.Remove();
				if (aSelectedNode != null && aSelectedNode.Nodes.Count > 0)
				{
					// Selection moves to the last remaining sibling. If none remain, the selection
					// is left to the TreeView.
					myTreeView.SelectedNode = aSelectedNode.Nodes[aSelectedNode.Nodes.Count - 1];
				}
			}
			// Raised even when nothing was removed.
			if (apertureKeyPressed != null)
				apertureKeyPressed(sender, e);
		}

		private void onAboutMenuItemClicked(object sender, EventArgs e)
		{
			var aForm = new FormAbout();
			aForm.ShowDialog();
		}

		private  void onGuideMenuItemClicked(object sender, EventArgs e)
		{

		}

		private void onAddRowPressed(object sender, EventArgs e)
		{
			// While detached, the cells filled by Rows.Add do not trigger onFormatTableChanged
			// through CellValueChanged.
			myFormatTbl.CellValueChanged -= onFormatTableChanged;
			// The new row takes the first draw and flash choices and an empty third cell, so both
			// combo data sources must hold at least one item.
			myFormatTbl.Rows.Add(((System.Collections.IList)myDrawMode.DataSource)[0], ((System.Collections.IList)myFlashMode.DataSource)[0], string.Empty);
			myFormatTbl.CellValueChanged += onFormatTableChanged;
		}

		private void onFormatTableChanged(object sender, EventArgs e)
		{
			// The Remove button becomes available as soon as the table holds at least one row.
			myRemoveBtn.Enabled = myFormatTbl.Rows.Count >= 1;
			saveFormat();
			if (apertureKeyPressed != null)
				apertureKeyPressed(sender, e);
			// Invoke runs RequestCheckMatched synchronously on the form's UI thread, so the form's
			// window handle must already exist.
			Invoke(new MethodInvoker(RequestCheckMatched));
		}
	}
}
