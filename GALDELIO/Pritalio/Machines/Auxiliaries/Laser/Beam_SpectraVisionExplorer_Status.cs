using System;
using System.Collections.Generic;
using System.Threading;
using GALDELIO.Pritalio.Machines.Machine;

using GALDELIO.Core.Client.IContracts.Enumerations;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.Laser
{
    /// <summary>
    /// Status Registers of the Spectra Vision Explorer
    /// </summary>
    internal class Beam_SpectraVisionExplorer_Status
    {

        #region local variables

        /// <summary>
        /// Registers in the order they are cleared; CleanStatus walks this list, so a register
        /// array missing from it keeps its bits from the previous poll.
        /// </summary>
        List<int[]> m_RegisterList;
        /// <summary>
        /// Fixed 100 slots filled front to back by PopulateStatus; empty or null entries are
        /// skipped when GetAllStatus builds its result.
        /// </summary>
        string[] m_ErrorDescriptions;
        protected PritalioController m_Pritalio;

        /// <summary>
        /// containes the numbers representing the status
        /// </summary>
        private int[] m_SystemStatus;
        /// <summary>
        /// containes the numbers representing the serial Commands Register
        /// </summary>
        private int[] m_SerialCommandsRegister;
        /// <summary>
        /// containes the numbers representing the System condition register
        /// </summary>
        private int[] m_SystemConditionRegister;
        /// <summary>
        /// containes the numbers representing the System Operation condition register
        /// </summary>
        private int[] m_SystemOperationConditionRegister;
        /// <summary>
        /// containes the numbers representing the System Condition Parameter register
        /// </summary>
        private int[] m_SystemConditionParameterRegister;
        /// <summary>
        /// containes the numbers representing the System Condition Head register
        /// </summary>
        private int[] m_SystemConditionHeadRegister;
        /// <summary>
        /// containes the numbers representing the System Condition Temperature register
        /// </summary>
        private int[] m_SystemConditionTemperatureRegister;
        /// <summary>
        /// containes the numbers representing the System Condition Diode register
        /// </summary>
        private int[] m_SystemConditionDiodeRegister;
        /// <summary>
        /// containes the numbers representing the Analog Port register
        /// </summary>
        private int[] m_SystemConditionAnalogPortRegister;
        /// <summary>
        /// containes the numbers representing the system condition power supply register
        /// </summary>
        private int[] m_SystemConditionPowerSupplyRegister;
        /// <summary>
        /// containes the numbers representing the system condition compatibility register
        /// </summary>
        private int[] m_SystemConditionCompatibilityRegister;
        /// <summary>
        /// containes the numbers representing the system condition software exception logger
        /// </summary>
        private int[] m_SystemConditionSoftwareExceptionRegister;
        /// <summary>
        /// containes the numbers representing the Events Condition Register
        /// </summary>
        private int[] m_SystemEventsConditionRegister;

        /// <summary>
        /// temorary varaible to be used while populating status
        /// </summary>
        private int aTempResult;

        #endregion local variables

        #region Public properties

        /// <summary>
        /// Gets or set the Pritalio Controller 
        /// </summary>
        public PritalioController Pritalio
        {
            // Must be set before any register is read, because every read goes through MotionIO
            // and SynchronizeMachine on this controller.
            get { return m_Pritalio; }
            set { m_Pritalio = value; }
        }

        /// <summary>
        /// Gets or sets the System Status register values
        /// </summary>
        public int[] SystemStatus
        {
            // Each register array holds one int per bit, index 0 being the lowest bit, with 1 for
            // a set bit and 0 otherwise.
            get { return m_SystemStatus; }
            // Assigning a new array here detaches it from m_RegisterList, so CleanStatus would go
            // on clearing the old array and PopulateStatus would fill the new one without clearing
            // it.
            set { m_SystemStatus = value; }
        }

        /// <summary>
        /// Gets or sets the Serial Commands register values
        /// </summary>
        public int[] SerialCommandsRegister
        {
            get { return m_SerialCommandsRegister; }
            set { m_SerialCommandsRegister = value; }
        }

        /// <summary>
        /// Gets or set the System Condition Register values 
        /// </summary>
        public int[] SystemConditionRegister
        {
            get { return m_SystemConditionRegister; }
            set { m_SystemConditionRegister = value; }
        }

        /// <summary>
        /// Gets or set the System operation Condition Register values 
        /// </summary>
        public int[] SystemOperationConditionRegister
        {
            get { return m_SystemOperationConditionRegister; }
            set { m_SystemOperationConditionRegister = value; }
        }

        /// <summary>
        /// Gets or set the System Condition parameter Register values 
        /// </summary>
        public int[] SystemConditionParameterRegister
        {
            get { return m_SystemConditionParameterRegister; }
            set { m_SystemConditionParameterRegister = value; }
        }

        /// <summary>
        /// Gets or set the System Condition Head Register values 
        /// </summary>
        public int[] SystemConditionHeadRegister
        {
            get { return m_SystemConditionHeadRegister; }
            set { m_SystemConditionHeadRegister = value; }
        }

        /// <summary>
        /// Gets or sets the System Condition Temperature Register values 
        /// </summary>
        public int[] SystemConditionTemperatureRegister
        {
            get { return m_SystemConditionTemperatureRegister; }
            set { m_SystemConditionTemperatureRegister = value; }
        }

        /// <summary>
        /// Gets or sets the System Condition Diode register values 
        /// </summary>
        public int[] SystemConditionDiodeRegister
        {
            get { return m_SystemConditionDiodeRegister; }
            set { m_SystemConditionDiodeRegister = value; }
        }

        /// <summary>
        /// Gets or set the System Condition Analog port Register Values 
        /// </summary>
        public int[] SystemConditionAnalogPortRegister
        {
            get { return m_SystemConditionAnalogPortRegister; }
            set { m_SystemConditionAnalogPortRegister = value; }
        }

        /// <summary>
        /// Gets or set the System Condition power supply register values 
        /// </summary>
        public int[] SystemConditionPowerSupplyRegister
        {
            get { return m_SystemConditionPowerSupplyRegister; }
            set { m_SystemConditionPowerSupplyRegister = value; }
        }

        /// <summary>
        /// Gets or set the System Condition Compatibility register Values
        /// </summary>
        public int[] SystemConditionCompatibilityRegister
        {
            get { return m_SystemConditionCompatibilityRegister; }
            set { m_SystemConditionCompatibilityRegister = value; }
        }

        /// <summary>
        /// Gets or set the System Condition software exception logger Values 
        /// </summary>
        public int[] SystemConditionSoftwareExceptionRegister 
        {
            get { return m_SystemConditionSoftwareExceptionRegister; }
            set { m_SystemConditionSoftwareExceptionRegister = value; }
        }

        /// <summary>
        /// Gets or set the System Events Condition Register values 
        /// </summary>
        public int[] SystemEventsConditionRegister
        {
            get { return m_SystemEventsConditionRegister; }
            set { m_SystemEventsConditionRegister = value; }
        }
        #endregion Public properties

        #region Constructor / Destructor

        /// <summary>
        /// Constructor of the Spectra_Status
        /// </summary>
        /// <param name="thePritalio">the Pritalio controller</param>
        public Beam_SpectraVisionExplorer_Status(PritalioController thePritalio)
        {
            /// Assgin the Adress of the controller
            Pritalio = thePritalio;

            /// initializate status arrays
            m_SystemStatus = new int[8]; //8 Bits

            // Each length is the highest number of bits PopulateStatus may write; a register reply
            // with more binary digits than this length makes the bit loop index past the array.
            m_SerialCommandsRegister = new int[4];//4 Bits

            m_SystemConditionRegister = new int[16];//16 Bits

            m_SystemOperationConditionRegister = new int[16];//16 Bits

            m_SystemConditionParameterRegister = new int[12];//12 bits

            m_SystemConditionHeadRegister = new int[9];//9 bits
            
            m_SystemConditionTemperatureRegister =new int[9];//9 bits

            m_SystemConditionDiodeRegister = new int[2];//2 bits

            m_SystemConditionAnalogPortRegister = new int[1];//1 bit

            m_SystemConditionPowerSupplyRegister = new int[2];//2 bit

            m_SystemConditionCompatibilityRegister = new int[5];//5 bits

            m_SystemConditionSoftwareExceptionRegister = new int[1];//1 bit

            m_SystemEventsConditionRegister = new int[9];//9 bits

            /// Add all to register list
            m_RegisterList = new List<int[]>();

            // Same array objects as the fields, so clearing through the list clears what the
            // properties return.
            m_RegisterList.Add(m_SystemStatus);

            m_RegisterList.Add(m_SerialCommandsRegister);

            m_RegisterList.Add(m_SystemEventsConditionRegister);

            m_RegisterList.Add(m_SystemConditionRegister);

            m_RegisterList.Add(m_SystemOperationConditionRegister);

            m_RegisterList.Add(m_SystemConditionParameterRegister);

            m_RegisterList.Add(m_SystemConditionHeadRegister);

            m_RegisterList.Add(m_SystemConditionTemperatureRegister);

            m_RegisterList.Add(m_SystemConditionDiodeRegister);

            m_RegisterList.Add(m_SystemConditionAnalogPortRegister);

            m_RegisterList.Add(m_SystemConditionPowerSupplyRegister);

            m_RegisterList.Add(m_SystemConditionCompatibilityRegister);

            m_RegisterList.Add(m_SystemConditionSoftwareExceptionRegister);

            // Upper bound on the number of messages one poll can collect; the sum of all
            // description tables is well below it.
            m_ErrorDescriptions = new string[100];
        }
        #endregion Constructor / Destructor

        #region Public methods
        /// <summary>
        /// Function to get all the status and descriptions
        /// </summary>
        /// <param name="theStatus">array of strings to hods all the status</param>
        /// <returns></returns>
        public Result GetAllStatus(out string[] theStatus)
        {
            // Two passes over the shared description buffer: the first counts the non-empty
            // entries so the result has no gaps, the second copies them in order.
            Int32 ltemp = 0;

            string lTempInfo = null;

            string[] lDescription;

            // Every call polls the laser again, so the result never reflects an earlier poll.
            PopulateStatus();

            lDescription = m_ErrorDescriptions;

            /// find length of all the error descriptions
            for (Int32 lCount = 0; lCount < lDescription.Length; lCount++)
            {
                lTempInfo = lDescription[lCount];

                /// if status is not clean then there is a string 
                if (lTempInfo != null && lTempInfo.Length>0)
                    ltemp++;
            }

            /// array which holds all the descriptions
            theStatus = new string[ltemp];

            // Reused as the write index into theStatus for the copy pass.
            ltemp = 0;

            /// copy all the descriptions into the above array
            for (Int32 lCount = 0; lCount < lDescription.Length; lCount++)
            {
                lTempInfo = lDescription[lCount];

                if (lTempInfo == null || lTempInfo.Length <= 0)
                    continue;

                theStatus[ltemp] = lTempInfo;
                ltemp++;
            }

            // Always reports NoError; a failed register read shows up only as missing or wrong
            // messages, not in this result.
            return Result.NoError;
        }

        /// <summary>
        /// Populate all the error messages from the laser status registers.
        /// </summary>
        public void PopulateStatus()
        {
            // Reads the status byte first and uses its bits to decide which further registers are
            // queried. Only bits 2, 3 and 5 of the status byte and bits 0 to 5, 14 and 15 of the
            // system condition register lead to further reads.
            Int32 lCount = 0;

            Int32 lLength = 0;

            string lMessage = null;

            string[] lDescription;

            string lTempInfo;

            /// keep this count to know the number of descriptions 
            /// populated over all
            Int32 lDescriptionTotalCount = 0;

            // Clears the bits and messages of the previous poll; without it a bit that has since
            // cleared would still read as set.
            CleanStatus();

            /// Get the Status Regsiter and populate the status array with the bits
            if (GetStatus(ErrorBytes.SysStatusByte, out aTempResult) != Result.NoError)
                return;

            // Turns the register value into its binary digits, for example 13 becomes "1101", so
            // the string below can be walked digit by digit.
            // aTempResult is an instance field shared by all reads, so one instance must not poll
            // from two threads at once.
            lTempInfo = toBinaryDigits(aTempResult);

            lLength = lTempInfo.Length;

            /// the last digit holds the lowest bit, so the string is read from its end
            for (lCount = 0; lCount < lLength; lCount++)
            {
                // For 1101 the passes see 1, 0, 1, 1, setting bits 0, 2 and 3; the last digit is
                // dropped after each pass.
                if (lTempInfo.EndsWith("1") == true)
                    m_SystemStatus[lCount] = 1;

                lTempInfo = lTempInfo.Substring(0, lTempInfo.Length - 1);
            }

            // The status byte table holds only empty texts, so this step adds no message, though
            // the bits above still gate the reads below.
            GetStatusDescription(ErrorBytes.SysStatusByte, toBinaryDigits(aTempResult), out lDescription);
            for (lCount = 0; lCount < lDescription.Length; lCount++)
            {
                lMessage = lDescription[lCount];
                if (lMessage != null && lMessage.Length > 0)
                {
                    // lDescriptionTotalCount keeps the messages of all registers packed from index
                    // 0 in reading order.
                    m_ErrorDescriptions[lDescriptionTotalCount] = lMessage;
                    lDescriptionTotalCount++;
                }
            }

            /// Check for the operational errors
            GetStatus(ErrorBytes.SysOperationalConditionReg, out aTempResult);
            // The operational condition register is always read once the status byte is read,
            // whatever its bits say.
            lTempInfo = toBinaryDigits(aTempResult);
            lLength = lTempInfo.Length;

            for (lCount = 0; lCount < lLength; lCount++)
            {
                if (lTempInfo.EndsWith("1") == true)
                    m_SystemOperationConditionRegister[lCount] = 1;

                lTempInfo = lTempInfo.Substring(0, lTempInfo.Length - 1);
            }

            GetStatusDescription(ErrorBytes.SysOperationalConditionReg, toBinaryDigits(aTempResult), out lDescription);
            for (lCount = 0; lCount < lDescription.Length; lCount++)
            {
                lMessage = lDescription[lCount];
                if (lMessage != null && lMessage.Length > 0)
                {
                    m_ErrorDescriptions[lDescriptionTotalCount] = lMessage;
                    lDescriptionTotalCount++;
                }
            }

            /// Serial commands register
            if (m_SystemStatus[2] == 1)
            {
                /// get error register and description
                GetStatus(ErrorBytes.SerialCommandsReg, out aTempResult);
                lTempInfo = toBinaryDigits(aTempResult);
                lLength = lTempInfo.Length;
                for (lCount = 0; lCount < lLength; lCount++)
                {
                    if (lTempInfo.EndsWith("1") == true)
                        m_SerialCommandsRegister[lCount] = 1;

                    lTempInfo = lTempInfo.Substring(0, lTempInfo.Length - 1);
                }

                GetStatusDescription(ErrorBytes.SerialCommandsReg, toBinaryDigits(aTempResult), out lDescription);
                for (lCount = 0; lCount < lDescription.Length; lCount++)
                {
                    lMessage = lDescription[lCount];
                    if (lMessage != null && lMessage.Length > 0)
                    {
                        m_ErrorDescriptions[lDescriptionTotalCount] = lMessage;
                        lDescriptionTotalCount++;
                    }
                }
            }

            /// System condition register
            if (m_SystemStatus[3] == 1)
            {
                GetStatus(ErrorBytes.SysConReg, out aTempResult);

                lTempInfo = toBinaryDigits(aTempResult);

                lLength = lTempInfo.Length;

                for (lCount = 0; lCount < lLength; lCount++)
                {
                    if (lTempInfo.EndsWith("1") == true)
                        m_SystemConditionRegister[lCount] = 1;

                    lTempInfo = lTempInfo.Substring(0, lTempInfo.Length - 1);
                }

                GetStatusDescription(ErrorBytes.SysConReg, toBinaryDigits(aTempResult), out lDescription);
                for (lCount = 0; lCount < lDescription.Length; lCount++)
                {
                    lMessage = lDescription[lCount];
                    if (lMessage != null && lMessage.Length > 0)
                    {
                        m_ErrorDescriptions[lDescriptionTotalCount] = lMessage;
                        lDescriptionTotalCount++;
                    }
                }

                /// Check for the parameter set condition
                if (m_SystemConditionRegister[0] == 1)
                {
                    GetStatus(ErrorBytes.SysConParameterSetReg, out aTempResult);
                    lTempInfo = toBinaryDigits(aTempResult);
                    lLength = lTempInfo.Length;

                    for (lCount = 0; lCount < lLength; lCount++)
                    {
                        if (lTempInfo.EndsWith("1") == true)
                            m_SystemConditionParameterRegister[lCount] = 1;

                        lTempInfo = lTempInfo.Substring(0, lTempInfo.Length - 1);
                    }
                }

                /// Check for the head condition
                if (m_SystemConditionRegister[1] == 1)
                {
                    GetStatus(ErrorBytes.SysConditionHeadReg, out aTempResult);
                    lTempInfo = toBinaryDigits(aTempResult);
                    lLength = lTempInfo.Length;

                    for (lCount = 0; lCount < lLength; lCount++)
                    {
                        if (lTempInfo.EndsWith("1") == true)
                            m_SystemConditionHeadRegister[lCount] = 1;

                        lTempInfo = lTempInfo.Substring(0, lTempInfo.Length - 1);
                    }
                }

                /// Check for the Temperature Condition
                if (m_SystemConditionRegister[2] == 1)
                {
                    GetStatus(ErrorBytes.SysConTemperatureControllerReg, out aTempResult);
                    lTempInfo = toBinaryDigits(aTempResult);
                    lLength = lTempInfo.Length;

                    for (lCount = 0; lCount < lLength; lCount++)
                    {
                        if (lTempInfo.EndsWith("1") == true)
                            m_SystemConditionTemperatureRegister[lCount] = 1;

                        lTempInfo = lTempInfo.Substring(0, lTempInfo.Length - 1);
                    }
                }

                /// Check for the Diode Condition
                if (m_SystemConditionRegister[3] == 1)
                {
                    GetStatus(ErrorBytes.SysConDiodeReg, out aTempResult);
                    lTempInfo = toBinaryDigits(aTempResult);
                    lLength = lTempInfo.Length;

                    for (lCount = 0; lCount < lLength; lCount++)
                    {
                        if (lTempInfo.EndsWith("1") == true)
                            m_SystemConditionDiodeRegister[lCount] = 1;

                        lTempInfo = lTempInfo.Substring(0, lTempInfo.Length - 1);
                    }
                }

                /// check for Analog port condition
                if (m_SystemConditionRegister[4] == 1)
                {
                    GetStatus(ErrorBytes.SysConAnalogPortReg, out aTempResult);
                    lTempInfo = toBinaryDigits(aTempResult);
                    lLength = lTempInfo.Length;

                    for (lCount = 0; lCount < lLength; lCount++)
                    {
                        if (lTempInfo.EndsWith("1") == true)
                            m_SystemConditionAnalogPortRegister[lCount] = 1;

                        lTempInfo = lTempInfo.Substring(0, lTempInfo.Length - 1);
                    }
                }

                /// check for the power supply condition
                if (m_SystemConditionRegister[5] == 1)
                {
                    GetStatus(ErrorBytes.SysConPowerSupplyReg, out aTempResult);
                    lTempInfo = toBinaryDigits(aTempResult);
                    lLength = lTempInfo.Length;

                    for (lCount = 0; lCount < lLength; lCount++)
                    {
                        if (lTempInfo.EndsWith("1") == true)
                            m_SystemConditionPowerSupplyRegister[lCount] = 1;

                        lTempInfo = lTempInfo.Substring(0, lTempInfo.Length - 1);
                    }
                }

                /// check for compatiability condition 
                if (m_SystemConditionRegister[14] == 1)
                {
                    GetStatus(ErrorBytes.SysConCompatibilityReg, out aTempResult);
                    lTempInfo = toBinaryDigits(aTempResult);
                    lLength = lTempInfo.Length;

                    for (lCount = 0; lCount < lLength; lCount++)
                    {
                        if (lTempInfo.EndsWith("1") == true)
                            m_SystemConditionCompatibilityRegister[lCount] = 1;

                        lTempInfo = lTempInfo.Substring(0, lTempInfo.Length - 1);
                    }
                }

                /// check for software exception condition
                if (m_SystemConditionRegister[15] == 1)
                {
                    GetStatus(ErrorBytes.SysConSoftwareExceptionReg, out aTempResult);
                    lTempInfo = toBinaryDigits(aTempResult);
                    lLength = lTempInfo.Length;

                    for (lCount = 0; lCount < lLength; lCount++)
                    {
                        if (lTempInfo.EndsWith("1") == true)
                            m_SystemConditionSoftwareExceptionRegister[lCount] = 1;

                        lTempInfo = lTempInfo.Substring(0, lTempInfo.Length - 1);
                    }
                }
            }

            /// System Events register
            if (m_SystemStatus[5] != 1)
                return;

            /// get error register and description
            GetStatus(ErrorBytes.SysEventsConditionReg, out aTempResult);
            lTempInfo = toBinaryDigits(aTempResult);
            lLength = lTempInfo.Length;
            for (lCount = 0; lCount < lLength; lCount++)
            {
                if (lTempInfo.EndsWith("1") == true)
                    m_SystemEventsConditionRegister[lCount] = 1;

                lTempInfo = lTempInfo.Substring(0, lTempInfo.Length - 1);
            }

            GetStatusDescription(ErrorBytes.SysEventsConditionReg, toBinaryDigits(aTempResult), out lDescription);
            for (lCount = 0; lCount < lDescription.Length; lCount++)
            {
                lMessage = lDescription[lCount];
                if (lMessage != null && lMessage.Length > 0)
                {
                    m_ErrorDescriptions[lDescriptionTotalCount] = lMessage;
                    lDescriptionTotalCount++;
                }
            }
        }


        /// <summary>
        /// Gets the binary digits of a register value, "0" for a failed read
        /// </summary>
        /// <param name="theValue">value to convert</param>
        /// <returns>Returns the binary digits</returns>
        private string toBinaryDigits(int theValue)
        {
            if (theValue < 0)
                return "0";

            return Convert.ToString(theValue, 2);
        }

        /// <summary>
        /// Function to clean all the status registers
        /// </summary>
        /// <returns>Returns the result</returns>
        public Result CleanStatus()
        {
            // Each register and the message buffer are zeroed in place; the arrays themselves are
            // kept.
            try
            {
                /// loop each register and clean it
                foreach (int[] lRegister in m_RegisterList)
                    Array.Clear(lRegister, 0, lRegister.Length);
                
                Array.Clear(m_ErrorDescriptions, 0, m_ErrorDescriptions.Length);
            }
            catch
            {
                // Reported as AxisIsNotInitialized; PopulateStatus ignores this result.
                return Result.AxisIsNotInitialized;
            }

            return Result.NoError;
        }

        /// <summary>
        /// Function to get the status description based on the error byte and register
        /// </summary>
        /// <param name="theType">Error byte of the enum</param>
        /// <param name="theRegister">value of the register</param>
        /// <param name="theDescription">Description returned as areay</param>
        /// <returns>Retunrs the result</returns>
        public Result GetStatusDescription(ErrorBytes theType,string theRegister,out string[] theDescription)
        {
            /// some intial variables
            Int32 lCount = 0;

             string[] lErrors;

             string[] lDescription0;

             string[] lDescription1;

             string[] lDescription2;

             string[] lDescription3;

             string[] lDescription4;

             string[] lDescription5;

             string[] lDescription6;

             string[] lDescription7;

             string[] lDescription8;

             string[] lDescription9;

             string[] lDescription10;

             string[] lDescription11;

            /// without a register value no description can be calculated
            if (theRegister == null)
            {
                theDescription = new string[0];
                return Result.InvalidParameter;
            }

            if (theRegister.Length == 0)
            {
                theDescription = new string[0];
                return Result.InvalidParameter;
            }

            /// one description entry per bit of the register
            theDescription = new string[theRegister.Length];

            /// get the description
            switch (theType)
            {
                // Every text in this table is empty, so set bits of the system condition register
                // produce no message.
                case ErrorBytes.SysConReg:
                    lErrors = new string[16];

                    lErrors[0] = "";

                    lErrors[1] = "";

                    lErrors[2] = "";

                    lErrors[3] = "";

                    lErrors[4] = "";

                    lErrors[5] = "";

                    lErrors[6] = "";

                    lErrors[7] = "";

                    lErrors[8] = "";

                    lErrors[9] = "";

                    lErrors[10] = "";

                    lErrors[11] = "";

                    lErrors[12] = "";

                    lErrors[13] = "";

                    lErrors[14] = "";

                    lErrors[15] = "";

                    break;
                // Each table index is a bit number; an empty text marks a bit that produces no
                // message.
                case ErrorBytes.SysEventsConditionReg:

                    /// initiate the local string with 9 elements
                    lDescription0 = new string[9];
                    /// set the defult description for each error 
                    lDescription0[0] = "init initial laser power higher than actual laser power.";

                    lDescription0[1] = "";

                    lDescription0[2] = "hmc - spatial filter feedback limit reached.";

                    lDescription0[3] = "hmc - beam quality factor exceeded.";

                    lDescription0[4] = "fl modulation - transmission factor exceeded.";

                    lDescription0[5] = "st exceeded.";

                    lDescription0[6] = "";

                    lDescription0[7] = "";

                    lDescription0[8] = "";

                    lErrors = lDescription0;
                    break;

                case ErrorBytes.SerialCommandsReg:
                    lDescription1 = new string[4];
                    lDescription1[0] = "command is not allowed.";

                    lDescription1[1] = "command arguments are false.";

                    lDescription1[2] = "communication error: lrc-error.";

                    lDescription1[3] = "command is too long - line too long.";

                    lErrors = lDescription1;

                    break;
                case ErrorBytes.SysConditionHeadReg:

                    /// initiate the local string with 9 elements
                    lDescription2 = new string[9];

                    /// set the defult description for each error 
                    lDescription2[0] = "shutter is firing.";

                    lDescription2[1] = "shutter limit switches changed during firing.";

                    lDescription2[2] = "diode temperature changed during firing.";

                    lDescription2[3] = "";

                    lDescription2[4] = "";

                    lDescription2[5] = "";

                    lDescription2[6] = "";

                    lDescription2[7] = "";

                    lDescription2[8] = "";

                    lErrors = lDescription2;

                    break;
                case ErrorBytes.SysStatusByte:
                    lDescription3 = new string[8];
                    lDescription3[0] = "";

                    lDescription3[1] = "";

                    lDescription3[2] = "";

                    lDescription3[3] = "";

                    lDescription3[4] = "";

                    lDescription3[5] = "";

                    lDescription3[6] = "";

                    lDescription3[7] = "";

                    lErrors = lDescription3;

                    break;
                case ErrorBytes.SysConTemperatureControllerReg:

                    /// initiate the local string with 9 elements
                    lDescription4 = new string[9];

                    /// set the defult description for each error 
                    lDescription4[0] = "mainboard temperature higher than defined limit.";

                    lDescription4[1] = "";

                    lDescription4[2] = "diode temperature extreme low.";

                    lDescription4[3] = "diode temperature initial running phase not finished.";

                    lDescription4[4] = "diode temperature higher than defined limit.";

                    lDescription4[5] = "";

                    lDescription4[6] = "";

                    lDescription4[7] = "";

                    lDescription4[8] = "";

                    lErrors = lDescription4;

                    break;
                case ErrorBytes.SysConSoftwareExceptionReg:

                    /// initiate the local string with 1 element
                    lDescription5 = new string[1];
                    lDescription5[0] = "software condition: error exception.";

                    lErrors = lDescription5;

                    break;

                case ErrorBytes.SysOperationalConditionReg:

                    /// initiate the local string with 16 elements
                    lDescription6 = new string[16];

                    /// set the defult description for each error 
                    lDescription6[0] = "diode amplifier off.";

                    lDescription6[1] = "shutter off.";

                    lDescription6[2] = "";

                    lDescription6[3] = "already activated.";

                    lDescription6[4] = "";

                    lDescription6[5] = "fl modulation disabled.";

                    lDescription6[6] = "";

                    lDescription6[7] = "";

                    lDescription6[8] = "";

                    lDescription6[9] = "";

                    lDescription6[10] = "";

                    lDescription6[11] = "";

                    lDescription6[12] = "";

                    lDescription6[13] = "";

                    lDescription6[14] = "";

                    lDescription6[15] = "";

                    lErrors = lDescription6;
                    break;
                case ErrorBytes.SysConDiodeReg:

                    /// initiate the local string with 2 elements
                    lDescription7 = new string[2];
                    /// set the defult description for each error 
                    lDescription7[0] = "no shutter pulse was fired during modulation but fl modulation is on.";

                    lDescription7[1] = "laser power exceptions.";

                    lErrors = lDescription7;
                    break;

                case ErrorBytes.SysConCompatibilityReg:

                    /// initiate the local string with 5 elements
                    lDescription8 = new string[5];
                    /// set the defult description for each error 			
                    lDescription8[0] = "system software not compatible with system.";

                    lDescription8[1] = "";

                    lDescription8[2] = "";

                    lDescription8[3] = "";

                    lDescription8[4] = "";

                    lErrors = lDescription8;
                    break;
                case ErrorBytes.SysConParameterSetReg:

                    /// initiate the local string with 12 elements
                    lDescription9 = new string[12];
                    /// set the defult description for each error 
                    lDescription9[0] = "system parameter error.";

                    lDescription9[1] = "storage typ cannot be accessed: no eeprom availlable.";

                    lDescription9[2] = "";

                    lDescription9[3] = "";

                    lDescription9[4] = "";

                    lDescription9[5] = "";

                    lDescription9[6] = "";

                    lDescription9[7] = "";

                    lDescription9[8] = "";

                    lDescription9[9] = "";

                    lDescription9[10] = "";

                    lDescription9[11] = "";

                    lErrors = lDescription9;

                    break;
                case ErrorBytes.SysConPowerSupplyReg:

                    /// initiate the local string with 2 elements
                    lDescription10 = new string[2];
                    /// set the defult description for each error 
                    lDescription10[0] = "power supply error";

                    lDescription10[1] = "";

                    lErrors = lDescription10;
                    break;
                case ErrorBytes.SysConAnalogPortReg:

                    /// initiate the local string with 1 elements
                    lDescription11 = new string[1];
                    /// set the defult description for each error 
                    lDescription11[0] = "limits for the analog port are exceeded.";

                    lErrors = lDescription11;
                    break;
                // An empty table here means any set bit of such a register would index past
                // lErrors in the loop below.
                default:
                    /// no descriptions are known for this register
                    lErrors = new string[0];
                    break;
            }

            /// the last digit of the register is the lowest bit; for each bit that
            /// is 1 the matching description is taken, all others stay empty
            for (lCount = 0; theRegister.Length > 0; lCount++)
            {
                // Example: for "110" bit 0 is skipped and the texts for bits 1 and 2 are copied.
                if (theRegister.Substring(theRegister.Length - 1, 1) == "1")
                    theDescription[lCount] = lErrors[lCount];

                // The loop ends when the string is used up, so lCount ends equal to the original
                // digit count.
                theRegister = theRegister.Substring(0, theRegister.Length - 1);
            }

            return Result.NoError;
        }

        /// <summary>
        /// Function to get the status register for Beam Explorer
        /// </summary>
        /// <param name="theType">Error Byte enum type</param>
        /// <param name="theCommandResponse">result of the command is stored in here</param>
        /// <returns>Returns the reesult of the command</returns>
        public Result GetStatus(ErrorBytes theType, out int theCommandResponse)
        {
            Result lResult = Result.NoError;

            // The default branch sits in the middle of the switch; C# matches by value, so its
            // place does not affect the named cases.
            switch (theType)
            {
                case ErrorBytes.SysConditionHeadReg:
                    lResult = sendLaserControllerCommand(@"print registers SysConditionHeadReg", out theCommandResponse);
                    break;
                case ErrorBytes.SysConSoftwareExceptionReg:
                    lResult = sendLaserControllerCommand(@"print registers SysConSoftwareExceptionReg", out theCommandResponse);
                    break;
                default:
                    // An unknown register gives -1 with InvalidParameter, and no command is sent.
                    lResult = Result.InvalidParameter;
                    theCommandResponse = -1;
                    break;
                case ErrorBytes.SerialCommandsReg:
                    lResult = sendLaserControllerCommand(@"print registers SerialCommandsReg", out theCommandResponse);
                    break;
                case ErrorBytes.SysEventsConditionReg:
                    lResult = sendLaserControllerCommand(@"print registers SysEventsConditionReg", out theCommandResponse);
                    break;
                case ErrorBytes.SysConAnalogPortReg:
                    lResult = sendLaserControllerCommand(@"print registers SysConAnalogPortReg", out theCommandResponse);
                    break;
                case ErrorBytes.SysConParameterSetReg:
                    lResult = sendLaserControllerCommand(@"print registers SysConParameterSetReg", out theCommandResponse);
                    break;
                case ErrorBytes.SysConPowerSupplyReg:
                    lResult = sendLaserControllerCommand(@"print registers SysConPowerSupplyReg", out theCommandResponse);
                    break;
                case ErrorBytes.SysConCompatibilityReg:
                    lResult = sendLaserControllerCommand(@"print registers SysConCompatibilityReg", out theCommandResponse);
                    break;
                case ErrorBytes.SysConReg:
                    lResult = sendLaserControllerCommand(@"print registers SysConReg", out theCommandResponse);
                    break;
                case ErrorBytes.SysStatusByte:
                    // The status byte is requested under the name Status; all other registers are
                    // requested by their own names.
                    lResult = sendLaserControllerCommand(@"print registers Status", out theCommandResponse);
                    break;
                case ErrorBytes.SysConTemperatureControllerReg:
                    lResult = sendLaserControllerCommand(@"print registers SysConTemperatureControllerReg", out theCommandResponse);
                    break;
                case ErrorBytes.SysOperationalConditionReg:
                    lResult = sendLaserControllerCommand(@"print registers SysOperationalConditionReg", out theCommandResponse);
                    break;
                case ErrorBytes.SysConDiodeReg:
                    lResult = sendLaserControllerCommand(@"print registers SysConDiodeReg", out theCommandResponse);
                    break;
            }

            return lResult;
        }

        /// <summary>
        /// Get the response after sending the command to laser.
        /// </summary>
        /// <param name="theCommand">Command to laser</param>
        /// <param name="theResponse">Response from the laser</param>
        /// <returns></returns>
        private Result sendLaserControllerCommand(string theCommand, out int theResponse)
        {
            string lResponse = null;
            Result lResult;

            // Preset so that every early return leaves -1 as the response.
            theResponse = -1;

            /// send the command to the laser through the scripting interface
            m_Pritalio.MotionIO.PutScriptCommand(string.Format(theCommand, new object[0]));

            // The reply is read after the command is sent; the read itself synchronizes the
            // machine first.
            lResult = readRegisterResponse(out lResponse);

            if (lResult == Result.NoError)
            {
                try
                {
                    /// trim the byte at the beginning of the response
                    if (lResponse.StartsWith("") == true)
                        lResponse = lResponse.Substring(1);

                    /// trim the byte at the end of the response
                    if (lResponse.EndsWith("") == true)
                        lResponse = lResponse.Substring(0, lResponse.Length - 1);

                    // Convert.ToInt32 throws for an empty or non-numeric reply, which becomes
                    // ValueSetError with -1.
                    theResponse = Convert.ToInt32(lResponse);
                }
                catch
                {
                    theResponse = -1;

                    return Result.ValueSetError;
                }
            }
            /// error while trying to get the response from laser
            else
                return lResult;

            return Result.NoError;
        }

        /// <summary>
        /// Reads the response of the last script command from MotionIO.
        /// The response is requested up to five times until a valid one is received.
        /// </summary>
        /// <param name="theResponse">value returned from the operation</param>
        /// <returns>Returns the result</returns>
        Result readRegisterResponse(out string theResponse)
        {
            Result lResult;

            Result lScriptResult;

            string lResponse = string.Empty;

            Int32 lCount = 0;

            // Synchronizes before the first read; if that fails no reply is read and the response
            // is empty.
            lResult = m_Pritalio.SynchronizeMachine();

            if (lResult != Result.NoError)
            {
                theResponse = "";
                return lResult;
            }

            // At most five tries with 100 ms between them, so about half a second at most before
            // it gives up.
            for (lCount = 0; lCount < 5; lCount++)
            {
                lScriptResult = m_Pritalio.MotionIO.GetScriptResponse(ref lResponse);

                lResult = m_Pritalio.SynchronizeMachine();

                // A reply counts only when it is non-empty and both the read and the
                // synchronization after it succeed.
                if (!string.IsNullOrEmpty(lResponse) && lScriptResult == Result.NoError && lResult == Result.NoError)
                    break;

                // An unaccepted reply is dropped, so after five failed tries the response is
                // empty.
                lResponse = string.Empty;

                Thread.Sleep(100);
            }

            theResponse = lResponse;

            // Returns NoError even when no reply was accepted; the empty response then fails to
            // parse in sendLaserControllerCommand and comes back as ValueSetError.
            return Result.NoError;
        }
        #endregion Public methods

        #region Public enumerations

        /// <summary>
        /// Enum of the error bytes
        /// </summary>
        public enum ErrorBytes
        {
            /// <summary>
            /// Status of the System register
            /// </summary>
            SysStatusByte,
            /// <summary>
            /// Status of the Serial Commands Register
            /// </summary>
            SerialCommandsReg,
            /// <summary>
            /// Status of the System Condition Register 
            /// </summary>
            SysConReg,
            /// <summary>
            /// Status of the System Events Condition register
            /// </summary>
            SysEventsConditionReg,
            /// <summary>
            /// Status of the Operational System condition register 
            /// </summary>
            SysOperationalConditionReg,
            /// <summary>
            /// Status of the System condition parameter register
            /// </summary>
            SysConParameterSetReg,
            /// <summary>
            /// Status of the System Condition head Register
            /// </summary>
            SysConditionHeadReg,
            /// <summary>
            /// Status of the System Condition power supply
            /// </summary>
            SysConPowerSupplyReg,
            /// <summary>
            /// Status of the System Condition Temperature Register
            /// </summary>
            SysConTemperatureControllerReg,
            /// <summary>
            /// Status of the Analog Ports register 
            /// </summary>
            SysConAnalogPortReg,
            /// <summary>
            /// Status of the System Condition Diode Register
            /// </summary>
            SysConDiodeReg,
            /// <summary>
            /// Status of the System Condition Compability Register
            /// </summary>
            SysConCompatibilityReg,
            /// <summary>
            /// Status of the System Condition Software Exception Register
            /// </summary>
            SysConSoftwareExceptionReg
        }
        #endregion Public enumerations
    }
}
