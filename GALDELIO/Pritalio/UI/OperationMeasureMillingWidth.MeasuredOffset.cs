/*
 * Supports the milling-width measurement operation: it measures a line's width, checks whether a
 * new offset on the ramp lies within the allowed limits, copies a tool's laddering offset to
 * matching tools, and handles events from the result form. The form handlers record the user's
 * choice as a DialogResult in the form's Tag. The value-changed handler recomputes the correction
 * as the target width minus the measured value. Copying an offset updates each matching tool
 * instance, saves it, updates the magazine spot at that tool's position, and then flushes tool
 * storage once.
 */
using System;
using System.Collections.Generic;

using GALDELIO.CPro2DBase.Machines;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using System.Windows.Forms;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.Utility;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.Machines.Auxiliaries;
using GALDELIO.Pritalio.Machines.Auxiliaries.MillingDepthAdjusting;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using GALDELIO.Pritalio.Machines.ToolControlling;
using Result = GALDELIO.Core.Client.IContracts.Enumerations.Result;


namespace GALDELIO.Pritalio.UI
    {
    //-----------------------------------------
    // OperationMeasureMillingWidth
    //-----------------------------------------

    internal partial class OperationMeasureMillingWidth : OperationController, IParameterizable
        {
        #region private methods
        /// <summary>
        /// Returns without changes for a null tool, and for non-drill tools on C104 and C30
        /// machines. Otherwise every instance returned by the lookup for this tool's class and
        /// angle gets the source tool's laddering offset.
        /// </summary>
        private void copyOffsetOnRampToAllTools(ToolInstance theToolInstance)
            {
            //
            // copy offset on ramp to all tools?
            //
            if (theToolInstance == null)
                return;

            var isDrill = false;
            if (ToolDataHandler.ToolInstanceGetClass(theToolInstance) == ToolClass.DRILL)
                isDrill = true;

            //
            // block we need to add offset on ramp but it is not exist
            //
            if (((myMachine.PritalioMachineType == PritalioTypes.PRITALIO_C104) || (myMachine.PritalioMachineType == PritalioTypes.PRITALIO_C30)) && (!isDrill))
                return;

            // The offset is read once before the loop, so every matched instance gets the same
            // number, including the source tool itself if the lookup returns it.
            double theLadderingOffset = ToolDataHandler.ToolInstanceGetLadderingOffset(theToolInstance);

            ToolDataHandler aTDH = (ToolDataHandler)ToolDataHandler.GetInstance(myMachine.ToolStorageRef);

            // The spot list is read once and scanned again for each matched tool instance.
            List<ToolHolderMagazineSpot> aTHMSList = ((ToolHolderMagazine)myMachine.ToolHolderMagazineRef).UnderlyingSpots;

            foreach (ToolInstance aTI in aTDH.FindToolInstancesByShapeAngle(
                        ToolDataHandler.ToolInstanceGetClass(theToolInstance),
                        ToolDataHandler.ToolInstanceGetAngle(theToolInstance)))
                {
                ToolDataHandler.ToolInstanceSetLadderingOffset(aTI, theLadderingOffset);												// Update go ToolInstance ... dafuer wurde die Methode eingefuegt
                ToolDataHandler.SaveToolParameters(aTDH, aTI, ToolInstanceParams.PROCESS_PARAMS);

                foreach (ToolHolderMagazineSpot THMS in aTHMSList)
                    {
                    // Only the first spot whose magazine ID equals the instance's magazine
                    // position is updated. An instance with no matching spot gets only the
                    // tool-data update.
                    if (THMS.GetToolMagazineID() == ToolDataHandler.ToolInstanceGetMagazinePosition(aTI))
                        {
                        THMS.SetLadderingOffset_mm(theLadderingOffset);
                        break;
                        }
                    }
                }
            
            // The parameters saved inside the loop reach tool storage in this single flush.
            ToolDataHandler.FlushCStoToolStorage((ToolDataHandler)aTDH);								// nur ein mal, nicht in der Schleife
            }

        private void aForm_CancelPressed(object sender, GALDELIO.Core.IContracts.EventArgs.EventArgs e)
            {
            // A cancel on the result form marks the last fine adjustment as not successful.
            m_WasLastFineAdjustmentSuccessful = false;
            }

        private void aForm_RepeatCheckMillingWidth(object sender, EventArgs e)
            {
            FormCheckMillingWidthResult aForm = sender as FormCheckMillingWidthResult;
            if (aForm != null)
                {
                // All four handlers are detached before Close, so this form no longer calls back
                // into the operation. Tag holds Retry as the outcome.
                aForm.RepeatCheckMillingWidth -= new EventHandler(aForm_RepeatCheckMillingWidth);          	// do not listen for the event anymore so that garbage collector can collect this class
                aForm.Tag = DialogResult.Retry;
                aForm.SaveForAllTools -= new EventHandler(mySaveForAllToolsHandler);
                aForm.ReMeasureMillingWidth -= new EventHandler(m_ReMeasureHandler);
                aForm.CancelPressed -= new EventHandler<GALDELIO.Core.IContracts.EventArgs.EventArgs>(aForm_CancelPressed);
                aForm.Close();
                }
            }

        private void mySaveForAllToolsHandler(object sender, EventArgs e)
            {
            FormCheckMillingWidthResult aForm = sender as FormCheckMillingWidthResult;
            if (aForm != null)
                {
                // Yes in Tag records the save-for-all-tools choice. Unlike the retry path, this
                // path leaves the handlers attached.
                aForm.Tag = DialogResult.Yes;
                aForm.Close();
                }
            }
        private void m_ReMeasureHandler(object sender, EventArgs e)
            {
            FormCheckMillingWidthResult aForm = sender as FormCheckMillingWidthResult;
            // No in Tag records the re-measure choice, and the form stays open.
            if (aForm != null)
                aForm.Tag = DialogResult.No;
            }

        private void onMeasuredValueChanged(object sender, EventArgs e)
            {
            FormCheckMillingWidthResult aForm = sender as FormCheckMillingWidthResult;
            if (aForm != null)
                {
                double currentValue = aForm.getMeasuredValue_mm();
                // The correction is target minus measured. For example, a target of 1.20 mm and a
                // measured 1.25 mm give -0.05 mm.
                aForm.setOffsetCorrectionOnRampWidth(myShouldBeWidth_mm - currentValue);
                }
            }


        /// <summary>
        /// Returns true when no dental ceramic device is present or the ramp adjuster settings are
        /// null. If either limit is -1, the milling depth adjuster decides, and any result other
        /// than ACTION_COMPLETE counts as not allowed. Otherwise the offset must lie within the
        /// inclusive minimum and maximum.
        /// </summary>
        private bool isNewOffsetPossible(double theNewOffsetOnRamp_mm, ToolInstance theToolInstance)
            {
            bool valueRangeAllowed = false;
            if ((Info.IsDentalCeramicPresent(myMachine) == true) && (myMachine.GetPritalioSettingsAdjusterRamp() != null))
                {
                if ((myMachine.GetPritalioSettingsAdjusterRamp().OffsetOnRampMinimumValue_mm == -1) ||
                    (myMachine.GetPritalioSettingsAdjusterRamp().OffsetOnRampMaximumValue_mm == -1))
                    {
                    Result aResult = ((MillingDepthAdjuster)myMachine.MillingDepthAdjuster).IsOffsetOnRampForWidthPossible(theNewOffsetOnRamp_mm, theToolInstance, out valueRangeAllowed);
                    if (aResult != Result.ACTION_COMPLETE)
                        valueRangeAllowed = false;

                    }
                else
                    {
                    PritalioSettings_AdjusterRamp aAdjusterRampSettings = (PritalioSettings_AdjusterRamp)myMachine.GetPritalioSettingsAdjusterRamp();

                    // With limits of -0.3 and 0.3, both -0.3 and 0.3 are accepted, and 0.31 is
                    // rejected.
                    if ((theNewOffsetOnRamp_mm < (double)aAdjusterRampSettings.OffsetOnRampMinimumValue_mm)
                       || ((double)aAdjusterRampSettings.OffsetOnRampMaximumValue_mm < theNewOffsetOnRamp_mm))
                        valueRangeAllowed = false;
                    else
                        valueRangeAllowed = true;

                    }
                }
            else
                {//No laddering Milling associated device present
                valueRangeAllowed = true;
                }


            return valueRangeAllowed;
            }						// of isNewOffsetPossible


        /// <summary>
        /// Chooses the orientation from the start and end points. Y values within 0.01 give
        /// PERPENDICULAR; failing that, X values within 0.01 give PARALLEL; anything else gives
        /// OBLIQUE. For example, (0,0) to (5,0.005) is PERPENDICULAR.
        /// </summary>
        private Result measureLine(ToolShapeType theToolShape, out bool isLineFound, out double theMeasuredWidth_mm)
            {
            LineOrientation anOriLine;
            if (Math.Abs(myStartPoint.Y - endPoint.Y) <= 0.01)
                anOriLine = LineOrientation.PERPENDICULAR;
            else if (Math.Abs(myStartPoint.X - endPoint.X) <= 0.01)
                anOriLine = LineOrientation.PARALLEL;
            else
                anOriLine = LineOrientation.OBLIQUE;

            // PROCESSING_3D is added only if it is absent, so it is active during the measurement.
            // It is removed afterwards even if it was already present beforehand.
            if (!myMachine.ActiveOperations.Contains(ActiveOperation.PROCESSING_3D))
                myMachine.ActiveOperations.Add(ActiveOperation.PROCESSING_3D);

            // The measurement is taken at the midpoint of the start and end points, and -1.0 is
            // passed as given.
            Result aResult = ((Milling)myMachine.Milling).MeasureLineWidth(0.5 * (myStartPoint + endPoint), -1.0, anOriLine, theToolShape, out isLineFound, out theMeasuredWidth_mm);
            if (myMachine.ActiveOperations.Contains(ActiveOperation.PROCESSING_3D))
                myMachine.ActiveOperations.Remove(ActiveOperation.PROCESSING_3D);

            return aResult;
            }
        #endregion private methods
        }
    }
