/*
 * Caches version strings read from a Pritalio device and turns them into Result codes. The
 * firmware, extension-board, board and FPGA getters share one pattern. While m_Pritalio reports
 * IsConnected, they call the abstract readVersionFromMachine only when the cached field is empty
 * or equals a particular string from eYIf5BMTNt9E1sp7pC.eddZd7xLc; otherwise they return the
 * cached value. While disconnected, they overwrite the field with another such string.
 * convertVersionToResult then maps the string to a Result, and subclasses supply the
 * device-specific reads, the serial-number handling and the type data that CleanDeviceInfo clears
 * through cleanConnectedTypeInfo.
 */
using System;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.Core.Client.IContracts.Enumerations;
using Result = GALDELIO.Core.Client.IContracts.Enumerations.Result;
using eFA9rssiBlScN2ilnW;

namespace GALDELIO.Pritalio.Machines.Machine.DeviceInfoControlling
{
    public abstract class DeviceInfo
    {
        public const string Version_Unknown = "Unknown";
        public const string Version_NoConnection = "No Device Connected";

        /// <summary>
        /// Every version getter reads IsConnected on this, so it must be set before any version is
        /// requested.
        /// </summary>
        protected PritalioController m_Pritalio;

        public PritalioController Pritalio
        {
            get => this.m_Pritalio;
            // Setting a new controller leaves the cached version fields as they are, so values
            // cached earlier are still returned until those fields are emptied.
            set => this.m_Pritalio = value;
        }

        /// <summary>
        /// Version caches. An empty string means "not read yet" and makes the next connected getter
        /// query the device.
        /// </summary>
        protected string m_FirmwareVersion;
        protected string m_ExtensionBoardFirmwareVersion;
        protected string m_FpgaVersion;
        protected string m_BoardVersion;

        public abstract PritalioTypes ConnectedType { get; }
        public abstract bool CanIdentify { get; }
        internal abstract PritalioTypeDescriptionsFromMachine ConnectedTypeDescription { get; }

        protected abstract void cleanConnectedTypeInfo();
        internal abstract Result SetMachineSerialNumber(string theMachineName);
        public abstract Result GetMachineSerialNumber(ref string theMachineName);

        internal abstract void getConfigurationBits(out bool isTooOldForConfigBits, out string theConfigurationBits, out Result theGetScriptResponseConfigBitsResult);
        internal abstract Result getDeviceDescription(out string theDeviceDescription);
        protected abstract Result readVersionFromMachine(SubVersion theVersionDescription, out string theVersion);

        /// <summary>
        /// thePritalio must not be null. Every version getter dereferences it to check IsConnected.
        /// </summary>
        public DeviceInfo(PritalioController thePritalio)
        {
            this.m_Pritalio = thePritalio;
            // Starting from empty caches makes the first connected getter read from the device.
            this.CleanDeviceInfo();
        }

        public string FirmwareVersion
        {
            get
            {
                if (this.m_Pritalio.IsConnected)
                {
                    // The device is queried again only when nothing is cached or the cache holds
                    // the string compared here; any other value is returned without contacting the
                    // device.
                    if (string.IsNullOrEmpty(this.m_FirmwareVersion) || this.m_FirmwareVersion.Equals(eYIf5BMTNt9E1sp7pC.eddZd7xLc(19056)))
                    {
                        this.readVersionFromMachine(SubVersion.V32bit, out this.m_FirmwareVersion);
                    }
                }
                else
                {
                    // While disconnected, every call replaces the cache, so a value read earlier
                    // is lost.
                    this.m_FirmwareVersion = eYIf5BMTNt9E1sp7pC.eddZd7xLc(19014);
                }
                return this.m_FirmwareVersion;
            }
        }
        public string ExtensionBoardFirmwareVersion
        {
            get
            {
                if (this.m_Pritalio.IsConnected)
                {
                    // Same caching rule as FirmwareVersion, with SubVersion.V33bit and its own
                    // compared strings.
                    if (string.IsNullOrEmpty(this.m_ExtensionBoardFirmwareVersion) || this.m_ExtensionBoardFirmwareVersion.Equals(eYIf5BMTNt9E1sp7pC.eddZd7xLc(19140)))
                    {
                        this.readVersionFromMachine(SubVersion.V33bit, out this.m_ExtensionBoardFirmwareVersion);
                    }
                }
                else
                {
                    this.m_ExtensionBoardFirmwareVersion = eYIf5BMTNt9E1sp7pC.eddZd7xLc(19098);
                }
                return this.m_ExtensionBoardFirmwareVersion;
            }
        }

        /// <summary>
        /// reset to default state
        /// </summary>
        public void CleanDeviceInfo()
        {
            // Emptying these fields forces the next connected getter to query the device again.
            this.m_FirmwareVersion = String.Empty;
            this.m_BoardVersion = String.Empty;
            this.m_FpgaVersion = String.Empty;
            // Lets the subclass drop its own connected-type data in the same reset.
            this.cleanConnectedTypeInfo();
        }

        /// <summary>
        /// are at least the defined inside theVersion beeing mentioned version numbers
        /// </summary>
        /// <param name="theVersion"></param>
        /// <param name="isNewer"></param>
        /// <returns></returns>
        public Result CheckFirmwareNewerThan(string theVersion, out bool isNewer)
        {
            Result theResult = Result.SUCCESS;
            try
            {
                string[] arrData1;
                string[] arrData2;

                int[] compVersion = new int[4];
                int[] curVersion = new int[4];
                string curFirmwarePart;
                Int32 updFirmwarePart;
                Int32 curFirmwareNumber;
                Int32 lCnt;
                Int32 lCntVersion;

                isNewer = false;
                // Reading the property may query the device. If m_Pritalio is null, it throws and
                // control goes to the catch below.
                curFirmwarePart = this.FirmwareVersion;

                // A null theVersion throws here, so the method returns DEVICE_COMMAND_ERROR with
                // isNewer false.
                arrData1 = theVersion.Split('.');
                    //Versionsangaben einlesen
                for (lCntVersion = 0; lCntVersion < 4; lCntVersion++)
                {
                    compVersion[lCntVersion] = 0;

                    // Missing or non-numeric parts, including values too large for Int32, count as
                    // 0: "2.5" becomes [2,5,0,0] and "2.x.1" becomes [2,0,1,0].
                    if (lCntVersion < arrData1.Length && Int32.TryParse(arrData1[lCntVersion], out updFirmwarePart))
                    {
                        compVersion[lCntVersion] = updFirmwarePart;
                    }
                }

                if (string.IsNullOrEmpty(curFirmwarePart))
                {
                    // isNewer keeps the false it was given above.
                    theResult = Result.DEVICE_IDENTIFIER_NOT_READABLE;
                }
                else
                {
                    arrData2 = curFirmwarePart.Split('.');
                    //Versionsangaben von Maschine einlesen
                    for (lCnt = 0; lCnt < 4; lCnt++)
                    {
                        curVersion[lCnt] = 0;

                        if (lCnt < arrData2.Length && Int32.TryParse(arrData2[lCnt], out curFirmwareNumber))
                        {
                            curVersion[lCnt] = curFirmwareNumber;
                        }
                    }

                    isNewer = true;
                    for (lCntVersion = 0; lCntVersion < 4; lCntVersion++)
                    {
                        // The first part that differs decides. Against "2.5", firmware "2.5.1"
                        // gives true at the third part, and "2.4.9" gives false at the second.
                        if (curVersion[lCntVersion] > compVersion[lCntVersion])
                        {
                            isNewer = true;
                            break;
                        }
                        else if (curVersion[lCntVersion] < compVersion[lCntVersion])
                        {
                            isNewer = false;
                            break;
                        }
                    }
                }
            }
            catch (Exception)
            {
                isNewer = false;
                theResult = Result.DEVICE_COMMAND_ERROR;
            }

            return theResult;
        }

        public Result GetFirmwareVersion(out string theVersion)
        {
            theVersion = this.FirmwareVersion;
            // The Result depends only on the string, so a connected device whose read left the
            // field empty still yields DEVICE_NOT_CONNECTED.
            return DeviceInfo.convertVersionToResult(theVersion);
        }
        public Result GetExtensionBoardFirmwareVersion(out string theVersion)
        {
            theVersion = this.ExtensionBoardFirmwareVersion;
            return DeviceInfo.convertVersionToResult(theVersion);
        }

        private static Result convertVersionToResult(object theVersion)
        {
            // Null or empty is checked first, so the Equals calls below never run on null. A
            // string that matches neither compared value counts as SUCCESS.
            if (string.IsNullOrEmpty(theVersion as string))
            {
                return Result.DEVICE_NOT_CONNECTED;
            }
            if (theVersion.Equals(eYIf5BMTNt9E1sp7pC.eddZd7xLc(19182)))
            {
                return Result.DEVICE_IDENTIFIER_NOT_READABLE;
            }
            if (theVersion.Equals(eYIf5BMTNt9E1sp7pC.eddZd7xLc(19224)))
            {
                return Result.INVALID_DEVICE_IDENTIFIER;
            }
            return Result.SUCCESS;
        }

        /// <summary>
        /// The incoming value of theVersion is ignored and overwritten. Caching follows the same
        /// rule as FirmwareVersion, using SubVersion.SoftwareBoard.
        /// </summary>
        internal Result GetBoardVersionNumber(ref string theVersion)
        {
            if (this.m_Pritalio.IsConnected)
            {
                if (string.IsNullOrEmpty(this.m_BoardVersion) || this.m_BoardVersion.Equals(eYIf5BMTNt9E1sp7pC.eddZd7xLc(19284)))
                {
                    this.readVersionFromMachine(SubVersion.SoftwareBoard, out this.m_BoardVersion);
                }
            }
            else
            {
                this.m_BoardVersion = eYIf5BMTNt9E1sp7pC.eddZd7xLc(19242);
            }
            theVersion = this.m_BoardVersion;
            return DeviceInfo.convertVersionToResult(theVersion);
        }

        /// <summary>
        /// Same flow as GetBoardVersionNumber, using SubVersion.Fpga and its own compared strings.
        /// </summary>
        internal Result GetFpgaVersionNumber(ref string theVersion)
        {
            if (this.m_Pritalio.IsConnected)
            {
                if (string.IsNullOrEmpty(this.m_FpgaVersion) || this.m_FpgaVersion.Equals(eYIf5BMTNt9E1sp7pC.eddZd7xLc(19368)))
                {
                    this.readVersionFromMachine(SubVersion.Fpga, out this.m_FpgaVersion);
                }
            }
            else
            {
                this.m_FpgaVersion = eYIf5BMTNt9E1sp7pC.eddZd7xLc(19326);
            }
            theVersion = this.m_FpgaVersion;
            return DeviceInfo.convertVersionToResult(theVersion);
        }
    }
}
