using System.Windows.Forms;

using GALDELIO.Core.Utility;

namespace GALDELIO.Core.Client.UI{
	/// <summary>
	/// Controller of the FormClientConsole.
	/// </summary>
	public class FormClientConsoleController : FormClientViewController
	{
		// *****************************************************************************************
		#region Fields
		
		FormClientConsole m_FormClientConsole;             //  Reference to the Console form

		#endregion  // Fields closed.
		// *****************************************************************************************
	}
}
