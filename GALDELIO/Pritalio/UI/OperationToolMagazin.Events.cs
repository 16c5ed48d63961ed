/*
 * Holds the two references shared by the operation's handlers: the form whose events they answer
 * and the machine controller they drive.
 */
using System.Windows.Forms;

using GALDELIO.Core.Client;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.UI;

using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.UI;

using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.ToolControlling;


namespace GALDELIO.Pritalio.UI
{
    public partial class OperationToolMagazin
    {
        #region internal members

        /// <summary>
        /// Tool magazine form. Handlers use its roster to map holder slots to spots and write tool,
        /// visibility and lifetime state back into it.
        /// </summary>
        internal FormToolMagazin formToolMagazin;
        /// <summary>
        /// Pritalio machine controller this operation sends tool, magazine and tool box commands
        /// to.
        /// </summary>
        internal PritalioController machineController;

        # endregion
    }
}
