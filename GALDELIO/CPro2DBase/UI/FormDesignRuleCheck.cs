using System;
using System.Windows.Forms;
using GALDELIO.Core.UI.Common;
using BaseDescriptorObject = GALDELIO.Core.Utility.BaseDescriptorObject;

namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>
    /// Dialog of the design rule check: the source (a layer or the selection), for a check between
    /// two sources the additional source, the minimum spacing and the layer the results go to.
    /// </summary>
    public class FormDesignRuleCheck : OperationView
    {
        private readonly ComboBox mySourceCombo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };
        private readonly CheckBox myInterMinSpacingCheck = new CheckBox { Text = "InterMinSpacing", Dock = DockStyle.Fill };
        private readonly CheckBox myAdditionalSourceCheck = new CheckBox { Text = "AdditionalSource", Dock = DockStyle.Fill, Enabled = false };
        private readonly ComboBox myAdditionalSourceCombo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill, Enabled = false };
        private readonly NumericUpDown myWidth = new NumericUpDown { DecimalPlaces = 3, Increment = 0.01m, Value = 0.1m, Dock = DockStyle.Fill };
        private readonly ComboBox myLayerResultCombo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };

        /// <summary>Raised when the source the selection goes to changes.</summary>
        public event EventHandler SelectionSourceObjectChanged;

        public FormDesignRuleCheck()
        {
            Text = "DesignRuleCheck";
            ShowDialogButtons = "Apply Close";
            TableLayoutPanel aLayout = new TableLayoutPanel { ColumnCount = 2, Dock = DockStyle.Fill };
            aLayout.Controls.Add(new Label { Text = "Source", AutoSize = true });
            aLayout.Controls.Add(mySourceCombo);
            aLayout.Controls.Add(myInterMinSpacingCheck);
            aLayout.Controls.Add(new Label());
            aLayout.Controls.Add(myAdditionalSourceCheck);
            aLayout.Controls.Add(myAdditionalSourceCombo);
            aLayout.Controls.Add(new Label { Text = "Width", AutoSize = true });
            aLayout.Controls.Add(myWidth);
            aLayout.Controls.Add(new Label { Text = "LayerResult", AutoSize = true });
            aLayout.Controls.Add(myLayerResultCombo);
            myMainPanel.Controls.Add(aLayout);

            myInterMinSpacingCheck.CheckedChanged += (s, e) =>
            {
                myAdditionalSourceCheck.Enabled = myAdditionalSourceCombo.Enabled = myInterMinSpacingCheck.Checked;
                raiseSelectionSourceObjectChanged();
            };
            myAdditionalSourceCheck.CheckedChanged += (s, e) => raiseSelectionSourceObjectChanged();
            mySourceCombo.SelectedIndexChanged += (s, e) => raiseSelectionSourceObjectChanged();
            myAdditionalSourceCombo.SelectedIndexChanged += (s, e) => raiseSelectionSourceObjectChanged();
        }

        public int SourceObjectID { get { return idOf(mySourceCombo); } }
        public int AdditionalSourceObjectID { get { return idOf(myAdditionalSourceCombo); } }
        public int LayerResultID { get { return idOf(myLayerResultCombo); } }
        public bool IsInterMinSpacing { get { return myInterMinSpacingCheck.Checked; } }
        public bool IsAdditionalSourceChecked { get { return myAdditionalSourceCheck.Checked; } }
        public double Width { get { return (double)myWidth.Value; } }

        /// <summary>The layers the results may go to.</summary>
        public void InitLayerResult(object[] theLayers)
        {
            fill(myLayerResultCombo, theLayers);
        }

        /// <summary>The sources to check (the selection and the layers), for both sources.</summary>
        public void InitSourceObjects(object[] theSources)
        {
            fill(mySourceCombo, theSources);
            fill(myAdditionalSourceCombo, theSources);
        }

        /// <summary>While the check runs the inputs cannot be changed.</summary>
        public void IsRunning(bool theIsRunning)
        {
            myMainPanel.Enabled = !theIsRunning;
        }

        private static void fill(ComboBox theCombo, object[] theItems)
        {
            theCombo.Items.Clear();
            if (theItems != null)
                theCombo.Items.AddRange(theItems);
            if (theCombo.Items.Count > 0)
                theCombo.SelectedIndex = 0;
        }

        private static int idOf(ComboBox theCombo)
        {
            BaseDescriptorObject anItem = theCombo.SelectedItem as BaseDescriptorObject;
            return anItem == null ? -1 : anItem.ID;
        }

        private void raiseSelectionSourceObjectChanged()
        {
            if (SelectionSourceObjectChanged != null)
                SelectionSourceObjectChanged(this, EventArgs.Empty);
        }

        #region Chosen entries (the Pritalio rule check reads the entries, not their IDs)
        public object SourceObject { get { return mySourceCombo.SelectedItem; } }
        public object AdditionalSourceObject { get { return myAdditionalSourceCombo.SelectedItem; } }
        public object LayerResult { get { return myLayerResultCombo.SelectedItem; } }
        #endregion
    }
}
