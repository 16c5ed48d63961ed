using GALDELIO.Machines.Pritalio.Common;
using GALDELIO.Machines.Pritalio.Machine;
using GALDELIO.Core.Client.IContracts.Enumerations;


namespace GALDELIO.Machines.Pritalio.StateControlling.Initializing
{
    /// <summary>
    /// helper class to specialize the Startup_SMCU2_HX class for the type HX60
    /// </summary>
    public class Startup_SMCU2_HX60 : Startup_SMCU2_HX
    {
        /// <summary>
        /// standard constructor
        /// </summary>
        /// <param name="thePritalio"></param>
        public Startup_SMCU2_HX60(PritalioController thePritalio) : base(thePritalio)
        {
        }

        /// <summary>
        /// Set static initial values for the Machine
        /// </summary>
        /// <returns></returns>
        override protected Result setStartupValues()
        {
            // The HX60 adds no values of its own, so it reuses the common startup values
            // unchanged.
            return setCommonStartupValues();
        }
    }
}
