/*
 * For laser tools only, looks up the machine tool task for the tool and shows its name, feed
 * speed, and laser energy offset, gain and power in a topmost information box; a null or non-laser
 * tool shows nothing.
 */
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.Utility;
using GALDELIO.Core.UI.Common.CoreResources.Forms;

namespace GALDELIO.Pritalio.UI
{
	public class OperationToolAttachment : GALDELIO.CPro2DBase.UI.OperationToolAttachment
	{
		public OperationToolAttachment()
		{
		}

		protected override void showInfoMsg(ToolClass theToolClass)
		{
			string text = "";
            if (theToolClass != null && theToolClass.Type == GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType.Laser)
			{
				// If no task is found for the tool, no message is shown.
				GALDELIO.Core.ToolLibrary.ToolTask toolTask = UILogicController.InstanceRP.ProcessTools.FindMachineToolTask(theToolClass);
				if (toolTask != null)
				{
					// The translated template gets five arguments in order (name, speed, offset,
					// gain, power), and each laser value has a space and the translated percent
					// unit appended.
					text = string.Format(GALDELIO.Core.Utility.TranslationController.tr("MessageDlg.ParameterInfo", this), new object[]
					{
						toolTask.ToolClass.Name,
						NumberProvider.DoubleToString(toolTask.FeedSpeed, GALDELIO.Core.Utility.MeasureType.Speed),
						toolTask.LaserEnergyOffset.ToString() + ' ' + GALDELIO.Core.Utility.TranslationController.tr("Measureable.Type_Percent", this),
						toolTask.LaserGain.ToString() + ' ' + GALDELIO.Core.Utility.TranslationController.tr("Measureable.Type_Percent", this),
						toolTask.LaserPower.ToString() + ' ' + GALDELIO.Core.Utility.TranslationController.tr("Measureable.Type_Percent", this)
					});
					CProMessageBox.ShowInformationTopMost(GALDELIO.Core.Utility.TranslationController.tr("MessageDlg.InfoTitle", this), text);
				}
			}
        }
	}
}
