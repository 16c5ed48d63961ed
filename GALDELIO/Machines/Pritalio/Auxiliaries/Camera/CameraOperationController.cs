/*
 * Turns button actions from a camera dialog into calls on the camera, camera light and settings of
 * the machine controller that it holds. The dialog's CallActionClicked event reaches
 * CameraDialog_CallActionClicked, which starts ExecuteOperation asynchronously through a delegate,
 * so the work runs away from the dialog's event call. ExecuteOperation checks that a camera exists
 * and is not initializing, then dispatches on the action. Some actions are delegated to camera
 * methods, while others are handled here in helpers that run searches and report results through
 * the controller's message events. Every operation shares the controller reference, which can be
 * replaced through the Pritalio property.
 */
using System;
using System.Collections.Generic;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.IContracts.Elements;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.Utility;
using GALDELIO.Machines.Pritalio.Movement;
using GALDELIO.Machines.Pritalio.StateControlling.Messages;
using GALDELIO.Machines.Pritalio.UI;
using GALDELIO.Core.Utility.UI;
using System.Windows.Forms;
using GALDELIO.Machines.Pritalio.Machine;
using GALDELIO.Machines.Pritalio.Movement.Messages;

namespace GALDELIO.Machines.Pritalio.Auxiliaries.Camera
{
    public class CameraOperationController
    {
        /// <summary>
        /// Every operation is reached through this reference, including the camera, light, axes,
        /// settings and message events, so it must be set before any action arrives.
        /// </summary>
        private PritalioController m_Pritalio;
        /// <summary>
        /// Holds the delegate that is subscribed to the dialog. It is rebuilt on each connect, but
        /// delegate equality compares target and method, so a fresh instance still removes an
        /// earlier subscription of this controller.
        /// </summary>
        protected EventHandler<CameraOperationEventArgs> m_CameraOperationHandler;
        /// <summary>
        /// Signature used to run ExecuteOperation through BeginInvoke, so the dialog's click
        /// handler does not wait for camera work.
        /// </summary>
        private delegate void ExecuteOperationDelegate(CameraDialogActions theOperation);

        public PritalioController Pritalio
        {
            get { return m_Pritalio; }
            set { m_Pritalio = value; }
        }

        /// <summary>
        /// Subscribes to the given view right away. A null view leaves the controller unsubscribed
        /// until the parameterless ConnectToDialogEvent is called.
        /// </summary>
        public CameraOperationController(
            PritalioController thePritalio,
            ICameraView theDialog)
        {
            m_Pritalio = thePritalio;
            ConnectToDialogEvent(theDialog);
        }

        /// <summary>
        /// Reconnects to the view that the camera currently holds, for example after the view has
        /// been replaced. It does nothing when the controller, camera or view is null.
        /// </summary>
        internal void ConnectToDialogEvent()
        {
            if (m_Pritalio != null &&
                m_Pritalio.Camera != null && m_Pritalio.Camera.CameraView != null)
            {
                ConnectToDialogEvent(m_Pritalio.Camera.CameraView);
            }
        }

        /// <summary>
        /// Removing before adding keeps at most one subscription of this controller on the view, so
        /// calling this repeatedly does not make one click run an operation twice.
        /// </summary>
        private void ConnectToDialogEvent(ICameraView theCameraDialog)
        {
            m_CameraOperationHandler =
                new EventHandler<CameraOperationEventArgs>(
                    CameraDialog_CallActionClicked);
            if (theCameraDialog != null)
            {
                try
                {
                    // Removing a handler that was never added has no effect, so this is harmless
                    // on the first connect.
                    theCameraDialog.CallActionClicked -= m_CameraOperationHandler;
                }
                catch (Exception)
                {
                    //Don't do anything here because we just want to make shure
                    //that the event is unsubscribed
                }
                theCameraDialog.CallActionClicked += m_CameraOperationHandler;
            }
        }

        /// <summary>
        /// BeginInvoke runs ExecuteOperation on a thread-pool thread and returns at once. Code
        /// reached from there that shows WinForms dialogs must therefore marshal to the UI thread,
        /// as pickOverlayColor does.
        /// </summary>
        private void CameraDialog_CallActionClicked(object sender, CameraOperationEventArgs theEventArgs)
        {
            ExecuteOperationDelegate theOperationDelegate = new ExecuteOperationDelegate(ExecuteOperation);
            theOperationDelegate.BeginInvoke(
                theEventArgs.WantedOperation, null, null);
        }

        /// <summary>
        /// Dispatches one dialog action to the camera or to a helper here. Any exception thrown by
        /// the action is caught and shown with the action's value filled into the translated
        /// message, so a failing operation does not end the worker thread.
        /// </summary>
        public void ExecuteOperation(CameraDialogActions theOperation)
        {
            try
            {
                // When m_Pritalio itself is null, the message call below throws a
                // NullReferenceException, and the catch block then throws again on the same null
                // reference, so that case is not reported to the operator.
                if (m_Pritalio == null || m_Pritalio.Camera == null)
                {
                    m_Pritalio.EventsAndMessages.ExecuteMessageNeeded(
                        this,
                        MessageEventType.CameraClientNotInitialized,
                        GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType.Error);
                    return;
                }

                // Do not execute the operation if currently initializing
                if (m_Pritalio.Camera.IsCurrentlyInitializing)
                {
                    return;
                }

                // Actions not listed in the switch fall through and do nothing.
                switch (theOperation)
                {
                    case CameraDialogActions.Live:
                        // Only the live view reports a failed Result here, and it uses the
                        // camera's sub-dialog owner so the error box appears over the camera
                        // dialog.
                        Result lResult = m_Pritalio.Camera.executeShowLive();
                        if (lResult != Result.Ok)
                        {
                            m_Pritalio.EventsAndMessages.ExecuteMessageNeeded(this,
                                    m_Pritalio.Camera.SubDialogOwnerForm,
                                    m_Pritalio.Camera.SubDialogOwnerWindow,
                                    MessageEventType.CameraShowLiveFailed,
                                    GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType.Error,
                                    MessageBoxButtons.OK);
                        }
                        break;
                    case CameraDialogActions.ReStartShowingPicture:
                        m_Pritalio.Camera.ReStartShowingPicture();
                        break;
                    case CameraDialogActions.ShowSettings:
                        m_Pritalio.Camera.ShowSettings();
                        break;
                    case CameraDialogActions.SizeChanged:
                        m_Pritalio.Camera.AdaptImageSize();
                        break;
                    case CameraDialogActions.MeasureModeChanged:
                        m_Pritalio.Camera.SetMeasurementMode();
                        break;
                    case CameraDialogActions.SaveSettings:
                        // Saving is skipped when no settings location is known. The location is
                        // passed by ref, so SaveSettings may change the local copy, which is then
                        // discarded.
                        string calibfile = m_Pritalio.Camera.getSettingsFileLocation();
                        if (calibfile != null &&
                            calibfile != string.Empty)
                        {
                            m_Pritalio.Camera.SaveSettings(ref calibfile);
                        }
                        break;
                    case CameraDialogActions.ShowFiducialSearchConfig:
                        m_Pritalio.Camera.executeShowFiducialSearchConfig();
                        break;
                    case CameraDialogActions.FindFiducials:
                        executeFindFiducials();
                        break;
                    case CameraDialogActions.CalibrateCamera:
                        m_Pritalio.Camera.CalibrateCamera();
                        break;
                    case CameraDialogActions.SwitchCrosshairState:
                        m_Pritalio.Camera.SwitchCrosshair();
                        break;
                    case CameraDialogActions.AutoFocus:
                        m_Pritalio.Camera.AutoFocus();
                        break;
                    case CameraDialogActions.ShowLightChangeDialog:
                        // The light dialog is optional, and the action is ignored when none is
                        // configured.
                        if (m_Pritalio.CameraLight != null)
                        {
                            m_Pritalio.CameraLight.Show(m_Pritalio.Camera.SubDialogOwnerForm);
                        }
                        break;
                    case CameraDialogActions.MoveToFocusHeight:
                        m_Pritalio.Camera.MoveToFocusHeight();
                        break;
                    case CameraDialogActions.MoveCameraToHeadPosition:
                        m_Pritalio.Camera.MoveCameraToCurrentHeadPosition();
                        break;

                    case CameraDialogActions.SetOverlayColor:
                        pickOverlayColor();
                        break;
                    case CameraDialogActions.MoveHeadToCameraPosition:
                        m_Pritalio.Camera.MoveHeadToCurrentCameraPosition();
                        break;
                    case CameraDialogActions.SaveCurrentImage:
                        m_Pritalio.Camera.SaveCurrentImage();
                        break;

                    case CameraDialogActions.ClearOverlay:
                        m_Pritalio.Camera.ClearOverlay();
                        break;
                    case CameraDialogActions.FindCircles:
                        executeFindCircles();
                        break;
                    case CameraDialogActions.FindLines:
                        executeFindLines();
                        break;
                    case CameraDialogActions.PickCircleFinderParamset:
                        m_Pritalio.Camera.PickFindCirclesParamset();
                        break;
                    case CameraDialogActions.PickLineFinderParamset:
                        m_Pritalio.Camera.PickLineFindParamset();
                        break;
                    case CameraDialogActions.LoadSettingsFile:
                        m_Pritalio.Camera.LoadModuleSettings(m_Pritalio.Camera.getSettingsFileLocation());
                        break;
                    case CameraDialogActions.ReInitCamera:
                        m_Pritalio.Camera.ReInitCamera();
                        break;
                    case CameraDialogActions.LoadParameterSet:
                        m_Pritalio.Camera.LoadCameraParameterSet();
                        break;
                    case CameraDialogActions.CreateCameraParameterSet:
                        m_Pritalio.Camera.CreateCameraParameterSet();
                        break;
                    case CameraDialogActions.ExecuteSpiralSearch:
                        executeSpiralSearch();
                        break;
                    case CameraDialogActions.SaveCurrentParameterSet:
                        m_Pritalio.Camera.SaveCameraParameterSet();
                        break;
                    case CameraDialogActions.FindCorner:
                        // The corner id starts at 0 and is passed by ref. Any value written back
                        // is not used further here.
                        int cornerId = 0;
                        m_Pritalio.Camera.FindCorner(ref cornerId);
                        break;
                    case CameraDialogActions.SetCurrentHeightAsFocusHeight:
                        setCurrentHeightAsFocusHeight();
                        break;
                    case CameraDialogActions.ShowAllAvailableCameras:
                        // Only the Camera_SMCU4 camera type offers a camera selection, so for any
                        // other type this action does nothing.
                        if (m_Pritalio.Camera is Camera_SMCU4)
                        {
                            (m_Pritalio.Camera as Camera_SMCU4).ShowDSCamSelection();
                        }
                        break;
                }
            }
            catch (Exception theException)
            {
                // theOperation fills the {0} of the translated message, telling the operator which
                // action failed.
                m_Pritalio.EventsAndMessages.ShowException(
                    m_Pritalio.InvokableForm,
                    m_Pritalio.ApplicationMainForm,
                    theException,
                    GALDELIO.Core.Utility.TranslationController.tr("MSG_OPERATION_{0}_EXC", this), new object[] { theOperation });
            }
        }

        /// <summary>
        /// Stores the distance from the camera focus to the surface, taken from the current Z
        /// position, but only while the expected XY position lies inside a valid working area. For
        /// example, a surface height of 20 mm and a Z position of 5 mm store 15 mm. A Z of 20 mm or
        /// more, or a negative Z, shows MSG_ERROR_FOCUS_HEIGHT and stores nothing.
        /// </summary>
        private void setCurrentHeightAsFocusHeight()
        {
            Point2D lCurrentPosition = m_Pritalio.Movement.GetExpectedPosition();
            // A null working area or one with non-positive values fails this test just like a
            // position outside it, and both show the area error.
            if(m_Pritalio.PritalioSettings.WorkingArea_mm != null &&
                m_Pritalio.PritalioSettings.WorkingArea_mm.AreAllValuesPositive() &&
                    m_Pritalio.PritalioSettings.WorkingArea_mm.IsInside(lCurrentPosition))
            {
                double newAdditionalDistance = m_Pritalio.ZAxis.ExpectedZPosition_mm;
                double surfaceHeight = m_Pritalio.Pen.SurfaceHeight_mm;
                if (newAdditionalDistance >= 0 && 
                    newAdditionalDistance < surfaceHeight)
                {
                    m_Pritalio.PritalioSettings.CameraFocusDistanceToSurface_mm = (surfaceHeight - newAdditionalDistance);
                }
                else
                {
                    m_Pritalio.EventsAndMessages.ShowError(
                        m_Pritalio.InvokableForm,
                        GALDELIO.Core.Utility.TranslationController.tr("MSG_ERROR_FOCUS_HEIGHT", this));
                }
            }
            else
            {
                m_Pritalio.EventsAndMessages.ShowError(
                    m_Pritalio.InvokableForm,
                    GALDELIO.Core.Utility.TranslationController.tr("MSG_ERROR_FOCUS_HEIGHT_AREA", this));

            }
        }

        /// <summary>
        /// Lets the operator choose which overlay to recolor, then choose a color, and applies it.
        /// Because ExecuteOperation runs on a worker thread, the method first re-enters itself on
        /// the view's UI thread through Invoke.
        /// </summary>
        private void pickOverlayColor()
        {
            // SAR8764 : if control invoke is required execute again with invoked parameters
            if (m_Pritalio.Camera.CameraView.InvokeRequired)
            {
                GALDELIO.Core.Utility.UI.ThreadSafeAccess.ParameterlessVoidFunctionDelegate lEx = new GALDELIO.Core.Utility.UI.ThreadSafeAccess.ParameterlessVoidFunctionDelegate(pickOverlayColor);
                m_Pritalio.Camera.CameraView.Invoke(lEx);
                return;
            }

            // SAR 8166 Colordialog is not showing in other Camera Dialogs

            PickFromStringsDialog lStringPicker = new PickFromStringsDialog("Chose Overlay", "Please chose which type of overlay you want to change",
                new string[] { "Overlay", "Circle", "Measure" });
            // Both dialogs are owned by the camera's sub-dialog window, so they appear over the
            // camera dialog. Cancelling either dialog leaves every color unchanged.
            if(lStringPicker.ShowDialog(m_Pritalio.Camera.SubDialogOwnerWindow) == DialogResult.OK)
            {
                string lPickedString = lStringPicker.SelectedString;
                if(lPickedString == null || lPickedString == string.Empty)
                {
                    return;
                }

                // Maps the picked label to a color target with a case-insensitive prefix match, so
                // Overlay becomes 0, Circle becomes 1 and Measure becomes 2. Any other text
                // returns before the color dialog opens.
                int lType = -1;

                if(lPickedString.ToLowerInvariant().StartsWith("overlay"))
                {
                    lType = 0;
                }
                else if(lPickedString.ToLowerInvariant().StartsWith("circle"))
                {
                    lType = 1;
                }
                else if(lPickedString.ToLowerInvariant().StartsWith("measure"))
                {
                    lType = 2;
                }
                else
                {
                    return;
                }

                ColorDialog lMyColorDialog=new ColorDialog();
                if(lMyColorDialog.ShowDialog(m_Pritalio.Camera.SubDialogOwnerWindow) == DialogResult.OK)
                {
                    switch(lType)
                    {
                        case 0:
                            m_Pritalio.Camera.SetOverlayColor(lMyColorDialog.Color);
                            break;
                        case 1:
                            m_Pritalio.Camera.SetCircleOverlayColor(lMyColorDialog.Color);
                            break;
                        case 2:
                            m_Pritalio.Camera.SetMeasureOverlayColor(lMyColorDialog.Color);
                            break;
                    }

                }

            }

        }

        /// <summary>
        /// Loads the fiducial-search parameter set before searching, so the search does not run
        /// with parameters left from another mode. A result message is always sent, but it carries
        /// the result list only when every fiducial was measured and otherwise carries null data.
        /// </summary>
        private void executeFindFiducials()
        {
            m_Pritalio.Camera.LoadCameraParameters(CameraParameterSetTypes.FiducialSearch);

            bool lAllMeasured = false;
            List<FiducialSearchResult> lResults;
            m_Pritalio.Camera.FindAllFiducials(out lAllMeasured, out lResults);

            object[] lDataToPass = null;
            if(lAllMeasured == true && lResults != null)
            {
                lDataToPass = lResults.ToArray();
            }

            MessageWithDataArgs lArgument = new MessageWithDataArgs(
                m_Pritalio.Camera.SubDialogOwnerForm,
                m_Pritalio.Camera.SubDialogOwnerWindow,
                GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType.Info,
                MessageBoxButtons.OK,
                MessageWithDataArgs.Type.ShowFiducialResults,
                lDataToPass);
            m_Pritalio.EventsAndMessages.ExecuteMessageWithDataNeeded(this, lArgument);
        }

        /// <summary>
        /// Runs a line search and sends one LineFinderResult to the message handlers. -99999 marks
        /// a value that could not be read. For example, with 3 lines found and the second
        /// unreadable, the list holds entries 0 and 2 with their position and rotation, and entry 1
        /// with -99999 for both.
        /// </summary>
        protected void executeFindLines()
        {
            int numberofLinesFound = 0;
            int errorCode = m_Pritalio.Camera.FindLines(ref numberofLinesFound);
            bool lHasParallelLine = false;
            double lParallelLineDist_mm = 0d;
            List<LineDescription> lLines = new List<LineDescription>();
            bool lHasLineDist = false;
            double lLineDist_mm = -99999;

            // A non-zero error code or zero lines leaves the defaults in place, so the result then
            // reports no line distance, no parallel line and an empty list.
            if (errorCode == 0 && numberofLinesFound > 0)
            {
                // Set as soon as lines were found. The return value of GetLineDistance is not
                // checked, so the distance keeps -99999 if the call leaves it untouched.
                lHasLineDist = true;
                for (int i = 0; i < numberofLinesFound; i++)
                {
                    double linePos_mm = 0.0;
                    double lineRot_deg = -99999;
                    if (m_Pritalio.Camera.GetFoundLine(i, ref linePos_mm, ref lineRot_deg) == 0)
                    {
                        lLines.Add(new LineDescription(i, linePos_mm, lineRot_deg));
                    }
                    else
                    {
                        lLines.Add(new LineDescription(i, -99999, -99999));
                    }
                }
                m_Pritalio.Camera.GetLineDistance(ref lLineDist_mm);

                // get parallell Line
                if (m_Pritalio.Camera.getBestParallelLineFromLastResult(LineOrientation.AllLines, numberofLinesFound, out lParallelLineDist_mm))
                {
                    lHasParallelLine = true;
                }
            }

            MessageWithDataArgs lArg = new MessageWithDataArgs(
                                           m_Pritalio.Camera.SubDialogOwnerForm,
                                           m_Pritalio.Camera.SubDialogOwnerWindow,
                                           GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType.Info,
                                           MessageBoxButtons.OK,
                                           MessageWithDataArgs.Type.ShowLinesResults,
                                           new object[] { new LineFinderResult(lHasLineDist, lLineDist_mm, lHasParallelLine, lParallelLineDist_mm, lLines) });
            m_Pritalio.EventsAndMessages.ExecuteMessageWithDataNeeded(this, lArg);
        }

        /// <summary>
        /// Builds one info message for a circle search. No error and no circles gives
        /// MSG_NO_CIRCLES. A non-zero code gives the error text with that code. Otherwise a header
        /// and one line per circle are shown, for example a header for 2 circles followed by lines
        /// for circle 0 and circle 1.
        /// </summary>
        protected void executeFindCircles()
        {
            int numberofCirclesFound = 0;
            int errorCode = m_Pritalio.Camera.FindCircles(ref numberofCirclesFound);
            string message = GALDELIO.Core.Utility.TranslationController.tr("MSG_NO_CIRCLES", this);
            if (errorCode == 0 && numberofCirclesFound > 0)
            {
                // The newline is appended as a placeholder after the translated text, so the
                // translation itself only needs {0}.
                message = string.Format(GALDELIO.Core.Utility.TranslationController.tr("MSG_{0}_CIRCLES", this) + "{1}", 
                    numberofCirclesFound, Environment.NewLine);
                for (int i = 0; i < numberofCirclesFound; i++)
                {
                    double radius_mm = 0.0;
                    double x = -99999;
                    double y = -99999;
                    if (m_Pritalio.Camera.GetFoundCircle(i, ref radius_mm, ref x, ref y) == 0)
                    {
                        message += string.Format(GALDELIO.Core.Utility.TranslationController.tr("MSG_{0}_CIRCLE_{1}_R_{2}_X_{3}_Y", this) + "{4}",
                            i, radius_mm, x, y, Environment.NewLine);
                    }
                    else
                    {
                        message += string.Format(GALDELIO.Core.Utility.TranslationController.tr("MSG_{0}_ERROR_CIRCLE", this) + "{1}", i, Environment.NewLine);
                    }
                }
            }
            else if(errorCode != 0)
            {
                message = string.Format(GALDELIO.Core.Utility.TranslationController.tr("MSG_{0}_ERROR_FIND_CIRCLES", this), errorCode);
            }

            m_Pritalio.EventsAndMessages.ShowInfo(
                m_Pritalio.Camera.SubDialogOwnerForm,
                message);
        }

        /// <summary>
        /// Opens a new spiral search window with fixed parameters, unless a search is still
        /// running. In that case nothing happens and the running window is not shown again. A
        /// finished controller is replaced by a new one.
        /// </summary>
        private void executeSpiralSearch()
        {
            if (m_Pritalio.Camera.SpiralFiducialSearchController == null || !m_Pritalio.Camera.SpiralFiducialSearchController.IsOperationRunning)
            {
                m_Pritalio.Camera.SpiralFiducialSearchController = new SpiralSearchController(m_Pritalio, new SpiralSearchParameters(10, false, 0, 0.01, false));
                m_Pritalio.Camera.SpiralFiducialSearchController.Show(m_Pritalio.Camera.SubDialogOwnerForm);
            }
            
        }

#region Classes

        /// <summary>
        /// Carries the action chosen in the camera dialog from the view's CallActionClicked event
        /// to this controller.
        /// </summary>
        public class CameraOperationEventArgs : GALDELIO.Core.IContracts.EventArgs.EventArgs
        {
            private CameraDialogActions m_WantedOperation;

            public CameraDialogActions WantedOperation
            {
                get { return m_WantedOperation; }
                set { m_WantedOperation = value; }
            }

            public CameraOperationEventArgs(CameraDialogActions theWantedOperation)
            {
                m_WantedOperation = theWantedOperation;
            }
        }

#endregion

    }
}
