using GALDELIO.Core.Client.IContracts.Enumerations;
using System.Drawing.Design;
using GALDELIO.Machines.Pritalio.Calculations;
using GALDELIO.Machines.Pritalio.Machine;
using GALDELIO.Core.Utility;


namespace GALDELIO.Machines.Pritalio.Auxiliaries.ToolClampControllers
{
	/// <summary>
	/// Interface to ToolClamp in ExchangePosition on a milling Machine
	/// </summary>
	public class ToolClamp_H100_ExchangePosition : ToolClamp
	{
        /// <summary>
        /// Motion commands. Lp6 and LPFusion have different commands for reading out, if device
        /// is in position or not
        /// </summary>
        private const string m_CommandForGettingPortState = "_read_io_port(io_0,1);";

        #region private variables

        // defines the IO-port number which can be used to activate/deactivate the clamp
        protected const uint m_Port_ExchangeClamp = 2;
        /// <summary>
        /// Open is 0 and close is 1. executeSetClampState passes "close" to setClampStateByIoPort
        /// as a bool, so these two values must stay distinct.
        /// </summary>
        protected const int m_PortValue_ExchangeClamp_Open = 0;
        protected const int m_PortValue_ExchangeClamp_Close = 1; 

        // time needed for closing/opening the clamp. no reference movement detection by checking port IO, so 
        // this long waiting loop is needed to be sure that the state in the pritalio controller class has been
        // set correctly.
        protected const int m_SettlingTime_ms = 1000;

        // defines the IO-port number for geting state of the exchange tool device.
        protected const uint m_Port_GetClampState = 12;

        #endregion

		/// <summary>
		/// CTOR
		/// </summary>
		/// <param name="thePritalio">MillingMachine (from where this can be derived as well)</param>
        public ToolClamp_H100_ExchangePosition(PritalioController thePritalio)
			: base(thePritalio)
		{
		}

        /// <summary>
        /// Denotes the number of ascends/descends for closing the tool clamp in combination with a tool. Not use firmware's counting but implement it by host software
        /// because Boh port IO-states could be false (button and exchange clamp), but the tool wouldn't be
        /// ready to be exchanged. This has to be counted because we have no such ack for this
        /// </summary>
        protected override uint ClampOperationCounter
        {
            // This override always reports 0 and discards writes, so any counting done through
            // this property has no effect for this clamp.
            get { return 0; }
            set  {}
        }

        /// <summary>
        /// Implements changing state of a tool clamp, counts the tool clamp operation counter
        /// </summary>
        /// <param name="theOpen"></param>
        /// <param name="theForceAsynchronous"></param>
        /// <returns></returns>
        protected override Result executeSetClampState(bool theOpen, bool theForceAsynchronous)
        {
            // differentiate open/close operation
            int iNewPortState = m_PortValue_ExchangeClamp_Close;
            // Defaults to close and switches to open only when theOpen is true.
            if (theOpen)
                iNewPortState = m_PortValue_ExchangeClamp_Open;

            // set ExchangeClamp port to new value
            Result result = setClampStateByIoPort(m_Port_ExchangeClamp , iNewPortState == m_PortValue_ExchangeClamp_Close , m_SettlingTime_ms);
            // On failure the method returns before m_State is touched, so the cached state keeps
            // its previous value and may not match the hardware.
            if (result != Result.NoError)
                return result;

            // everything okay, update internal clamp state 
            if (theOpen)
                m_State = ToolClampState.Open;
            else
                m_State = ToolClampState.Closed;

            // m_State is updated only after the port write and its settling wait have succeeded.
            return Result.NoError;
        }

        /// <summary>
        /// Reads the clamp state from the IO port of the machine
        /// </summary>
        /// <param name="theState">Given state</param>
        /// <returns>Result</returns>
        public override Result ReadClampStateFromMachine(out ToolClampState theState)
        {
            // State is read from port 12, not from port 2, which is the port written when opening
            // or closing. The readback therefore reflects a separate input, not the commanded
            // output value.
            return getStateByIOPort (m_Port_GetClampState, 0, 1, out theState);
        }
	}
}
