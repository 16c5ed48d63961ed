/*
 * Measures the height of each fiducial with the camera's autofocus and turns the heights into
 * alignment data. executeSearch checks the fiducial count, switches the vacuum on when a vacuum
 * table is mounted, then calls getDifferenceToSurface for each fiducial in order and reports
 * progress as it goes. Two ref values carry state from one fiducial to the next. The first is the
 * last averaged focus height, which the next autofocus searches around. The second is the
 * focus-to-surface distance fixed by the first fiducial, so each later point is a height relative
 * to it. ShowTestDialog opens a test-run property grid on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using GALDELIO.Core.Utility;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Communication.Devices;
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Machines.Pritalio.Machine;
using GALDELIO.Core.Client.IContracts.Communication.Connection;
using GALDELIO.Core.UI.Common.CoreResources.UI.Dialogs.ProgressDialog;
using GALDELIO.Core.Client.IContracts.Communication.Imaging;
using GALDELIO.Core.UI.Common.CoreResources.UI.Dialogs.ImagingPreview;
using GALDELIO.CAAManager;
using GALDELIO.Core.Utility.UI;
using GALDELIO.Machines.Pritalio.UI;

using GALDELIO.Machines.Pritalio.StateControlling.Messages;
using GALDELIO.Machines.Pritalio.UI.Dialogs.RotateDieCut;
using GALDELIO.Machines.Pritalio.PowerControlling;

namespace GALDELIO.Machines.Pritalio.Alignment
{
    /// <summary>
    /// Each data point it produces pairs the fiducial's XY position with a second point whose X is
    /// a height difference and whose Y is always 0.
    /// </summary>
    public class TopographyAlignmentWithAutoFocus : AlignmentController
    {
        /// <summary>
        /// Read on every measurement for the repetition count and for whether errors and
        /// per-repetition results are shown; replacing it affects later searches.
        /// </summary>
        private TopographyAlignmentParameters m_Parameters;
        #region Methods
        #region Accessors
        /// <summary>
        /// Gets or sets the parameters.
        /// </summary>
        /// <value>The parameters.</value>
        public TopographyAlignmentParameters Parameters
        {
            get
            {
                return this.m_Parameters;
            }
            set
            {
                this.m_Parameters = value;
            }
        }
#endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="TopographyAlignmentWithAutoFocus"/> class.
        /// </summary>
        /// <param name="thePritalio">The pritalio.</param>
        /// <param name="theParameters">The parameters.</param>
        public TopographyAlignmentWithAutoFocus(PritalioController thePritalio,
            TopographyAlignmentParameters theParameters)
            : base(thePritalio)
        {
            this.m_Parameters = theParameters;
        }

        /// <summary>
        /// Executes the search.
        /// </summary>
        /// <param name="theFiducials">The fiducials.</param>
        /// <param name="theResultingData">The resulting data.</param>
        protected override Result executeSearch(
            IList<FiducialDescription> theFiducials,
            out CAAData theResultingData)
        {
            Result aResult;

            // Created before any check, so the out value is not null even when the search fails
            // early.
            theResultingData = new CAAData();

            // The vacuum is switched on before any camera work; a failure here aborts the search
            // and its result is passed on unchanged.
            if (m_Pritalio.PritalioSettings.IsVacuumTableMounted)
            {
                aResult = m_Pritalio.VacuumCleaner.SetVacuumStatus(State.ExhaustState.On);
                if (aResult != Result.Ok)
                {
                    return aResult;
                }
            }

            // A null list counts as zero fiducials and is rejected below, so the foreach further
            // down never sees null.
            int aNumberFound = 0;
            if (theFiducials != null)
            {
                aNumberFound = theFiducials.Count;
            }

            // Zero or exactly two fiducials are rejected, while one, three or more are accepted;
            // the count found is passed as the message's data.
            if ((aNumberFound <= 0) ||
                (aNumberFound == 2))
            {
                if (m_Parameters.ShowErrorMessages)
                {
                    m_Pritalio.EventsAndMessages.ExecuteMessageWithDataNeeded(this,
                            GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType.Error,
                            MessageWithDataArgs.Type.IncorrectNumberOfFiducials,
                            new Object[] { aNumberFound });
                }
                return Result.AlignmentCalculationFailed;
            }

            // aCount is the number of fiducials still to measure, reported before each one: with 3
            // fiducials progress goes 3, 2, 1 and finally 0 with no fiducial.
            int aCount = 0;
            if (theFiducials != null)
            {
                aCount = theFiducials.Count;
            }

            // -1 means not yet known. getDifferenceToSurface fills both values on the first
            // fiducial and reads them on later ones, so they must live outside the loop.
            double aNextSurfaceMax_mm = -1;
            double aExpectedDistanceToSurface_mm = -1;

            foreach (FiducialDescription aFiducial in theFiducials)
            {
                fireAlignmentProgress(aCount, aFiducial);

                CAADataPoint aMeasuredPoint;

                // Any failed measurement ends the search at once; points already added stay in
                // theResultingData.
                aResult = getDifferenceToSurface(aFiducial, out aMeasuredPoint, ref aNextSurfaceMax_mm, ref aExpectedDistanceToSurface_mm);
                if (aResult != Result.Ok)
                {
                    return aResult;
                }
                if (aMeasuredPoint == null)
                {
                    if (m_Parameters.ShowErrorMessages)
                    {
                        m_Pritalio.EventsAndMessages.ShowError(
                            m_Pritalio.InvokableForm, TranslationController.tr("MSG_ERROR"));
                    }
                    return Result.FiducialNotFound;
                }
                theResultingData.AddDataPoint(aMeasuredPoint);

                aCount--;
            }

            // A last report with 0 remaining and no fiducial marks the end of the search.
            fireAlignmentProgress(0, null);

            return Result.Ok;
        }

        /// <summary>
        /// Gets the abs difference to surface.
        /// </summary>
        /// <param name="theFiducial">The fiducial.</param>
        /// <param name="theMeasuredPoint">The measured point.</param>
        /// <param name="theHeightForFocus_mm">The height for focus_mm.</param>
        /// <param name="theExpectedFocusDistanceToSurface_mm">The expected focus distance to surface_mm.</param>
        private Result getDifferenceToSurface(
            FiducialDescription theFiducial,
            out CAADataPoint theMeasuredPoint,
            ref double theHeightForFocus_mm,
            ref double theExpectedFocusDistanceToSurface_mm)
        {
            // On the virtual machine no hardware is used: the point gets a height difference of 0
            // and both ref values are left unchanged.
            if (m_Pritalio is S62PritalioVirtual)
            {
                    theMeasuredPoint = new CAADataPoint(
                        new Point2D(theFiducial.Position_mm.X, theFiducial.Position_mm.Y),
                        new Point2D(0, 0));
                    return Result.Ok;
            }

            Result aResult = m_Pritalio.Head.SetActiveHead(HeadTypes.Camera, false);
            // A non-Ok result from switching is tolerated when the camera is the active head
            // anyway; otherwise the point is null and the result goes back to executeSearch.
            if ((aResult != Result.Ok) && (m_Pritalio.Head.ActiveHead != HeadTypes.Camera))
            {
                if (m_Parameters.ShowErrorMessages)
                {
                    m_Pritalio.EventsAndMessages.ShowMessage(
                        m_Pritalio.InvokableForm,
                        m_Pritalio.ApplicationMainForm,
                        String.Format(TranslationController.tr("MSG_ERROR_{0}_SWITCH_CAMERA", this), aResult),
                        m_Pritalio.EventsAndMessages.Title_Error,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Hand);
                }
                theMeasuredPoint = null;
                return aResult;
            }

            // Moves the camera over the fiducial before focusing.
            aResult = m_Pritalio.Head.MoveAbs(theFiducial.Position_mm);
            if (aResult != Result.Ok)
            {
                if (m_Parameters.ShowErrorMessages)
                {
                    String anErrorMessage = String.Format(TranslationController.tr("MSG_ERROR_{0}_MOVEMENT", this), aResult);

                    m_Pritalio.EventsAndMessages.ShowMessage(
                            m_Pritalio.InvokableForm,
                            m_Pritalio.ApplicationMainForm,
                            anErrorMessage,
                            m_Pritalio.EventsAndMessages.Title_Error,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Hand);
                }
                theMeasuredPoint = null;
                return aResult;
            }

            // Read once per fiducial and used for both surface height lookups below, so both refer
            // to the same surface.
            double aCurrentThicknessPosition_mm = m_Pritalio.Dispenser.MaterialThicknessCurrentPosition_mm;

            List<double> aAutoFocusResults = new List<double>();

            double aAverageResult = 0;

            // With AutoFocusRepetitions at 0 the loop is skipped and the average stays 0.
            for (int i = 0; i < m_Parameters.AutoFocusRepetitions; i++)
            {
                // While no focus height is known (-1 on the first fiducial) a full autofocus runs;
                // later fiducials focus around the previous average. The ref value changes only
                // after the loop, so every repetition for one fiducial uses the same mode.
                if(theHeightForFocus_mm < 0)
                {
                    aResult = m_Pritalio.Camera.AutoFocus();
                }
                else
                {
                    aResult = m_Pritalio.Camera.AutoFocusAround(theHeightForFocus_mm);
                }

                if (aResult != Result.Ok)
                {
                    if (m_Parameters.ShowErrorMessages)
                    {
                        String anErrorMessage = String.Format(TranslationController.tr("MSG_ERROR_{0}_AUTOFOCUS", this), aResult);

                        m_Pritalio.EventsAndMessages.ShowMessage(
                            m_Pritalio.InvokableForm,
                            m_Pritalio.ApplicationMainForm,
                            anErrorMessage,
                            m_Pritalio.EventsAndMessages.Title_Error,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Hand);
                    }
                    theMeasuredPoint = null;
                    return aResult;
                }

                // The Z position reached after focusing is this repetition's measurement.
                double aNewValue = m_Pritalio.ZAxis.ExpectedZPosition_mm;                
                aAutoFocusResults.Add(aNewValue);
                
                if (i == 0)
                {
                    aAverageResult = aNewValue;
                }
                else
                {
                    // Running mean where the old mean is weighted by the i values it covers: with
                    // 10.0, 10.2 and 10.1 it goes 10.0, then 10.0/2 + 10.2/2 = 10.1, then 10.1*2/3
                    // + 10.1/3 = 10.1.
                    aAverageResult = (aAverageResult * i) / (i + 1) + (aNewValue / (i + 1));
                }
            }

            // Only the first measured fiducial fixes the distance from focus height to surface
            // height; later fiducials keep that value.
            if (theExpectedFocusDistanceToSurface_mm < 0)
            {
                theExpectedFocusDistanceToSurface_mm = m_Pritalio.Pen.GetSurfaceHeight(aCurrentThicknessPosition_mm) - aAverageResult; 
            }

            // With the surface height unchanged, this offset equals the first fiducial's average,
            // so the first point gets 0 and a later average of 12.45 against a first of 12.30
            // gives 0.15.
            double aOffsetToSurface = m_Pritalio.Pen.GetSurfaceHeight(aCurrentThicknessPosition_mm) - theExpectedFocusDistanceToSurface_mm;

            //Save most exact focal height for next de-focussed fiducials
            theHeightForFocus_mm = aAverageResult;

            //Return difference between average result and default height
            theMeasuredPoint = new CAADataPoint(
                new Point2D(theFiducial.Position_mm.X, theFiducial.Position_mm.Y),
                new Point2D(aAverageResult - aOffsetToSurface, 0));

            // The report appears only when there are several values to compare; it lists each
            // value with its absolute deviation from the mean, and the same text goes to the
            // dispenser log.
            if ((m_Parameters.AutoFocusRepetitions > 1) && m_Parameters.ShowAutoFocusResults)
            {
                string aMessage = String.Format(TranslationController.tr("MSG_MEASURED_{0}_VALUES", this), theFiducial.Position_mm);

                foreach (double aValue in aAutoFocusResults)
                {
                    aMessage += Environment.NewLine;
                    aMessage += String.Format(TranslationController.tr("MSG_{0}_RESULT_{1}_DEV", this), aValue, Math.Abs(aAverageResult - aValue));
                }

                aMessage += Environment.NewLine;
                aMessage += String.Format(TranslationController.tr("MSG_{0}_RESULT_FINAL", this), aAverageResult);

                m_Pritalio.EventsAndMessages.ShowMessage(
                    m_Pritalio.InvokableForm,
                    m_Pritalio.ApplicationMainForm,
                    aMessage,
                    m_Pritalio.EventsAndMessages.Title_Info,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);

                m_Pritalio.Dispenser.AddLineToLog(aMessage);
            }

            return Result.Ok;
        }

        /// <summary>
        /// Shows the test run dialog.
        /// </summary>
        /// <param name="theControlToInvoke">The control to invoke.</param>
        /// <param name="theOwner">The owner.</param>
        internal DialogResult ShowTestDialog(Control theControlToInvoke, IWin32Window theOwner)
        {
            // Falls back to the controller's invokable form when the given control is null or
            // disposed.
            Control aControl = theControlToInvoke;
            if ((aControl == null) || aControl.IsDisposed)
            {
                aControl = m_Pritalio.InvokableForm;
            }

            // Off the UI thread the method re-invokes itself on the control's thread with the
            // resolved control, returning that call's DialogResult, or OK if the returned object
            // is not one.
            if ((aControl != null) && !aControl.IsDisposed && aControl.InvokeRequired)
            {
                UIHelper.Delegate_InvokeAndShowDialog aDelegate = new UIHelper.Delegate_InvokeAndShowDialog(ShowTestDialog);
                object aDialogResult = aControl.Invoke(aDelegate, new object[] { aControl, theOwner });
                if (aDialogResult is DialogResult)
                {
                    return (DialogResult)aDialogResult;
                }
                return DialogResult.OK;
            }

            // The grid host is shown with Show, so the method returns OK at once without waiting
            // for the user.
            TopographyAlignmentTestRun aTestRun = new TopographyAlignmentTestRun(this, m_Pritalio);
            PropertyGridHost aHost = new PropertyGridHost();
            aHost.SetPropertyGridContent(aTestRun, "Test Run");
            aHost.Show(theOwner);
            return DialogResult.OK;
        }
#endregion
    }
}
