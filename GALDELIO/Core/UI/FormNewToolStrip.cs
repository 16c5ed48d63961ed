using System;
using System.Windows.Forms;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.UI
{
    /// <summary>
    /// this Dialog asks the user for the name of a new toolstrip.
    /// </summary>
    public partial class FormNewToolStrip : CProBaseForm
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="theDefaultName">the default name of the new toolstrip</param>
        public FormNewToolStrip(string theDefaultName)
        {
            InitializeComponent();

            // This runs after InitializeComponent because the LocKey values it uses are assigned
            // there.
            this.LocalizeObject();

            this.myNameEdt.Text = theDefaultName;

            //we handle the case if the user closes the form with the close button.
            this.CloserPressed += this.onCancelBtnClick;
        }

        /// <summary>
        /// property to get the name of the new toolstrip.
        /// </summary>
        public string NewToolStripName
        {
            get
            {
                // Returns the text as typed, with no trimming, and also after a cancel, so callers
                // should check DialogResult first.
                return this.myNameEdt.Text;
            }
        }

        /// <summary>
        /// called when the user pressed the cancel button.
        /// </summary>
        private void onCancelBtnClick(object theSender, EventArgs theArgs)
        {
            // The result is set before closing so the caller sees Cancel for the Cancel button,
            // Escape and the close button alike.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// called when the user pressed the ok button.
        /// keeps the dialog open with a dialogresult of none if the name is empty.
        /// </summary>
        private void onOkBtnClick(object theSender, EventArgs theArgs)
        {
            // Only null or empty text is refused; a name of spaces only passes.
            if (string.IsNullOrEmpty(this.myNameEdt.Text))
            {
                CProMessageBox.ShowInformationOn(
                    this,
                    TranslationController.tr("New_Tool_Strip_Name_Empty", this),
                    TranslationController.tr("Toolstrip_Wizards", this));
                // The OK button carries DialogResult.OK from the designer, so resetting it to None
                // keeps the form open after the notice.
                this.DialogResult = DialogResult.None;
            }
        }

        /// <summary>
        /// confirms the form if enter is pressed and closes it if escape key is pressed.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            switch (e.KeyChar)
            {
                case '\r':
                    if (this.myOkBtn.Visible && this.myOkBtn.Enabled)
                    {
                        this.DialogResult = DialogResult.OK;
                        this.onOkBtnClick(null, null);
                    }

                    break;
                // Character 27 is the Escape key.
                case (char)27:
                    if (this.myCancelBtn.Visible && this.myCancelBtn.Enabled)
                    {
                        this.onCancelBtnClick(null, null);
                    }

                    break;
                default:
                    break;
            }

            // Events already marked handled are not passed on to the base form.
            if (e.Handled)
            {
                return;
            }

            base.OnKeyPress(e);
        }
    }
}
