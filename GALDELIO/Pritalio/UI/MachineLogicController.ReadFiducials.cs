/*
 * Reads the fiducials for a phase by running a spiral-search alignment and stores the resulting
 * transformation under the phase ID, and serves the manual-centering requests that alignment
 * raises. processReadFiducials looks up the alignment operation and the fiducial descriptions,
 * then picks search parameters: the camera controller's, or defaults, optionally overwritten from
 * preferences. It subscribes onAlignment_ManualCenteringNeeded and runs a 4-point or
 * translate/scale/rotate calculation. The handler hides the positioning controls and calls
 * startAlignment, which marshals onto the main frame's thread and pumps messages until the
 * operation becomes inactive. It then restores the view and reloads the preference values into the
 * sender's parameters.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.CAAManager;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.Machines.Alignment;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.Machines.Alignment;

namespace GALDELIO.Pritalio.UI
{
    public partial class MachineLogicController : GALDELIO.CPro2DBase.UI.MachineLogicController
    {
        #region processReadFiducials()
        /// <summary>
        /// Maps INVALID_DATA from getFiducialDescriptions to USER_ABORT and passes NOT_POSSIBLE
        /// through; theIsMirroredPhase is used only for that lookup.
        /// </summary>
        private Result processReadFiducials(PhaseDescriptorObject thePhase, bool theIsMirroredPhase)
        {
            PhaseID aPhaseId = (PhaseID)thePhase.Technology;
            IList<FiducialDescription> aFiducialDescriptionList;
            OperationAlignment aOperationAlignment = null;
            CAATransformationBuilder aCAATransformation = null;
            SpiralSearchParameters aSpiralSearchParams;
            Result aResult;

            IOperationController aOpCtrl = UILogicController.OperationStack.GetOperation((int)OperationID.Alignment);
            if (aOpCtrl is OperationAlignment)
            {
                aOperationAlignment = aOpCtrl as OperationAlignment;
            }
            // Without a registered alignment operation a fault is reported and COMMUNICATION_ERROR
            // is returned before any fiducial lookup.
            if (aOperationAlignment == null)
            {
                faultMonitoring(errorUnit.ReadFiducials, Result.NOTHING, TranslationController.tr("Pritalio-Read_Fiducials", this), InfoType.Error);
                return Result.COMMUNICATION_ERROR;
            }

            FiducialSearchResult aSearchResult = getFiducialDescriptions(thePhase, theIsMirroredPhase, aOperationAlignment, out aFiducialDescriptionList);
            if (aSearchResult == FiducialSearchResult.INVALID_DATA)
            {
                return Result.USER_ABORT;
            }
            if (aSearchResult == FiducialSearchResult.NOT_POSSIBLE)
            {
                return Result.NOT_POSSIBLE;
            }
            // An empty list clears myDoReadFiducials and counts as success without touching
            // myAlignments.
            if (aFiducialDescriptionList.Count == 0)
            {
                myDoReadFiducials = false;
                return Result.SUCCESS;
            }

            // These defaults apply only when the machine, camera, its spiral search controller or
            // that controller's Parameters is missing.
            aSpiralSearchParams
                = new SpiralSearchParameters(10.0, false, 0.0, 10.0, true);
            if (myMachine != null && Pritalio.Camera != null && Pritalio.Camera.SpiralFiducialSearchController != null
                && Pritalio.Camera.SpiralFiducialSearchController.Parameters != null)
            {
                aSpiralSearchParams = Pritalio.Camera.SpiralFiducialSearchController.Parameters;
            }
            // When this preference is set, the chosen parameters are overwritten with the
            // preference IDs read by forwardAlignmentParameters.
            if (UILogicController.PreferencesController.GetBoolValue(SettingsMachine.MachineConfigGroup, "UseAlignmentPreferences"))
            {
                forwardAlignmentParameters(aSpiralSearchParams);
            }

            var aAlignment = new AlignmentWithSpiralSearch(Pritalio, aSpiralSearchParams);
            // Subscribed before the calculation so that manual-centering requests raised during it
            // reach onAlignment_ManualCenteringNeeded.
            aAlignment.ManualCenteringNeeded += onAlignment_ManualCenteringNeeded;
            aResult = Result.SUCCESS;
            isAlignmentActive = true;
            // Exactly four fiducials use the 4-point alignment; any other count, e.g. 3 or 5, uses
            // translate/scale/rotate.
            if (aFiducialDescriptionList.Count == 4)
            {
                aResult = aAlignment.Calculate4PointAlignment(aFiducialDescriptionList, out aCAATransformation);
            }
            else
            {
                aResult = aAlignment.CalculateTranslateScaleRotateAlignment(aFiducialDescriptionList, out aCAATransformation);
            }

            // A raised abort flag overrides any result, even SUCCESS; both flags are reset
            // afterwards so the next run starts unflagged.
            if (isAlignmentAborted)
            {
                aResult = Result.USER_ABORT;
            }
            isAlignmentAborted = false;
            isAlignmentActive = false;

            // Success needs both SUCCESS and a non-null transformation; SUCCESS with a null
            // transformation falls through and is reported as a fault carrying the text SUCCESS.
            if (aResult == Result.SUCCESS && aCAATransformation != null)
            {
                myAlignments[aPhaseId] = aCAATransformation;
                return Result.SUCCESS;
            }

            // On failure an existing entry for the phase is set to null but kept; a phase with no
            // entry gets none added.
            if (myAlignments.ContainsKey(aPhaseId))
            {
                myAlignments[aPhaseId] = null;
            }
            // User aborts return without a fault message; other failures are reported with the
            // result name appended.
            if (aResult != Result.USER_ABORT)
            {
                faultMonitoring(errorUnit.ReadFiducials, aResult, TranslationController.tr("Pritalio-Read_Fiducials ", this) + aResult.ToString(), InfoType.Error);
            }
            return aResult;
        }
        #endregion

        #region forwardAlignmentParameters()
        /// <summary>
        /// The argument is cast to SpiralSearchParameters, so any other type throws
        /// InvalidCastException; each preference ID 1100 to 1107 fills the one field it is assigned
        /// to here, with 1102 the only integer.
        /// </summary>
        internal static void forwardAlignmentParameters(object aSpiralSearchParams)
        {
            PreferencesController aPreferences = UILogicController.PreferencesController;
            SpiralSearchParameters aParams = (SpiralSearchParameters)aSpiralSearchParams;

            aParams.AreaLength_mm = aPreferences.GetDoubleValue(null, 1100);
            aParams.StepWidth = aPreferences.GetDoubleValue(null, 1101);
            aParams.Delta = aPreferences.GetDoubleValue(null, 1103);
            aParams.DiameterTolerance_mm = aPreferences.GetDoubleValue(null, 1104);
            aParams.CallingBackInterval = aPreferences.GetIntegerValue(null, 1102);
            aParams.StopAtConnection = aPreferences.GetBoolValue(null, 1105);
            aParams.ForceCallingBackScanImage = aPreferences.GetBoolValue(null, 1106);
            aParams.DistanceThresholdForDirectAcceptance_mm = aPreferences.GetDoubleValue(null, 1107);
        }
        #endregion

        #region startAlignment()
        /// <summary>
        /// Called off the UI thread, it re-runs itself synchronously on the main frame's thread and
        /// returns that result, or Abort if the invoke yields no DialogResult.
        /// </summary>
        private DialogResult startAlignment(bool theIsManualCentering)
        {
            DialogResult aDialogRes = DialogResult.Abort;
            if (UILogicController.MainFrame.InvokeRequired)
            {
                startAlignmentDelegate aStartAlignment = startAlignment;
                object aInvokeResult = UILogicController.MainFrame.Invoke(aStartAlignment, new object[] { theIsManualCentering });
                if (aInvokeResult is DialogResult)
                {
                    aDialogRes = (DialogResult)aInvokeResult;
                }
                return aDialogRes;
            }

            // Returns Cancel when the alignment operation cannot be selected. A message is shown
            // only if a different operation is active. Its dialog is shown modeless (the camera
            // operations run beside it), so the messages are pumped until the operation ends.
            if (UILogicController.OperationStack.StartOperation((int)OperationID.Alignment, theIsManualCentering))
            {
                OperationAlignment aOperAlignment = UILogicController.OperationStack.GetOperation((int)OperationID.Alignment) as OperationAlignment;
                // Polls every 250 ms, so this call blocks until the operation reports Inactive and
                // then returns the operation's ManualCenteringResult.
                while (aOperAlignment.State != OperationState.Inactive)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(250);
                }
                return aOperAlignment.ManualCenteringResult;
            }

            IOperationController aActiveOperation = UILogicController.OperationStack.CurrentOperation;
            if (aActiveOperation != null && aActiveOperation.ID != (int)OperationID.Alignment)
            {
                // The quick-info key is formed by appending the active operation's ToString text.
                quickInfo("MLC_AlignmentOperationIsNotEnabled" + aActiveOperation.ToString(), this);
            }

            return DialogResult.Cancel;
        }
        #endregion

        #region GetOperation()
        /// <summary>
        /// Marshals onto the main frame's thread like startAlignment; a result that is not an
        /// IOperationController comes back as null.
        /// </summary>
        internal IOperationController GetOperation(int theOperationId)
        {
            if (UILogicController.MainFrame.InvokeRequired)
            {
                getOperationDelegate aGetOperation = GetOperation;
                object aOperation = UILogicController.MainFrame.Invoke(aGetOperation, new object[] { theOperationId });
                return aOperation as IOperationController;
            }
            return UILogicController.OperationStack.GetOperation(theOperationId);
        }
        #endregion

        #region onAlignment_ManualCenteringNeeded()
        /// <summary>
        /// ReturnedDialogResult is set to None first, so an exception before startAlignment returns
        /// leaves None for the alignment to read.
        /// </summary>
        internal void onAlignment_ManualCenteringNeeded(object theSender, ManualCenteringNeededEventArgs theEventArgs)
        {
            OperationAlignment aOperAlignment = null;
            try
            {
                theEventArgs.Parameters.ReturnedDialogResult = DialogResult.None;
                UILogicController.MessageController.AddMessage(MSG_TYPE.INFO, "");

                ViewFramePositioning aViewForm = (UILogicController.MainFrame as FormMainFrame).PositioningViewFrame;
                // Layer visibility and positioning state are saved, layers forced visible and
                // positioning disabled during the dialog, then both restored after it.
                bool aLayersVisible = false;
                if (aViewForm != null)
                {
                    aLayersVisible = aViewForm.LayersVisible;
                    aViewForm.LayersVisible = true;
                }
                bool aMoveControlsEnabled = aViewForm != null && aViewForm.IsPositioningEnabled;
                if (aViewForm != null)
                    aViewForm.IsPositioningEnabled = false;

                // Blocks until the manual-centering operation ends.
                DialogResult aDialogRes = startAlignment(true);
                theEventArgs.Parameters.ReturnedDialogResult = aDialogRes;
                UILogicController.MessageController.AddMessage(MSG_TYPE.INFO, string.Format("", aDialogRes));

                if (aViewForm != null)
                    aViewForm.IsPositioningEnabled = aMoveControlsEnabled;
                if (aViewForm != null)
                {
                    aViewForm.LayersVisible = aLayersVisible;
                }

                // Looked up through GetOperation so it works from any thread, and kept in
                // aOperAlignment so the finally block can hide its layers.
                IOperationController aOpCtrl = GetOperation((int)OperationID.Alignment);
                if (aOpCtrl is OperationAlignment)
                {
                    aOperAlignment = aOpCtrl as OperationAlignment;
                }
                if (aOperAlignment == null)
                {
                    // This early return skips reloading the parameters, even after OK or Retry;
                    // the finally block still runs.
                    faultMonitoring(errorUnit.ReadFiducials, Result.NOTHING, "", InfoType.Error);
                    return;
                }

                // Retry overrides the restored state: moves are limited from myLastPos,
                // positioning is re-enabled and ManualMoveActive is cleared.
                if (aDialogRes == DialogResult.Retry)
                {
                    disableNotAllowedMovings(myLastPos);
                    if (aViewForm != null)
                        aViewForm.IsPositioningEnabled = true;
                    ManualMoveActive = false;
                }

                // Unlike processReadFiducials, this reload of preference values ignores
                // UseAlignmentPreferences; an AlignmentWithSpiralSearch sender's
                // SpiralSearchParams win, then a SpiralSearchController sender's Parameters, else
                // nothing is changed.
                if (aDialogRes == DialogResult.OK || aDialogRes == DialogResult.Retry)
                {
                    SpiralSearchParameters aSpiralSearchParams = null;

                    AlignmentWithSpiralSearch aAlignment = theSender as AlignmentWithSpiralSearch;
                    if (aAlignment != null)
                    {
                        aSpiralSearchParams = aAlignment.SpiralSearchParams;
                    }
                    if (aSpiralSearchParams == null)
                    {
                        SpiralSearchController aSpiralSearch = theSender as SpiralSearchController;
                        if (aSpiralSearch != null)
                        {
                            aSpiralSearchParams = aSpiralSearch.Parameters;
                        }
                    }
                    if (aSpiralSearchParams != null)
                    {
                        forwardAlignmentParameters(aSpiralSearchParams);
                    }
                }
            }
            finally
            {
                // Layers are hidden only when the operation lookup succeeded.
                if (aOperAlignment != null)
                {
                    aOperAlignment.SetLayersVisible = false;
                }
                // The listener is always marked finished, including on the early return and on exceptions.
                theEventArgs.Parameters.IsListenerFinished = true;
            }
        }
        #endregion
    }
}
