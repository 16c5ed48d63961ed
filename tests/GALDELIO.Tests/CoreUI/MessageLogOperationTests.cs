using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI;
using Xunit;

namespace GALDELIO.Tests.CoreUI
{
    public class MessageLogOperationTests
    {
        [Fact]
        public void ClearingTheLogThroughTheStackEmptiesIt()
        {
            new Shell();
            IMessageController aLog = UILogicController.MessageController;
            aLog.AddMessage(MSG_TYPE.WARNING, "w1");
            Assert.Contains("w1", aLog.GetMessagesAsText(MessageScope.AllMessages));

            Assert.True(UILogicController.OperationStack.StartOperation((int)OperationID.ClearMessages));
            Assert.Equal(string.Empty, aLog.GetMessagesAsText(MessageScope.AllMessages));
        }
    }
}
