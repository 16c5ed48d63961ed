namespace GALDELIO.CPro2DBase.Machines.Auxiliaries.StatusLightControlling
{
    using GALDELIO.CPro2DBase.Machines.Controller;
    using GALDELIO.CPro2DBase.Machines.Enumerations;

    /// <summary>
    /// Status-light class for SMCU4
    /// </summary>
    public class StatusLight_SMCU4 : StatusLight
    {
        #region constructors


        /// <summary>
        /// Initializes a new instance of the class StatusLight_SMCU4.
        /// </summary>
        /// <param name="thePritalio">
        /// Pritalio to which the status-light is linked.
        /// </param>
        public StatusLight_SMCU4(Machine2D theMachine)
            : base(theMachine)
        {
            // Port IDs for the yellow and green lamps on this controller; the inherited light
            // change uses them, so they must be set before any SetLight call.
            m_PortId_Yellow = 406;
            m_PortId_Green = 405;
        }


        #endregion
        #region method


        /// <summary>
        /// This method switches the status-light.
        /// </summary>
        /// <param name="theStatusLightColor">
        /// <see cref="StatusLightColor"/>
        /// </param>
        /// <param name="theForceAsynchronous">
        /// Status-light behaves asynchronous or synchronous.
        /// </param>
        /// <returns><see cref="GALDELIO.Core.Client.IContracts.Enumerations.Result"/></returns>
        public override GALDELIO.Core.Client.IContracts.Enumerations.Result SetLight(
            StatusLightColor theStatusLightColor, 
            bool theForceAsynchronous)
        {
            // Both synchronous and asynchronous requests go through the shared base routine; this
            // class only supplies the port IDs.
            return executeLightChange(theStatusLightColor, theForceAsynchronous);
        }

        #endregion
    }
}
