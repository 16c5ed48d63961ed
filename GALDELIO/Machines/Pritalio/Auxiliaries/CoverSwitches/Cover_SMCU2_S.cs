using System.Runtime.InteropServices;
using GALDELIO.Machines.Contracts.Interfaces;


namespace GALDELIO.Machines.Pritalio.Auxiliaries.CoverSwitches
{
    [ComVisible(false)]
    public class Cover_SMCU2_S : Cover_IoPort
    {
        #region Construction
        /// <summary>
        /// isPressureControlNecessary decides whether the pressure port is watched as well as the
        /// cover.
        /// </summary>
        public Cover_SMCU2_S(GALDELIO.Machines.Pritalio.Machine.PritalioController thePritalio, bool isPressureControlNecessary) : base(thePritalio)
        {
            m_IsPressureControlNecessary = isPressureControlNecessary;
            // Starts as switched on so that the first switch-off really sends the command.
            m_IsCurrentlySwitchedOn = true; // at start it is switched on, so switch it off
        }
        #endregion

        #region Implementation of abstract members
        /// <summary>
        /// Cover and pressure parameters share the 0x04 bit and differ in the low bit: 0x05 is the
        /// cover, 0x06 the pressure.
        /// </summary>
        protected override uint CommandParameterForCover { get { return 0x04 + 0x01; } }

        protected override uint CommandParameterForPressure { get { return 0x04 + 0x02; } }

        // Command: PORT1_STOP
        protected override uint FastStopValueForCoverOff { get { return 0x01 + 0x10 + 0x08; } } //when snorkel is in work-position, the SMCU2-S has this input value

        // Command: PORT1_STOP
        protected override uint FastStopValueForCoverOn { get { return 0x01 + 0x10 + 0x40 + 0x20; } } //when snorkel is removed, the SMCU2-S has this input value

        // Command: PORT2_STOP
        protected override uint FastStopValueForPressureOff { get { return 0x01 + 0x02 + 0x10 + 0x08; } } //when pressure is off there is no error, so this value is "off"

        // Command: PORT2_STOP
        protected override uint FastStopValueForPressureOn { get { return 0x01 + 0x02 + 0x08 + 0x40 + 0x20; } }

        /// <summary>
        /// For this unit a pressure port value of 0 counts as pressure OK.
        /// </summary>
        protected override  bool PressureOkIfPort0 { get  { return true; } }
        #endregion
    }
}
