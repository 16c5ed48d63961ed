using System;

using GALDELIO.Core.Utility;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.UI.Common.CoreResources;

using GALDELIO.CPro2DBase.UI;

namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// Operation that creates milling/etching data out of path or text data
    /// for Pritalio machines.
    /// </summary>
    public class OperationConvertPathToToolpath : GALDELIO.CPro2DBase.UI.OperationConvertPathToToolpath
    {
        /// <summary>
        /// Shows the settings of the machine tool assigned to a laser tool.
        /// </summary>
        protected override void showInfoMsg(ToolClass theToolClass)
        {
            // Only permanency tools get a message; a null tool class or any other type returns
            // without showing anything.
            if (theToolClass != null && theToolClass.Type == ToolType.TT_PERMANENCY_TOOL)
            {
                ToolTask toolTask = UILogicController.InstanceRP.ProcessTools.FindMachineToolTask(theToolClass);
                // If no machine tool task matches the tool class, nothing is shown.
                if (toolTask != null)
                {
                    // The unit names are passed through tr in the same context and appear after
                    // each number. The format string must have
                    // placeholders for all five arguments, or string.Format throws a
                    // FormatException.
                    string msg = string.Format(TranslationController.tr("msg_no_tool_for_operation",
                        "GALDELIO.Pritalio.UI.OperationToolAttachment"),
                        toolTask.ToolClass.Name,
                        NumberProvider.DoubleToString(toolTask.FeedSpeed, MeasureType.Speed),
                        toolTask.LaserEnergyOffset.ToString() + " " + TranslationController.tr("msg_no_tool_for_operation_unit_laserpoweroffset", "GALDELIO.Pritalio.UI.OperationToolAttachment"),
                        toolTask.LaserGain.ToString() + " " + TranslationController.tr("msg_no_tool_for_operation_unit_lasergain", "GALDELIO.Pritalio.UI.OperationToolAttachment"),
                        toolTask.LaserPower.ToString() + " " + TranslationController.tr("msg_no_tool_for_operation_unit_laserpower", "GALDELIO.Pritalio.UI.OperationToolAttachment"));

                    // Title and message are both looked up in the OperationToolAttachment context,
                    // so they share its translation entries and not those of this class.
                    GALDELIO.Core.UI.Common.CoreResources.Forms.CProMessageBox.ShowInformationTopMost(TranslationController.tr(
                        "msg_no_tool_for_operation_title",
                        "GALDELIO.Pritalio.UI.OperationToolAttachment"), msg);
                }
            }
        }
    }
}
