/*
 * Simulates a laser beam for the machine controller: enabling only switches the inherited status
 * field between emission-ready and not-initialized, and warm-up always counts as finished, so
 * callers can go on at once.
 */
namespace GALDELIO.Pritalio.Machines.Auxiliaries.Laser
{
    using System;
    using global::GALDELIO.Core.Client.IContracts.Enumerations;
    using global::GALDELIO.Pritalio.Machines.Machine;

    public class Beam_Dummy : Beam_Pritalio
    {
        public Beam_Dummy(PritalioController thePritalio)
            : base(thePritalio)
        {
        }

        PritalioController aPritalio;
        /// <summary>
        /// Reads and writes go straight to the base property unchanged.
        /// </summary>
        public override LaserState LaserStatus
        {
            get
            {
                return base.LaserStatus;
            }
            set
            {
                base.LaserStatus = value;
            }
        }
        /// <summary>
        /// The mode argument is ignored: switching on gives EMISSIONREADY, switching off gives
        /// NOT_INITIALIZED, and the result is always NoException.
        /// </summary>
        public override Result EnableLaser(bool theSwitch, int theMode)
        {
            if(theSwitch)                    
            {                       
                this.m_LaserStatus = LaserState.EMISSIONREADY;                     
            }                
            else            
            {                
                this.m_LaserStatus = LaserState.NOT_INITIALIZED;            
            }            
            return Result.NoException;
        }
        /// <summary>
        /// Behaves the same as the two-argument overload; the force flag has no effect here.
        /// </summary>
        public override Result EnableLaser(bool theSwitch, int theMode, bool isForceEnable) // overload with forced enabling
        {          
            if(theSwitch)                    
            {                       
                this.m_LaserStatus = LaserState.EMISSIONREADY;                     
            }                
            else            
            {                
                this.m_LaserStatus = LaserState.NOT_INITIALIZED;            
            }     
            return Result.NoException;
        }
        /// <summary>
        /// Returns success at once without waiting, matching WarmUpIsReady.
        /// </summary>
        public override Result WaitUntilWarmUpReady() // override to avoid warming up of laser
        {
            return Result.NoException;
        }
        /// <summary>
        /// Always true, so any caller polling warm-up state sees the laser as ready immediately.
        /// </summary>
        public override Boolean WarmUpIsReady {
                        get             
            {
                return true;
            }
        }
    } // public class Beam_Dummy

} // namespace GALDELIO.Pritalio.Machines.Auxiliaries.Laser
