using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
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
        public void SavingTheLogWritesTheProgramsNameAndTheMessagesOfTheScopeGivenOrChosenInItsDialog()
        {
            object aText = ProgramDomain.Run(() =>
            {
                new Shell();
                UILogicController.MessageController.AddMessage(MSG_TYPE.WARNING, "w1");
                UILogicController.MessageController.AddMessage(MSG_TYPE.INFO, "i1");
                string aFile = Path.GetTempFileName();
                UILogicController.OperationStack.StartOperation((int)OperationID.SaveMessages,
                    new OperationSaveMessages.QuiteModeParameter(MessageScope.WarningMessages, aFile));
                string aLog = File.ReadAllText(aFile);
                File.Delete(aFile);
                // its dialog: the file typed (given the dialog's extension) and the messages chosen there, the warnings
                var anAnswer = new Timer { Interval = 300 };
                anAnswer.Tick += (s, e) =>
                {
                    foreach (Form aForm in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
                    {
                        aForm.Controls.Find("myFileName", true).Single().Text = Path.ChangeExtension(aFile, null);
                        ((ComboBox)aForm.Controls.Find("myChoices", true).Single()).SelectedIndex = 4;
                        aForm.AcceptButton.PerformClick();
                    }
                };
                anAnswer.Start();
                UILogicController.OperationStack.StartOperation((int)OperationID.SaveMessages);
                anAnswer.Dispose();
                AppDomain.CurrentDomain.SetData("log", aLog + "\f" + File.ReadAllText(Path.ChangeExtension(aFile, "txt")));
                File.Delete(Path.ChangeExtension(aFile, "txt"));
            }, "log");

            string[] aLogs = ((string)aText).Split('\f');
            foreach (string aLog in aLogs)
            {
                Assert.StartsWith("GALDELIO, Version=1.0.0.0", aLog);
                // a warning is written under its label
                Assert.Matches("(?m)^WRN\t.*\tw1", aLog);
                Assert.DoesNotContain("i1", aLog);
            }
        }
    }
}
