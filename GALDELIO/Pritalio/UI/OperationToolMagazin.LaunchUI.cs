#region Using directives

using System.Windows.Forms;

using GALDELIO.Core.IContracts;
using GALDELIO.CPro2DBase.Machines.Settings;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI;
using GALDELIO.Core.Client;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.UI.View3D;

using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.Machines.Common;
using GALDELIO.Pritalio.UI;
using GALDELIO.Pritalio.Machines.ToolControlling;
using GALDELIO.CPro2DBase;
using GALDELIO.CPro2DBase.Machines;
using GALDELIO.CPro2DBase.UI;
 
#endregion


namespace GALDELIO.Pritalio.UI 
{
	/// <summary>
	/// This class is used to control the operation "Tool magazin".
	/// </summary>
public partial class OperationToolMagazin : OperationController, IParameterizable 
{
		/// <summary>
		/// Launches the UI-Frame for the "tool magazin" operation.
		/// </summary>
		/// <param name="theShowModal">If true, the form is launched modal.</param>
		public virtual void launchUI( bool theShowModal )
		{
			// ShowDialog blocks until the window closes and returns its result, which is discarded
			// here; Show returns at once and the window stays open beside the main window.
			if ( theShowModal )
			{
				// Passing the main window as owner keeps the magazine window on top of it and
				// centred relative to it.
				this.myFormToolMagazin.ShowDialog( UILogicController.MainFrame );
			}
			else 
			{
				// Owned by the main window, so it minimizes and closes together with it.
				this.myFormToolMagazin.Show( UILogicController.MainFrame );
			}
		} // launchUI
}
}
