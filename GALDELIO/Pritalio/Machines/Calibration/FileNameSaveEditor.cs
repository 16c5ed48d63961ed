/*
 * Design-time filename editor that keeps the base dialog setup but lets the user pick a file that
 * does not exist yet.
 */
namespace GALDELIO.Pritalio.Machines.Calibration
{
    using System.Drawing.Design;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;

    /// <summary>
    /// Editor for selecting a new filename
    /// </summary>
    public class FileNameSaveEditor : FileNameEditor
    {
        public FileNameSaveEditor()
            : base()
        {
        }

        protected override void InitializeDialog(OpenFileDialog openFileDialog)
        {
            base.InitializeDialog(openFileDialog);

            openFileDialog.CheckFileExists = false;
        }
    }
}
