/*
 * A generic dialog that shows a configuration object of type T in a property grid and hands every
 * user action to subscribers through events instead of acting itself. After subscribers attach,
 * InitItems pulls the parameter-set names through EvRequestItemStrings and fills the combo box.
 * The IPOpConfig setter stores the object and gives it to the grid. Update and Add pass that
 * stored object out, while Apply and Save only send a notification. Typing in the combo enables
 * Add, and committing a selection or adding a set disables it again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility.UI;

namespace GALDELIO.Core.UI
{
    public class SetIPOpConfigForm<T> : CProBaseForm, IIPOpConfigView<T>
    {
        #region Fields
        /// <summary>
        /// EventHandler that is used to notify that the IPOp settings should be loaded
        /// </summary>
        public event EventHandler EvSetIPOpConfigRequest;

        /// <summary>
        /// EventHandler that is used to notify that the IPOp configuration should be saved
        /// </summary>
        public event EventHandler EvSaveIPOpConfigRequest;

        /// <summary>
        /// Execute is requested by user
        /// </summary>
        public event Func<int> EvExecute;

        /// <summary>
        /// User would like to read the actual values of the iPOp objects
        /// </summary>
        public event Action<T> EvUpdate;

        /// <summary>
        /// User clicked add and requsts to save the current setting in a new Docuheng / IPOp param set.
        /// </summary>
        public event Action<string,T> EvAdd;

        /// <summary>
        /// User request a new choice of an IPOPCParamSet out of the comboBox
        /// </summary>
        public event Action<string> EvSelectIPOpConfigRequest;

        /// <summary>
        /// User request available IPopConfigParameter
        /// </summary>
        public event RequestItemStringsDelegate EvRequestItemStrings;

        /// <summary>
        /// Holds the object last given to IPOpConfig, or default(T) before that; the property has
        /// no getter, so this field is what EvUpdate and EvAdd receive.
        /// </summary>
        private T m_IPOpConfig;
        /// <summary>
        /// Set by any edit in the grid and cleared by InitItems and by save requests that reach a
        /// subscriber.
        /// </summary>
        private bool m_bPropChanged;

        private IContainer components;
        private PropertyGrid propertyGridIPOpConfig;
        private TableLayoutPanel tableLayoutPanelMain;
        private CProButton myCloseButton;
        private CProButton myApplyAndSave;
        private CProButton myApplyButton;
        private CProComboBox comboBoxIPOpParamSet;
        private CProButton buttonExecute;
        private CProButton buttonUpdate;
        private FlowLayoutPanel flowLayoutPanel1;
        private CProButton buttonAdd;

        /// <summary>
        /// Initialise the form
        /// </summary>
        public void InitItems()
        {
            // With no subscriber nothing happens at all: the list stays as it is, Add keeps its
            // state and the change flag is not reset.
            if (EvRequestItemStrings != null)
            {
                string[] saNames = EvRequestItemStrings();
                // An empty array leaves the combo without items and without a selection, because
                // setting SelectedIndex to 0 on an empty list would throw.
                if(saNames.Length > 0)
                {
                    comboBoxIPOpParamSet.Items.AddRange(saNames);
                    // Names are appended to whatever the list already holds; setting SelectedIndex
                    // from code does not raise SelectionChangeCommitted, so no select request is
                    // sent here.
                    comboBoxIPOpParamSet.SelectedIndex = 0;
                }

                buttonAdd.Enabled = false;
                m_bPropChanged = false;
            }
        }
        #endregion

        /// <summary>
        /// Sets the IPOp configuration object (physical document)
        /// </summary>
        public T IPOpConfig
        {
            set
            {
                m_IPOpConfig = value;
                // The value is kept as well as handed to the grid, so later Update and Add clicks
                // pass this same object to subscribers.
                ThreadSafeAccess.SetPropertyGridObject(this, propertyGridIPOpConfig, value);
            }
        }

        /// <summary>
        /// Handles the Click-Event of the buttonSetIPOpValues control
        /// </summary>
        /// <param name="sender">Event source</param>
        /// <param name="e">Event arguments</param>
        void buttonSetIPOpValues_Click(object sender, EventArgs e)
        {
            if (EvSetIPOpConfigRequest != null)
            {
                EvSetIPOpConfigRequest(this, new EventArgs());
            }
        }

        /// <summary>
        /// Handles the Click-Event of the buttonSaveIPOpParamset control
        /// </summary>
        /// <param name="sender">Event source</param>
        /// <param name="e">Event arguments</param>
        void buttonSaveIPOpParamset_Click(object sender, EventArgs e)
        {
            if (EvSaveIPOpConfigRequest != null)
            {
                EvSaveIPOpConfigRequest(this, new EventArgs());
                // The flag is cleared only when a subscriber received the save request.
                m_bPropChanged = false;
            }
        }

        /// <summary>
        /// Handles the Click-Event of the buttonExecute control
        /// </summary>
        /// <param name="sender">Event source</param>
        /// <param name="e">Event arguments</param>
        void buttonExecute_Click(object sender, EventArgs e)
        {
            if (EvExecute != null)
            {
                // The int returned by the subscriber is discarded.
                EvExecute();
            }
        }

        /// <summary>
        /// Handles the Click-Event of the buttonUpdate control
        /// </summary>
        /// <param name="sender">Event source</param>
        /// <param name="e">Event arguments</param>
        void buttonUpdate_Click(object sender, EventArgs e)
        {
            if (null != this.EvUpdate)
            {
                this.EvUpdate(this.m_IPOpConfig);

                // Refresh re-reads the shown property values, so changes the handler made to the
                // object appear; Update then paints any invalidated areas at once.
                this.propertyGridIPOpConfig.Refresh();

                Update();
            }
        }

        void myCloseButton_Click(object sender, EventArgs e)
        {
            // Answering Yes raises the save request before closing, while No closes without
            // saving; either way the form closes.
            if (DialogResult.Yes == CProMessageBox.ShowDialog(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(51448), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(51492), MessageBoxButtons.YesNo, MessageBoxIcon.Question))
            {
                if (null != EvSaveIPOpConfigRequest)
                {
                    EvSaveIPOpConfigRequest(this, new EventArgs());
                    m_bPropChanged = false;
                }
            }

            Close();
        }

        void comboBoxIPOpParamSet_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if(null != this.EvSelectIPOpConfigRequest)
            {
                // The name is read from the item at SelectedIndex, and this event fires only for
                // selections the user commits.
                this.EvSelectIPOpConfigRequest(comboBoxIPOpParamSet.Items[comboBoxIPOpParamSet.SelectedIndex].ToString());
            }
            // After an existing set is chosen, Add stays off until the user types again.
            buttonAdd.Enabled = false;
        }

        void comboBoxIPOpParamSet_TextUpdate(object sender, EventArgs e)
        {
            // Any typed change enables Add, even when the text is empty or matches a name already
            // in the list.
            this.buttonAdd.Enabled = true;
        }

        void buttonAdd_Click(object sender, EventArgs e)
        {
            if (null != this.EvAdd)
            {
                try
                {
                    // The name is added to the list only after EvAdd has run without throwing.
                    
                    buttonAdd.Enabled = false;
                    // Add is disabled before the call so that it stays off when EvAdd succeeds.
                    this.EvAdd(this.comboBoxIPOpParamSet.Text, this.m_IPOpConfig);
                    this.comboBoxIPOpParamSet.Items.Add(this.comboBoxIPOpParamSet.Text);
                    if (null != this.EvSelectIPOpConfigRequest)
                    {
                        // The newly added name is announced as the current choice, so subscribers
                        // switch to the set just created.
                        this.EvSelectIPOpConfigRequest(this.comboBoxIPOpParamSet.Text);
                    }                
                }
                catch (System.Exception x)
                {
                    System.Diagnostics.Trace.TraceInformation(x.Message);
                    // If the failure came after Items.Add, for example in the select handler, the
                    // name is already listed and Add stays disabled; otherwise the user can retry.
                    if (this.comboBoxIPOpParamSet.Items.IndexOf(this.comboBoxIPOpParamSet.Text) < 0)
                    {
                        buttonAdd.Enabled = true;
                    }
                    CProMessageBox.ShowDialog(x.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        void SetIPOpConfigForm_CloserPressed(object sender, EventArgs e)
        {
            // The base form's closer closes directly, skipping the save prompt shown by the Close
            // button.
            Close();
        }

        void propertyGridIPOpConfig_SelectedGridItemChanged(object sender, SelectedGridItemChangedEventArgs e)
        {
        }

        void propertyGridIPOpConfig_SelectedObjectsChanged(object sender, EventArgs e)
        {
        }

        void propertyGridIPOpConfig_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            // Only the flag changes; nothing is sent to subscribers until Apply, Save or Close is
            // used.
            m_bPropChanged = true;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// In the table, column 0 stretches and column 1 is 127 pixels wide; the grid fills row 0,
        /// the combo and Add share the 29-pixel row, and Execute and Close sit in the 42-pixel
        /// bottom row.
        /// </summary>
        private void InitializeComponent()
        {
            this.propertyGridIPOpConfig = new PropertyGrid();
            this.tableLayoutPanelMain = new TableLayoutPanel();
            this.comboBoxIPOpParamSet = new CProComboBox();
            this.buttonExecute = new CProButton();
            this.buttonAdd = new CProButton();
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.myApplyButton = new CProButton();
            this.myApplyAndSave = new CProButton();
            this.buttonUpdate = new CProButton();
            this.myCloseButton = new CProButton();
            this.myBaseMainPanel.SuspendLayout();
            this.tableLayoutPanelMain.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // myBaseMainPanel
            // 
            this.myBaseMainPanel.Controls.Add(this.tableLayoutPanelMain);
            this.myBaseMainPanel.Size = new Size(649, 545);
            // 
            // propertyGridIPOpConfig
            // 
            this.propertyGridIPOpConfig.Dock = DockStyle.Fill;
            this.propertyGridIPOpConfig.HelpVisible = false;
            this.propertyGridIPOpConfig.Location = new Point(3, 3);
            this.propertyGridIPOpConfig.Name = eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(51524);
            this.propertyGridIPOpConfig.Size = new Size(357, 334);
            this.propertyGridIPOpConfig.TabIndex = 2;
            this.propertyGridIPOpConfig.ToolbarVisible = false;
            this.propertyGridIPOpConfig.SelectedGridItemChanged += new SelectedGridItemChangedEventHandler(this.propertyGridIPOpConfig_SelectedGridItemChanged);
            this.propertyGridIPOpConfig.SelectedObjectsChanged += new EventHandler(this.propertyGridIPOpConfig_SelectedObjectsChanged);
            this.propertyGridIPOpConfig.PropertyValueChanged += new PropertyValueChangedEventHandler(this.propertyGridIPOpConfig_PropertyValueChanged);
            // 
            // tableLayoutPanelMain
            // 
            this.tableLayoutPanelMain.BackColor = Color.Transparent;
            this.tableLayoutPanelMain.ColumnCount = 2;
            this.tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 127F));
            this.tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanelMain.Controls.Add(this.propertyGridIPOpConfig, 0, 0);
            this.tableLayoutPanelMain.Controls.Add(this.comboBoxIPOpParamSet, 0, 1);
            this.tableLayoutPanelMain.Controls.Add(this.buttonExecute, 0, 2);
            this.tableLayoutPanelMain.Controls.Add(this.buttonAdd, 1, 1);
            this.tableLayoutPanelMain.Controls.Add(this.flowLayoutPanel1, 1, 0);
            this.tableLayoutPanelMain.Controls.Add(this.myCloseButton, 1, 2);
            this.tableLayoutPanelMain.Location = new Point(3, 29);
            this.tableLayoutPanelMain.Name = eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(51572);
            this.tableLayoutPanelMain.RowCount = 3;
            this.tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 29F));
            this.tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 42F));
            this.tableLayoutPanelMain.Size = new Size(490, 411);
            this.tableLayoutPanelMain.TabIndex = 5;
            // 
            // comboBoxIPOpParamSet
            // 
            this.comboBoxIPOpParamSet.BackColor = Color.White;
            this.comboBoxIPOpParamSet.DrawMode = DrawMode.OwnerDrawVariable;
            this.comboBoxIPOpParamSet.Font = new Font(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(51616), 9F);
            this.comboBoxIPOpParamSet.ForeColor = Color.Black;
            this.comboBoxIPOpParamSet.FormattingEnabled = true;
            this.comboBoxIPOpParamSet.Location = new Point(3, 343);
            this.comboBoxIPOpParamSet.Name = eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(51632);
            this.comboBoxIPOpParamSet.Size = new Size(233, 23);
            this.comboBoxIPOpParamSet.TabIndex = 8;
            this.comboBoxIPOpParamSet.VisualTheme = StyleTheme.Light;
            this.comboBoxIPOpParamSet.SelectionChangeCommitted += new EventHandler(this.comboBoxIPOpParamSet_SelectionChangeCommitted);
            this.comboBoxIPOpParamSet.TextUpdate += new EventHandler(this.comboBoxIPOpParamSet_TextUpdate);
            // 
            // buttonExecute
            // 
            this.buttonExecute.BackColor = Color.Transparent;
            this.buttonExecute.DisableForeColor = Color.FromArgb(204, 204, 204);
            this.buttonExecute.FillColor = Color.White;
            this.buttonExecute.Font = new Font(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(51676), 9F);
            this.buttonExecute.ForeColor = Color.Black;
            this.buttonExecute.GradientBottom = Color.FromArgb(165, 165, 165);
            this.buttonExecute.GradientTop = Color.FromArgb(222, 222, 222);
            this.buttonExecute.IsLocalizable = true;
            this.buttonExecute.Location = new Point(3, 372);
            this.buttonExecute.LocKey = "";
            this.buttonExecute.Name = eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(51692);
            this.buttonExecute.PrimaryButton = false;
            this.buttonExecute.Size = new Size(160, 36);
            this.buttonExecute.SizePolicy = CProButtonStdWidth.Width160;
            this.buttonExecute.TabIndex = 9;
            this.buttonExecute.Text = eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(51722);
            this.buttonExecute.theTextRendering = TextRenderingHint.ClearTypeGridFit;
            this.buttonExecute.UseVisualStyleBackColor = false;
            this.buttonExecute.VisualTheme = StyleTheme.Light;
            this.buttonExecute.Click += new EventHandler(this.buttonExecute_Click);
            // 
            // buttonAdd
            // 
            this.buttonAdd.BackColor = Color.Transparent;
            this.buttonAdd.DisableForeColor = Color.FromArgb(204, 204, 204);
            this.buttonAdd.FillColor = Color.White;
            this.buttonAdd.Font = new Font(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(51748), 9F);
            this.buttonAdd.ForeColor = Color.Black;
            this.buttonAdd.GradientBottom = Color.FromArgb(165, 165, 165);
            this.buttonAdd.GradientTop = Color.FromArgb(222, 222, 222);
            this.buttonAdd.IsLocalizable = true;
            this.buttonAdd.Location = new Point(366, 343);
            this.buttonAdd.LocKey = "";
            this.buttonAdd.Name = eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(51764);
            this.buttonAdd.PrimaryButton = false;
            this.buttonAdd.Size = new Size(120, 23);
            this.buttonAdd.SizePolicy = CProButtonStdWidth.Width120;
            this.buttonAdd.TabIndex = 11;
            this.buttonAdd.Text = eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(51786);
            this.buttonAdd.theTextRendering = TextRenderingHint.ClearTypeGridFit;
            this.buttonAdd.UseVisualStyleBackColor = false;
            this.buttonAdd.VisualTheme = StyleTheme.Light;
            this.buttonAdd.Click += new EventHandler(this.buttonAdd_Click);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.myApplyButton);
            this.flowLayoutPanel1.Controls.Add(this.myApplyAndSave);
            this.flowLayoutPanel1.Controls.Add(this.buttonUpdate);
            this.flowLayoutPanel1.Location = new Point(366, 3);
            this.flowLayoutPanel1.Name = eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(51796);
            this.flowLayoutPanel1.Size = new Size(121, 334);
            this.flowLayoutPanel1.TabIndex = 11;
            // 
            // myApplyButton
            // 
            this.myApplyButton.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.myApplyButton.BackColor = Color.Transparent;
            this.myApplyButton.DisableForeColor = Color.FromArgb(204, 204, 204);
            this.myApplyButton.FillColor = Color.White;
            this.myApplyButton.Font = new Font(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(51832), 9F);
            this.myApplyButton.ForeColor = Color.Black;
            this.myApplyButton.GradientBottom = Color.FromArgb(165, 165, 165);
            this.myApplyButton.GradientTop = Color.FromArgb(222, 222, 222);
            this.myApplyButton.IsLocalizable = true;
            this.myApplyButton.Location = new Point(3, 3);
            this.myApplyButton.LocKey = "";
            this.myApplyButton.Name = eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(51848);
            this.myApplyButton.PrimaryButton = false;
            this.myApplyButton.Size = new Size(120, 35);
            this.myApplyButton.SizePolicy = CProButtonStdWidth.Width120;
            this.myApplyButton.TabIndex = 7;
            this.myApplyButton.Text = eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(51878);
            this.myApplyButton.theTextRendering = TextRenderingHint.ClearTypeGridFit;
            this.myApplyButton.UseVisualStyleBackColor = false;
            this.myApplyButton.VisualTheme = StyleTheme.Light;
            this.myApplyButton.Click += new EventHandler(this.buttonSetIPOpValues_Click);
            // 
            // myApplyAndSave
            // 
            this.myApplyAndSave.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.myApplyAndSave.BackColor = Color.Transparent;
            this.myApplyAndSave.DisableForeColor = Color.FromArgb(204, 204, 204);
            this.myApplyAndSave.FillColor = Color.White;
            this.myApplyAndSave.Font = new Font(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(51900), 9F);
            this.myApplyAndSave.ForeColor = Color.Black;
            this.myApplyAndSave.GradientBottom = Color.FromArgb(165, 165, 165);
            this.myApplyAndSave.GradientTop = Color.FromArgb(222, 222, 222);
            this.myApplyAndSave.IsLocalizable = true;
            this.myApplyAndSave.Location = new Point(3, 44);
            this.myApplyAndSave.LocKey = "";
            this.myApplyAndSave.Name = eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(51916);
            this.myApplyAndSave.PrimaryButton = false;
            this.myApplyAndSave.Size = new Size(120, 35);
            this.myApplyAndSave.SizePolicy = CProButtonStdWidth.Width120;
            this.myApplyAndSave.TabIndex = 6;
            this.myApplyAndSave.Text = eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(51948);
            this.myApplyAndSave.theTextRendering = TextRenderingHint.ClearTypeGridFit;
            this.myApplyAndSave.UseVisualStyleBackColor = false;
            this.myApplyAndSave.VisualTheme = StyleTheme.Light;
            this.myApplyAndSave.Click += new EventHandler(this.buttonSaveIPOpParamset_Click);
            // 
            // buttonUpdate
            // 
            this.buttonUpdate.BackColor = Color.Transparent;
            this.buttonUpdate.DisableForeColor = Color.FromArgb(204, 204, 204);
            this.buttonUpdate.FillColor = Color.White;
            this.buttonUpdate.Font = new Font(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(51980), 9F);
            this.buttonUpdate.ForeColor = Color.Black;
            this.buttonUpdate.GradientBottom = Color.FromArgb(165, 165, 165);
            this.buttonUpdate.GradientTop = Color.FromArgb(222, 222, 222);
            this.buttonUpdate.IsLocalizable = true;
            this.buttonUpdate.Location = new Point(3, 85);
            this.buttonUpdate.LocKey = "";
            this.buttonUpdate.Name = eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(51996);
            this.buttonUpdate.PrimaryButton = false;
            this.buttonUpdate.Size = new Size(120, 35);
            this.buttonUpdate.SizePolicy = CProButtonStdWidth.Width120;
            this.buttonUpdate.TabIndex = 10;
            this.buttonUpdate.Text = eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(52024);
            this.buttonUpdate.theTextRendering = TextRenderingHint.ClearTypeGridFit;
            this.buttonUpdate.UseVisualStyleBackColor = false;
            this.buttonUpdate.VisualTheme = StyleTheme.Light;
            this.buttonUpdate.Click += new EventHandler(this.buttonUpdate_Click);
            // 
            // myCloseButton
            // 
            this.myCloseButton.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.myCloseButton.AutoSize = true;
            this.myCloseButton.BackColor = Color.Transparent;
            this.myCloseButton.DisableForeColor = Color.FromArgb(204, 204, 204);
            this.myCloseButton.FillColor = Color.White;
            this.myCloseButton.Font = new Font(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(52040), 9F);
            this.myCloseButton.ForeColor = Color.White;
            this.myCloseButton.GradientBottom = Color.FromArgb(22, 79, 142);
            this.myCloseButton.GradientTop = Color.FromArgb(0, 157, 224);
            this.myCloseButton.IsLocalizable = true;
            this.myCloseButton.Location = new Point(366, 372);
            this.myCloseButton.LocKey = "";
            this.myCloseButton.Name = eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(52056);
            this.myCloseButton.PrimaryButton = true;
            this.myCloseButton.Size = new Size(121, 35);
            this.myCloseButton.SizePolicy = CProButtonStdWidth.Width80;
            this.myCloseButton.TabIndex = 5;
            this.myCloseButton.Text = eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(52086);
            this.myCloseButton.theTextRendering = TextRenderingHint.ClearTypeGridFit;
            this.myCloseButton.UseVisualStyleBackColor = false;
            this.myCloseButton.VisualTheme = StyleTheme.Light;
            this.myCloseButton.Click += new EventHandler(this.myCloseButton_Click);
            // 
            // SetIPOpConfigForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(655, 555);
            this.MinimumSize = new Size(400, 300);
            this.Name = eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(52108);
            this.Text = eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(52146);
            this.CloserPressed += new EventHandler<EventArgs>(this.SetIPOpConfigForm_CloserPressed);
            this.myBaseMainPanel.ResumeLayout(false);
            this.tableLayoutPanelMain.ResumeLayout(false);
            this.tableLayoutPanelMain.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
