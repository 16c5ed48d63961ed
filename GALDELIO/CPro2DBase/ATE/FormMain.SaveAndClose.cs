/*
 * Keeps the selected template's name unique in the tree, stores aperture formats on the selected
 * template and relays aperture-editor events to the form's listeners. Editor commits are added to
 * the format table, and saveFormat then copies the table's formats into the selected node's
 * TemplateObject. Changes to the required string or an opened file update the form's fields,
 * record a parameter change and call raiseCheckMatched.
 */
using GALDELIO.CPro2DBase.ATE.Core;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using GALDELIO.CPro2DBase.ATE.Controls;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.UI.Common.CoreResources.Controls.Menu;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility;

namespace GALDELIO.CPro2DBase.ATE
{
	public partial class FormMain : CProBaseForm
	{
		/// <summary>
		/// Walks all descendants depth-first, children before their parent, and stops at the first
		/// node other than the selected one whose text equals the name field; a tree with no
		/// children gives true. A selected node is needed for the comparison.
		/// </summary>
		private bool checkValidName(TreeNode theStartNode){
			foreach (TreeNode aNode in theStartNode.Nodes){
				if (aNode.Nodes.Count>0){
					if (!checkValidName(aNode)){
						return false;
					}
				}
				
				if (String.Equals(aNode.Text, myTemplateName.Text) && !myTreeView.SelectedNode.Equals(aNode)){
					MessageBox.Show(ResourceUtil.GetString("NameNotUniqueMessage", this), ResourceUtil.GetString("NameNotUniqueDialog", this));
					return false;
				}
			}
			return true;
		}
	

		
		void onApertureTableKeyPressed(object sender, KeyPressEventArgs e)
		{
			// Only Enter saves, and saving comes before forwarding, so listeners see the stored
			// formats.
			if (e.KeyChar == (char)Keys.Enter)
			{
				saveFormat();
				if (apertureKeyPressed!=null){
					apertureKeyPressed(sender, e);
				}
			}
		}
			
		private void saveFormat(){
			// Does nothing when no node is selected or its Tag is not a TemplateObject.
			if (myTreeView.SelectedNode != null && myTreeView.SelectedNode.Tag is TemplateObject){
				(myTreeView.SelectedNode.Tag as TemplateObject).Formats = getCurrentFormats();
			}
		}
		
		public string ApertureListFile{
			get {return myApertureToolEditor.FilePath;}
		}

		
		public void SetMatched(IList<int> theMatchedApeNums){
			myApertureToolEditor.SetAsMatched(theMatchedApeNums);
		}
		
		void onCommitClicked(object sender, EventArgs e)
		{
			IList<TemplateObject.TemplateApertureFormat> myFormatList = new List<TemplateObject.TemplateApertureFormat>();
			
			myFormatList.Add(myApertureToolEditor.ApertureFormatTemplate);
			// The table is updated first, because saveFormat reads the formats back from it.
			// As in onAddRowPressed, filling the new row's cells is not a user edit of the table.
			myFormatTbl.CellValueChanged -= onFormatTableChanged;
			addApertureFormatsToTable(myFormatList, true);
			myFormatTbl.CellValueChanged += onFormatTableChanged;
			saveFormat();
		}
		
		void onRequiredStringChanged(object sender, EventArgs e)
		{
			// Copies the editor's value into the form's field before the change is recorded and
			// matching is requested.
			myRequiredString.Text = myApertureToolEditor.RequiredString;
			onParamValueChanged(sender, e);
			raiseCheckMatched();
		}
		
		
		void onApertureFileOpened(object sender, EventArgs e)
		{
			myEncodingCombo.SelectedItem = myApertureToolEditor.FileEncoding;
			
			onParamValueChanged(sender, e);
			raiseCheckMatched();
		}
		
		void raiseCheckMatched(){
			if (checkMatched!=null){
				// No event is raised while the editor is empty, even when handlers are attached.
				if (!myApertureToolEditor.IsEmpty()){
					checkMatched(this, EventArgs.Empty);
				}
			}
		}
		
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			// Unhooked before base closing, so selection changes during closing don't reach
			// onSelectionChanged.
			myTreeView.AfterSelect -= new TreeViewEventHandler(onSelectionChanged);
			base.OnFormClosing(e);
		}
		
		void onCloserPressed(object sender, EventArgs e)
		{
			onExitMenuItemClicked(sender, EventArgs.Empty);
		}
		
		void RequestCheckMatched()
		{
			raiseCheckMatched();
		}
	}
}
