/*
 * Connects the controller to a Pritalio machine and then brings the main window's views, tool
 * library and event subscriptions in line with it. The connect method returns at once when a
 * machine is already connected; otherwise it calls machineConnect, and only after that succeeds
 * does it read head, version, material and depth limiter data from the machine. Along the way it
 * sets the wait cursor, keeps the window out of the minimized state, and restores both the cursor
 * and the window state on failure and on success. Near the end it calls CheckDepthLimiter, which
 * may show a modal prompt asking the user to confirm that the depth limiter has been checked.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Pritalio.Machines;
using Timer = System.Windows.Forms.Timer;

using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Utility;
using GALDELIO.Core.UI.Common;

namespace GALDELIO.Pritalio.UI
{
    public partial class MachineLogicController : GALDELIO.CPro2DBase.UI.MachineLogicController
    {
        #region Private methods

        /// <summary>
        /// Connects to a Pritalio machine and prepares the views for it.
        /// </summary>
        /// <param name="theMachine">Machine to connect</param>
        /// <param name="theAskIfConnectionFailed">true if the user should be asked when the connection failed</param>
        /// <returns>true when connected, false when not</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool machineConnectSetViews(PritalioTypes theMachine, bool theAskIfConnectionFailed)
        {
            // Returns true without touching the UI when a machine object exists and reports a
            // connection, so calling this again on a live connection has no effect.
            if (myMachine != null && this.Pritalio.IsConnected)
            {
                return true;
            }

            FormMainFrame frame = UILogicController.MainFrame as FormMainFrame;

            // The current cursor is kept so it can be restored on the failure path and again after
            // the camera and view setup.
            Cursor theCurrentCursor = frame.Cursor;
            frame.Cursor = Cursors.WaitCursor;

            // The document is marked unmodified here and again after all setup steps, so the
            // document ends this method unmodified.
            UILogicController.Document.SetModified(false);

            //do some memory cleaning before loading the new machine components
            GC.Collect(1);

            // The state captured here is written back at the end and on failure. A minimized
            // window is stored as Maximized, so the window never stays minimized after connecting.
            FormWindowState theWindowState = UILogicController.MainFrame.WindowState;

            if (theWindowState == FormWindowState.Minimized)
            {
                theWindowState = FormWindowState.Maximized;
            }

            myIsCameraConnectionLost = false;

            // Everything below depends on a live connection. On failure, only the window state and
            // cursor are restored before returning false.
            if (!machineConnect(theMachine, theAskIfConnectionFailed))
            {
                UILogicController.MainFrame.WindowState = theWindowState;
                frame.Cursor = theCurrentCursor;
                return false;
            }

            ViewFramePositioning lPositionFrame = frame.PositioningViewFrame;

            if (lPositionFrame != null)
            {
                // Milling and drilling are reported as available when any one of the three spindle
                // head types is available on this machine.
                lPositionFrame.IsMillDrillExistent = this.Pritalio.Head.IsHeadAvailableForMachine(HeadTypes.MillingSpindle)
                    || this.Pritalio.Head.IsHeadAvailableForMachine(HeadTypes.MillSpindleB)
                    || this.Pritalio.Head.IsHeadAvailableForMachine(HeadTypes.MillingSpindle3D);
                lPositionFrame.IsConnected = true;
                lPositionFrame.SwitchActiveHead(this.Pritalio.Head.ActiveHead);
                lPositionFrame.Enabled = true;

                checkIfProcessIsPossible();
            }

            OperationConnection lConnection = UILogicController.OperationStack.GetOperation((int)OperationID.MachineConnect) as OperationConnection;

            // The connection dialog's info text is set only while the connect operation is
            // running. This happens once before the camera is switched on and once after it.
            if (lConnection.IsRunning())
            {
                ((FormConnection)lConnection.OperationView).InfoText = (TranslationController.tr(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(124702), this));
            }

            switchCamera(SwitchState.On);

            if (lConnection.IsRunning())
            {
                ((FormConnection)lConnection.OperationView).InfoText = (TranslationController.tr(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(124746), this));
            }

            // Repaints the main frame before the machining view is reset, after the camera switch.
            UILogicController.MainFrame.Refresh();
            Messages.ConnectionStarted = false;

            frame.Cursor = theCurrentCursor;

            // Clears the machining view and unlocks it before the fit and handler setup below.
            GALDELIO.CPro2DBase.OCC.Algo.MachViewController aMachineView = CPro2DBase.UI.OperationUtilities.GetMachiningView();
            if (aMachineView != null)
            {
                aMachineView.EraseAll();
                aMachineView.IsLocked = false;
            }

            GALDELIO.CPro2DBase.OCC.Algo.MachViewController machViewController = CPro2DBase.UI.OperationUtilities.GetMachiningView();

            if (machViewController != null)
            {
                machViewController.ViewFitJobAndMachine();
                // Removing the click and key handlers before adding them keeps a single
                // subscription of each across reconnects.
                machViewController.VPort.MouseClick -= new MouseEventHandler(onPointClick);
                machViewController.VPort.MouseClick += new MouseEventHandler(onPointClick);
                machViewController.VPort.KeyDown -= new KeyEventHandler(onMachineViewKeyDown);
                machViewController.VPort.KeyDown += new KeyEventHandler(onMachineViewKeyDown);
            }

            // Moves the positioning frame to myLastPos, the last stored position.
            frame.PositioningViewFrame.SetPosition(myLastPos);

            // The same out variable is reused for each version query. A text is only shown when
            // that query returns Success, so a failed query adds no message.
            string toolsFilename = string.Empty;

            if (this.Pritalio.GetVersion(GALDELIO.Core.Client.IContracts.Enumerations.SubVersion.SubVersion121, out toolsFilename) == GALDELIO.Core.Client.IContracts.Enumerations.Result.Success)
            {
                quickService(TranslationController.tr(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(124784), this) + ": " + toolsFilename);
            }

            if (this.Pritalio.GetVersion(GALDELIO.Core.Client.IContracts.Enumerations.SubVersion.SubVersion125, out toolsFilename) == GALDELIO.Core.Client.IContracts.Enumerations.Result.Success)
            {
                quickService(TranslationController.tr(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(124828), this) + ": " + toolsFilename);
            }

            if (this.Pritalio.GetVersion(GALDELIO.Core.Client.IContracts.Enumerations.SubVersion.SubVersion124, out toolsFilename) == GALDELIO.Core.Client.IContracts.Enumerations.Result.Success)
            {
                quickService(TranslationController.tr(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(124902), this) + ": " + toolsFilename);
            }

            if (this.Pritalio.GetVersion(GALDELIO.Core.Client.IContracts.Enumerations.SubVersion.SubVersion123, out toolsFilename) == GALDELIO.Core.Client.IContracts.Enumerations.Result.Success)
            {
                quickService(TranslationController.tr(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(124938), this) + ": " + toolsFilename);
            }

            // When no material is set, the first material from the tool library is taken. If the
            // library offers none, the setting stays null or empty.
            string lMaterialName = this.Pritalio.Settings2D.Material.Material_InsertedType;

            if (lMaterialName == null || lMaterialName == string.Empty)
            {
                ToolDataHandler lToolDataHandler = UILogicController.Instance.ToolLibrary.ToolDataHandler;

                foreach (Material lMaterial in lToolDataHandler.GetAvailableMaterials())
                {
                    this.Pritalio.Settings2D.Material.Material_InsertedType = lMaterial.GUID;
                    break;
                }
            }

            // IsPersistent always returns false, so myMaterialArea is cleared on every successful
            // connection before the material parameters are updated.
            if (!MaterialArea.IsPersistent)
            {
                myMaterialArea = null;
            }

            UpdateMaterialParameters();

            // Maps the connected machine type onto the tool library's machine type. Both S43 and
            // Pritalio_SSC43 map to PritalioMachineType_S43. Types not listed fall to the default
            // branch and leave the library's current setting unchanged.
            switch (theMachine)
            {
                case PritalioTypes.Pritalio_C60:
                    GALDELIOToolLibrary.PritalioMachineType = PritalioMachineType.C60;
                    break;

                case PritalioTypes.S43:
                    GALDELIOToolLibrary.PritalioMachineType = PritalioMachineType.PritalioMachineType_S43;
                    break;

                case PritalioTypes.Pritalio_C30:
                    GALDELIOToolLibrary.PritalioMachineType = PritalioMachineType.C30;
                    break;

                case PritalioTypes.Pritalio_SSC43:
                    GALDELIOToolLibrary.PritalioMachineType = PritalioMachineType.PritalioMachineType_S43;
                    break;

                case PritalioTypes.Pritalio_C43:
                    GALDELIOToolLibrary.PritalioMachineType = PritalioMachineType.C43;
                    break;

                case PritalioTypes.S63:
                    GALDELIOToolLibrary.PritalioMachineType = PritalioMachineType.PritalioMachineType_S63;
                    break;

                case PritalioTypes.E34:
                    GALDELIOToolLibrary.PritalioMachineType = PritalioMachineType.PritalioMachineType_E34;
                    break;

                case PritalioTypes.Pritalio_U23:
                    GALDELIOToolLibrary.PritalioMachineType = PritalioMachineType.U23;
                    break;

                case PritalioTypes.Pritalio_CircuitViser:
                    GALDELIOToolLibrary.PritalioMachineType = PritalioMachineType.CircuitViser;
                    break;

                case PritalioTypes.Pritalio_C20:
                    GALDELIOToolLibrary.PritalioMachineType = PritalioMachineType.C20;
                    break;

                case PritalioTypes.Pritalio_LM34:
                    GALDELIOToolLibrary.PritalioMachineType = PritalioMachineType.LM34;
                    break;

                case PritalioTypes.Pritalio_SC62_ZE:
                    GALDELIOToolLibrary.PritalioMachineType = PritalioMachineType.S626;
                    break;

                case PritalioTypes.Pritalio_CircuitBoardPlotter3:
                    GALDELIOToolLibrary.PritalioMachineType = PritalioMachineType.CircuitBoardPlotter3;
                    break;

                case PritalioTypes.S104:
                    GALDELIOToolLibrary.PritalioMachineType = PritalioMachineType.PritalioMachineType_S104;
                    break;

                default:
                    break;
            }

            // These handlers are also removed and then added again, so repeated connects leave
            // exactly one subscription to each of the tool library and exit events.
            UILogicController.Instance.ToolLibrary.NewTools -= onToolLibraryInfo;
            UILogicController.Instance.ToolLibrary.NewTools += onToolLibraryInfo;
            OperationExit lExit = (OperationExit)UILogicController.OperationStack.GetOperation((int)GALDELIO.Core.UI.OperationID.ApplicationExit);
            lExit.BeforeExit -= onApplicationPreExiting;
            lExit.BeforeExit += onApplicationPreExiting;
            lExit.Exiting -= onApplicationExiting;
            lExit.Exiting += onApplicationExiting;

            // Head availability, status view, depth limiter state and movement limits are
            // refreshed only after the tool library type and handlers above have been set.
            updateHeadAvailability();

            UILogicController.Document.SetModified(false);

            Messages.RefreshStatusView();

            UpdateDepthLimiterStatus();

            CheckDepthLimiter();

            updateNotAllowedMovings();

            // Restores the captured window state, which is Maximized if the window was minimized
            // at the start.
            UILogicController.MainFrame.WindowState = theWindowState;

            return true;
        }

        /// <summary>
        /// Asks the user to check the depth limiter when the check interval has elapsed
        /// and confirms the check when the user accepts.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CheckDepthLimiter()
        {
            // The prompt appears only when a positive check interval is configured and the time
            // since the last recorded check exceeds it. For example, with a 30-day interval and a
            // last check 31 days ago, the dialog is shown; with a zero interval it never is.
            if (this.Pritalio.DepthLimiterCheckNeededTime > new TimeSpan(0, 0, 0, 0) && DateTime.Now - this.Pritalio.PritalioSettings.LifeTimeData.LastDepthLimiterCheck > this.Pritalio.DepthLimiterCheckNeededTime)
            {
                FormDepthLimiter lFormDepth = new FormDepthLimiter(TranslationController.tr(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(124976), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(125026)), TranslationController.tr(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(125108), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(125158)));

                // Only OK records the check. Any other dialog result leaves the old timestamp, so
                // the prompt appears again on the next call once the interval is still exceeded.
                if (lFormDepth.ShowDialog() == DialogResult.OK)
                {
                    this.Pritalio.PritalioSettings.LifeTimeData.LastDepthLimiterCheck = DateTime.Now;
                }
            }
        }

        #endregion

        #region material area kept across connections
        /// <summary>Material area options: these machines keep no material area across connections.</summary>
        static class MaterialArea
        {
            /// <summary>
            /// Always false, which makes the connect method discard the stored material area on
            /// every connection.
            /// </summary>
            internal static bool IsPersistent { get { return false; } }
        }
        #endregion
    }
}
