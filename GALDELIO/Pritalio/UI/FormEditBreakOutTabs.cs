using System;
using System.Windows.Forms;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using BaseDescriptorObject = GALDELIO.Core.Utility.BaseDescriptorObject;

namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// The dialog of the break-out tab editor: the contour routing object to edit, its gap width,
    /// the point typed in to project onto the outline, and the buttons that add, project and remove
    /// tab points.
    /// </summary>
    public class FormEditBreakOutTabs : OperationView
    {
        private ComboBox myAlgoCombo;
        private CProNumericUpDown myGapSpn;
        private CProCheckBox myRemoveExistingChk;
        private CProNumericUpDown myXSpn;
        private CProNumericUpDown myYSpn;
        private Button myProjectBtn;
        private Button myAddBtn;
        private Button myRemoveBtn;

        /// <summary>The typed point is to be projected onto the outline.</summary>
        public event EventHandler ProjectPoint;
        /// <summary>The active tab point is to be removed.</summary>
        public event EventHandler RemovePoint;
        /// <summary>A tab point is to be added.</summary>
        public event EventHandler AddPoint;
        /// <summary>Another contour routing object was chosen.</summary>
        public event EventHandler AlgoChanged;

        public FormEditBreakOutTabs()
        {
            Text = "EDIT_BREAKOUT_TABS";
            LocKey = "EDIT_BREAKOUT_TABS";
            myAlgoCombo = new ComboBox { Name = "myAlgoCombo", Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
            myGapSpn = new CProNumericUpDown { Name = "myGapSpn", Dock = DockStyle.Top, DecimalPlaces = 3 };
            myRemoveExistingChk = new CProCheckBox { Name = "myRemoveExistingChk", Dock = DockStyle.Top, Text = "REMOVE_EXISTING" };
            myXSpn = new CProNumericUpDown { Name = "myXSpn", Dock = DockStyle.Top, DecimalPlaces = 3, Minimum = -10000, Maximum = 10000 };
            myYSpn = new CProNumericUpDown { Name = "myYSpn", Dock = DockStyle.Top, DecimalPlaces = 3, Minimum = -10000, Maximum = 10000 };
            myProjectBtn = new Button { Name = "myProjectBtn", Dock = DockStyle.Top, Text = "PROJECT_POINT" };
            myAddBtn = new Button { Name = "myAddBtn", Dock = DockStyle.Top, Text = "ADD_POINT" };
            myRemoveBtn = new Button { Name = "myRemoveBtn", Dock = DockStyle.Top, Text = "REMOVE_POINT" };
            myAlgoCombo.SelectedIndexChanged += (s, e) => { if (AlgoChanged != null) AlgoChanged(this, EventArgs.Empty); };
            myProjectBtn.Click += (s, e) => { if (ProjectPoint != null) ProjectPoint(this, EventArgs.Empty); };
            myAddBtn.Click += (s, e) => { if (AddPoint != null) AddPoint(this, EventArgs.Empty); };
            myRemoveBtn.Click += (s, e) => { if (RemovePoint != null) RemovePoint(this, EventArgs.Empty); };
            myMainPanel.Controls.AddRange(new Control[] { myRemoveBtn, myAddBtn, myProjectBtn, myYSpn, myXSpn, myRemoveExistingChk, myGapSpn, myAlgoCombo });
            ShowDialogButtons = "Apply;Close;";
            Size = new System.Drawing.Size(320, 360);
        }

        /// <summary>The contour routing objects to choose from (none for null).</summary>
        public void InitAlgoObjects(BaseDescriptorObject[] theObjects)
        {
            myAlgoCombo.Items.Clear();
            if (theObjects != null)
                myAlgoCombo.Items.AddRange(theObjects);
        }

        /// <summary>The chosen contour routing object.</summary>
        public object AlgoObject
        {
            get { return myAlgoCombo.SelectedItem; }
            set
            {
                BaseDescriptorObject descriptor = value as BaseDescriptorObject;
                foreach (object item in myAlgoCombo.Items)
                {
                    if (descriptor != null && item is BaseDescriptorObject && ((BaseDescriptorObject)item).ID == descriptor.ID)
                    {
                        myAlgoCombo.SelectedItem = item;
                        return;
                    }
                }
                myAlgoCombo.SelectedIndex = -1;
            }
        }

        /// <summary>The width of the tabs' gaps.</summary>
        public double GapWidth
        {
            get { return myGapSpn.Value; }
            set { myGapSpn.Value = value; }
        }

        /// <summary>Whether the existing toolpaths of the object are replaced.</summary>
        public bool IsRemoveExisting
        {
            get { return myRemoveExistingChk.Checked; }
            set { myRemoveExistingChk.Checked = value; }
        }

        /// <summary>The typed point's X.</summary>
        public double PointX
        {
            get { return myXSpn.Value; }
        }

        /// <summary>The typed point's Y.</summary>
        public double PointY
        {
            get { return myYSpn.Value; }
        }

        /// <summary>Shows the point projected onto the outline.</summary>
        public void SetProjectedPoint(double theX, double theY)
        {
            myXSpn.Value = theX;
            myYSpn.Value = theY;
        }

        /// <summary>Clears the projected point.</summary>
        public void ClearProjectedPoint()
        {
            myXSpn.Value = 0;
            myYSpn.Value = 0;
        }
    }
}
