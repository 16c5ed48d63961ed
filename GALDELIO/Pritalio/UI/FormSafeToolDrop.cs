/*
 * A dialog lets the user choose where an unmounted tool goes and, for the automatic location,
 * which numbered holder it uses. Each constructor stores the holder count and the translated
 * "none" text, builds the controls, and then fills both lists. The location list shows translated
 * names of ToolLocation values, and the holder list shows 1 to N followed by the none entry. A
 * location change enables the holder box only for Automat, and OK or Cancel detach that handler
 * before closing with the matching result.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;

namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// Form to select the tool holder for the tool after unmounting it.
    /// </summary>
    public class FormSafeToolDrop : OperationView
    {
        #region class members...
        /// <summary>
        /// Designer container; Dispose releases it only when disposing is true and it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private global::GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel myInfoText;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox myLocationBox;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox myHolderBox;
        private System.Windows.Forms.TableLayoutPanel myTableLayoutPanel;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel myToolHolderLabel;

        /// <summary>
        /// Count of numbered holder entries; the none entry sits at this index in myHolderBox,
        /// which HolderNumber maps to 0.
        /// </summary>
        private int m_NumberOfHolders;
        /// <summary>
        /// Translated text of the final holder entry, meaning no holder.
        /// </summary>
        private string m_NoneString;

        /// <summary>
        /// This routine is called to clean up all used resources
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.myInfoText = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.myTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.myHolderBox = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox();
            this.myLocationBox = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox();
            this.myToolHolderLabel = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.myMainPanel.SuspendLayout();
            this.myTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // myInfoText
            // 
            this.myInfoText.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom));
            this.myInfoText.BackColor = System.Drawing.Color.Transparent;
            this.myTableLayoutPanel.SetColumnSpan(this.myInfoText, 3);
            this.myInfoText.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.myInfoText.ForeColor = System.Drawing.Color.Black;
            this.myInfoText.IsLocalizable = true;
            this.myInfoText.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.OnlySingle;
            this.myInfoText.LocKey = "T_PRITALIO_FORMSAFETOOLDROP_INFOTEXT";
            this.myInfoText.Location = new System.Drawing.Point(11, 8);
            this.myInfoText.Name = "myInfoText";
            this.myInfoText.Size = new System.Drawing.Size(372, 89);
            this.myInfoText.TabIndex = 0;
            this.myInfoText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.myInfoText.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myInfoText.UseScrollBar = false;
            this.myInfoText.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Professional;
            // 
            // myTableLayoutPanel
            // 
            this.myTableLayoutPanel.AutoSize = true;
            this.myTableLayoutPanel.ColumnCount = 3;
            this.myTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 168F));
            this.myTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.myTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.myTableLayoutPanel.Controls.Add(this.myInfoText, 0, 0);
            this.myTableLayoutPanel.Controls.Add(this.myHolderBox, 2, 1);
            this.myTableLayoutPanel.Controls.Add(this.myLocationBox, 0, 1);
            this.myTableLayoutPanel.Controls.Add(this.myToolHolderLabel, 1, 1);
            this.myTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.myTableLayoutPanel.Margin = new System.Windows.Forms.Padding(8);
            this.myTableLayoutPanel.Name = "myTableLayoutPanel";
            this.myTableLayoutPanel.Padding = new System.Windows.Forms.Padding(8);
            this.myTableLayoutPanel.RowCount = 2;
            this.myTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.myTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.myTableLayoutPanel.Size = new System.Drawing.Size(394, 145);
            this.myTableLayoutPanel.TabIndex = 0;
            // 
            // myHolderBox
            // 
            this.myHolderBox.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom));
            this.myHolderBox.BackColor = System.Drawing.Color.White;
            this.myHolderBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.myHolderBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.myHolderBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.myHolderBox.ForeColor = System.Drawing.Color.Black;
            this.myHolderBox.FormattingEnabled = true;
            this.myHolderBox.Location = new System.Drawing.Point(309, 100);
            this.myHolderBox.Name = "myHolderBox";
            this.myHolderBox.Size = new System.Drawing.Size(74, 24);
            this.myHolderBox.TabIndex = 1;
            this.myHolderBox.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Professional;
            // 
            // myLocationBox
            // 
            this.myLocationBox.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom));
            this.myLocationBox.BackColor = System.Drawing.Color.White;
            this.myLocationBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.myLocationBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.myLocationBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.myLocationBox.ForeColor = System.Drawing.Color.Black;
            this.myLocationBox.FormattingEnabled = true;
            this.myLocationBox.Location = new System.Drawing.Point(11, 100);
            this.myLocationBox.Name = "myLocationBox";
            this.myLocationBox.Size = new System.Drawing.Size(162, 24);
            this.myLocationBox.TabIndex = 1;
            this.myLocationBox.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Professional;
            // 
            // myToolHolderLabel
            // 
            this.myToolHolderLabel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.myToolHolderLabel.AutoSize = true;
            this.myToolHolderLabel.BackColor = System.Drawing.Color.Transparent;
            this.myToolHolderLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.myToolHolderLabel.ForeColor = System.Drawing.Color.Black;
            this.myToolHolderLabel.IsLocalizable = true;
            this.myToolHolderLabel.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.OnlySingle;
            this.myToolHolderLabel.LocKey = "T_PRITALIO_FORMSAFETOOLDROP_TOOLHOLDER";
            this.myToolHolderLabel.Location = new System.Drawing.Point(188, 103);
            this.myToolHolderLabel.Margin = new System.Windows.Forms.Padding(6);
            this.myToolHolderLabel.Name = "myToolHolderLabel";
            this.myToolHolderLabel.Size = new System.Drawing.Size(112, 15);
            this.myToolHolderLabel.TabIndex = 2;
            this.myToolHolderLabel.Text = "";
            this.myToolHolderLabel.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myToolHolderLabel.UseScrollBar = false;
            this.myToolHolderLabel.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Professional;
            // 
            // myMainPanel
            // 
            this.myMainPanel.Controls.Add(this.myTableLayoutPanel);
            this.myMainPanel.Size = new System.Drawing.Size(394, 145);
            // 
            // myUserBtnPanel
            // 
            this.myUserBtnPanel.Location = new System.Drawing.Point(0, 145);
            this.myUserBtnPanel.Size = new System.Drawing.Size(13, 39);
            // 
            // myBaseMainPanel
            // 
            this.myBaseMainPanel.Size = new System.Drawing.Size(394, 210);
            // 
            // FormSafeToolDrop
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.myCancelBtn;
            this.ClientSize = new System.Drawing.Size(400, 220);
            this.LocKey = "T_PRITALIO_FORMSAFETOOLDROP_CAPTION";
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSafeToolDrop";
            this.Resizable = false;
            this.ShowDialogButtons = "btnOk|btnCancel";
            this.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Professional;
            this.myMainPanel.ResumeLayout(false);
            this.myMainPanel.PerformLayout();
            this.myTableLayoutPanel.ResumeLayout(false);
            this.myTableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion class members...

        #region Constructors...
        /// <summary>
        /// Constructor offering all tool locations.
        /// </summary>
        /// <param name="theNumberOfHolders">number of tool holders</param>
        public FormSafeToolDrop(int theNumberOfHolders)
        {
            // These are the four locations that have an entry in m_LocalizationDictionary; any
            // location passed to fillLocationBox needs one, or the lookup throws
            // KeyNotFoundException.
            List<ToolLocation> availableLocationsButDoesNotExist = new List<ToolLocation>();
            availableLocationsButDoesNotExist.Add(ToolLocation.Automat);
            availableLocationsButDoesNotExist.Add(ToolLocation.AuxiliaryTop);
            availableLocationsButDoesNotExist.Add(ToolLocation.AuxiliaryBottom);
            availableLocationsButDoesNotExist.Add(ToolLocation.ToolHolder);

            m_NumberOfHolders = theNumberOfHolders;
            // Must be set before fillHolderBox, which appends it as the last entry.
            m_NoneString = TranslationController.tr("T_UI_TOOL_EXCHANGE_NONE");
            // Must run before the fill calls, which use the combo boxes it creates.
            InitializeComponent();
            fillLocationBox(availableLocationsButDoesNotExist);
            fillHolderBox(theNumberOfHolders);
        }

        /// <summary>
        /// Constructor with clamp options.
        /// </summary>
        /// <param name="theAvailableLocations">available saving locations</param>
        /// <param name="theNumberOfHolders">number of tool holders</param>
        public FormSafeToolDrop(List<ToolLocation> theAvailableLocations, int theNumberOfHolders)
        {
            m_NumberOfHolders = theNumberOfHolders;
            m_NoneString = TranslationController.tr("T_UI_TOOL_EXCHANGE_NONE");
            InitializeComponent();
            fillLocationBox(theAvailableLocations);
            fillHolderBox(theNumberOfHolders);
        }
        #endregion Constructors...

        #region GUI...
        /// <summary>
        /// Converts the <see cref="ToolLocation"/> to string to decouple database names from gui names.
        /// </summary>
        private static Dictionary<ToolLocation, string> m_LocalizationDictionary
        {
            // A new dictionary is built on each access, so createLocationCombobox builds one per
            // location.
            get
            {
                return new Dictionary<ToolLocation, string>()
                {
                    {ToolLocation.Automat, KeyTags.PRITALIO.FORM_SAFETOOLDROP.TOOL_LOCATION_AUTOMATIC},
                    {ToolLocation.AuxiliaryTop, KeyTags.PRITALIO.FORM_SAFETOOLDROP.TOOL_LOCATION_TOP_CLAMP},
                    {ToolLocation.AuxiliaryBottom, KeyTags.PRITALIO.FORM_SAFETOOLDROP.TOOL_LOCATION_BOTTOM_CLAMP},
                    {ToolLocation.ToolHolder, KeyTags.PRITALIO.FORM_SAFETOOLDROP.TOOL_LOCATION_TOOL_HOLDER}
                };
            }
        }

        private Dictionary<ToolLocation, string> createLocationCombobox(List<ToolLocation> theAvailableLocations)
        {
            Dictionary<ToolLocation, string> locationDictionary = new Dictionary<ToolLocation, string>();
            // A duplicate location in the list makes Dictionary.Add throw ArgumentException.
            foreach (ToolLocation location in theAvailableLocations)
            {
                locationDictionary.Add(location, TranslationController.tr(m_LocalizationDictionary[location], this));
            }
            return locationDictionary;
        }

        private void fillLocationBox(List<ToolLocation> theAvailableLocations)
        {
            // BindingSource over a dictionary exposes KeyValuePair items, so Key becomes
            // SelectedValue (the ToolLocation) and Value is the shown text.
            myLocationBox.ValueMember = @"Key";
            myLocationBox.DisplayMember = @"Value";
            myLocationBox.DataSource = new BindingSource(createLocationCombobox(theAvailableLocations), null);
            // Attached after binding, so the selection made during binding does not run the
            // handler.
            myLocationBox.SelectedIndexChanged += myLocationBox_SelectedIndexChanged;
        }

        private void fillHolderBox(int theNumberOfHolders)
        {
            // With zero holders the box and label are hidden, but the none entry is still added.
            myHolderBox.Visible = (theNumberOfHolders > 0);
            myToolHolderLabel.Visible = (theNumberOfHolders > 0);
            //Fill Holder comboBox
            for (int i = 1; i <= theNumberOfHolders; i++)
            {
                // For example, 3 holders gives "1", "2" and "3", with none at index 3.
                myHolderBox.Items.Add(i.ToString());
            }
            myHolderBox.Items.Add(m_NoneString);
        }

        /// <summary>
        /// Enables or disables the holder box depending on the new selection.
        /// </summary>
        private void myLocationBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The cast unboxes the ToolLocation key bound in fillLocationBox.
            myHolderBox.Enabled = ((ToolLocation)myLocationBox.SelectedValue == ToolLocation.Automat);
        }

        #endregion GUI...

        #region Properties...
        /// <summary>
        /// Selected <see cref="ToolLocation"/>.
        /// </summary>
        public ToolLocation Selection
        {
            get
            {
                return (ToolLocation)myLocationBox.SelectedValue;
            }

            set
            {
                myLocationBox.SelectedValue = value;
                // Applies the handler's rule here too, so the holder box follows a selection set
                // from code.
                myHolderBox.Enabled = ((ToolLocation)myLocationBox.SelectedValue == ToolLocation.Automat);
            }
        }

        /// <summary>
        /// Selected holdernumber.
        /// </summary>
        public int HolderNumber
        {
            get
            {
                // With 3 holders, index 3 (none) gives 0 and index 1 gives 2; index -1, meaning
                // nothing is selected, also gives 0.
                if (myHolderBox.SelectedIndex == m_NumberOfHolders)
                    return 0;
                return myHolderBox.SelectedIndex + 1;
            }
            set
            {
                // Values below 1 are ignored, so 0 cannot select none; value N+1 selects the none
                // entry, and anything larger throws ArgumentOutOfRangeException.
                if (value >= 1)
                    myHolderBox.SelectedIndex = value - 1;
            }
        }
        #endregion Properties...

        #region Handler...
        protected override void onOkPressed(object theSender, EventArgs theArgs)
        {
            // Detaching the handler before closing keeps later selection changes from toggling the
            // holder box.
            myLocationBox.SelectedIndexChanged -= myLocationBox_SelectedIndexChanged;
            DialogResult = DialogResult.OK;
            Close();
        }

        protected override void onCancelPressed(object theSender, EventArgs theArgs)
        {
            // Detached here as in onOkPressed, for the same reason.
            myLocationBox.SelectedIndexChanged -= myLocationBox_SelectedIndexChanged;
            DialogResult = DialogResult.Cancel;
            Close();
        }
        #endregion Handler...
    }
}
