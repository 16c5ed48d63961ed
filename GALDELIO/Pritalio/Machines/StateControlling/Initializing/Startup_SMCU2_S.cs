/*
 * Concrete startup built on Startup_SMCU2 that sets no startup values, configures no ports before
 * stopping and reports false for referencing Y before X, leaving every other step to the base
 * class.
 */
namespace GALDELIO.Pritalio.Machines.StateControlling.Initializing
{
    #region NameSpaceReferences
 
    using GALDELIO.Core.Client.IContracts.Enumerations;
    using GALDELIO.Pritalio.Machines.Machine;
    #endregion

    public class Startup_SMCU2_S : Startup_SMCU2
    {
        #region Constructors

        public Startup_SMCU2_S(PritalioController thePritalio)
            : base(thePritalio)
        {
        }

        #endregion

        protected override Result setStartupValues()
        {
            return Result.NO_ERROR;
        }

        /// <summary>
        /// The base StopProcesses calls this before stopping each present axis and ignores its
        /// result.
        /// </summary>
        protected override Result configurePortsForStop()
        {
            // no ports defined in conf files
            return Result.NO_ERROR; 
        }

         protected override bool referenceYBeforeX => false;
    }
}
