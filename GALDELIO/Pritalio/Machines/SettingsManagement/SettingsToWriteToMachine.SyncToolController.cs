/*
 * Pushes settings collected before the connection existed into the machine's tool controller and
 * its settings object. syncToolController runs the milling-depth step first, then the magazine
 * step, and merges their results. Each step creates the ToolController on the shared machine
 * object if it has data to write and none exists yet. The magazine step copies collected exchange
 * positions into 1-based magazine spots and copies the clamp positions. The depth step installs
 * either the width-adjuster configuration or a separate depth-sensor object.
 */
namespace GALDELIO.Pritalio.Machines.SettingsManagement
{
    using GALDELIO.Core.Client.IContracts.Enumerations;
    using GALDELIO.Core.Utility;
    using GALDELIO.Pritalio.Machines.ToolControlling;

    /// <summary>
    ///     This object collects every setting to write, when the connection to machine
    ///     controller is established. This allows this collection, before the connection
    ///     is established
    /// </summary>
    public partial class SettingsToWriteToMachine
    {
        #region Methods

        /// <summary>
        /// writes all settings to the machine controller.
        /// </summary>
        ///
        /// <returns>The result of the procedure</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Result syncToolController()
        {
            // Both steps always run, even when the first does not return Ok, so the magazine is
            // synced regardless of the depth step.
            var depthAdjusterResult = this.syncMillingDepthAdjusterConfig();
            var magazineResult = this.syncToolMagazinePositions();

            // Any result other than Ok or Failure from the depth step is returned as it is,
            // whatever the magazine step returned.
            if (depthAdjusterResult != Result.Ok && depthAdjusterResult != Result.Failure)
            {
                return depthAdjusterResult;
            }

            // Otherwise a non-Ok magazine result wins. For example, depth Failure with magazine Ok
            // gives Failure, and depth Ok with magazine Failure gives the magazine's Failure.
            var result = magazineResult == Result.Ok ? depthAdjusterResult : magazineResult;
            return result;
        }

        /// <summary>
        /// syncs the tool magazine positions with the PritalioController.
        /// </summary>
        ///
        /// <returns>The result message provided by the machine controller</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Result syncToolMagazinePositions()
        {
            var machine = this.m_Pritalio.ToolController;

            // setup machine
            if (this.m_Pritalio.MaxToolPositions <= 0)
            {
                // A machine reporting no tool positions drops the collected positions, so neither
                // a controller nor a magazine is set up below.
                this.m_ToolExchangePositionsCount = 0;
                this.m_ToolExchangePositions = null;
            }

            if (this.m_ToolExchangePositionsCount > 0 && this.m_ToolExchangePositions != null && machine == null)
            {
                // The controller is created only when there are collected positions to write.
                this.m_Pritalio.ToolController = new ToolController(this.m_Pritalio);
                machine = this.m_Pritalio.ToolController;
            }

            // setup modules
            if (machine != null && this.m_ToolExchangePositionsCount > 0)
            {
                if (machine.ToolHolderMagazine == null)
                {
                    // write magazin configuration
                    machine.ToolHolderMagazine = new ToolHolderMagazine(this.m_Pritalio.MaxToolPositions);
                }

                // The magazine is constructed with the machine maximum but is then limited to the
                // collected count.
                machine.ToolHolderMagazine.MaxToolPositions = this.m_ToolExchangePositionsCount;

                // magazine spots
                for (var spotIndex = 1;
                     spotIndex <= this.m_ToolExchangePositions.Count
                     && (spotIndex <= this.m_Pritalio.MaxToolPositions || this.m_Pritalio.MaxToolPositions < 0);
                     spotIndex++)
                {
                    // Magazine spots are indexed from 1 while collected positions are indexed from
                    // 0, hence spotIndex - 1 below. The loop stops at the collected count or at
                    // MaxToolPositions, whichever is smaller. A spot is appended whenever Count
                    // does not exceed spotIndex, so with 3 positions and an empty magazine one
                    // spot is added on each pass.
                    if (machine.ToolHolderMagazine.Count <= spotIndex)
                    {
                        machine.ToolHolderMagazine.AddMagazineSpot(new ToolHolderMagazineSpot());
                    }

                    if (machine.ToolHolderMagazine[spotIndex] == null)
                    {
                        machine.ToolHolderMagazine[spotIndex] = new ToolHolderMagazineSpot();
                    }

                    if (machine.ToolHolderMagazine[spotIndex].Position == null)
                    {
                        // A missing position is created as (-1, -1) so that CopyTo has a target;
                        // the copied values then overwrite it.
                        machine.ToolHolderMagazine[spotIndex].Position = new Point2D(-1d, -1d);
                    }

                    //// in $PCBS/{PCBS_ID}/TOOL# x x x.
                    this.m_ToolExchangePositions[spotIndex - 1].CopyTo(
                        machine.ToolHolderMagazine[spotIndex].Position);
                }

                // Called once, after all spots are filled.
                machine.LoadToolHolderMagazineSettings(true);
            }

            // aux clamp
            if (this.m_ToolExchangePositionForAuxiliaryClamp_mm != null)
            {
                // The settings receive a new Point2D filled by CopyTo rather than the collected
                // instance itself.
                this.m_Pritalio.Settings.ToolExchangeSettings.ToolExchangePositionForAuxiliaryClamp_mm = new Point2D();
                this.m_ToolExchangePositionForAuxiliaryClamp_mm.CopyTo(
                    this.m_Pritalio.Settings.ToolExchangeSettings.ToolExchangePositionForAuxiliaryClamp_mm);
            }

            // main clamp
            if (this.m_ToolExchangePositionForMainClamp_mm != null)
            {
                // Handled the same way as the auxiliary clamp; a null collected value leaves the
                // existing setting untouched.
                this.m_Pritalio.Settings.ToolExchangeSettings.ToolExchangePositionForMainClamp_mm = new Point2D();
                this.m_ToolExchangePositionForMainClamp_mm.CopyTo(
                    this.m_Pritalio.Settings.ToolExchangeSettings.ToolExchangePositionForMainClamp_mm);
            }

            return Result.Ok;
        }

        /// <summary>
        /// writes the configuration of the millin depth adjuster to the machine controller
        /// and informs it, to liquidate unaccepted calibration of milling depth
        /// adjustment.
        /// </summary>
        ///
        /// <returns>The result of this procedure.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Result syncMillingDepthAdjusterConfig()
        {
            var machine = this.m_Pritalio.ToolController;

            if ((this.m_MillingWidthConfiguration != null || this.m_ToolDepthSensor != null) && machine == null)
            {
                // The local machine variable is not refreshed after this, because the rest of the
                // method works only on Settings.
                this.m_Pritalio.ToolController = new ToolController(this.m_Pritalio);
            }

            // The width-adjuster configuration takes precedence: when it is set, a collected
            // depth-sensor object is not assigned.
            if (this.m_MillingWidthConfiguration != null)
            {
                this.m_Pritalio.Settings.MillingWidthAdjusterConfig =
                    this.m_MillingWidthConfiguration;

                if (SoftwareVersionHelper.IsToolDepthSensorProbingSupported(this.m_SoftwareVersion))
                {
                    this.m_Pritalio.Settings.ToolDepthSensor.IsToolDepthSensorProbing = true;

                    // The 0.2 step size is a default applied only when none is set, so an existing
                    // value is kept.
                    if (!this.m_Pritalio.Settings.ToolDepthSensor.HasDepthMeasurementStepSize)
                    {
                        this.m_Pritalio.Settings.ToolDepthSensor.DepthMeasurementStepSize = 0.2;
                    }
                }
            }
            else if (this.m_ToolDepthSensor != null)
            {
                this.m_Pritalio.Settings.ToolDepthSensor = this.m_ToolDepthSensor;
            }

            return Result.Ok;
        }
        #endregion
    }
}
