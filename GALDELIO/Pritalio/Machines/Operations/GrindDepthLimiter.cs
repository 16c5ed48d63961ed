/*
 * Runs a grinding pass for a depth limiter. It removes the tool, lowers the pen onto the paper,
 * and moves it in full circles clockwise and then counter‑clockwise around a center inside the
 * working area. Run drives every step through the shared PritalioController. It takes the center,
 * radius and heights from calculateParameters. Between steps it polls an abort flag, which an
 * AbortExecutionCalled subscription sets. The subscription exists only while Run executes, and the
 * flag is cleared when Run starts and again when it leaves.
 */
namespace GALDELIO.Pritalio.Machines.Operations
{
    using GALDELIO.CPro2DBase.Machines.Enumerations;
    using GALDELIO.Core.Client.IContracts.Enumerations;
    using GALDELIO.Core.Client.IContracts.Enumerations.State;
    using GALDELIO.Core.Utility;
    using GALDELIO.Core.Utility.Maths;
    using GALDELIO.Pritalio.Machines.Common;
    using GALDELIO.Pritalio.Machines.SettingsManagement;
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Implementation of grind depth limiter operation
    /// </summary>
    public class GrindDepthLimiter
    {
        /// <summary>
        /// Reference to machine controller.
        /// </summary>
        protected GALDELIO.Pritalio.Machines.Machine.PritalioController m_Pritalio = null;

        /// <summary>
        /// Written by the abort handler, possibly while Run is in progress, and read by Run after
        /// each machine step; Run clears it on entry and in its finally block.
        /// </summary>
        private bool m_IsAborted;

        /// <summary>
        /// Event handler for external abort event
        /// </summary>
        protected EventHandler<AbortExecutionEventArgs> m_AbortExecutionEventHandler = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="GrindDepthLimiter"/> class.
        /// </summary>
        /// <param name="thePritalio">Pritalio machine controler.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public GrindDepthLimiter(GALDELIO.Pritalio.Machines.Machine.PritalioController thePritalio)
        {
            // Built once and kept in a field so Run can unsubscribe the same delegate instance it
            // subscribed.
            m_AbortExecutionEventHandler = new EventHandler<AbortExecutionEventArgs>(Pritalio_AbortExecutionCalled);
            this.m_Pritalio = thePritalio;
            this.m_IsAborted = false;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is aborted.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is aborted; otherwise, <c>false</c>.
        /// </value>
        public bool IsAborted
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Reflects an abort that arrived during the current Run; outside Run it is
                // normally false because Run resets it on exit.
                return m_IsAborted;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // A value set before Run has no effect, because Run sets the flag back to false
                // first.
                m_IsAborted = value;
            }
        }

        /// <summary>
        /// Executes this instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result Run()
        {
            // Both checks come before the event subscription, so an early error return leaves
            // nothing to unregister.
            if (m_Pritalio == null)
            {
                return Result.Error;
            }

            if (m_Pritalio.PritalioSettings == null)
            {
                return Result.Error;
            }

            // Register event handler that enables the machine 
            m_Pritalio.AbortExecutionCalled -= m_AbortExecutionEventHandler;
            // The preceding removal keeps a repeated Run from adding the handler twice, which
            // would otherwise stay subscribed after the finally block removed only one copy.
            m_Pritalio.AbortExecutionCalled += m_AbortExecutionEventHandler;

            try
            {
                // Cleared inside the try so that an abort left over from an earlier run cannot end
                // this one at its first check.
                m_IsAborted = false;

                // Remove the current tool
                if (m_Pritalio.ToolController.ActiveToolId >= 0)
                {
                    // A negative ActiveToolId is taken to mean no tool is mounted, so removal is
                    // attempted only for an id of 0 or above.
                    m_Pritalio.ToolController.RemoveTool();
                }

                if (IsAborted)
                {
                    return Result.Aborted;
                }

                if (m_Pritalio.ToolController.ActiveToolId >= 0)
                {
                    // The id is read again after removal, and a remaining non-negative id reports
                    // the failure distinctly from an abort.
                    return Result.ToolRemovalFailed;
                }

                m_Pritalio.ProcessingMode = ProcessingMode.None;
                m_Pritalio.VacuumCleaner.SetVacuumStatus(ExhaustState.On);

                // Switch on fast stop if needed
                bool fastStopSwitched = false;
                // Fast stop is switched on only on a real machine, outside the service tool host,
                // and when it is not already active; the local flag records this so that only a
                // fast stop switched on here is switched off at the end.
                if (m_Pritalio.ApplicationMode != ApplicationMode.Simulation
                    && m_Pritalio.Host != HostApplication.ServiceTool
                    && !m_Pritalio.Cover.IsFastStopActive)
                {
                    fastStopSwitched = true;
                    m_Pritalio.Cover.SwitchFastStop(true);
                }

                GALDELIO.Core.Utility.Point2D theCenter;
                double theZHeight_mm;
                double theRadius_mm;
                double thePaperThickness_mm;
                double thePenUpHeight_mm;

                // calculate all needed parameters
                this.calculateParameters(
                    out thePaperThickness_mm,
                    out theCenter,
                    out theRadius_mm,
                    out theZHeight_mm,
                    out thePenUpHeight_mm);

                // A radius of zero or less means no circle fits, for example when the center lies
                // on or outside an edge of the working area.
                if (theRadius_mm <= 0)
                {
                    return Result.InvalidParameter;
                }

                if (IsAborted)
                {
                    return Result.Aborted;
                }

                int circlesCW = 0;
                double grindingVelocity_mm_s = -1;
                // Without grinding parameters, no circles are run and the velocity stays at -1,
                // which later leaves the pen-down speed unchanged.
                if (this.m_Pritalio.PritalioSettings.DepthLimiter != null && this.m_Pritalio.PritalioSettings.DepthLimiter.GrindingParameters != null)
                {
                    circlesCW = this.m_Pritalio.PritalioSettings.DepthLimiter.GrindingParameters.CirclesCW;
                    grindingVelocity_mm_s = this.m_Pritalio.PritalioSettings.DepthLimiter.GrindingParameters.GrindingVelocity_mm_s;
                }

                // Move z-axis to zero position
                var result = this.m_Pritalio.ZAxis.MoveAbsZ(0);
                if (result != Result.OK)
                {
                    return result;
                }

                if (IsAborted)
                {
                    return Result.Aborted;
                }

                // Move into working area
                result = this.m_Pritalio.Movement.MoveAbs(theCenter + new GALDELIO.Core.Utility.Point2D(theRadius_mm, 0));
                if (result != Result.OK)
                {
                    return result;
                }

                if (IsAborted)
                {
                    return Result.Aborted;
                }

                // Set new pen-down speed and save it to the machine settings
                if (grindingVelocity_mm_s > 0)
                {
                    // The change is written into the shared settings object and then pushed to the
                    // machine. A failed push returns SettingFailed, and the settings object keeps
                    // the new value.
                    this.m_Pritalio.PritalioSettings.TrajectoryVelocity_PenDown_mm_s = grindingVelocity_mm_s;
                    if (SettingSynchronization.setTrajectoryVelocityPenDown(this.m_Pritalio, this.m_Pritalio.PritalioSettings) != Result.OK)
                    {
                        return Result.SettingFailed;
                    }
                }

                // Lower pen onto paper
                result = this.m_Pritalio.Pen.SetPenState2_5D(PenState.Down, thePenUpHeight_mm, theZHeight_mm - thePenUpHeight_mm);
                if (result != Result.OK)
                {
                    return result;
                }

                if (IsAborted)
                {
                    return Result.Aborted;
                }

                for (int i = 0; i < circlesCW; i++)
                {
                    // A sweep angle of -2π is one full clockwise turn, matching the CirclesCW
                    // count, and the abort flag is checked after every turn.
                    result = m_Pritalio.Movement.MoveArcAbsolute(theCenter, -2 * Math.PI);
                    if (result != Result.OK)
                    {
                        return result;
                    }

                    if (IsAborted)
                    {
                        return Result.Aborted;
                    }
                }

                int circlesCCW = 0;
                if (m_Pritalio.PritalioSettings.DepthLimiter != null && m_Pritalio.PritalioSettings.DepthLimiter.GrindingParameters != null)
                {
                    circlesCCW = m_Pritalio.PritalioSettings.DepthLimiter.GrindingParameters.CirclesCCW;
                }

                for (int i = 0; i < circlesCCW; i++)
                {
                    // +2π is a full turn in the opposite direction. The counter-clockwise circles
                    // always follow all clockwise circles, and either count may be zero.
                    result = m_Pritalio.Movement.MoveArcAbsolute(theCenter, 2 * Math.PI);
                    if (result != Result.OK)
                    {
                        return result;
                    }

                    if (IsAborted)
                    {
                        return Result.Aborted;
                    }
                }

                // Lift pen
                result = this.m_Pritalio.Pen.SetPenState2_5D(PenState.Up, thePenUpHeight_mm, theZHeight_mm - thePenUpHeight_mm);
                if (result != Result.OK)
                {
                    return result;
                }

                if (IsAborted)
                {
                    return Result.Aborted;
                }

                // Move z-axis to zero position
                result = this.m_Pritalio.ZAxis.MoveAbsZ(0);
                if (result != Result.OK)
                {
                    return result;
                }

                if (IsAborted)
                {
                    return Result.Aborted;
                }

                // The vacuum and fast-stop cleanup run only on the path that reaches this point;
                // an earlier return skips them.
                m_Pritalio.VacuumCleaner.ForceSwitchOff();

                if (fastStopSwitched)
                {
                    m_Pritalio.Cover.SwitchFastStop(false);
                }

                return Result.OK;
            }
            finally
            {
                // unregister event handler that enables the machine 
                this.m_Pritalio.AbortExecutionCalled -= this.m_AbortExecutionEventHandler;
                // Unsubscribing here covers every return path inside the try, so an abort raised
                // after Run leaves cannot set the flag.
                this.m_IsAborted = false;
            }
        }

        /// <summary>
        /// Calculates all needed parameters.
        /// </summary>
        /// <param name="thePaperThickness_mm">The paper thickness_mm.</param>
        /// <param name="theCenter_mm">The center_mm.</param>
        /// <param name="theRadius_mm">The radius_mm.</param>
        /// <param name="theZHeight_mm">The z height_mm.</param>
        /// <param name="thePenUpHeight_mm">The pen up height_mm.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void calculateParameters(out double thePaperThickness_mm, out GALDELIO.Core.Utility.Point2D theCenter_mm, out double theRadius_mm, out double theZHeight_mm, out double thePenUpHeight_mm)
        {
            // Start values: a zero offset and an empty rectangle are used when the settings lack
            // an offset or working area.
            GALDELIO.Core.Utility.Point2D actualOffset = GALDELIO.Core.Utility.Point2D.Zero;
            GALDELIO.Core.Utility.Maths.Rect2D workingArea = new GALDELIO.Core.Utility.Maths.Rect2D(0, 0, 0, 0);

            // paper thickness
            thePaperThickness_mm = 0.1;
            // Without grinding parameters, a paper thickness of 0.1 and a radius of 85 are the
            // defaults.
            if (null != this.m_Pritalio.PritalioSettings.DepthLimiter && null != this.m_Pritalio.PritalioSettings.DepthLimiter.GrindingParameters)
            {
                thePaperThickness_mm = this.m_Pritalio.PritalioSettings.DepthLimiter.GrindingParameters.PaperThickness_mm;
            }

            // radius
            theRadius_mm = 85;
            if (null != this.m_Pritalio.PritalioSettings.DepthLimiter && null != this.m_Pritalio.PritalioSettings.DepthLimiter.GrindingParameters)
            {
                theRadius_mm = this.m_Pritalio.PritalioSettings.DepthLimiter.GrindingParameters.Radius_mm;
            }

            // working area
            if (null != this.m_Pritalio.PritalioSettings.WorkingArea_mm)
            {
                GALDELIO.Core.Utility.Maths.Rect2D.DeepCopy(this.m_Pritalio.PritalioSettings.WorkingArea_mm, ref workingArea);
            }

            // offset
            if (null != this.m_Pritalio.PritalioSettings.DepthLimiter
                && null != this.m_Pritalio.PritalioSettings.DepthLimiter.GrindingParameters
                && null != this.m_Pritalio.PritalioSettings.DepthLimiter.GrindingParameters.Offset_mm)
            {
                GALDELIO.Core.Utility.Point2D.DeepCopyValues(this.m_Pritalio.PritalioSettings.DepthLimiter.GrindingParameters.Offset_mm, actualOffset);
            }

            // The center is taken from the local copy, so a missing working area yields an empty
            // rectangle here and Run rejects the resulting radius.
            theCenter_mm = workingArea.Center + actualOffset;

            // The radius is clipped to the nearest edge distance on X and then on Y, so the whole
            // circle stays inside the working area. For example, with a center of (250, 150) in an
            // area spanning X 0..400 and Y 0..300, the X distances are 250 and 150 and the Y
            // distances are 150 and 150. A configured radius of 200 then becomes 150, while 85
            // stays 85.
            theRadius_mm = Math.Min(Math.Min(theCenter_mm.X - workingArea.XMin, workingArea.XMax - theCenter_mm.X), theRadius_mm);
            theRadius_mm = Math.Min(Math.Min(theCenter_mm.Y - workingArea.YMin, workingArea.YMax - theCenter_mm.Y), theRadius_mm);

            // z height
            theZHeight_mm = this.m_Pritalio.Pen.GetSurfaceHeight(thePaperThickness_mm) + this.m_Pritalio.PritalioSettings.CurrentToolZHub_mm;

            // The contact height is capped at the top of the soft frame, so a large tool hub
            // cannot request a Z beyond it.
            double machineZ = this.m_Pritalio.PritalioSettings.Dimensions.SoftFrame_mm.ZMax;
            theZHeight_mm = Math.Min(theZHeight_mm, machineZ);

            // The pen-up height lies FreeDriveHeight_mm below the contact height, and Run passes
            // it along with the difference back to SetPenState2_5D.
            thePenUpHeight_mm = theZHeight_mm - this.m_Pritalio.PritalioSettings.FreeDriveHeight_mm;
        }

        /// <summary>
        /// Event caused by external source to abort execution.
        /// </summary>
        /// <param name="sender">Sender of event.</param>
        /// <param name="e">Arguments of event.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Pritalio_AbortExecutionCalled(object sender, AbortExecutionEventArgs e)
        {
            // Only sets the flag, and Run decides when to stop. The current machine step finishes
            // before the flag is seen, and Run then returns Aborted.
            m_IsAborted = true;
        }
    }
}
