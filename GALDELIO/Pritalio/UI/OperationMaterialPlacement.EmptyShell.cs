#region Namespaces

using System.Windows.Forms;


using GALDELIO.CPro2DBase.Machines;
using GALDELIO.CPro2DBase.Machines.Auxiliaries;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.ZAxes;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.Machines.Settings;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.Machines.Calibration;
using GALDELIO.Pritalio.Machines.Auxiliaries.SpindleMotor;
		
		#endregion
		
		#region MyNamespace
			
namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// Operation shell with no members of its own; all behaviour comes from OperationTransaction,
    /// and declaring IParameterizable obliges it to satisfy that contract through the base class.
    /// </summary>
    public partial class OperationMaterialPlacement : OperationTransaction, IParameterizable
    {

        #region public members

        #region constructors

        #endregion constructors

        #endregion public members
    }
}
		#endregion
