namespace GALDELIO.Core.ToolLibrary
{
    using System.Windows.Forms;

    using GALDELIO.Core.Utility;

    /// <summary>
    /// Controller for the main dialog of the fusion tool library.
    /// </summary>
    internal class ControllerFormFusion : ControllerFormLaser
    {
        #region class construction

        /// <summary>
        /// Initializes a new instance of the <see cref="ControllerFormFusion"/> class. 
        /// </summary>
        /// <param name="theToolDataHandler">The tool data handler.</param>
        public ControllerFormFusion(ToolDataHandler theToolDataHandler)
            : base(theToolDataHandler)
        {
        }

        #endregion

        /// <summary>
        /// Opens the main dialog, creating it on first use.
        /// </summary>
        /// <returns>The result of the dialog.</returns>
        public override DialogResult ShowDialog()
        {
            // The form is built only once and reused, so the OK handler is attached only once and
            // never stacks.
            if (MainForm == null)
            {
                MainForm = new FormFusion(this);
                MainForm.OkBtnRequested += this.onOkBtnRequested;
            }

            MainForm.UpdateTreeView();
            // The tree is refreshed before each showing so that changes made since the last
            // opening are displayed.
            return MainForm.ShowDialog();
        }
    }
}
