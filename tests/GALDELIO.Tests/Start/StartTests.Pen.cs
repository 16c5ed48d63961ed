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

        /// <summary>
        /// The positioning view's head button with the end mill in the spindle and the table height taught in Machine setup,
        /// pressed as a user presses it once the spindle button has started the spindle (its warm-up's box runs out by itself):
        /// the pen goes down and the button and the status bar show it down; a second press raises it (the spindle set to 0 rpm)
        /// and both show it up. The machine's settings are restored.
        /// </summary>
        private static string headDownAndUpOnTheRunningSpindle(Form theFrame, GALDELIO.Pritalio.UI.MachineLogicController theMachine, Func<string, Control> theControl)
        {
            return onTheTaughtTable(theFrame, theMachine, () =>
            {
                string aFindings = "";
                var aPen = theMachine.Pritalio.Pen;
                var aHead = (GALDELIO.CPro2DBase.UI.ControlPush)theControl("myHeadUpDownButton");
                var aStatusBar = (GALDELIO.Pritalio.UI.FormMainFrame)theFrame;
                ((Button)theControl("mySpindleButton")).PerformClick();
                waitUntil(() => theMachine.Pritalio.SpindleMotor.IsRotating, 30);
                aHead.PerformClick();
                if (aPen.CurrentState == PenState.DOWN && aHead.ThePushImage == GALDELIO.CPro2DBase.UI.ControlPush.PushImage.HeadMoveDown && aStatusBar.IsPenDownShown)
                    aFindings += ", head down shown";
                aHead.PerformClick();
                if (aPen.CurrentState == PenState.UP && aHead.ThePushImage == GALDELIO.CPro2DBase.UI.ControlPush.PushImage.HeadMoveUp && !aStatusBar.IsPenDownShown)
                    aFindings += ", head up shown";
                return aFindings;
            });
        }
    }
}
