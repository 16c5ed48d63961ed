/*
 * Answers identification queries for this controller family without reading anything from the
 * machine. Version reads return a placeholder text, or "VIRTUAL" for the machine type of a virtual
 * controller. Serial-number access and configuration bits report failure. Type and description
 * come from the controller object, and the connected type is only given while the controller is
 * connected. The class holds no fields of its own, so cleanup of connected-type info has nothing
 * to clear.
 */
using System;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;

namespace GALDELIO.Pritalio.Machines.Machine.DeviceInfoControlling
{
    public class DeviceInfo_SMCU2 : DeviceInfo
    {
        public DeviceInfo_SMCU2(PritalioController thePritalio) : base(thePritalio) { }

        public override bool CanIdentify
        {
            get
            {
                // Identification is reported as unavailable regardless of connection state.
                return false;
            }
        }

        protected override Result readVersionFromMachine(SubVersion theVersionDescription, out string theVersion)
        {
            switch (theVersionDescription)
            {
                case SubVersion.MachineType:
                    // Only the MachineType request on a virtual controller yields real text; every
                    // other combination falls through to the same placeholder message.
                    if (m_Pritalio.MachineType == PritalioTypes.VIRTUAL)
                    {
                        theVersion = "VIRTUAL";
                        break;
                    }
                    theVersion = "Not supported by this type of machine.";
                    break;
                default:
                    theVersion = "Not supported by this type of machine.";
                    break;
            }
            // Okay is returned even for the unsupported placeholder, so callers must inspect the
            // string rather than the result to tell the cases apart.
            return Result.Okay;
        }

        public override Result GetMachineSerialNumber(ref String theMachineName)
        {
            return Result.Failed;
        }

        internal override Result SetMachineSerialNumber(String theMachineName)
        {
            return Result.Failed;
        }

        internal override void getConfigurationBits(out bool isTooOldForConfigBits, out String theConfigurationBits, out Result theGetScriptResponseConfigBitsResult)
        {
            // Reports the controller as too old for configuration bits, pairing an empty string
            // with a Failed result.
            isTooOldForConfigBits = true;
            theConfigurationBits = String.Empty;
            theGetScriptResponseConfigBitsResult = Result.Failed;
        }

        public override PritalioTypes ConnectedType
        {
            get
            {
                // While disconnected, UNDEFINED is returned instead of the controller's fixed
                // type.
                if(m_Pritalio.IsConnected)
                {
                    return m_Pritalio.MachineType;
                }
                else
                {
                    return PritalioTypes.UNDEFINED;
                }
            }
        }

        internal override PritalioTypeDescriptionsFromMachine ConnectedTypeDescription
        {
            get
            {
                return PritalioTypeDescriptionsFromMachine.Unknown;
            }
        }

        internal override Result getDeviceDescription(out string theDeviceDescription)
        {
            theDeviceDescription = m_Pritalio.MachineTypeDescription;
            return Result.Okay;
        }

        protected override void cleanConnectedTypeInfo()
        {
            // do nothing
        }
    }
}
