using System.Windows.Forms;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI;
using Xunit;

namespace GALDELIO.Tests.CoreUI
{
    public class MacroOperationTests
    {
        [Fact]
        public void TheOperationsCheckedInTheMacroDialogRunOnOk()
        {
            new Shell();
            IMessageController aLog = UILogicController.MessageController;
            aLog.AddMessage(MSG_TYPE.WARNING, "w1");
            OperationStack aStack = UILogicController.OperationStack;
            Assert.True(aStack.StartOperation((int)OperationID.Macro));
            var aForm = (FormMacroOperation)((OperationMacro)aStack.GetOperation((int)OperationID.Macro)).OperationView;
            var aList = (CheckedListBox)aForm.Controls.Find("myOperationsLb", true)[0];
            aList.SetItemChecked(aList.Items.IndexOf(OperationID.ClearMessages), true);

            ((Button)aForm.Controls.Find("myOkBtn", true)[0]).PerformClick();
            Assert.Equal(string.Empty, aLog.GetMessagesAsText(MessageScope.AllMessages));
        }
    }
}
