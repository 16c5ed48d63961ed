namespace GALDELIO.Pritalio.Machines.Auxiliaries.ToolClampControllers
{
    using GALDELIO.Core.Client.IContracts.Enumerations;
    using GALDELIO.Core.Client.IContracts.Enumerations.Type;
    using DeviceError;
    using GALDELIO.Core.Device.SyreDex;
    using GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication;
    using System.Windows.Forms;

    /// <summary>
    /// A tool clamp over command (S63 command ) by using a direct command
    /// </summary>
    public class ToolClamp_SMCU4 : ToolClamp
    {
        public ToolClamp_SMCU4(GALDELIO.Pritalio.Machines.Machine.PritalioController thePritalio)
            : base(thePritalio)
        {
        }

        #region const-fields

        /// <summary>
        /// The tool clamp commands for opening.
        /// </summary>
        public static string OpenToolClampS63Command;

        /// <summary>
        /// The tool clamp commands for closing.
        /// </summary>
        public static string CloseToolClampS63Command;


        #endregion

        /// <summary>
        /// Executes command to open or close the tool clamp.
        /// </summary>
        /// <param name="theOpen">if set to <c>true</c> [open].</param>
        /// <param name="theForceAsynchronous">if set to <c>true</c> will execute even in synchronous mode.</param>
        /// <returns>The result whether the command has been delivered correctly or not.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override Result executeSetClampState(bool theOpen, bool theForceAsynchronous)
        {
            if (theOpen)
            {
                Result result = this.setClampStateByCommand(OpenToolClampS63Command, theForceAsynchronous);

                // Opening releases the tool, so the stored adjusted height no longer holds; this
                // is done even if the command failed.
                if (this.m_Pritalio.ToolController != null)
                {
                    //// After opening the clamp, the tool adjusted height must be invalidated...
                    this.m_Pritalio.ToolController.ActiveToolAdjustedHeightSpecified = false;
                }

                return result;
            }
            else
            {
                return this.setClampStateByCommand(CloseToolClampS63Command, theForceAsynchronous);
            }
        }

        /// <summary>
        /// Switches off the clamp activation.
        /// </summary>
        /// <returns>The result whether the command has been delivered correctly or not.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override Result InitClamp()
        {
            // Nothing needs switching off for this clamp type, so initialisation always reports
            // success.
            return Result.NoError;
        }

        /// <summary>
        /// Gets or sets the tool clamp life counter for clamp cycles.
        /// </summary>
        /// <value>
        /// The tool clamp life counter for clamp cycles.
        /// </value>
        protected override uint ClampOperationCounter
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // The counter lives in the persisted lifetime data, so clamp cycles are kept in
                // the machine settings.
                return this.m_Pritalio.PritalioSettings.LifeTimeData.ClampCycles;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.m_Pritalio.PritalioSettings.LifeTimeData.ClampCycles = value;
            }
        }

        /// <summary>
        /// Gets the state of the tool clamp from s63 switch.
        /// </summary>
        /// <param name="theState">State of the tool clamp.</param>
        /// <returns>The result whether the command has been delivered correctly or not.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override Result ReadClampStateFromMachine(out ToolClampState theState)
        {
            // The clamp state cannot be read back from the machine, so callers always get Unknown
            // together with NotImplemented.
            theState = ToolClampState.Unknown;
            return Result.NotImplemented;
        }

        /// <summary>
        /// Tries to get the machine in a save state. This function asks the user to manually change the tool to a save position.
        /// </summary>
        /// <returns>The result whether the command has been delivered correctly or not.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal override Result CreateSafeStateForClamp()
        {
            // Remember whether fast stop was on so the finally block can restore it and the status
            // light, even if a step below returns early.
            bool wasFastStopActive = this.m_Pritalio.Cover.IsFastStopActive;

            if (wasFastStopActive)
            {
                // Reset the green LED to start up state
                this.m_Pritalio.StatusLight.IsNormalStartingUp = false;

                // We do not want to get in conflict while asking the user that the open cover is still unused
                this.m_Pritalio.Cover.SwitchFastStop(false);
            }

            try
            {
                // The answer to this first prompt is not checked; the clamp opens whatever the
                // operator chose.
                DialogResult dr = this.m_Pritalio.EventsAndMessages.ExecuteMessageNeeded(this, MessageEventType.ToolMustBeChanged, InfoType.Question);

                if (this.m_Pritalio.MotionIO.PutScriptCommand(OpenToolClampS63Command) != Result.NoError)
                {
                    return Result.ToolClampFailed;
                }

                // After the clamp opens, no tool can be assumed to be held, so the loaded tool is
                // cleared to 0 and its type to unknown before any motion.
                if (this.m_Pritalio.ToolController != null)
                {
                    this.m_Pritalio.ToolController.SetCurrentlyLoadedTool(0);
                    this.m_Pritalio.ToolController.SetCurrentToolType(PritalioToolType.UNKNOWN);
                }

                // Resynchronise before moving Z so the reference move starts from the machine's
                // actual state; on failure the error is returned unchanged.
                Result result = this.m_Pritalio.SynchronizeMachine();

                if (result != Result.NoError)
                {
                    return result;   //// Disaster
                }

                this.m_Pritalio.EventsAndMessages.ExecuteMessageNeeded(this, MessageEventType.ZAxisMovesToReference, InfoType.Question);

                ////Jump to Z axis reference
                result = this.m_Pritalio.ZAxis.MoveToReference();

                if (result != Result.NoError)
                {
                    return result;
                }

                // Synchronise again after referencing so the new Z position is taken over before
                // the tool change is confirmed.
                result = this.m_Pritalio.SynchronizeMachine();

                if (result != Result.NoError)
                {
                    return result;
                }

                // If the operator does not confirm with OK, the exchange state is not set to SAFE
                // and the cancel is returned.
                dr = this.m_Pritalio.EventsAndMessages.ExecuteMessageNeeded(this, MessageEventType.ToolChangeFinished, InfoType.Question);
                if (dr != DialogResult.OK)
                {
                    return Result.OperationCanceled;
                }

                // The exchange state becomes SAFE only after the full sequence succeeded and the
                // operator confirmed.
                if (this.m_Pritalio.ToolController != null)
                {
                    this.m_Pritalio.ToolController.ToolExchangeState = ToolExchangeState.SAFE;
                }

                return Result.NoError;
            }
            finally
            {
                // Restore the fast stop and the starting-up light only if they were switched off
                // above, so a caller that entered without fast stop is left unchanged.
                if (wasFastStopActive)
                {
                    this.m_Pritalio.StatusLight.IsNormalStartingUp = true;
                    this.m_Pritalio.Cover.SwitchFastStop(true);
                }
            }
        }

        /// <summary>
        /// Gets the clamp maintenance cycle in clamp operation counter ticks.
        /// </summary>
        /// <value>
        /// The clamp maintenance cycle.
        /// </value>
        protected override int clampMaintenanceCycle
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // Without a tool sensor on the depth adjuster the interval is doubled; any missing
                // object along the chain also keeps the factor at 2.
                uint theFactorCycle = 2;

                if (this.m_Pritalio != null && this.m_Pritalio.ToolController != null)
                {
                    if (this.m_Pritalio.ToolController.MillingDepthAdjuster != null)
                    {
                        if (this.m_Pritalio.ToolController.MillingDepthAdjuster.HasToolSensor)
                        {
                            theFactorCycle = 1;
                        }
                    }
                }

                // With a tool sensor this gives 250 clamp cycles, otherwise 500.
                return 250 * (int)theFactorCycle;
            }
        }
    }
}
