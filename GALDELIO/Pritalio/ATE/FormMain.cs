/*
 * Edits a list of templates shown in a tree: one root node carries the file name, and each child
 * node holds a TemplateObject in its Tag. Selecting a child loads that template's parameters and
 * aperture formats into the input controls and the format grid. Edits go back into the Tag object
 * through onParamValueChanged and saveFormat, and each edit raises TemplateModified. File commands
 * (new, open, save, exit) are not handled here but re-raised as events; the owner supplies data
 * through ShowFile and reads it back through GetTemplates. CheckMatched asks the owner to compute
 * matches, which it returns through SetMatched.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using GALDELIO.Pritalio.ATE.Core;

namespace GALDELIO.Pritalio.ATE
{
    /// <summary>
    /// Main window of ATE
    /// </summary>
    public partial class FormMain : GALDELIO.Core.UI.Common.CoreResources.Forms.CProBaseForm
    {
        /// <summary>
        /// Occurs if the matching should be applied.
        /// </summary>
        public event EventHandler CheckMatched;

        public FormMain()
        {
            InitializeComponent();

            // The encoding list is filled once inside BeginUpdate/EndUpdate, so the combo redraws
            // only once instead of once per added item.
            myEncodingCombo.BeginUpdate();
            myEncodingCombo.Items.Clear();
            Encoding enc;
            foreach (EncodingInfo info in Encoding.GetEncodings())
            {
                enc = info.GetEncoding();
                // Keeps single-byte encodings and those that write "a" in at most two bytes: UTF-8
                // (1 byte) and UTF-16 (2 bytes) are kept, UTF-32 (4 bytes) is dropped.
                if (enc.IsSingleByte || enc.GetByteCount("a") <= 2)
                {
                    myEncodingCombo.Items.Add(enc);
                }
            }
            // The items are Encoding objects shown by their EncodingName; getCurrentParameters
            // reads the selection back with "as Encoding", and showTemplate selects by the stored
            // Encoding.
            myEncodingCombo.DisplayMember = "EncodingName";
            myEncodingCombo.Sorted = true;            
            myEncodingCombo.EndUpdate();            
           
            // The value-change handlers are attached here in code and not in the designer, so that
            // disableEvents can detach exactly the same set.
            enableEvents();
           
            // The grid cells hold ApertureType values, which getCurrentFormats casts back
            // directly.
            myDrawMode.ValueType = typeof(ApertureType);
            myFlashMode.ValueType = typeof(ApertureType);

            // The editor panel stays hidden until a template node is selected; onSelectionChanged
            // decides its visibility.
            myTablePanel.Visible = false;
            myRemoveBtn.Enabled = false;
            
            myTreeView.AfterSelect += new TreeViewEventHandler(onSelectionChanged);
            myApertureToolEditor.CommitClicked += new EventHandler(onCommitClicked);
            myApertureToolEditor.RequiredStringChanged += new EventHandler(onRequiredStringChanged);
            myApertureToolEditor.FileOpened += new EventHandler(onApertureFileOpened);
            CloserPressed += new EventHandler<EventArgs>(onCloserPressed);

            // False keeps Save and Save as disabled until a file has been shown.
            updateMenuState(false);
        }

        /// <summary>
        /// Enables all events.
        /// </summary>
        private void enableEvents()
        {
            // Each call adds the handlers again, so it must alternate with disableEvents; two
            // calls in a row would make every change run its handler twice.
            myScale.ValueChanged += new EventHandler(onParamValueChanged);
            myMDigits.ValueChanged += new EventHandler(onParamValueChanged);
            myNDigits.ValueChanged += new EventHandler(onParamValueChanged);
            myFormatTbl.CellValueChanged += new DataGridViewCellEventHandler(onFormatTableChanged);
            myFormatTbl.RowStateChanged += new DataGridViewRowStateChangedEventHandler(onFormatTableChanged);
        }

        /// <summary>
        /// Occurs on the new menu item is clicked.
        /// </summary>
        public event EventHandler NewDocumentPressed;

        /// <summary>
        /// Occurs on the open menu item is clicked.
        /// </summary>
        public event EventHandler OpenDocumentPressed;

        /// <summary>
        /// Occurs on the save menu item is clicked.
        /// </summary>
        public event EventHandler<SaveEventArgs> SavePressed;

        /// <summary>
        /// Occurs on the exit menu item is clicked.
        /// </summary>
        public event EventHandler ExitPressed;

        /// <summary>
        /// Nothing is done locally; the owner handles the command through NewDocumentPressed.
        /// </summary>
        private void onNewMenuItemClicked(object sender, EventArgs e)
        {
            if (NewDocumentPressed != null)
            {
                NewDocumentPressed(sender, e);
            }
        }

        /// <summary>
        /// Updates the state of menu items.
        /// </summary>
        private void updateMenuState(bool theDefaultState)
        {
            // TopNode is the first visible node and serves as the root here; with the one-root
            // tree this is the file node unless the view is scrolled.
            TreeNode aRootNode = myTreeView.TopNode;
            TreeNode aSelNode = myTreeView.SelectedNode;

            bool isExist = aRootNode != null;
            bool isNodeSelected = aSelNode != null;
            // The root counts as selected only when a root exists, some node is selected, and that
            // node is the root.
            bool isRootSelected = isExist && isNodeSelected && aRootNode.IsSelected; 

            // Delete is offered for any selected node except the root.
            myDeleteMenuItem.Enabled = isNodeSelected && ! isRootSelected;
            // The save items follow the argument, not the tree: the constructor passes false,
            // ShowFile and onSelectionChanged pass true.
            mySaveMenuItem.Enabled = theDefaultState;
            mySaveAsMenuItem.Enabled = theDefaultState;
            myAddMenuItem.Enabled = isExist;
        }

        private void onOpenMenuItemClicked(object sender, EventArgs e)
        {
            if (OpenDocumentPressed != null)
            {
                OpenDocumentPressed(sender, e);
            }
        }

        private void onSaveMenuItemClicked(object sender, EventArgs e)
        {
            if (SavePressed != null)
            {
                // Both save items share this handler, and the sender decides the mode: only
                // mySaveMenuItem gives SAVE; any other sender gives SAVE_AS.
                SaveMode aMode = sender.Equals(mySaveMenuItem) ? SaveMode.SAVE : SaveMode.SAVE_AS;

                SaveEventArgs args = new SaveEventArgs();
                args.Mode = aMode;

                SavePressed(sender, args);
            }
        }

        private void onExitMenuItemClicked(object sender, EventArgs e)
        {
            if (ExitPressed != null)
            {
                ExitPressed(sender, e);
            }
        }

        /// <summary>
        /// Adds a template under the first root node; with an empty tree, nothing happens and no
        /// event is raised.
        /// </summary>
        private void onAddMenuItemClicked(object sender, EventArgs e)
        {
            TemplateObject aTemplate = null;
            if (myTreeView.Nodes.Count > 0)
            {
                int aTmplCounter = 0;

                foreach (TreeNode aNode in myTreeView.Nodes[0].Nodes)
                {
                    if (aNode.Text.StartsWith("New Template_"))
                    {
                        aTmplCounter++;
                    }
                }

                while (myTreeView.Nodes[0].Nodes.Cast<TreeNode>().Any(aNode => aNode.Text.Equals("New Template_" + aTmplCounter)))
                    aTmplCounter++;

                // The suffix starts at the count of names with this prefix and is raised until the
                // name is unused. With "New Template_0" and "New Template_1" present, the new one
                // is "New Template_2".
                aTemplate = new TemplateObject("New Template_" + aTmplCounter);
                                
                // Selecting the new node raises AfterSelect, so onSelectionChanged loads the
                // template into the editor right away.
                TreeNode aNewTmpl = appendTemplate(myTreeView.Nodes[0], aTemplate);
                if (aNewTmpl != null)
                {
                    myTreeView.SelectedNode = aNewTmpl;
                }

                if (TemplateModified != null)
                {
                    TemplateModified(sender, e);
                }
            }
        }

        /// <summary>
        /// Sets new file
        /// </summary>
        /// <param name="theFileName">Filename with template.</param>
        /// <param name="theTemplates">List of templates</param>
        public void ShowFile(string theFileName, IList<TemplateObject> theTemplates)
        {
            // The tree, the format grid and the aperture list editor are all cleared before
            // rebuilding, so nothing from the previous file remains.
            myTreeView.Nodes.Clear();

            myFormatTbl.Rows.Clear();
            myApertureToolEditor.Clear();

            TreeNode aRootNode = myTreeView.Nodes.Add(theFileName);

            if (theTemplates != null && theTemplates.Count > 0)
            {
                foreach (TemplateObject aTemplate in theTemplates)
                {
                    appendTemplate(aRootNode, aTemplate);
                }
            }

            // Selects the first template, or the root when there are none; through AfterSelect
            // this loads the editor or hides it.
            myTreeView.SelectedNode = aRootNode.Nodes.Count > 0 ? aRootNode.Nodes[0] : aRootNode;
            updateMenuState(true);
        }

        /// <summary>
        /// Appends new template to special root node.
        /// </summary>
        /// <param name="theRoot">Root node.</param>
        /// <param name="aNewTemplate">Template to be added.</param>
        /// <returns><b>TreeNode</b> the new node, <b>null</b> if root or template is <b>null</b>.</returns>
        private TreeNode appendTemplate(TreeNode theRoot, TemplateObject aNewTemplate)
        {
            // The node text is the template name and the Tag keeps the object; GetTemplates later
            // reads the Tag and copies the node text back into Name.
            TreeNode aNewNode = null;
            if (theRoot != null && aNewTemplate != null)
            {
                aNewNode = new TreeNode(aNewTemplate.Name);
                aNewNode.Tag = aNewTemplate;
                theRoot.Nodes.Add(aNewNode);
            }

            return aNewNode;
        }

        private void onDeleteMenuItemClicked(object sender, EventArgs e)
        {
            // Only template nodes are removed; the root has no TemplateObject Tag, so it cannot be
            // deleted here.
            if (myTreeView.SelectedNode != null && (myTreeView.SelectedNode.Tag is TemplateObject))
            {
                TreeNode aParent = myTreeView.SelectedNode.Parent;

                myTreeView.SelectedNode.Remove();

                // After removal, the last remaining sibling is selected; when none remains, the
                // selection is left to the tree view.
                if (aParent != null && aParent.Nodes.Count > 0)
                {
                    myTreeView.SelectedNode = aParent.Nodes[aParent.Nodes.Count - 1];
                }
            }

            // TemplateModified is raised whether or not a node was removed.
            if (TemplateModified != null)
            {
                TemplateModified(sender, e);
            }
        }

        private void onAboutMenuItemClicked(object sender, EventArgs e)
        {
            // The About window is shown modeless, and each click opens a new instance.
            FormAbout aFrmAbout = new FormAbout();
            aFrmAbout.Show();            
        }

        private void onGuideMenuItemClicked(object sender, EventArgs e)
        {
        }

        private void onAddRowPressed(object sender, EventArgs e)
        {
            // CellValueChanged is detached while the default row is inserted and then reattached.
            // The new row holds the first item of each combo column's list and an empty format.
            myFormatTbl.CellValueChanged -= new DataGridViewCellEventHandler(onFormatTableChanged);
            myFormatTbl.Rows.Add(new Object[] {
                myDrawMode.Items[0],
                myFlashMode.Items[0],
                ""
            });
            myFormatTbl.CellValueChanged += new DataGridViewCellEventHandler(onFormatTableChanged);            
        }

        /// <summary>
        /// One handler serves both CellValueChanged and RowStateChanged, hence the plain EventArgs
        /// parameter.
        /// </summary>
        private void onFormatTableChanged(object sender, EventArgs e)
        {
            myRemoveBtn.Enabled = myFormatTbl.Rows.Count < 1 ? false : true;

            // The grid is written into the selected template before TemplateModified is raised.
            saveFormat();
            if (TemplateModified != null)
            {
                TemplateModified(sender, e);
            }

            // BeginInvoke queues the match check on the message loop, so it runs after this grid
            // event and the grid's own processing have returned.
            BeginInvoke(new MethodInvoker(() =>
            {
                raiseCheckMatched();
            }));
        }

        /// <summary>
        /// Removes selected row in aperture format table.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void onRemoveRowPressed(object sender, EventArgs e)
        {
            // Only whole-row selections count: when just a cell is selected, SelectedRows is empty
            // and nothing is removed. With several rows selected, only the first is removed.
            if (myFormatTbl.Rows.Count > 0 && myFormatTbl.SelectedRows.Count > 0)
            {
                myFormatTbl.Rows.Remove(myFormatTbl.SelectedRows[0]);
            }            
        }

        private void onSelectionChanged(object sender, TreeViewEventArgs e)
        {
            // Handlers are detached first, so that filling the controls from the template does not
            // write back into it or raise TemplateModified.
            disableEvents();
            
            bool isVisible = false;
            myApertureToolEditor.Clear();
            // RequiredStringChanged is also detached while showTemplate sets the editor's
            // RequiredString, and it is reattached afterwards.
            myApertureToolEditor.RequiredStringChanged -= new EventHandler(onRequiredStringChanged);

            // The tree's top-level collection holds only the root, so any node not in it is a
            // template node. Selecting the root leaves the panel hidden.
            if (!myTreeView.Nodes.Contains(myTreeView.SelectedNode))
            {
                // When the Tag is not a TemplateObject, "as" gives null and showTemplate does
                // nothing, but the panel is still shown.
                showTemplate(myTreeView.SelectedNode.Tag as TemplateObject);
                isVisible = true;
            }

            myTablePanel.Visible = isVisible;
            enableEvents();
            myApertureToolEditor.RequiredStringChanged += new EventHandler(onRequiredStringChanged);

            // Passing true re-enables saving after any selection change.
            updateMenuState(true);
        }

        /// <summary>
        /// Disables all events.
        /// </summary>
        private void disableEvents()
        {
            // The combo boxes are not listed because SelectionChangeCommitted fires only on user
            // changes, never when SelectedItem is set in code.
            myScale.ValueChanged -= new EventHandler(onParamValueChanged);
            myMDigits.ValueChanged -= new EventHandler(onParamValueChanged);
            myNDigits.ValueChanged -= new EventHandler(onParamValueChanged);
            myFormatTbl.CellValueChanged -= new DataGridViewCellEventHandler(onFormatTableChanged);
            myFormatTbl.RowStateChanged -= new DataGridViewRowStateChangedEventHandler(onFormatTableChanged);
        }

        /// <summary>
        /// Occurs on the template is modified.
        /// </summary>
        public event EventHandler TemplateModified;

        /// <summary>
        /// Occurs on the parameter of template is changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void onParamValueChanged(object sender, EventArgs e)
        {
            // Any parameter control change rewrites the node text, the template name and all
            // parameters at once; the root's null Tag is skipped.
            if (myTreeView.SelectedNode != null && myTreeView.SelectedNode.Tag != null)
            {
                myTreeView.SelectedNode.Text = myTemplateName.Text;
                (myTreeView.SelectedNode.Tag as TemplateObject).Name = myTemplateName.Text;
                (myTreeView.SelectedNode.Tag as TemplateObject).Parameters = getCurrentParameters();
            }

            // Raised even when no template node is selected.
            if (TemplateModified != null)
            {
                TemplateModified(sender, e);
            }
        }

        /// <summary>
        /// Gets all parameters of the current selected template.
        /// </summary>
        /// <returns></returns>
        private TemplateObject.TemplateParameters getCurrentParameters()
        {
            TemplateObject.TemplateParameters aParams = null;

            // Returns null when nothing is selected. Every enum combo needs a selection, because
            // unboxing a null SelectedItem into an enum throws.
            if (myTreeView.SelectedNode != null)
            {
                aParams = new TemplateObject.TemplateParameters();
                aParams.ApertureUnits = (Units)myApertUnits.SelectedItem;
                aParams.Configuration = (Config)myConfig.SelectedItem;
                aParams.CoordUnits = (Units)myCoordUnits.SelectedItem;
                // Digits are stored as [m, n]; for example, m = 2 and n = 4 give [2, 4], and
                // showTemplate reads them back in the same order.
                aParams.Digits = new List<int>(new int[] {(int)myMDigits.Value, (int)myNDigits.Value });
                aParams.Mode = (ViewMode)myCoordMode.SelectedItem;
                aParams.Scale = (double)myScale.Value;
                aParams.Zeros = (ViewZeros)myZeros.SelectedItem;
                aParams.Comment = myComment.Text;
                aParams.RequiredString = myRequiredString.Text;
                // "as Encoding" yields null when no encoding is selected.
                aParams.Encoding = myEncodingCombo.SelectedItem as Encoding;
            }

            return aParams;
        }

        /// <summary>
        /// Gets the all aperture formats for current template.
        /// </summary>
        /// <returns></returns>
        private IList<TemplateObject.TemplateApertureFormat> getCurrentFormats()
        {
            // Returns null when nothing is selected; otherwise it builds one format per grid row,
            // in row order.
            IList<TemplateObject.TemplateApertureFormat> aFormats = null;

            if (myTreeView.SelectedNode != null)
            {
                aFormats = new List<TemplateObject.TemplateApertureFormat>();

                TemplateObject.TemplateApertureFormat aFormat = null;
                foreach (DataGridViewRow aRow in myFormatTbl.Rows)
                {
                    aFormat = new TemplateObject.TemplateApertureFormat();
                    // Cells are read by index (0 draw, 1 flash, 2 format), matching the column
                    // order set in the designer.
                    aFormat.DrawType = (ApertureType)aRow.Cells[0].Value;
                    aFormat.FlashType = (ApertureType)aRow.Cells[1].Value;
                    aFormat.Format = (string)aRow.Cells[2].Value;

                    aFormats.Add(aFormat);
                }
            }

            return aFormats;
        }

        /// <summary>
        /// Shows the template in editor mode.
        /// </summary>
        /// <param name="theTemplate"></param>
        private void showTemplate(TemplateObject theTemplate)
        {
            // A null template leaves the controls unchanged.
            if (theTemplate != null)
            {
                TemplateObject.TemplateParameters aParams = theTemplate.Parameters;
                IList<TemplateObject.TemplateApertureFormat> aFormats = theTemplate.Formats;

                myTemplateName.Text = theTemplate.Name;
                myTablePanel.Visible = true;

                // Combo selections are set by value, so each stored value must equal one of the
                // items put in the list by the designer.
                myConfig.SelectedItem = aParams.Configuration;
                myApertUnits.SelectedItem = aParams.ApertureUnits;
                myScale.Value = aParams.Scale;
                myCoordMode.SelectedItem = aParams.Mode;
                myZeros.SelectedItem = aParams.Zeros;
                myCoordUnits.SelectedItem = aParams.CoordUnits;

                // Index 1 is read as well, so a non-empty Digits list must hold both m and n.
                if (aParams.Digits != null && aParams.Digits.Count > 0)
                {
                    myMDigits.Value = (double)aParams.Digits[0];
                    myNDigits.Value = (double)aParams.Digits[1];
                }

                myRequiredString.Text = aParams.RequiredString;
                myComment.Text = aParams.Comment;
                myEncodingCombo.SelectedItem = aParams.Encoding;

                // The aperture list editor receives the same required string and encoding, so its
                // view matches the template.
                myApertureToolEditor.RequiredString = aParams.RequiredString;
                myApertureToolEditor.TemplateEncoding = aParams.Encoding;

                // false replaces the grid rows instead of appending to them.
                addApertureFormatsToTable(aFormats, false);
            }
        }

        /// <summary>
        /// Adds all aperture formats to table.
        /// </summary>
        /// <param name="theFormats">List of aperture format.</param>
        /// <param name="theIsAppend">Flag indicates that formats should be appended.</param>
        private void addApertureFormatsToTable(IList<TemplateObject.TemplateApertureFormat> theFormats, bool theIsAppend)
        {
            // Only onCommitClicked appends (true); loading a template replaces the rows.
            if (! theIsAppend)
            {
                myFormatTbl.Rows.Clear();
            }

            if (theFormats != null)
            {
                foreach (TemplateObject.TemplateApertureFormat aFormat in theFormats)
                {
                    myFormatTbl.Rows.Add(new Object[] {
                        aFormat.DrawType,
                        aFormat.FlashType,
                        aFormat.Format
                    });
                }
            }

            // Unlike onFormatTableChanged, the match check here runs immediately, not deferred.
            raiseCheckMatched();
        }

        /// <summary>
        /// Gets the parameters of current template				
        /// </summary>
        /// <returns></returns>
        public TemplateObject.TemplateParameters GetCurrentTemplateParams()
        {
            TemplateObject.TemplateParameters aParams = new TemplateObject.TemplateParameters();

            return aParams;
        }

        /// <summary>
        /// Gets all created templates.
        /// </summary>
        /// <returns></returns>				
        public IList<TemplateObject> GetTemplates()
        {
            IList<TemplateObject> aList = null;

            // Returns null when the tree is empty; otherwise one entry per child of the root, in
            // tree order.
            if (myTreeView.Nodes.Count > 0)
            {
                aList = new List<TemplateObject>();

                TemplateObject aTmpl = null;
                foreach (TreeNode aNode in myTreeView.Nodes[0].Nodes)
                {
                    aTmpl = aNode.Tag as TemplateObject;
                    // The node text is copied into Name, so renames shown in the tree are carried
                    // into the returned objects.
                    aTmpl.Name = aNode.Text;
                    aList.Add(aTmpl);
                }
            }

            return aList;
        }

        /// <summary>
        /// Gets current tamplate.
        /// </summary>
        /// <returns><b>null</b> or <b>Template</b></returns>				
        public TemplateObject GetCurrentTemplate()
        {
            TemplateObject aTmpl = null;

            // SelectedNode must not be null; with the root selected, its Tag is not a template and
            // null is returned.
            aTmpl = myTreeView.SelectedNode.Tag as TemplateObject;

            if (aTmpl != null)
            {
                aTmpl.Name = myTreeView.SelectedNode.Text;
            }

            return aTmpl;
        }

        private void onEncodingChanged(object sender, EventArgs e)
        {
            // The parameters are stored first, then the editor gets the new encoding, and then
            // matching is rechecked.
            onParamValueChanged(sender, e);
            myApertureToolEditor.TemplateEncoding = myEncodingCombo.SelectedItem as Encoding;
            raiseCheckMatched();
        }

        private void onTextBoxKeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter commits the text box; for the name box, the new name is first checked for
            // duplicates.
            if (e.KeyChar == '\r')
            {
                bool isOK = true;
                if (sender.Equals(myTemplateName))
                {
                    isOK = checkValidName();
                }

                if (isOK)
                {
                    onParamValueChanged(sender, e);
                }
            }
        }

        private void onTextBoxValidating(object sender, CancelEventArgs e)
        {
            // On leaving the box, a duplicate name cancels validation and keeps the focus there;
            // the other boxes always commit.
            if (sender.Equals(myTemplateName) && !checkValidName())
            {
                e.Cancel = true;
                return;
            }

            onParamValueChanged(sender, e);
        }

        /// <summary>
        /// We check the name is already used?
        /// </summary>
        private bool checkValidName()
        {
            bool retVal = true;

            // Each top-level node (the root) is checked, stopping at the first clash.
            foreach (TreeNode aNode in myTreeView.Nodes)
            {
                if (!checkValidName(aNode))
                {
                    retVal = false;
                    break;
                }
            }

            return retVal;
        }

        private bool checkValidName(TreeNode theStartNode)
        {
            bool retVal = true;

            foreach (TreeNode aNode in theStartNode.Nodes)
            {
                if (aNode.Nodes.Count > 0)
                {
                    checkValidName(aNode);
                }

                // The selected node itself is excluded, so keeping its own name is not a clash;
                // renaming it to "B" fails when another node is already named "B".
                if (aNode.Text.Equals(myTemplateName.Text) && !myTreeView.SelectedNode.Equals(aNode))
                {
                    MessageBox.Show("The template with the same name exists already.\nPlease, type another name.", "Invalid name", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    retVal = false;
                    break;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Enter in the grid saves the formats and raises TemplateModified, but does not trigger a
        /// match check.
        /// </summary>
        private void onApertureTableKeyPressed(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                saveFormat();
                if (TemplateModified != null)
                {
                    TemplateModified(sender, e);
                }
            }
        }

        /// <summary>
        /// Saves the current format.
        /// </summary>
        private void saveFormat()
        {
            // Formats are written only into template nodes; the root has no TemplateObject to
            // receive them.
            if (myTreeView.SelectedNode != null && (myTreeView.SelectedNode.Tag is TemplateObject))
            {
                (myTreeView.SelectedNode.Tag as TemplateObject).Formats = getCurrentFormats();
            }
        }

        /// <summary>
        /// Gets the path to file includes aperture list.
        /// </summary>
        public string ApertureListFile
        {
            get
            {
                // The path comes from the aperture list editor, not from the template file.
                return myApertureToolEditor.FilePath;
            }
        }

        /// <summary>
        /// Matches the numbers with formats in table.
        /// </summary>
        /// <param name="theMatchedApeNums"></param>
        public void SetMatched(IList<int> theMatchedApeNums)
        {
            // The owner's matched aperture numbers are passed to the editor, which marks them.
            myApertureToolEditor.SetAsMatched(theMatchedApeNums);
        }
                             
        private void onCommitClicked(object sender, EventArgs e)
        {
            // The editor's single format is appended as a new grid row and then saved into the
            // selected template.
            IList<TemplateObject.TemplateApertureFormat> aFormats = new List<TemplateObject.TemplateApertureFormat>();
            aFormats.Add(myApertureToolEditor.ApertureFormatTemplate);
            addApertureFormatsToTable(aFormats, true);  
            saveFormat(); 
        }

        private void onRequiredStringChanged(object sender, EventArgs e)
        {
            // The editor's required string is mirrored into the text box, then stored through
            // onParamValueChanged.
            myRequiredString.Text = myApertureToolEditor.RequiredString;

            onParamValueChanged(sender, e);
            raiseCheckMatched();
        }

        private void onApertureFileOpened(object sender, EventArgs e)
        {
            // Setting SelectedItem in code does not raise SelectionChangeCommitted, so the
            // parameters are stored explicitly on the next line.
            myEncodingCombo.SelectedItem = myApertureToolEditor.FileEncoding;

            onParamValueChanged(sender, e);
            raiseCheckMatched();
        }

        private void raiseCheckMatched()
        {
            // Raised only when someone listens and the aperture list editor holds content.
            if (CheckMatched != null && !myApertureToolEditor.IsEmpty())
            {
                CheckMatched(this, EventArgs.Empty);
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // AfterSelect is detached before closing, so selection changes during teardown no
            // longer load templates into the editor.
            myTreeView.AfterSelect -= new TreeViewEventHandler(onSelectionChanged);
            base.OnFormClosing(e);
        }

        private void onCloserPressed(object sender, EventArgs e)
        {
            // The window's close button is routed like the Exit menu item and raises ExitPressed.
            onExitMenuItemClicked(sender, EventArgs.Empty);
        }
    }
}
