/*
 * Dialog base that collects two groups of shapes, outer and inner, each shown in its own list view
 * beside a radio button. AddShapes puts incoming shapes into whichever group the checked radio
 * button names and takes them out of the other group, while RemoveShape and InitDefault take them
 * out again. Each group is kept twice, as descriptor objects in a private list and as items in its
 * list view. Both copies must stay in the same order, because removal and SelectedItem map a list
 * position from one to the other. Right-clicking a list raises PopupRequested with the IDs of its
 * selected items, and toggling either radio button is forwarded through OnSelectingCheckedChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.Utility;
using System.Collections.Generic;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.IContracts;
using EventArgs = System.EventArgs;
using PopupEventArgs = GALDELIO.Core.IContracts.EventArgs.PopupEventArgs;

namespace GALDELIO.CPro2DBase.UI
{
public class FormBooleanBase : OperationView
{
#region Fields
protected CProRadioButton myOuterBtn;
protected CProRadioButton myInnerBtn;
protected Panel myOptionsPanel;
protected CProListView myOuterList;
protected CProListView myInnerList;
protected Panel myLabelsPanel;
/// <summary>
/// Parallel to myOuterList.Items: entry i is the shape shown by list item i, so both must always be
/// changed together.
/// </summary>
private IList<BaseDescriptorObject> myOuterShapes;
private IList<BaseDescriptorObject> myInnerShapes;
#endregion

#region Constructor
// ----------------------------------------------------------------------
public FormBooleanBase()
{
    InitializeComponent();
    myOuterShapes = new List<BaseDescriptorObject>();
    myInnerShapes = new List<BaseDescriptorObject>();
}
#endregion

#region Windows Form Designer generated code
// ----------------------------------------------------------------------
private void InitializeComponent()
{
    this.myInnerList = new CProListView();
    this.myOuterBtn = new CProRadioButton();
    this.myInnerBtn = new CProRadioButton();
    this.myOptionsPanel = new Panel();
    this.myOuterList = new CProListView();
    this.myLabelsPanel = new Panel();
    TableLayoutPanel aLayoutPanel = new TableLayoutPanel();
    ColumnHeader anInnerColumn = new ColumnHeader();
    ColumnHeader anOuterColumn = new ColumnHeader();
    this.myMainPanel.SuspendLayout();
    aLayoutPanel.SuspendLayout();
    this.SuspendLayout();
    //
    // myMainPanel
    //
    this.myMainPanel.Controls.Add(aLayoutPanel);
    this.myMainPanel.Size = new Size(389, 190);
    //
    // myUserBtnPanel
    //
    this.myUserBtnPanel.Location = new Point(0, 190);
    //
    // myBaseMainPanel
    //
    this.myBaseMainPanel.Size = new Size(394, 255);
    //
    // aLayoutPanel
    //
    aLayoutPanel.AutoSize = true;
    aLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
    aLayoutPanel.ColumnCount = 2;
    aLayoutPanel.ColumnStyles.Add(new ColumnStyle());
    aLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
    aLayoutPanel.Controls.Add(this.myInnerList, 1, 1);
    aLayoutPanel.Controls.Add(this.myOuterBtn, 0, 0);
    aLayoutPanel.Controls.Add(this.myInnerBtn, 0, 1);
    aLayoutPanel.Controls.Add(this.myOptionsPanel, 1, 2);
    aLayoutPanel.Controls.Add(this.myOuterList, 1, 0);
    aLayoutPanel.Controls.Add(this.myLabelsPanel, 0, 2);
    aLayoutPanel.Dock = DockStyle.Fill;
    aLayoutPanel.Location = new Point(0, 0);
    aLayoutPanel.Name = "UnreadableString13340";
    aLayoutPanel.RowCount = 3;
    aLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 45F));
    aLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 45F));
    aLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 10F));
    aLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
    aLayoutPanel.Size = new Size(389, 190);
    aLayoutPanel.TabIndex = 0;
    //
    // myInnerList
    //
    this.myInnerList.BackColor = Color.White;
    this.myInnerList.Columns.AddRange(new ColumnHeader[] { anInnerColumn });
    this.myInnerList.Dock = DockStyle.Fill;
    this.myInnerList.Font = new Font("UnreadableString13378", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
    this.myInnerList.ForeColor = Color.Black;
    this.myInnerList.FullRowSelect = true;
    this.myInnerList.HeaderBackColor = Color.FromArgb(19, 90, 153);
    this.myInnerList.HeaderBorderColor = Color.FromArgb(36, 73, 105);
    this.myInnerList.HeaderForeColor = Color.White;
    this.myInnerList.HeaderStyle = ColumnHeaderStyle.None;
    this.myInnerList.Location = new Point(23, 88);
    this.myInnerList.Name = "UnreadableString13422";
    this.myInnerList.OwnerDraw = true;
    this.myInnerList.SelectionBackColor = Color.FromArgb(23, 111, 189);
    this.myInnerList.Size = new Size(363, 79);
    this.myInnerList.TabIndex = 4;
    this.myInnerList.UseCompatibleStateImageBehavior = false;
    this.myInnerList.View = View.Details;
    this.myInnerList.VisualTheme = StyleTheme.Blue;
    this.myInnerList.MouseClick += new MouseEventHandler(this.onShapeListMouseClick);
    //
    // anInnerColumn
    //
    anInnerColumn.Width = 175;
    //
    // myOuterBtn
    //
    this.myOuterBtn.AutoSize = true;
    this.myOuterBtn.BackColor = Color.Transparent;
    this.myOuterBtn.Checked = true;
    this.myOuterBtn.DisableForeColor = Color.FromArgb(204, 204, 204);
    this.myOuterBtn.Font = new Font("UnreadableString13448", 9F);
    this.myOuterBtn.ForeColor = Color.Black;
    this.myOuterBtn.GradientBottom = Color.FromArgb(22, 79, 142);
    this.myOuterBtn.GradientTop = Color.FromArgb(0, 157, 224);
    this.myOuterBtn.IsLocalizable = true;
    this.myOuterBtn.Location = new Point(3, 3);
    this.myOuterBtn.LocKey = "UnreadableString13464";
    this.myOuterBtn.Name = "UnreadableString13486";
    this.myOuterBtn.Size = new Size(20, 18);
    this.myOuterBtn.TabIndex = 0;
    this.myOuterBtn.TabStop = true;
    this.myOuterBtn.UseVisualStyleBackColor = false;
    this.myOuterBtn.VisualTheme = StyleTheme.Blue;
    this.myOuterBtn.CheckedChanged += new System.EventHandler(this.onSelectingCheckedChanged);
    //
    // myInnerBtn
    //
    this.myInnerBtn.AutoSize = true;
    this.myInnerBtn.BackColor = Color.Transparent;
    this.myInnerBtn.DisableForeColor = Color.FromArgb(204, 204, 204);
    this.myInnerBtn.Font = new Font("UnreadableString13510", 9F);
    this.myInnerBtn.ForeColor = Color.Black;
    this.myInnerBtn.GradientBottom = Color.FromArgb(22, 79, 142);
    this.myInnerBtn.GradientTop = Color.FromArgb(0, 157, 224);
    this.myInnerBtn.IsLocalizable = true;
    this.myInnerBtn.Location = new Point(3, 88);
    this.myInnerBtn.LocKey = "UnreadableString13526";
    this.myInnerBtn.Name = "UnreadableString13548";
    this.myInnerBtn.Size = new Size(20, 18);
    this.myInnerBtn.TabIndex = 1;
    this.myInnerBtn.TabStop = true;
    this.myInnerBtn.UseVisualStyleBackColor = false;
    this.myInnerBtn.VisualTheme = StyleTheme.Blue;
    this.myInnerBtn.CheckedChanged += new System.EventHandler(this.onSelectingCheckedChanged);
    //
    // myOptionsPanel
    //
    this.myOptionsPanel.AutoSize = true;
    this.myOptionsPanel.Dock = DockStyle.Fill;
    this.myOptionsPanel.Location = new Point(23, 173);
    this.myOptionsPanel.Name = "UnreadableString13572";
    this.myOptionsPanel.Size = new Size(363, 14);
    this.myOptionsPanel.TabIndex = 2;
    //
    // myOuterList
    //
    this.myOuterList.BackColor = Color.White;
    this.myOuterList.Columns.AddRange(new ColumnHeader[] { anOuterColumn });
    this.myOuterList.Dock = DockStyle.Fill;
    this.myOuterList.Font = new Font("UnreadableString13604", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
    this.myOuterList.ForeColor = Color.Black;
    this.myOuterList.FullRowSelect = true;
    this.myOuterList.HeaderBackColor = Color.FromArgb(19, 90, 153);
    this.myOuterList.HeaderBorderColor = Color.FromArgb(36, 73, 105);
    this.myOuterList.HeaderForeColor = Color.White;
    this.myOuterList.HeaderStyle = ColumnHeaderStyle.None;
    this.myOuterList.Location = new Point(23, 3);
    this.myOuterList.Name = "UnreadableString13648";
    this.myOuterList.OwnerDraw = true;
    this.myOuterList.SelectionBackColor = Color.FromArgb(23, 111, 189);
    this.myOuterList.Size = new Size(363, 79);
    this.myOuterList.TabIndex = 3;
    this.myOuterList.UseCompatibleStateImageBehavior = false;
    this.myOuterList.View = View.Details;
    this.myOuterList.VisualTheme = StyleTheme.Blue;
    this.myOuterList.MouseClick += new MouseEventHandler(this.onShapeListMouseClick);
    //
    // anOuterColumn
    //
    anOuterColumn.Width = 175;
    //
    // myLabelsPanel
    //
    this.myLabelsPanel.AutoSize = true;
    this.myLabelsPanel.Dock = DockStyle.Fill;
    this.myLabelsPanel.Location = new Point(3, 173);
    this.myLabelsPanel.Name = "UnreadableString13674";
    this.myLabelsPanel.Size = new Size(14, 14);
    this.myLabelsPanel.TabIndex = 5;
    //
    // FormBooleanBase
    //
    this.AcceptButton = this.myApplyBtn;
    this.AutoScaleDimensions = new SizeF(6F, 13F);
    this.AutoScaleMode = AutoScaleMode.Font;
    this.CancelButton = this.myCloseBtn;
    this.ClientSize = new Size(400, 265);
    this.Name = "UnreadableString13704";
    this.Resizable = false;
    this.ShowDialogButtons = "UnreadableString13738";
    this.Text = "";
    this.myMainPanel.ResumeLayout(false);
    this.myMainPanel.PerformLayout();
    aLayoutPanel.ResumeLayout(false);
    aLayoutPanel.PerformLayout();
    this.ResumeLayout(false);
    this.PerformLayout();
}
#endregion

#region Public Properties
/// <summary>
/// Builds a new list of IDs on every read, in display order; changing the returned list does not
/// change the form.
/// </summary>
public IList<int> OuterShapes
{
  get
    {
        IList<int> anOuterShapesIds = new List<int>();

        foreach (BaseDescriptorObject aShape in myOuterShapes)
        {
            anOuterShapesIds.Add(aShape.ID);
        }

        return anOuterShapesIds;
    }
}

public IList<int> InnerShapes
{
  get
    {
        IList<int> anInnerShapesIds = new List<int>();

        foreach (BaseDescriptorObject aShape in myInnerShapes)
        {
            anInnerShapesIds.Add(aShape.ID);
        }

        return anInnerShapesIds;
    }
}
#endregion

#region Public Methods
// ----------------------------------------------------------------------------
public virtual void InitDefault()
{
    // Clears both views and both backing lists together so the position pairing starts empty;
    // re-checking the outer button makes the next AddShapes target the outer group.
    myOuterList.Items.Clear();
    myInnerList.Items.Clear();
    myOuterShapes.Clear();
    myInnerShapes.Clear();
    myOuterBtn.Checked = true;
    myCloseBtn.PrimaryButton = true;
}

// ----------------------------------------------------------------------------
public bool AddShapes(IList<BaseDescriptorObject> theSelectedObjs)
{
    for (int aIndex = 0; aIndex < theSelectedObjs.Count; ++aIndex)
    {
        ListViewItem aListItem = new ListViewItem(theSelectedObjs[aIndex].Name);
        // The ID stored in Tag is what onShapeListMouseClick later reads back as an int.
        aListItem.Tag = theSelectedObjs[aIndex].ID;
        int aRemovedShapeIndex = -1;

        // Add/remove shapes to outer or inner depending on selected radio button
        if (myOuterBtn.Checked)
        {
            // Remove shape in other lists
            if (myInnerShapes.Contains(theSelectedObjs[aIndex]))
            {
                // The index is taken before Remove because it is the position of the matching view
                // item; e.g. a shape at inner position 1 removes inner view item 1 and is then
                // appended to the outer group.
                aRemovedShapeIndex = myInnerShapes.IndexOf(theSelectedObjs[aIndex]);
                myInnerShapes.Remove(theSelectedObjs[aIndex]);
                myInnerList.Items.RemoveAt(aRemovedShapeIndex);
            }

            // Add the shape into outer list if it's not there already:
            if (!myOuterShapes.Contains(theSelectedObjs[aIndex]))
            {
                // Shapes already in the target group are skipped, so adding the same selection
                // twice changes nothing.
                myOuterList.Items.Add(aListItem);
                myOuterShapes.Add(theSelectedObjs[aIndex]);
            }
        }
        else
        {
            // Remove shape in other lists
            if (myOuterShapes.Contains(theSelectedObjs[aIndex]))
            {
                aRemovedShapeIndex = myOuterShapes.IndexOf(theSelectedObjs[aIndex]);
                myOuterShapes.Remove(theSelectedObjs[aIndex]);
                myOuterList.Items.RemoveAt(aRemovedShapeIndex);
            }

            // Add the shape into inner list if it's not there already:
            if (!myInnerShapes.Contains(theSelectedObjs[aIndex]))
            {
                myInnerList.Items.Add(aListItem);
                myInnerShapes.Add(theSelectedObjs[aIndex]);
            }
        }
    }

    // Tells the caller which group received the shapes; an empty input returns the same value
    // without changing anything.
    return myOuterBtn.Checked;
}
// ----------------------------------------------------------------------------
// Remove a shape from the internal lists and the list views:
public void RemoveShape(BaseDescriptorObject theValue)
{
    if (theValue != null)
    {
        int aIndex;

        if (myOuterShapes.Contains(theValue))
        {
            // AddShapes keeps a shape in at most one group, so checking outer first and inner
            // second covers both cases; a null or unknown value does nothing.
            aIndex = myOuterShapes.IndexOf(theValue);
            myOuterList.Items.RemoveAt(aIndex);
            myOuterShapes.Remove(theValue);
        }
        else if (myInnerShapes.Contains(theValue))
        {
            aIndex = myInnerShapes.IndexOf(theValue);
            myInnerShapes.Remove(theValue);
            myInnerList.Items.RemoveAt(aIndex);
        }
    }
}
#endregion

#region Manual Code Region
public event EventHandler OnSelectingCheckedChanged;

public event EventHandler<PopupEventArgs> PopupRequested;

/// <summary>
/// Forwards CheckedChanged from both radio buttons to subscribers, passing the radio button that
/// changed as sender.
/// </summary>
protected virtual void onSelectingCheckedChanged(object sender, EventArgs theArgs)
{
    if (OnSelectingCheckedChanged != null)
    {
        OnSelectingCheckedChanged(sender, theArgs);
    }
}
// ----------------------------------------------------------------------
protected virtual void onShapeListMouseClick(object theSender, MouseEventArgs theArgs)
{
    // Nothing is built when no handler is subscribed, and only right-button clicks raise the
    // request.
    if (PopupRequested != null)
    {
        IList<int> aShapesIds = new List<int>();
        
        // Get shape ID from the tag of the selected listView items and pops up menu when the click is right button:
        if (theArgs.Button == MouseButtons.Right) 
        {
            ListView.SelectedListViewItemCollection aSelectedShapes;
            // Starts in the inner list's coordinates and is replaced when the click came from the
            // outer list, so the point is measured from the list that was clicked.
            Point aPoint = myInnerList.PointToScreen(theArgs.Location);
            
            if (theSender.Equals (myOuterList))
            {
                aSelectedShapes = myOuterList.SelectedItems;
                aPoint = myOuterList.PointToScreen(theArgs.Location);
            }
            else
            {
                aSelectedShapes = myInnerList.SelectedItems;
            }

            foreach (ListViewItem aItem in aSelectedShapes)
            {
                aShapesIds.Add((int)aItem.Tag);
            }

            // Converts from screen to this form's client coordinates, which are the X and Y passed
            // in PopupEventArgs.
            aPoint = this.PointToClient(aPoint);
            // Popup menu:
            PopupRequested(theSender, new PopupEventArgs(aShapesIds, ViewType.Boolean, this, aPoint.X, aPoint.Y));
        }
    }
}
#endregion

#region Public Propertys

public BaseDescriptorObject SelectedItem
{
  get
    {
        BaseDescriptorObject aShape = null;

        // Find selected item first in outer list:
        if (myOuterList.SelectedIndices.Count > 0)
        {
            // The outer selection wins over the inner one; only the first selected index is used,
            // mapped into the backing list by position, and null is returned when neither list has
            // a selection.
            int aShapeIdx = myOuterList.SelectedIndices[0];
            aShape = myOuterShapes[aShapeIdx];
        }
        else if (myInnerList.SelectedItems.Count > 0)
        {
            int aShapeIdx = myInnerList.SelectedIndices[0];
            aShape = myInnerShapes[aShapeIdx];
        }

        return aShape;
    }
}
#endregion
}
    }
