/*
 * Aligns a set of fiducials by having the operator center each one under the camera crosshair,
 * then records nominal against centered machine positions as CAA data points. executeSearch
 * reserves the Alignment operation, makes sure the camera view is up, orders the fiducials into
 * the shortest open path and visits them in that order. For each fiducial, getCorrectPosition
 * moves the camera there and calls manualCentering, which either hands the decision to
 * ManualCenteringNeeded listeners or shows its own non-modal dialog. An OK answer turns the
 * current expected machine position into the found position, Retry repeats the move and centering,
 * and any other answer ends the run. The first fiducial that fails stops the whole search with
 * that result.
 */
using System.Collections.Generic;
using System;
using System.Windows.Forms;

using GALDELIO.CPro2DBase.Machines;
using GALDELIO.CPro2DBase.Machines.Alignment;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Core.Client.IContracts;
using DeviceError;
using GALDELIO.Core.Device.SyreDex;
using GALDELIO.Core.Utility;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Core.UI.Common;

namespace GALDELIO.Pritalio.Machines.Alignment
{
    public class AlignmentWithVirtualFiducials : GALDELIO.CPro2DBase.Machines.Alignment.AlignmentController
    {
        /// <summary>Translation keys of the status messages.</summary>
        private static class Messages
        {
            /// <summary>
            /// Each key is passed to Camera.SetStatusMessage; LookingForFiducialAt and
            /// MovingCameraOnFiducialMarker take coordinate arguments, the others none.
            /// </summary>
            public const string LookingForFiducialAt = "LookingForFiducialAt";
            public const string MovingCameraOnFiducialMarker = "MovingCameraOnFiducialMarker";
            public const string ActivateOffset = "ActivateOffset";
            public const string ActivateLedItemAgain = "ActivateLedItemAgain";
            public const string ManualCenteringCanceled = "ManualCenteringCanceled";
        }

        /// <summary>Names of the fiducial parameter sets.</summary>
        private static class FiducialSearchController
        {
            /// <summary>
            /// Loaded in executeSearch before the first fiducial is visited.
            /// </summary>
            public const string DetectFiducialsFid = "DetectFiducialsFid";
        }

        public AlignmentWithVirtualFiducials(GALDELIO.Pritalio.Machines.Machine.PritalioController thePritalio)
            : base(thePritalio)
        {
        }

        #region privates functions
        /// <summary>
        /// The cast gives null when the base machine is not a PritalioController, so any use of
        /// this property depends on a Pritalio machine having been passed to the constructor.
        /// </summary>
        private GALDELIO.Pritalio.Machines.Machine.PritalioController m_Pritalio
        {
            get
            {
                return m_Machine as PritalioController;
            }
        }

        /// <summary>
        /// Returns Ok only after every fiducial has produced a data point; otherwise it returns the
        /// first failing result, with the points already found left in theResultingData.
        /// </summary>
        protected override GALDELIO.Core.Client.IContracts.Enumerations.Result executeSearch(System.Collections.Generic.IList<GALDELIO.CPro2DBase.Machines.Alignment.FiducialDescription> theFiducials, out GALDELIO.Core.CAAManager.CAAData theResultingData)
        {
            GALDELIO.Core.CAAManager.CAATransformationBuilder aCAATransformationBuilder = null;
            theResultingData = new GALDELIO.Core.CAAManager.CAAData();

            // Add returning false means an alignment is already registered, so the call backs out
            // with DeviceBusy before the try and leaves that registration in place.
            bool blockingOperation = m_Pritalio.ActiveOperations.Add(ActiveOperation.Alignment);
            if (!blockingOperation)
            {
                return GALDELIO.Core.Client.IContracts.Enumerations.Result.DeviceBusy;
            }

            // The finally removes the Alignment entry on every exit from the try, including the
            // early returns for camera and search failures.
            try
            {
                //For dop purpose, show camera if nessessairy
                if (m_Pritalio == null || m_Pritalio.Camera == null)
                {
                    return GALDELIO.Core.Client.IContracts.Enumerations.Result.AssertionFailed;
                }

                GALDELIO.Core.Client.IContracts.Enumerations.Result result;
                if (!m_Pritalio.Camera.IsCameraInitialized)
                {
                    // An uninitialized camera must be set up through this dialog; any non-Ok
                    // answer ends the search before anything moves.
                    result = m_Pritalio.Camera.ShowCameraDialog(m_Pritalio.Camera.SubDialogOwnerControl, true);
                    if (result != GALDELIO.Core.Client.IContracts.Enumerations.Result.Ok)
                    {
                        return result;
                    }
                }

                //show camera if user has closed it in the begining
                if (m_Pritalio.Camera.CameraView == null || m_Pritalio.Camera.CameraView.IsDisposed || !m_Pritalio.Camera.CameraView.Visible)
                {
                    // Reopens the view when it was closed, disposed or hidden, so that the
                    // operator can see the crosshair needed for manual centering.
                    m_Pritalio.Camera.ShowCameraDialog(null, true);
                }

                m_Pritalio.Camera.SearchController.LoadFiducialParameterSet(FiducialSearchController.DetectFiducialsFid, false);

                // Counts down after each successful fiducial and is reported as the remaining
                // count: with 3 fiducials, progress is fired with 3, 2 and 1, then with 0 and null
                // once all are done.
                int numberOfFiducialsToSearch = 0;
                if (theFiducials != null)
                {
                    numberOfFiducialsToSearch = theFiducials.Count;
                }


                //Sort Fiducials to avoid long moves between fiducials
                List<GALDELIO.CPro2DBase.Machines.Alignment.FiducialDescription> alreadySorted = sortFiducials(theFiducials);

                int start = 0;
                foreach (var fiducial in alreadySorted)
                {
                    start++;
                    fireAlignmentProgress(numberOfFiducialsToSearch, fiducial);

                    GALDELIO.Core.CAAManager.CAADataPoint dataPoint = null;

                    // The base class may supply a start point from the data already collected;
                    // getCorrectPosition falls back to the nominal position when it is null.
                    var searchStartPoint = getSearchStartPoint(theResultingData, fiducial);
                    if (aCAATransformationBuilder != null)
                    {
                        if (searchStartPoint == null)
                        {
                            searchStartPoint = new Point2D(fiducial.Position_mm);
                        }
                        aCAATransformationBuilder.Transform(searchStartPoint);
                    }

                    var foundFiducial = true;
                    // The status line is only written while a live camera view exists and the
                    // fiducial has a position, since both are needed to show the coordinates.
                    if (m_Pritalio.Camera.CameraView != null && !m_Pritalio.Camera.CameraView.IsDisposed && fiducial.Position_mm != null)
                    {
                        var x = fiducial.Position_mm.X;
                        var y = fiducial.Position_mm.Y;
                        var lengthUnit = UnitSystem.GetUnitNotation(LengthUnits.Millimeter);
                        // For the LCADevice host the coordinates are passed through UnitSystem
                        // with a Mil length unit, and the notation shown comes from the current
                        // user units rather than millimetres.
                        if (m_Pritalio.Host == HostApplication.LCADevice)
                        {
                            var newInfo = new UnitSystemInfo
                            {
                                LengthUnit = LengthUnits.Mil,
                            };
                            x = UnitSystem.ConvertToUserValue(x, MeasureType.Length, newInfo);
                            y = UnitSystem.ConvertToUserValue(y, MeasureType.Length, newInfo);
                            UnitSystemInfo user = UnitSystem.UserUnits;
                            lengthUnit = UnitSystem.GetUnitNotation(user.LengthUnit);
                        }
                        m_Pritalio.Camera.SetStatusMessage(Messages.LookingForFiducialAt, x, y, lengthUnit);
                    }

                    GALDELIO.Core.Client.IContracts.Enumerations.Result searchResult = GALDELIO.Core.Client.IContracts.Enumerations.Result.GeneralError;
                    searchResult = getCorrectPosition(fiducial, searchStartPoint, out foundFiducial, out dataPoint);

                    // An Ok result without a found flag or data point is reported as UserAborted,
                    // so the caller never sees Ok for an incomplete set.
                    if (searchResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.Ok || !foundFiducial || dataPoint == null)
                    {
                        if (searchResult == GALDELIO.Core.Client.IContracts.Enumerations.Result.Ok)
                        {
                            searchResult = GALDELIO.Core.Client.IContracts.Enumerations.Result.UserAborted;
                        }
                        return searchResult;
                    }
                    theResultingData.AddDataPoint(dataPoint);
                    numberOfFiducialsToSearch--;

                }
                fireAlignmentProgress(0, null);
                return GALDELIO.Core.Client.IContracts.Enumerations.Result.Ok;
            }
            finally
            {
                m_Pritalio.ActiveOperations.Remove(ActiveOperation.Alignment);
            }
        }

        /// <summary>
        /// Loops until the operator either confirms a centered position or gives up, and fills the
        /// data point only on confirmation: X_mm and Y_mm hold the nominal position and XNew_mm and
        /// YNew_mm the centered machine position.
        /// </summary>
        protected GALDELIO.Core.Client.IContracts.Enumerations.Result getCorrectPosition(GALDELIO.CPro2DBase.Machines.Alignment.FiducialDescription thePointToSearch, GALDELIO.Core.Utility.Point2D theSearchStartPoint, out bool isFound, out GALDELIO.Core.CAAManager.CAADataPoint theDataPoint)
        {
            // The fast stop state at entry is kept so that the finally switches it off again only
            // when it was off before this call.
            bool isFastStop = m_Pritalio.Cover.IsFastStopActive;
            // This placeholder is always replaced by manualCentering before it is read.
            GALDELIO.Core.Utility.Point2D virtualFiducial = new GALDELIO.Core.Utility.Point2D(-2, -2);

            bool repeatOperation = true;

            while (repeatOperation)
            {
                theDataPoint = null;
                isFound = false;
                if (thePointToSearch == null)
                {
                    return GALDELIO.Core.Client.IContracts.Enumerations.Result.InvalidParameter;
                }

                if (theSearchStartPoint == null)
                {
                    theSearchStartPoint = thePointToSearch.Position_mm;
                }

                // Simulation mode leaves the fast stop as it is; all other modes switch it on
                // before the camera moves.
                if (m_Pritalio.ApplicationMode != ApplicationMode.Simulation)
                {
                    m_Pritalio.Cover.SwitchFastStop(true);
                }

                // Runs before the move so that the tool is handled first for the target point, and
                // any non-Ok answer is passed straight back.
                var result = m_Pritalio.Camera.RemoveToolIfNecessary(theSearchStartPoint);
                if (result != GALDELIO.Core.Client.IContracts.Enumerations.Result.Ok)
                {
                    return result;
                }
                result = m_Pritalio.Camera.MoveCameraToPosition(theSearchStartPoint);
                if (result != GALDELIO.Core.Client.IContracts.Enumerations.Result.Ok)
                {
                    m_Pritalio.Camera.SetStatusMessage(Messages.MovingCameraOnFiducialMarker, theSearchStartPoint);
                    // Holds the movement failure message on screen for three seconds before
                    // MovementFailed is returned.
                    System.Threading.Thread.Sleep(3000);
                    return GALDELIO.Core.Client.IContracts.Enumerations.Result.MovementFailed;
                }

                // The fiducial camera parameters are loaded again on every pass, so a Retry starts
                // from the same camera settings.
                m_Pritalio.Camera.LoadCameraParameters(CameraParameterSetTypes.Fiducial);

                //Sync Machine before SearchHasBegun
                var syncResult = m_Pritalio.SynchronizeMachine();
                if (syncResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.Ok)
                {
                    return syncResult;
                }

                try
                {
                    // repeatOperation decides the while loop: Retry sets it true and the move and
                    // centering run again; OK and cancel set it false.
                    manualCentering(theSearchStartPoint, out virtualFiducial, out isFound, out repeatOperation);
                    // Cancel ends here with FiducialNotFound; OK leaves the loop and builds the
                    // data point.
                    if (!repeatOperation && !isFound)
                    {
                        return GALDELIO.Core.Client.IContracts.Enumerations.Result.FiducialNotFound;
                    }
                }
                finally
                {
                    if (!isFastStop)
                    {
                        m_Pritalio.Cover.SwitchFastStop(false);
                    }
                }
            }

            theDataPoint = new GALDELIO.Core.CAAManager.CAADataPoint();
            theDataPoint.X_mm = thePointToSearch.Position_mm.X;
            theDataPoint.Y_mm = thePointToSearch.Position_mm.Y;

            theDataPoint.XNew_mm = virtualFiducial.X;
            theDataPoint.YNew_mm = virtualFiducial.Y;
            isFound = true;
            return GALDELIO.Core.Client.IContracts.Enumerations.Result.Ok;
        }
        #endregion

        #region Find manually functions
        /// <summary>
        /// Always assigns all three out values; m_FoundPosition_mm stays (-1, -1) unless the answer
        /// is OK.
        /// </summary>
        private void manualCentering(Point2D theFiducialSearchStartPoint, out Point2D m_FoundPosition_mm, out bool IsFiducialFoundAndCentered, out bool m_RepeatOperation)
        {
            System.Windows.Forms.DialogResult result;
            // Built before the event is raised but only invoked when no listener supplies an
            // answer.
            Func<DialogResult> d = new Func<DialogResult>(() =>
            {
                return m_Machine.BaseCommunicationController.ShowNonModal((Control)m_Machine.MainApplicationForm, MessageWindowOwner, GALDELIO.Core.Utility.TranslationController.tr("MSG_DOP_MANUAL", this), GALDELIO.Core.Utility.TranslationController.tr("CAP_ALIGNMENT", this), MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
            });
            // Clears the overlay and turns the crosshair on so that the operator centers the
            // marker against the crosshair alone.
            m_Machine.Camera.ClearOverlay();
            m_Machine.Camera.SetCrosshairState(true);

            m_FoundPosition_mm = new GALDELIO.Core.Utility.Point2D(-1, -1);

            var param = new ManualCenteringNeededEventArgs.ParameterContainer();
            ManualCenteringNeededEventArgs args = new ManualCenteringNeededEventArgs(ref param);

            // Listeners answer by writing ReturnedDialogResult into the shared parameter
            // container; None means no listener answered.
            if (ManualCenteringNeeded != null)
            {
                fireManualCenteringNeeded(ref args);
            }

            if (ManualCenteringNeeded == null || args.Parameters.ReturnedDialogResult == System.Windows.Forms.DialogResult.None)
            {
                // The dialog delegate runs asynchronously while this thread pumps window messages
                // every 250 ms, which keeps the UI responsive until the operator answers.
                IAsyncResult asyncResult = d.BeginInvoke(null, null);

                while (!asyncResult.IsCompleted)
                {
                    System.Windows.Forms.Application.DoEvents();
                    System.Threading.Thread.Sleep(250);
                }

                result = d.EndInvoke(asyncResult);
                // The dialog answer is stored in the same container a listener would fill, so the
                // branching below reads one place for both paths.
                args.Parameters.ReturnedDialogResult = result;
                args.Parameters.IsListenerFinished = true;
            }

            result = args.Parameters.ReturnedDialogResult;
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                IsFiducialFoundAndCentered = true;
                // The found position is the expected machine position converted by the camera,
                // i.e. where the stage stands once the operator has centered the marker.
                m_FoundPosition_mm = m_Machine.Camera.CameraToMachineCoordinate(m_Machine.Movement.GetExpectedPosition());
                m_Machine.Camera.SetStatusMessage(Messages.ActivateOffset);
                m_RepeatOperation = false;
            }
            else if (result == System.Windows.Forms.DialogResult.Retry)
            {
                m_Machine.Camera.SetStatusMessage(Messages.ActivateLedItemAgain);
                m_RepeatOperation = true;
                IsFiducialFoundAndCentered = false;
            }
            else
            {
                m_Machine.Camera.SetStatusMessage(Messages.ManualCenteringCanceled);
                m_RepeatOperation = false;
                IsFiducialFoundAndCentered = false;
            }
        }

        /// <summary>
        /// Raised by manualCentering before its own dialog; a subscriber that sets
        /// ReturnedDialogResult to anything but None replaces that dialog.
        /// </summary>
        public event System.EventHandler<GALDELIO.CPro2DBase.Machines.Alignment.ManualCenteringNeededEventArgs> ManualCenteringNeeded;

        private void fireManualCenteringNeeded(ref GALDELIO.CPro2DBase.Machines.Alignment.ManualCenteringNeededEventArgs theEventArgs)
        {
            if (ManualCenteringNeeded != null)
            {
                ManualCenteringNeeded(this, theEventArgs);
            }
        }

        /// <summary>
        /// When this class has subscribers, the request is forwarded to them and the handler
        /// returns at once; otherwise it shows the dialog itself, waits with the same
        /// message-pumping loop and writes the answer and IsListenerFinished into the event
        /// arguments.
        /// </summary>
        void SpiralFiducialSearchController_ManualCenteringNeeded(object sender, GALDELIO.CPro2DBase.Machines.Alignment.ManualCenteringNeededEventArgs theEventArgs)
        {
            System.Windows.Forms.DialogResult result;
            Func<DialogResult> mngmt3 = null;
            if (ManualCenteringNeeded != null)
            {
                fireManualCenteringNeeded(ref theEventArgs);
                return;
            }

            if (mngmt3 == null)
            {
                mngmt3 = new Func<DialogResult>(() =>
            {
               // The text and caption are translated against the camera's
               // SpiralFiducialSearchController, and the dialog is shown through EventsAndMessages
               // rather than BaseCommunicationController.
               return m_Pritalio.EventsAndMessages.ShowNonModal(m_Pritalio.InvokableForm, m_Pritalio.ApplicationMainForm, GALDELIO.Core.Utility.TranslationController.tr("MSG_DOP_MANUAL", m_Pritalio.Camera.SpiralFiducialSearchController), GALDELIO.Core.Utility.TranslationController.tr("CAP_ALIGNMENT", m_Pritalio.Camera.SpiralFiducialSearchController), MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
            } );
            }
            Func<DialogResult> d = mngmt3;
            IAsyncResult asyncResult = d.BeginInvoke(null, null);

            while (!asyncResult.IsCompleted)
            {
                System.Windows.Forms.Application.DoEvents();
                System.Threading.Thread.Sleep(250);
            }

            result = d.EndInvoke(asyncResult);
            theEventArgs.Parameters.ReturnedDialogResult = result;
            theEventArgs.Parameters.IsListenerFinished = true;
        }

        /// <summary>
        /// Prefers the camera's sub-dialog owner, falls back to the main application form when
        /// there is no camera, and returns null when there is no machine at all.
        /// </summary>
        protected System.Windows.Forms.Control MessageWindowOwner
        {
            get
            {
                if (m_Machine == null)
                {
                    return null;
                }

                if (m_Machine.Camera != null)
                {
                    return m_Machine.Camera.SubDialogOwnerControl;
                }

                return (Control)m_Machine.MainApplicationForm;
            }
        }
        #endregion

        #region Sorting functions for FiducialDescription
        /// <summary>
        /// This function sorts the fiducials already. The idea is to reduce execution time for the search process
        /// </summary>
        private System.Collections.Generic.List<GALDELIO.CPro2DBase.Machines.Alignment.FiducialDescription> sortFiducials(System.Collections.Generic.IList<GALDELIO.CPro2DBase.Machines.Alignment.FiducialDescription> theFiducials)
        {
            // Callers receive a new list even for null or empty input, so executeSearch can
            // iterate it without a null check.
            if (theFiducials == null || theFiducials.Count == 0)
            {
                return new List<GALDELIO.CPro2DBase.Machines.Alignment.FiducialDescription>();
            }

            //Find left lower value
            int minIndex = 0;
            // The weight X + 10 * Y favours a low Y over a low X: (5, 0) weighs 5 and (0, 1)
            // weighs 10, so (5, 0) becomes the starting fiducial. Every fiducial must have a
            // non-null Position_mm here.
            double minWeight = theFiducials[0].Position_mm.X + 10 * theFiducials[0].Position_mm.Y;
            for (int i = 1; i < theFiducials.Count; i++)
            {
                if ((theFiducials[i].Position_mm.X + 10 * theFiducials[i].Position_mm.Y) < minWeight)
                {
                    minIndex = i;
                    minWeight = theFiducials[i].Position_mm.X + 10 * theFiducials[i].Position_mm.Y;
                }
            }
            System.Collections.Generic.List<GALDELIO.CPro2DBase.Machines.Alignment.FiducialDescription> lAlreadySorted = new System.Collections.Generic.List<GALDELIO.CPro2DBase.Machines.Alignment.FiducialDescription>();
            System.Collections.Generic.List<GALDELIO.CPro2DBase.Machines.Alignment.FiducialDescription> lListToSortIn = new System.Collections.Generic.List<GALDELIO.CPro2DBase.Machines.Alignment.FiducialDescription>();

            for (int i = 0; i < theFiducials.Count; i++)
            {
                if (i == minIndex)
                {
                    // Deep copies are made of every fiducial, so the returned list does not share
                    // FiducialDescription objects with the caller's list.
                    lAlreadySorted.Add(GALDELIO.CPro2DBase.Machines.Alignment.FiducialDescription.DeepCopy(theFiducials[i]));
                }
                else
                {
                    lListToSortIn.Add(GALDELIO.CPro2DBase.Machines.Alignment.FiducialDescription.DeepCopy(theFiducials[i]));
                }
            }
            return sort(lAlreadySorted, lListToSortIn);
        }

        /// <summary>
        /// Method to iterate over the way of the fiducials
        /// </summary>
        /// <param name="theAlreadySorted"></param>
        /// <param name="theToSortIn"></param>
        private System.Collections.Generic.List<GALDELIO.CPro2DBase.Machines.Alignment.FiducialDescription> sort(System.Collections.Generic.List<GALDELIO.CPro2DBase.Machines.Alignment.FiducialDescription> theAlreadySorted, System.Collections.Generic.List<GALDELIO.CPro2DBase.Machines.Alignment.FiducialDescription> theToSortIn)
        {
            if (theToSortIn == null || theToSortIn.Count == 0)
            {
                return theAlreadySorted;
            }
            if (theAlreadySorted == null)
            {
                theAlreadySorted = new System.Collections.Generic.List<GALDELIO.CPro2DBase.Machines.Alignment.FiducialDescription>();
            }

            // With a single fiducial left, only one order is possible, so it is appended without
            // measuring.
            if (theToSortIn.Count == 1)
            {
                theAlreadySorted.Add(theToSortIn[0]);
                return theAlreadySorted;
            }



            System.Collections.Generic.List<GALDELIO.CPro2DBase.Machines.Alignment.FiducialDescription> lSortingResult = null;
            double lMinLength = -1;

            for (int i = 0; i < theToSortIn.Count; i++)
            {
                System.Collections.Generic.List<GALDELIO.CPro2DBase.Machines.Alignment.FiducialDescription> lAlreadySorted = new System.Collections.Generic.List<GALDELIO.CPro2DBase.Machines.Alignment.FiducialDescription>();
                System.Collections.Generic.List<GALDELIO.CPro2DBase.Machines.Alignment.FiducialDescription> lListToSortIn = new System.Collections.Generic.List<GALDELIO.CPro2DBase.Machines.Alignment.FiducialDescription>();

                // Fresh prefix and remainder lists are built for each candidate, so the recursion
                // never changes the lists of other branches.
                for (int j = 0; j < theAlreadySorted.Count; j++)
                {
                    lAlreadySorted.Add(theAlreadySorted[j]);
                }
                for (int j = 0; j < theToSortIn.Count; j++)
                {
                    if (i == j)
                    {
                        lAlreadySorted.Add(theToSortIn[j]);
                    }
                    else
                    {
                        lListToSortIn.Add(theToSortIn[j]);
                    }
                }
                System.Collections.Generic.List<GALDELIO.CPro2DBase.Machines.Alignment.FiducialDescription> lSorted = sort(lAlreadySorted, lListToSortIn);
                double lWayLength = wayLength(lSorted);
                // A later order replaces the current best only when strictly shorter, so on a tie
                // the order found first is kept.
                if (lWayLength < lMinLength || lSortingResult == null)
                {
                    lMinLength = lWayLength;
                    lSortingResult = lSorted;
                }
            }
            return lSortingResult;
        }

        /// <summary>
        /// Calculate way length for a given order of fiducials
        /// </summary>
        private double wayLength(System.Collections.Generic.List<GALDELIO.CPro2DBase.Machines.Alignment.FiducialDescription> aResult)
        {
            double d = 0;
            var x = aResult[0].Position_mm;
            for (int i = 1; i < aResult.Count; i++)
            {
                d += x.DistanceTo(aResult[i].Position_mm);
                x = aResult[i].Position_mm;
            }
            return d;
        }
        #endregion
    }
}
