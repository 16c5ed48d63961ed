using GALDELIO.Core.Client.IContracts;

namespace GALDELIO.Machines.Pritalio.Machine.DeviceInfoControlling
{
    using Common = GALDELIO.Core.Client.IContracts.Enumerations;

    /// <summary>
    /// Device Info Functionality for V5, V4, S42
    /// </summary>
    public class DeviceInfo_SMCU2 : DeviceInfo
    {
        /// <summary>
        /// c'Tor
        /// </summary>
        /// <param name="thePritalio">the pritalio controller</param>
        public DeviceInfo_SMCU2(PritalioController thePritalio)
            : base(thePritalio)
        {

        }

        /// <summary>
        /// read the version from the attached pritalio and returns it real
        /// </summary>
        /// <param name="theVersionDescription">the version indicator the version is needed for</param>
        /// <param name="theVersion">out parameter the user wants to have the needed version number</param>
        /// <returns>Result telling if the retrieval of the version was succesful</returns>
        protected override Common.Result readVersionFromMachine(Common.SubVersion theVersionDescription, out string theVersion)
        {
            // Only a virtual S62 machine reports an assembly number for the main circuit board;
            // every other sub-version and machine gets the unknown marker.
            if (theVersionDescription == Common.SubVersion.MainCircuitBoardAssemblyNumber && (m_Pritalio is S62PritalioVirtual))
            {
                theVersion = "999.999.999.999";
            }
            else
            {
                theVersion = Version_Unknown;
            }
            // The read is always reported as OK, even when the version is unknown, so callers must
            // check the returned string rather than the result.
            return Common.Result.OK;
        }

        /// <summary>
        /// not implemented
        /// </summary>
        /// <param name="theMachineName">out parameter machine name</param>
        /// <returns>NOT_SUPPORTED</returns>
        public override Common.Result GetMachineSerialNumber(ref string theMachineName)
        {
            return Common.Result.NOT_SUPPORTED;
        }

        /// <summary>
        /// not supported for this device
        /// </summary>
        /// <param name="theMachineName">machine name to set</param>
        /// <returns>NOT_SUPPORTED</returns>
        internal override Common.Result SetMachineSerialNumber(string theMachineName)
        {
            return Common.Result.NOT_SUPPORTED;
        }

        /// <summary>
        /// returns always the same for this class
        /// </summary>
        /// <param name="isTooOldForConfigBits"></param>
        /// <param name="theConfigurationBits"></param>
        /// <param name="theGetScriptResponseConfigBitsResult"></param>
        internal override void getConfigurationBits(out bool isTooOldForConfigBits, out string theConfigurationBits, out int theGetScriptResponseConfigBitsResult)
        {
            // Fixed values: this controller generation is always treated as too old for
            // configuration bits, with an empty bit string and a NOT_SUPPORTED result code.
            isTooOldForConfigBits = true;
            theConfigurationBits = string.Empty;
            theGetScriptResponseConfigBitsResult = (int)Common.Result.NOT_SUPPORTED;
        }
        /// <summary>
        /// Returns the PritalioType which is connected
        /// </summary>
        public override PritalioTypes ConnectedType
        {
            get
            {
                // A disconnected machine reports UNDEFINED instead of the last known machine type.
                if ((!m_Pritalio.IsConnected))
                {
                    return PritalioTypes.UNDEFINED;
                }

                return m_Pritalio.MachineType;
            }
        }

        /// <summary>
        /// Returns the type description from the type vars for the connected machine
        /// </summary>
        internal override PritalioTypeDescriptionsFromMachine ConnectedTypeDescription
        {
            get
            {
                // This generation never reports a type description from the machine, so it is
                // always Unknown.
                return PritalioTypeDescriptionsFromMachine.Unknown;
            }
        }

        /// <summary>
        /// transfers the device description
        /// </summary>
        /// <param name="theDeviceDescription">the out parameter which contains the device description after this method has run</param>
        /// <returns>Result indicating if the method has run successfully</returns>
        internal override Common.Result getDeviceDescription(out string theDeviceDescription)
        {
            // The description is taken from the controller's settings, not read from the device,
            // so this never fails.
            theDeviceDescription = m_Pritalio.MachineTypeDescription;
            return Common.Result.OK;
        }

         /// <summary>
        /// clean the connected machine type and description variables
        /// </summary>
        protected override void cleanConnectedTypeInfo()
        {
            //do nothing in this controller, as this controller is some way hardcoded
        }
    }
}
