using System.Linq;
using System.Windows.Forms;
using GALDELIO.Core.UI;
using Xunit;

namespace GALDELIO.Tests.CoreUI
{
    public class OperationStackViewTests
    {
        [Fact]
        public void TheStackViewListsTheOperationsStarted()
        {
            new Shell();
            OperationStack aStack = UILogicController.OperationStack;
            Assert.True(aStack.StartOperation((int)OperationID.ClearMessages));
            Assert.True(aStack.StartOperation((int)OperationID.Stack));
            var aForm = (FormOperationStackView)((OperationStackView)aStack.GetOperation((int)OperationID.Stack)).OperationView;

            var aList = (ListBox)aForm.Controls.Find("myOperationsList", true)[0];
            Assert.Contains(aStack.GetOperation((int)OperationID.ClearMessages), aList.Items.Cast<object>());
            aForm.Close();
        }
    }
}
