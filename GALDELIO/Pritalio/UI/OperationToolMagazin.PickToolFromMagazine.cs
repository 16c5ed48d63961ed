/*
 * Gives a two-argument overload for picking a tool from a magazine spot, which forwards to the
 * three-argument overload with false as its third argument.
 */
using GALDELIO.Pritalio.Machines.ToolControlling;

namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// OperationController to perform everything concerning the ToolMagazin I/O
    /// </summary>
    public partial class OperationToolMagazin : GALDELIO.Core.UI.Common.OperationController, GALDELIO.Core.IContracts.IParameterizable
    {
        #region Changing, Editing, OpenLists:pickTool, changeTool, openCloseCabinetInterior

        /// <summary>
        /// Checks nothing itself: the spot number and magazine pass unchanged to the three-argument
        /// overload, whose result is returned as is.
        /// </summary>
        private int pickToolFromMagazine(int theSpotNumber, ToolHolderMagazine theMagazine)
        {
            return pickToolFromMagazine(theSpotNumber, theMagazine, false);
        }

        #endregion
    }
}
