using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Threading;
using System.Windows.Forms;

using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Controls;

namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// A groupbox with a label on top and asks user to select device setups from a dropdownbox below.
    /// </summary>
    public class ControlSpinLabelGroup : CProGroupBox
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// The information text label
        /// </summary>
        private CProLabel myInfoText;

        /// <summary>
        /// The spin box
        /// </summary>
        private ControlSpinBox mySpinBox;

        /// <summary>
        /// The ok button
        /// </summary>
        private CProButton myOkButton;

        /// <summary>
        /// Dialog result
        /// </summary>
        private DialogResult myDialogResult;

        /// <summary>
        /// Initializes a new instance of the <see cref="ControlSpinLabelGroup"/> class.
        /// </summary>
        public ControlSpinLabelGroup()
        {
            // The OK text is translated after the designer sets its resource key.
            InitializeComponent();
            // translate texts
            myOkButton.Text = GALDELIO.Core.Utility.TranslationController.tr(myOkButton.Text);
        }

        #region properties

        /// <summary>
        /// Gets/Sets the visual theme of this control.
        /// </summary>
        /// <value>The visual theme.</value>
        [Category("Appearance")]
        [Description("Change the Appereance of this Form.")]
        public new StyleTheme VisualTheme
        {
            get
            {
                return base.VisualTheme;
            }

            set
            {
                base.VisualTheme = value;
                myOkButton.VisualTheme = value;
                myInfoText.VisualTheme = value;
            }
        }

        /// <summary>
        /// Get/Set the Information Text above the SpinBox
        /// </summary>
        public string InfoText
        {
            get
            {
                return myInfoText.Text;
            }

            set
            {
                myInfoText.Text = value;
            }
        }

        /// <summary>
        /// Sets the text displayed in the spinbox
        /// </summary>
        /// <value>The spin box text list.</value>
        public string[] SpinBoxTextList
        {
            set
            {
                mySpinBox.Items.Clear();
                mySpinBox.Items.AddRange(value);
            }
        }

        /// <summary>
        /// Sets the spin box selected.
        /// </summary>
        /// <value>The spin box selected.</value>
        public string SpinBoxSelected
        {
            get
            {
                // This throws if the visible index is outside the item list, for example when the
                // list is empty.
                return (string)mySpinBox.Items[mySpinBox.IndexOfVisibleItem];
            }

            set
            {
                // If no item matches, FindStringExact yields -1, which is passed to the spin box
                // unchecked.
                mySpinBox.IndexOfVisibleItem = mySpinBox.FindStringExact(value);
            }
        }

        /// <summary>
        /// Sets the spin box selected index.
        /// </summary>
        /// <value>The spin box selected index.</value>
        public int SpinBoxSelectedIndex
        {
            get
            {
                return mySpinBox.SelectedIndex;
            }
            
            set
            {
                // Out-of-range indexes are ignored silently. Selection happens by setting the
                // text, not the index.
                if (value >= 0 && value < mySpinBox.Items.Count)
                {
                    mySpinBox.Text = (string)mySpinBox.Items[value];
                }
            }
        }

        /// <summary>
        /// Gets/sets the font.
        /// </summary>
        [Category("Apperance")]
        [Description("Gets/sets the font.")]
        public Font SpinBoxFont
        {
            get
            {
                return mySpinBox.Font;
            }

            set
            {
                mySpinBox.Font = value;
            }
        }
        #endregion

        #region methods
        /// <summary>
        /// Waits the on button.
        /// </summary>
        public void WaitOnButton()
        {
            // loop until button is pressed
            myDialogResult = DialogResult.None;

            // use focus to set right button default
            myOkButton.Focus();

            // Busy-waits with a message pump so the OK click can be handled while this call blocks
            // its caller. Each pass sleeps 250 ms, so the return can lag the click by up to that
            // long. Events handled by DoEvents can re-enter other code during the wait.
            while (myDialogResult == DialogResult.None && !IsDisposed && !Disposing)
            {
                Application.DoEvents();
                Thread.Sleep(250);
            }
        }

        /// <summary>
        /// Called when the ok-button clicked. Sets the <see cref="myDialogResult"/> to <see cref="DialogResult.OK"/>
        /// </summary>
        /// <param name="theSender">The sender.</param>
        /// <param name="theArgs">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void onOkClicked(object theSender, EventArgs theArgs)
        {
            // This ends the wait loop in WaitOnButton; disposing the control ends it too.
            myDialogResult = DialogResult.OK;
        }
        #endregion

        #region designer

        /// <summary>
        /// Releases unmanaged resources and performs other cleanup operations before the
        /// <see cref="T:System.Windows.Forms.UserControl"/> is reclaimed by garbage collection.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            myInfoText = new CProLabel();
            mySpinBox = new ControlSpinBox();
            myOkButton = new CProButton();
            SuspendLayout();
            // 
            // myInfoText
            // 
            myInfoText.BackColor = Color.Transparent;
            myInfoText.Dock = DockStyle.Top;
            myInfoText.Font = new Font("CorpoS", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            myInfoText.ForeColor = Color.Black;
            myInfoText.LabelType = LabelType.NormalText;
            myInfoText.Location = new Point(3, 19);
            myInfoText.Margin = new Padding(4);
            myInfoText.Name = "myInfoText";
            myInfoText.Size = new Size(514, 40);
            myInfoText.TabIndex = 0;
            myInfoText.Text = "UserText";
            myInfoText.theTextRendering = TextRenderingHint.ClearTypeGridFit;
            myInfoText.VisualTheme = StyleTheme.Dark;
            // 
            // mySpinBox
            // 
            mySpinBox.Font = new Font("Calibri", 14F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            mySpinBox.FormattingEnabled = true;
            mySpinBox.IndexOfVisibleItem = 0;
            mySpinBox.ItemHeight = 17;
            mySpinBox.Location = new Point(151, 70);
            mySpinBox.Name = "mySpinBox";
            mySpinBox.Size = new Size(219, 21);
            mySpinBox.TabIndex = 1;
            mySpinBox.TheTextRendering = TextRenderingHint.ClearTypeGridFit;
            // 
            // myOkButton
            // 
            myOkButton.AutoSize = true;
            myOkButton.BackColor = Color.Transparent;
            myOkButton.DisableForeColor = Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            myOkButton.FillColor = Color.White;
            myOkButton.Font = new Font("CorpoS", 15F, FontStyle.Regular, GraphicsUnit.Pixel);
            myOkButton.ForeColor = Color.White;
            myOkButton.GradientBottom = Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(79)))), ((int)(((byte)(142)))));
            myOkButton.GradientTop = Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(157)))), ((int)(((byte)(224)))));
            myOkButton.Location = new Point(216, 101);
            myOkButton.Name = "myOkButton";
            myOkButton.PrimaryButton = true;
            myOkButton.Size = new Size(80, 27);
            myOkButton.SizePolicy = CProButtonStdWidth.Width80;
            myOkButton.TabIndex = 2;
            myOkButton.Text = "BTN_OK";
            myOkButton.theTextRendering = TextRenderingHint.ClearTypeGridFit;
            myOkButton.UseVisualStyleBackColor = false;
            myOkButton.VisualTheme = StyleTheme.Dark;
            myOkButton.Click += new EventHandler(onOkClicked);
            // 
            // ControlSpinLabelGroup
            // 
            Controls.Add(myOkButton);
            Controls.Add(mySpinBox);
            Controls.Add(myInfoText);
            Margin = new Padding(3, 6, 3, 3);
            Size = new Size(520, 130);
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
    }
}
