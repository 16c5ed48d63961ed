using System;
using System.Linq;
using System.Windows.Forms;
using GALDELIO.Core.UI.Common;
using GALDELIO.Pritalio.UI;
using GALDELIO.Tests.CoreUI;
using Xunit;
using Step = GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication.TemporaryMessageEventArgs.Type;
using State = GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication.TemporaryMessageEventArgs.Status;

namespace GALDELIO.Tests.PritalioUI
{
    /// <summary>
    /// The machine message list of the product's machine controller: while it connects, each step the
    /// machine reports is listed in the order reported, a finished step gets its done mark in its own
    /// row, and the list is hidden when the connection ends.
    /// </summary>
    public class MachineMessageListTests
    {
        [Fact]
        public void TheConnectionStepsAreListedWhileConnecting()
        {
            object aFindings = ProgramDomain.Run(() =>
            {
                using (var aFrame = new GALDELIO.Pritalio.UI.FormMainFrame(new OperationTracker()))
                {
                    // the core logic controller on the product's main frame, which the message list refreshes
                    new Shell(null, aFrame);
                    MachineMessages aMessages = (MachineMessages)new MachineLogicController().MachineMessages;

                    aMessages.ConnectionStarted = true;
                    FormMachineMessageList aList = Application.OpenForms.OfType<FormMachineMessageList>().Single();
                    aMessages.ConnectMessages(Step.StartConnect, State.Processing);
                    aMessages.ConnectMessages(Step.MachineType, State.Processing);
                    Label aFirst = (Label)aList.GetControl(0), aSecond = (Label)aList.GetControl(1);
                    System.Drawing.Image aWaiting = aFirst.Image, aSecondWaiting = aSecond.Image;
                    aMessages.ConnectMessages(Step.StartConnect, State.Ok);
                    string aShown = string.Join(" ", aList.Visible, aList.GetControl(2) == null, aFirst.Text != aSecond.Text,
                        aFirst.Image != aWaiting, aSecond.Image == aSecondWaiting);
                    aMessages.ConnectionStarted = false;
                    AppDomain.CurrentDomain.SetData("findings", aShown + " / " + aList.Visible);
                    aList.Dispose();
                }
            }, "findings");

            // shown, two rows, each its step's text, the first marked done, the second still waiting / hidden at the end
            Assert.Equal("True True True True True / False", aFindings);
        }
    }
}
