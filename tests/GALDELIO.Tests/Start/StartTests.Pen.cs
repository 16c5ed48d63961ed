using System;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations.State;

namespace GALDELIO.Tests.Start
{
    public partial class StartTests
    {
        /// <summary>
        /// The positioning view's head button pressed as a user presses it, the spindle stopped: the pen is not lowered,
        /// since a tool other than the laser goes down only with the spindle running, and the button stays on head up. The view
        /// asked for PEN_DOWN, which the pen took for a state of its own: it skipped the spindle check, lowered the pen and never showed it down.
        /// </summary>
        private static string headKeptUpOnTheStoppedSpindle(GALDELIO.Pritalio.UI.MachineLogicController theMachine, Func<string, Control> theControl)
        {
            var aPen = theMachine.Pritalio.Pen;
            var aHead = (GALDELIO.CPro2DBase.UI.ControlPush)theControl("myHeadUpDownButton");
            aHead.PerformClick();
            return aPen.CurrentState == PenState.UP && aPen.ExpectedState == PenState.UP && aHead.ThePushImage == GALDELIO.CPro2DBase.UI.ControlPush.PushImage.HeadMoveUp
                ? ", head kept up on the stopped spindle" : "";
        }
    }
}
