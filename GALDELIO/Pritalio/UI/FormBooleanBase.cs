/*
 * Keeps two lists of shape descriptors, outer and inner, for a boolean-operation dialog, and shows
 * each one in its own list view. Two radio buttons decide which side AddShapes fills, and a shape
 * is moved out of the other side so it is never on both. Each descriptor list stays index-aligned
 * with its list view, so that removal and SelectedItem can map a list row to its descriptor by
 * position. Right-clicks on either list view raise PopupRequested with the IDs of the selected
 * rows, and radio-button changes are forwarded through OnSelectingCheckedChanged.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.UI.Common.CoreResources.Controls;

namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// Base-Class for all boolean operations
    /// </summary>
    public class FormBooleanBase : OperationView
    {
        #region memeber

        /// <summary>
        /// Shapes marked as outer shapes
        /// </summary>
        private IList<BaseDescriptorObject> myOuterShapes;

        /// <summary>
        /// Shapes marked as inner shapes
        /// </summary>
        private IList<BaseDescriptorObject> myInnerShapes;

        #endregion // member

        #region UI-Controls

        /// <summary>
        /// Button to select outer shapes
        /// </summary>
        protected CProRadioButton myOuterBtn;

        /// <summary>
        /// Button to select inner shapes
        /// </summary>
        protected CProRadioButton myInnerBtn;

        /// <summary>
        /// Panel to place additional Controls wherever they are needed
        /// </summary>
        protected Panel myOptionsPanel;

        /// <summary>
        /// List of outer shapes
        /// </summary>
        protected CProListView myOuterList;

        /// <summary>
        /// List of inner shapes
        /// </summary>
        protected CProListView myInnerList;

        /// <summary>
        /// Panel to place additional Labels
        /// </summary>
        protected Panel myLabelsPanel;

        #endregion // UI-Controls

        #region c'ctor / d'ctor

        /// <summary>
        /// Default c'ctor
        /// </summary>
        public FormBooleanBase() : base()
        {
            // Builds the controls first. The descriptor lists are created right after, so they
            // already exist when a derived constructor calls InitDefault.
            InitializeComponent();

            // Invariant: myOuterShapes[i] is the descriptor behind myOuterList.Items[i], and the
            // same holds for the inner pair; every add and remove changes both together.
            myOuterShapes = new List<BaseDescriptorObject>();
            myInnerShapes = new List<BaseDescriptorObject>();
        }

        #endregion // c'ctor / d'ctor

        #region properties

        /// <summary>
        /// IDs of Descriptors marked as outer
        /// </summary>
        public IList<int> OuterShapes
        {
            get
            {
                // Returns a new list on each call, in display order, so changes to it do not
                // affect the dialog.
                IList<int> theResult = new List<int>();
                foreach (BaseDescriptorObject myObj in myOuterShapes)
                {
                    theResult.Add(myObj.ID);
                }
                return theResult;
            }
        }

        /// <summary>
        /// IDs of Descriptors marked as linner
        /// </summary>
        public IList<int> InnerShapes
        {
            get
            {
                IList<int> theResult = new List<int>();
                foreach (BaseDescriptorObject myObj in myInnerShapes)
                {
                    theResult.Add(myObj.ID);
                }
                return theResult;
            }
        }

        #endregion // properties

        #region methods

        /// <summary>
        /// Reset all values to their default, even user input
        /// </summary>
        public virtual void InitDefault()
        {
            // Each descriptor list is cleared together with its list view so the index alignment
            // holds.
            myOuterShapes.Clear();
            myOuterList.Items.Clear();

            myInnerShapes.Clear();
            myInnerList.Items.Clear();

            // Sends later AddShapes calls to the outer side. If the value actually changes, this
            // can raise CheckedChanged and so OnSelectingCheckedChanged.
            myOuterBtn.Checked = true;
        }

        /// <summary>
        /// Add new Shapes to the lists
        /// </summary>
        /// <param name="theSelectedObjs">new Shape-Descriptos</param>
        /// <returns>true if shapes will be added to the outer list</returns>
        public bool AddShapes(IList<BaseDescriptorObject> theSelectedObjs)
        {
            // Each selected object is handled on its own. Example: with outer checked and shape A
            // at inner index 1, A is removed from inner index 1 in both the list and the view,
            // then appended to outer unless it is already there.
            for (int ii = 0; ii < theSelectedObjs.Count; ++ii)
            {
                ListViewItem myItem = new ListViewItem(theSelectedObjs[ii].Name);
                // The ID stored in Tag is what onShapeListMouseClick later casts back to int.
                myItem.Tag = theSelectedObjs[ii].ID;

                int myIndex = BaseModel.InvalidID;

                if (myOuterBtn.Checked == true)
                {
                    // is the shape already in the inner shape list?
                    if (myInnerShapes.Contains(theSelectedObjs[ii]) == true)
                    {
                        // The index must be read before Remove, because Remove shifts the later
                        // entries and the index would be lost.
                        myIndex = myInnerShapes.IndexOf(theSelectedObjs[ii]);

                        myInnerShapes.Remove(theSelectedObjs[ii]);
                        // The row at the same index is removed from the list view so view and list
                        // stay aligned.
                        myInnerList.Items.RemoveAt(myIndex);
                    }

                    // no double adds
                    if (myOuterShapes.Contains(theSelectedObjs[ii]) == false)
                    {
                        // The item is appended to both the view and the list in the same step, so
                        // both get the same new last index.
                        myOuterList.Items.Add(myItem);
                        myOuterShapes.Add(theSelectedObjs[ii]);
                    }
                }
                else
                {
                    // is the shape already in the outer shape list?
                    if (myOuterShapes.Contains(theSelectedObjs[ii]) == true)
                    {
                        myIndex = myOuterShapes.IndexOf(theSelectedObjs[ii]);

                        myOuterShapes.Remove(theSelectedObjs[ii]);
                        myOuterList.Items.RemoveAt(myIndex);
                    }

                    // no double adds
                    if (myInnerShapes.Contains(theSelectedObjs[ii]) == false)
                    {
                        myInnerList.Items.Add(myItem);
                        myInnerShapes.Add(theSelectedObjs[ii]);
                    }
                }            
            }

            // Reports which side received the shapes: true for outer, false for inner.
            return myOuterBtn.Checked;
        }

        /// <summary>
        /// Remove a shape from its curretn list
        /// </summary>
        /// <param name="theValue">shape to be removed</param>
        public void RemoveShape(BaseDescriptorObject theValue)
        {
            if (theValue != null)
            {
                ListViewItem myItem = new ListViewItem(theValue.Name);        
                myItem.Tag = theValue.ID;

                int myIndex = BaseModel.InvalidID;
                // A shape that is not in the outer list is taken to be in the inner list.
                if (myOuterShapes.Contains(theValue) == true)
                {
                    // The index is read and the row removed before the list entry, because Remove
                    // shifts the later entries.
                    myIndex = myOuterShapes.IndexOf(theValue);
                    myOuterList.Items.RemoveAt(myIndex);
                    myOuterShapes.Remove(theValue);
                }
                else
                {
                    myIndex = myInnerShapes.IndexOf(theValue);
                    myInnerList.Items.RemoveAt(myIndex);
                    myInnerShapes.Remove(theValue);
                }
            }
        }

        #endregion // methods

        #region eventhandling

        /// <summary>
        /// Rasied when user changes checked state of a ribbon button
        /// </summary>
        public event EventHandler OnSelectingCheckedChanged;

        /// <summary>
        /// Raise OnSelectingCheckedChanged
        /// </summary>
        /// <param name="sender">object that raised this event</param>
        /// <param name="theArgs">event-details</param>
        protected virtual void onSelectingCheckedChanged(object sender, EventArgs theArgs)
        {
            // Does nothing when no handler is subscribed. Both radio buttons are wired here, and
            // the sender is the button whose state changed.
            if (OnSelectingCheckedChanged != null)
            {
                OnSelectingCheckedChanged(sender, theArgs);
            }
        }

        /// <summary>
        /// Rasied when user opens a shape-context menu
        /// </summary>
        public event EventHandler<PopupEventArgs> PopupRequested;

        /// <summary>
        /// Raise PopupRequested
        /// </summary>
        /// <param name="sender">object that raised this event</param>
        /// <param name="theArgs">event-details</param>
        protected virtual void onShapeListMouseClick(object sender, MouseEventArgs theArgs)
        {
            // Only right clicks are handled, and only when someone listens for PopupRequested.
            if (theArgs.Button == MouseButtons.Right && PopupRequested != null)
            {
                // copy selected items since we have to change the selection and
                // this will cause the selection to be cleared (it's no clone!)
                ListView.SelectedListViewItemCollection mySelection = null;

                // Uses the selection of whichever list view was clicked.
                if (sender.Equals(myOuterList) == true)
                {
                    mySelection = myOuterList.SelectedItems;
                }
                else
                {
                    mySelection = myInnerList.SelectedItems;
                }

                IList<int> myIDs = new List<int>();

                foreach (ListViewItem mySelItem in mySelection)
                {
                    // Tag holds the descriptor ID as set in AddShapes.
                    myIDs.Add((int)mySelItem.Tag);
                }

                // Passes the IDs, the shapes view type, this dialog and the click position
                // relative to the list view.
                PopupRequested(
                    sender,
                    new PopupEventArgs(myIDs, ViewType.eShapes, this, theArgs.X, theArgs.Y));
            }
        }

        #endregion // eventhandling

        #region feature related methods

        /// <summary>
        /// Get the shape the user has selected by clicking an item
        /// or by selecting it first
        /// </summary>
        /// <returns>descriptor-object | null no item selected</returns>
        public BaseDescriptorObject SelectedItem
        {
            get
            {
                BaseDescriptorObject myDescrObject = null;

                // A selection in the outer list wins over one in the inner list. Only the first
                // selected row is used.
                if (myOuterList.SelectedItems.Count > 0)
                {
                    int theIndex = myOuterList.SelectedIndices[0];
                    // The view row index doubles as the descriptor index because of the alignment
                    // invariant.
                    myDescrObject = myOuterShapes[theIndex];
                }
                else if (myInnerList.SelectedItems.Count > 0)
                {
                    int theIndex = myInnerList.SelectedIndices[0];
                    myDescrObject = myInnerShapes[theIndex];
                }

                // Null when neither list view has a selection.
                return myDescrObject;
            }
        }

        #endregion // feature related methods

        #region component-designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            myInnerList = new CProListView();
            myOuterBtn = new CProRadioButton();
            myInnerBtn = new CProRadioButton();
            myOptionsPanel = new System.Windows.Forms.Panel();
            myOuterList = new CProListView();
            myLabelsPanel = new System.Windows.Forms.Panel();
            System.Windows.Forms.TableLayoutPanel optionsLayout = new System.Windows.Forms.TableLayoutPanel();
            System.Windows.Forms.ColumnHeader innerListHeader = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader outerListHeader = new System.Windows.Forms.ColumnHeader();
            myMainPanel.SuspendLayout();
            optionsLayout.SuspendLayout();
            SuspendLayout();
            // 
            // myMainPanel
            // 
            myMainPanel.Controls.Add(optionsLayout);
            myMainPanel.Size = new System.Drawing.Size(333, 186);
            // 
            // myUserBtnPanel
            // 
            myUserBtnPanel.Location = new System.Drawing.Point(333, 78);
            // 
            // myBaseMainPanel
            // 
            myBaseMainPanel.Size = new System.Drawing.Size(517, 212);
            // 
            // optionsLayout
            // 
            optionsLayout.ColumnCount = 2;
            optionsLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            optionsLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            optionsLayout.Controls.Add(myInnerList, 1, 1);
            optionsLayout.Controls.Add(myOuterBtn, 0, 0);
            optionsLayout.Controls.Add(myInnerBtn, 0, 1);
            optionsLayout.Controls.Add(myOptionsPanel, 1, 2);
            optionsLayout.Controls.Add(myOuterList, 1, 0);
            optionsLayout.Controls.Add(myLabelsPanel, 0, 2);
            optionsLayout.Dock = DockStyle.Fill;
            optionsLayout.Location = new System.Drawing.Point(0, 0);
            optionsLayout.Name = "tableLayoutPanel1";
            optionsLayout.RowCount = 3;
            optionsLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 45F));
            optionsLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 45F));
            optionsLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
            optionsLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            optionsLayout.Size = new System.Drawing.Size(333, 186);
            optionsLayout.TabIndex = 0;
            // 
            // myInnerList
            // 
            myInnerList.BackColor = System.Drawing.Color.White;
            myInnerList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            innerListHeader});
            myInnerList.Dock = DockStyle.Fill;
            myInnerList.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            myInnerList.ForeColor = System.Drawing.Color.Black;
            myInnerList.FullRowSelect = true;
            myInnerList.HeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(19)))), ((int)(((byte)(90)))), ((int)(((byte)(153)))));
            myInnerList.HeaderBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(36)))), ((int)(((byte)(73)))), ((int)(((byte)(105)))));
            myInnerList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            myInnerList.Location = new System.Drawing.Point(124, 93);
            myInnerList.Name = "myInnerList";
            myInnerList.OwnerDraw = true;
            myInnerList.Size = new System.Drawing.Size(206, 84);
            myInnerList.TabIndex = 4;
            myInnerList.UseCompatibleStateImageBehavior = false;
            myInnerList.View = System.Windows.Forms.View.Details;
            myInnerList.MouseClick += new System.Windows.Forms.MouseEventHandler(onShapeListMouseClick);
            // 
            // innerListHeader
            // 
            innerListHeader.Width = 175;
            // 
            // myOuterBtn
            // 
            myOuterBtn.AutoSize = true;
            myOuterBtn.BackColor = System.Drawing.Color.Transparent;
            myOuterBtn.Checked = true;
            myOuterBtn.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            myOuterBtn.Font = new System.Drawing.Font("CorpoS", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            myOuterBtn.ForeColor = System.Drawing.Color.Black;
            myOuterBtn.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(79)))), ((int)(((byte)(142)))));
            myOuterBtn.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(157)))), ((int)(((byte)(224)))));
            myOuterBtn.Location = new System.Drawing.Point(3, 3);
            myOuterBtn.Name = "myOuterBtn";
            myOuterBtn.Size = new System.Drawing.Size(115, 21);
            myOuterBtn.TabIndex = 0;
            myOuterBtn.TabStop = true;
            myOuterBtn.Text = "BTN_OUTER";
            myOuterBtn.UseVisualStyleBackColor = false;
            myOuterBtn.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LightBlue;
            myOuterBtn.CheckedChanged += new System.EventHandler(onSelectingCheckedChanged);
            // 
            // myInnerBtn
            // 
            myInnerBtn.AutoSize = true;
            myInnerBtn.BackColor = System.Drawing.Color.Transparent;
            myInnerBtn.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            myInnerBtn.Font = new System.Drawing.Font("CorpoS", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            myInnerBtn.ForeColor = System.Drawing.Color.Black;
            myInnerBtn.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(79)))), ((int)(((byte)(142)))));
            myInnerBtn.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(157)))), ((int)(((byte)(224)))));
            myInnerBtn.Location = new System.Drawing.Point(3, 93);
            myInnerBtn.Name = "myInnerBtn";
            myInnerBtn.Size = new System.Drawing.Size(107, 21);
            myInnerBtn.TabIndex = 1;
            myInnerBtn.TabStop = true;
            myInnerBtn.Text = "BTN_INNER";
            myInnerBtn.UseVisualStyleBackColor = false;
            myInnerBtn.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LightBlue;
            myInnerBtn.CheckedChanged += new System.EventHandler(onSelectingCheckedChanged);
            // 
            // myOptionsPanel
            // 
            myOptionsPanel.AutoSize = true;
            myOptionsPanel.Dock = DockStyle.Fill;
            myOptionsPanel.Location = new System.Drawing.Point(124, 183);
            myOptionsPanel.Name = "myOptionsPanel";
            myOptionsPanel.Size = new System.Drawing.Size(206, 1);
            myOptionsPanel.TabIndex = 2;
            // 
            // myOuterList
            // 
            myOuterList.BackColor = System.Drawing.Color.White;
            myOuterList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            outerListHeader});
            myOuterList.Dock = DockStyle.Fill;
            myOuterList.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            myOuterList.ForeColor = System.Drawing.Color.Black;
            myOuterList.FullRowSelect = true;
            myOuterList.HeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(19)))), ((int)(((byte)(90)))), ((int)(((byte)(153)))));
            myOuterList.HeaderBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(36)))), ((int)(((byte)(73)))), ((int)(((byte)(105)))));
            myOuterList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            myOuterList.Location = new System.Drawing.Point(124, 3);
            myOuterList.Name = "myOuterList";
            myOuterList.OwnerDraw = true;
            myOuterList.Size = new System.Drawing.Size(206, 84);
            myOuterList.TabIndex = 3;
            myOuterList.UseCompatibleStateImageBehavior = false;
            myOuterList.View = System.Windows.Forms.View.Details;
            myOuterList.MouseClick += new System.Windows.Forms.MouseEventHandler(onShapeListMouseClick);
            // 
            // outerListHeader
            // 
            outerListHeader.Width = 175;
            // 
            // myLabelsPanel
            // 
            myLabelsPanel.AutoSize = true;
            myLabelsPanel.Dock = DockStyle.Fill;
            myLabelsPanel.Location = new System.Drawing.Point(3, 183);
            myLabelsPanel.Name = "myLabelsPanel";
            myLabelsPanel.Size = new System.Drawing.Size(115, 1);
            myLabelsPanel.TabIndex = 5;
            // 
            // FormBooleanBase
            // 
            AcceptButton = myApplyBtn;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            CancelButton = myCloseBtn;
            ClientSize = new System.Drawing.Size(523, 222);
            Name = "FormBooleanBase";
            Resizable = false;
            ShowDialogButtons = "Apply;Close;";
            Text = "";
            myMainPanel.ResumeLayout(false);
            optionsLayout.ResumeLayout(false);
            optionsLayout.PerformLayout();
            ResumeLayout(false);

        }

        #endregion // component-designer generated code
    }
}
