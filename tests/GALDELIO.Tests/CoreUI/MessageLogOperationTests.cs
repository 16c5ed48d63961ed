using System;
using System.IO;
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

        [Fact]
        public void SavingTheLogWritesTheProgramsNameAndTheMessagesOfTheScope()
        {
            object aText = ProgramDomain.Run(() =>
            {
                new Shell();
                UILogicController.MessageController.AddMessage(MSG_TYPE.WARNING, "w1");
                UILogicController.MessageController.AddMessage(MSG_TYPE.INFO, "i1");
                string aFile = Path.GetTempFileName();
                UILogicController.OperationStack.StartOperation((int)OperationID.SaveMessages,
                    new OperationSaveMessages.QuiteModeParameter(MessageScope.WarningMessages, aFile));
                AppDomain.CurrentDomain.SetData("log", File.ReadAllText(aFile));
                File.Delete(aFile);
            }, "log");

            Assert.StartsWith("GALDELIO, Version=1.0.0.0", (string)aText);
            Assert.Contains("w1", (string)aText);
            Assert.DoesNotContain("i1", (string)aText);
        }
    }
}
