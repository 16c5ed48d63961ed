namespace GALDELIO.CPro2DBase.Machines.Auxiliaries.StatusLightControlling
{
    using GALDELIO.Core.Client.IContracts.Enumerations;
    using GALDELIO.CPro2DBase.Machines.Controller;
    using GALDELIO.CPro2DBase.Machines.Enumerations;

    /// <summary>
    /// This status-light class is for machines with no hardware status-light.
    /// </summary>
    public class StatusLight_None : StatusLight
    {
        #region constructors


        /// <summary>
        /// Initializes a new instance of the class StatusLight_None.
        /// </summary>
        /// <param name="thePritalio">
        /// Pritalio to which the status-light is linked.
        /// </param>
        public StatusLight_None(Machine2D theMachine)
            : base(theMachine)
        {
            // Starts as Off so a read of the current light never reports a color that no lamp can
            // show.
            m_CurrentLight = StatusLightColor.Off;
        }


        #endregion
        #region methods


        /// <summary>
        /// Hardware status-light is not available. The current light is set to 
        /// <see cref="StatusLightColor.Off"/>.
        /// </summary>
        /// <param name="theStatusLightColor">
        /// Requested color (ignored).
        /// </param>
        /// <param name="theForceAsynchronous">
        /// Status-light behaves asynchronous or synchronous (ignored).
        /// </param>
        /// <returns>Result.FunctionNotAvailable</returns>
        public override GALDELIO.Core.Client.IContracts.Enumerations.Result SetLight(StatusLightColor theStatusLightColor, bool theForceAsynchronous)
        {
            // The stored light is forced back to Off whatever color was asked for, so callers
            // always see the real, unlit state.
            m_CurrentLight = StatusLightColor.Off;
            // Callers can tell from this result that no lamp exists, unlike UpdateStatusLight,
            // which reports success.
            return Result.FunctionNotAvailable;
        }

        /// <summary>
        /// Hardware status-light is not available. This method does nothing.
        /// </summary>
        /// <returns>Result.GeneralSuccess</returns>
        public override GALDELIO.Core.Client.IContracts.Enumerations.Result UpdateStatusLight()
        {
            // Success rather than FunctionNotAvailable, so periodic updates from the base logic do
            // not count as failures.
            return Result.GeneralSuccess;
        }


        #endregion
    }
}
