namespace GALDELIO.Pritalio.Machines.StateControlling.Initializing
{
    using GALDELIO.CPro2DBase.Machines.Controller;
    using GALDELIO.Pritalio.Machines.Machine;
    using GALDELIO.Core.Client.IContracts.Enumerations;
    using GALDELIO.CPro2DBase.Machines.Auxiliaries.MovementControlling;

    /// <summary>
    /// Description of Startup_SMCU1
    /// </summary>
    public class Startup_SMCU1 : Startup
    {
        /// <summary>Initializes a new instance of the <see cref="Startup_SMCU1"/> class.</summary>
        /// <param name="thePritalio">The pritalio.</param>
        public Startup_SMCU1(PritalioController thePritalio) : base(thePritalio)
        {
            return;
        }

        /// <summary>Gets a value indicating whether [reference y before x].</summary>
        /// <value><c>true</c> if [reference y before x]; otherwise, <c>false</c>.</value>
        protected override bool referenceYBeforeX
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Inits the GPIO
        /// </summary>
        protected override Result setStartupValues()
        {
            Result aResult = Result.NO_ERROR;

            string aScriptString = null;

            // Only the S42_SMCU1 machine type gets these outputs; any other type skips the block
            // and returns NO_ERROR without touching the outputs.
            if (m_Pritalio.MachineType == PritalioTypes.S42_SMCU1)
            {
                #region Digital Output configuration for SMCU1
                // The outputs are written one at a time in this order, and the first failing
                // command returns at once, so any outputs after it keep their previous state.
                aScriptString = "setdboutput -portid=0 -pinid=0 -value=0"; // laser enable
                aResult = m_Pritalio.MotionIO.PutScriptCommand( aScriptString );

                if (aResult != Result.NO_ERROR)
                {
                    return aResult;
                }

                // This is the only output in the sequence driven to 1; the laser enable, clamp and
                // spindle outputs are all driven to 0.
                aScriptString = "setdboutput -portid=0 -pinid=1 -value=1"; // activates laser barrier
                aResult = m_Pritalio.MotionIO.PutScriptCommand( aScriptString );

                if (aResult != Result.NO_ERROR)
                {
                    return aResult;
                }

                aScriptString = "setdboutput -portid=7 -pinid=0 -value=0"; // Clamp open/close
                aResult = m_Pritalio.MotionIO.PutScriptCommand( aScriptString );

                if (aResult != Result.NO_ERROR)
                {
                    return aResult;
                }

                aScriptString = "setdboutput -portid=7 -pinid=1 -value=0"; // Spindel on/off
                aResult = m_Pritalio.MotionIO.PutScriptCommand( aScriptString );

                if (aResult != Result.NO_ERROR)
                {
                    return aResult;
                }
                #endregion
            }

            // This is reached only when every command succeeded or the block was skipped, so the
            // value is NO_ERROR here.
            return aResult;
        }

        /// <summary>
        /// After reaching the start position, the machine grants access for movements
        /// </summary>
        /// <returns>ErrorCode</returns>
        public override GALDELIO.Core.Client.IContracts.Enumerations.Result MoveToStartupDonePosition()
        {
            // The startup-done position for this variant is the pause position, and the movement
            // result is passed back to the caller unchanged.
            return m_Pritalio.Movement.MoveToPause();
        }
        
        
        /// <summary>
        /// Moves to safe position after reference x.
        /// </summary>
        /// <returns></returns>
        protected override GALDELIO.Core.Client.IContracts.Enumerations.Result moveToSafePositionAfterReferenceX()
        {
	        // No safe-position move follows the X reference on this variant, so this step always
	        // reports success.
	        return Result.NO_ERROR;
        }

        /// <summary>
        /// Moves the milling beams to safe position.
        /// </summary>
        protected override void enterSafeStateForClamp()
        {
            //do nothing
        }
        
        /// <summary>
        /// Stops the processes.
        /// </summary>
        /// <returns></returns>
        public override GALDELIO.Core.Client.IContracts.Enumerations.Result StopProcesses()
        {
	        return Result.NO_ERROR;
        }
        
        /// <summary>
        /// Initializizes the axes.
        /// </summary>
        /// <returns></returns>
        internal override GALDELIO.Core.Client.IContracts.Enumerations.Result InitializizeAxes()
        {
            // Axis initialization is not done here and always reports success.
            return Result.NO_ERROR;
        }
        
        /// <summary>
        /// Creates the safe state for startup.
        /// </summary>
        /// <returns></returns>
        protected override Result createSafeStateForStartup()
        {
            // No extra safe state is set up for startup, so this step always succeeds.
            return Result.NO_ERROR;
        }
    }
}
