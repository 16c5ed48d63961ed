using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// Base form whose height grows or shrinks by the options panel height when the options
    /// checkbox is toggled.
    /// </summary>
    public class FormWithOptions : GALDELIO.Core.UI.Common.OperationView
    {
        /// <summary>
        /// The panel which contains the gui elements to show/hide by
        /// checking the appropriate checkbox. Must be set
        /// via <see cref="setOptionsPanel"/>
        /// </summary>
        private Panel myOptionsPanel;

        /// <summary>
        /// The original height of <see cref="myOptionsPanel"/>
        /// (accesssed to change the size of this form to
        /// show/hide <see cref="myOptionsPanel"/>)
        /// </summary>
        private int myOptionsPanelHeight;

        /// <summary>
        /// Initializes a new instance of the <see cref="FormWithOptions"/> class.
        /// </summary>
        public FormWithOptions() : base()
        {
        }

        /// <summary>
        /// Sets the options panel
        /// </summary>
        /// <param name="theOptionsPanel">The panel.</param>
        /// <param name="theOptionsChk">The checkbox controlling the panel.</param>
        protected void setOptionsPanel(Panel theOptionsPanel, CheckBox theOptionsChk)
        {
            myOptionsPanel = theOptionsPanel;
            // The height is captured once, here, so the panel must already have its expanded
            // designer size when this is called.
            myOptionsPanelHeight = myOptionsPanel.Size.Height;
            theOptionsChk.CheckedChanged += new EventHandler(OnOptionsBtnCheckedChanged);
        }

        /// <summary>
        /// Called when the options button is click. Resizes this form & hides/shows the options panel.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnOptionsBtnCheckedChanged(object sender, EventArgs e)
        {
            // Ignores events until setOptionsPanel has run and events not raised by a checkbox.
            if ((sender == null)
                || !(sender is CheckBox)
                || (myOptionsPanel == null))
            {
                return;
            }

            int thisWidth = Size.Width;
            int thisHeight = Size.Height;
            int minWidth = PreferredSize.Width;
            int minHeight = PreferredSize.Height;

            if ((sender as CheckBox).Checked)
            {
                // Grows the form only when it is too small to hold the panel, so a user-enlarged
                // form keeps its height. Example: preferred 200, panel 80, form 250 gives a height
                // of 280.
                if (minHeight + myOptionsPanelHeight > thisHeight)
                {
                    thisHeight = minHeight + myOptionsPanelHeight;
                }
                minHeight += myOptionsPanelHeight;
            }
            else
            {
                // Collapsing always snaps the form to the reduced minimum, dropping any extra
                // height the user added.
                minHeight -= myOptionsPanelHeight;
                thisHeight = minHeight;
            }

            // The minimum is set before the size so the new height is not clamped by the old
            // minimum.
            this.MinimumSize = new Size(minWidth, minHeight);
            this.Size = new Size(thisWidth, thisHeight);
            // The panel is toggled last, after the form has been resized.
            myOptionsPanel.Visible = (sender as CheckBox).Checked;
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            myMainPanel.Size = new System.Drawing.Size(220, 236);
            myUserBtnPanel.Location = new System.Drawing.Point(220, 144);
            myUserBtnPanel.Size = new System.Drawing.Size(100, 92);
            myOkBtn.Location = new System.Drawing.Point(232, 5);
            myOkBtn.Text = "BTN_OK";
            myCancelBtn.Location = new System.Drawing.Point(232, 41);
            myCancelBtn.Text = "BTN_CANCEL";
            myApplyBtn.Location = new System.Drawing.Point(232, 77);
            myApplyBtn.Text = "BTN_APPLY";
            myCloseBtn.Location = new System.Drawing.Point(232, 113);
            myCloseBtn.Text = "BTN_CLOSE";
            myBaseMainPanel.Size = new System.Drawing.Size(320, 262);
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            ClientSize = new System.Drawing.Size(320, 272);
            Name = "FormWithOptions";
            ResumeLayout(false);
        }
    }
}
