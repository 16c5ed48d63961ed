using System.Windows.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Client;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.View3D;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Pritalio.Machines.ToolControlling;
using Microsoft.Win32;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using GALDELIO.CPro2DBase.Machines.Settings;
using ObjectType = GALDELIO.Core.IContracts.ObjectType;

namespace GALDELIO.Pritalio.UI {
  /// <summary>
  /// This class is used for controlling the whole Client
  /// </summary>
  public sealed partial class UILogicController : CPro2DBase.UI.UILogicController {

    #region  fields, properties and delegates


    #endregion





    #region construction / destruction


    #endregion

    #region methods

    #endregion

    #region query

    #endregion

    #region events

    #endregion

    #region Properties

    #endregion

    #region XMLProcessor


    #endregion

    #region updates

    #endregion

    #region checks
    #endregion

    #region helper
    #endregion

    #region classes

    #endregion

  }
}
