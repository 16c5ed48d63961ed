/*
 * Finishes a machining job once the toolpath phases are done. It walks the remaining phases,
 * asking the operator or reporting to the machine-processing service, and reports the finished job
 * with its run time. It can also re-map a toolpath through a recorded fiducial alignment. The
 * isSilentMode flag chooses the path: when it is set, every prompt, abort and phase change goes to
 * UILogicController.InstanceRP.MachineProcessing instead of a message box. bpwPrepareResume sets
 * that flag from preferences, so it must run before the other bpw helpers are relied on.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Net.Sockets;
using Microsoft.Win32;
using sd = System.Diagnostics;

using GALDELIO.CPro2DBase.Machines;
using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.Core.Client;
using GALDELIO.Core.Device.SyreDex;
using GALDELIO.Core.MotionIO;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.ParameterServer;
using GALDELIO.Core.Utility;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Core.UI.View3D;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Core.CAAManager;


namespace GALDELIO.Pritalio.UI
{
    public partial class MachineLogicController : GALDELIO.CPro2DBase.UI.MachineLogicController
    {
        /// <summary>
        /// Handles the phases that come after the last toolpath phase, in the order GetPhases
        /// returns them. Phase types not named in the switch are passed over without action.
        /// </summary>
        private void processFinalNoneMillDrillPhases()
        {
            // The autozoom fit is done once, and the flag is cleared so later calls leave the view
            // alone.
            if (myIsAutozoomed)
            {
                UILogicController.InstanceRP.MachiningDisplay.MachiningView.ViewFitJobAndMachine();
                myIsAutozoomed = false;
            }

            ViewFramePositioning positioning = ((FormMainFrame)UILogicController.MainFrame).PositioningViewFrame;

            foreach (PhaseDescriptorObject phase in ProcessDatas.PhaseModel.GetPhases(false))
            {
                ProcessDatas.PhaseModel.IsMirrored(phase.ID);
                PhaseID phaseID = (PhaseID)ProcessDatas.PhaseModel.GetPhaseType(phase.ID);

                // Skips every phase whose Order is at or before that of the phase of the last
                // toolpath, taken from myPhases at index myToolpathIDs.Count - 1.
                if (phase.Order <= myPhases[myToolpathIDs.Count - 1].Order)
                    continue;

                // The positioning frame may be absent, in which case no phase is selected in it.
                if (positioning != null)
                    positioning.SetSelectedPhase(phase.ID);

                // Dispatches on the enum member's name as a string.
                switch (phaseID.ToString())
                {
                    case "RemoveBoard":
                        // Vacuum is switched off before the prompt, so it stays off even if the
                        // operator does not confirm.
                        vacuumState = false;
                        // Anything but OK stops the walk at once, and the vacuum reset after the
                        // loop is then skipped.
                        if (bpwInteraction(phaseID, phase.Name) != DialogResult.OK)
                            return;
                        break;
                    case "PlatingThroughHoles":
                    case "SolderResistTop":
                    case "SolderResistBottom":
                    case "LegendTop":
                    case "LegendBottom":
                    case "PasteTop":
                    case "PasteBottom":
                    case "Reflow":
                    case "ManualInteraction":
                        if (bpwInteraction(phaseID, phase.Name) != DialogResult.OK)
                            return;
                        break;
                    // Stops the walk without the final vacuum reset.
                    case "Finished":
                        return;
                }
            }

            // Reached only when every phase has been walked without an early return.
            vacuumState = false;
        }

        /// <summary>
        /// Stops the spindle, moves to the pause position and releases the vacuum, in that order.
        /// </summary>
        private void actionForNonDataPhase()
        {
            stopSpindle();
            MoveToPause();
            vacuumState = false;
        }

        private void bpwPrepareResume(PhaseDescriptorObject thePhase)
        {
            // Reads silent mode from preferences; every bpw helper below depends on this flag.
            isSilentMode = UILogicController.PreferencesController.GetBoolValue(null, 1043);
            if (!isSilentMode)
                return;

            // Sums the processing cycles of the phases listed before the one being resumed. For
            // example, with cycles of 10 and 20 ahead of it, progress is reported as 30. If no
            // entry matches, no progress is reported.
            double elapsed = 0d;
            GALDELIO.CPro2DBase.UI.MachineProcessDatas datas = UILogicController.InstanceRP.ProcessDatas;

            foreach (CPro2DBase.UI.PhaseInfo info in datas.PhaseInfos)
            {
                if ((int)info.PhaseID == thePhase.Technology)
                {
                    bpwInfoPhase((PhaseID)thePhase.Technology);
                    UILogicController.InstanceRP.MachineProcessing.UpdateTotalProgress(elapsed);
                    break;
                }
                elapsed += datas.GetProcessingCycle(info.PhaseID);
            }

            bpwInfoPhase((PhaseID)thePhase.Technology);
            // Stores the mirrored state of the resumed phase for later comparison.
            myOldMirroredSide = ProcessDatas.PhaseModel.IsMirrored(thePhase.ID);
        }

        /// <summary>
        /// In silent mode the first phase is confirmed at once without contacting the service.
        /// Later phases are handed to phaseFinisher as a phase change, not as information.
        /// Otherwise the operator is asked.
        /// </summary>
        private DialogResult bpwInteraction(PhaseID thePhase, string theName)
        {
            if (isSilentMode)
            {
                if (isFirstPhase)
                    return DialogResult.OK;
                return UILogicController.InstanceRP.MachineProcessing.phaseFinisher((CPro2DBase.UI.PhaseID)thePhase, false);
            }
            return Messages.StartingNewPhase((CPro2DBase.UI.PhaseID)thePhase, theName);
        }

        /// <summary>
        /// Does nothing unless silent mode is on.
        /// </summary>
        private void bpwUserAction(PhaseID thePhase)
        {
            if (isSilentMode)
                UILogicController.InstanceRP.MachineProcessing.phaseFinisher((CPro2DBase.UI.PhaseID)thePhase, false);
        }

        private void bpwAbort()
        {
            if (isSilentMode)
                UILogicController.InstanceRP.MachineProcessing.processAborter();
        }

        /// <summary>
        /// Reports the phase with the information flag set to true, unlike bpwInteraction.
        /// </summary>
        private void bpwInfoPhase(PhaseID thePhase)
        {
            if (isSilentMode)
                UILogicController.InstanceRP.MachineProcessing.phaseFinisher((CPro2DBase.UI.PhaseID)thePhase, true);
        }

        private void showFinishedMessage()
        {
            DateTime now = DateTime.Now;
            // The run time is measured from the tick count stored in myProcessingTicks.
            TimeSpan duration = TimeSpan.FromTicks(now.Ticks - myProcessingTicks);

            // The finished status is sent whether or not the job was aborted.
            UILogicController.InstanceRP.StatusServer.SendMachineStatus(new MachineStatus(Environment.MachineName, MachineStatusType.OK, MachineStatusOriginCP.ProcessFinished, ""));

            if (isSilentMode)
            {
                UILogicController.InstanceRP.MachineProcessing.processFinisher((int)duration.TotalSeconds);
                return;
            }

            // Keeps only hours, minutes and whole seconds, so 1 day 2:03:04.5 is shown as
            // 02:03:04.
            TimeSpan shownDuration = new TimeSpan(duration.Hours, duration.Minutes, duration.Seconds);
            if (myIsProcessAborted)
                Messages.ErrAbort(TranslationController.tr("ShowProcessCanceled", this) + " " + shownDuration.ToString());
            else
                Messages.MsgProcessFinished(shownDuration.ToString());
        }

        #region ToolpathAlignment
        /// <summary>
        /// Copies each element, keeping its Angle and Type and moving its centre, first and second
        /// points through the alignment recorded for the matching fiducial phase. Returns false,
        /// and leaves the output null, when there is no fiducial phase, no alignment for it, or the
        /// lookup throws. If any point fails to transform, the copied list is still returned in the
        /// out value, but the result is false.
        /// </summary>
        internal bool AlignToolpath(PhaseDescriptorObject theCurrentPhase, IList<IList<Toolpath2DElement>> theToolpath, out IList<IList<Toolpath2DElement>> theNewToolpath)
        {
            theNewToolpath = null;

            PhaseID fiducialPhase;
            try
            {
                fiducialPhase = getCorrespondingFiducialPhase(theCurrentPhase);
                if (fiducialPhase == (PhaseID)NoFiducialPhase || !myAlignments.ContainsKey(fiducialPhase))
                    return false;
            }
            catch (Exception ex)
            {
                quickWarning(ex.Message, this);
                return false;
            }

            CAATransformationBuilder transformation = myAlignments[fiducialPhase];
            // An alignment entry may exist but hold null.
            if (transformation == null)
                return false;

            theNewToolpath = new List<IList<Toolpath2DElement>>();
            // Each transformPoint call can clear this flag; it is checked only after every element
            // has been copied.
            bool success = true;

            foreach (IList<Toolpath2DElement> path in theToolpath)
            {
                List<Toolpath2DElement> newPath = new List<Toolpath2DElement>();
                foreach (Toolpath2DElement element in path)
                {
                    Toolpath2DElement newElement = new Toolpath2DElement();
                    newElement.Angle = element.Angle;
                    newElement.Type = element.Type;

                    if (element.CenterPoint != null)
                    {
                        Point2D centerPoint = element.CenterPoint;
                        transformPoint(transformation, ref success, ref centerPoint);
                        newElement.CenterPoint = centerPoint;
                    }
                    if (element.FirstPoint != null)
                    {
                        Point2D firstPoint = element.FirstPoint;
                        transformPoint(transformation, ref success, ref firstPoint);
                        newElement.FirstPoint = firstPoint;
                    }
                    if (element.SecondPoint != null)
                    {
                        Point2D secondPoint = element.SecondPoint;
                        transformPoint(transformation, ref success, ref secondPoint);
                        newElement.SecondPoint = secondPoint;
                    }
                    newPath.Add(newElement);
                }
                theNewToolpath.Add(newPath);
            }

            if (!success)
                return false;

            // Replaces any earlier view transformations with this alignment, so the display
            // matches the new toolpath.
            UILogicController.InstanceRP.MachiningDisplay.MachiningView.ClearTransformations(false);
            ViewTransformation viewTransformation = new ViewTransformation();
            viewTransformation.Add2DTransformation(transformation);
            UILogicController.InstanceRP.MachiningDisplay.MachiningView.AddTransformation(viewTransformation, true);
            ((ViewController)UILogicController.InstanceRP.MachiningDisplay.MachiningView).UpdateView();
            return true;
        }
        #endregion
    }
}
