#region Using directives

using System.Windows.Forms.Design;
using System.Windows.Forms;

#endregion

namespace GALDELIO.Machines.Pritalio.Calibration
{
	/// <summary>
	/// defines the saving editor for the production-param-class module
	/// </summary>
	public class FileNameSaveEditor : FileNameEditor
	{
		#region Editing36
		/// <summary>
		/// Default constructor
		/// </summary>
		public FileNameSaveEditor()
			: base()
		{

		}

		/// <summary>
		/// Sets the initial value for the open file dialog
		/// </summary>
		/// <param name="openFileDialog"></param>
		protected override void InitializeDialog(OpenFileDialog openFileDialog)
		{
			// Allows a file name that does not exist yet, so the editor can choose a save target.
			base.InitializeDialog(openFileDialog);
			openFileDialog.CheckFileExists = false;
		}
		#endregion Editing36
	}
}
