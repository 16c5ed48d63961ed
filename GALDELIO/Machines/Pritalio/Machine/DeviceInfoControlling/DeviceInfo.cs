#region Using-Directives

using System;
using GALDELIO.Core.Client;
using GALDELIO.Core.Client.IContracts.Enumerations;
using System.Runtime.CompilerServices;
using GALDELIO.Core.Utility;
using GALDELIO.Machines.Pritalio.Calibration;

#endregion

namespace GALDELIO.Machines.Pritalio.Machine.DeviceInfoControlling
{
   /// <summary>
   /// Base for reading controller firmware, board and FPGA versions; each value is cached and read
   /// again only when empty or after a lost connection.
   /// </summary>
   public abstract class DeviceInfo
   {
      #region CONST-SECTION

      /// <summary>
      /// Sentinel strings stored in the version fields; convertVersionToResult maps them to
      /// GeneralError and NoDeviceAvailable.
      /// </summary>
      public const string Version_Unknown = @"Unknown";
      public const string Version_NoConnection = @"No Device Connected";

      #endregion

      #region FIELD-MEMBERS

      protected PritalioController m_Pritalio;

      protected string m_FirmwareVersion;
      protected string m_FpgaVersion;
      protected string m_BoardVersion;
      #endregion

      #region ABSTRACT-SECTION

      public abstract PritalioTypes ConnectedType
      {
         get;
      }
      internal abstract PritalioTypeDescriptionsFromMachine ConnectedTypeDescription
      {
         get;
      }
      /// <summary>
      /// Clears all descriptions of the connected type.
      /// </summary>
      protected abstract void cleanConnectedTypeInfo();
      /// <summary>
      /// Sets machine serial number 
      /// </summary>
      /// <param name="theMachineName"></param>
      /// <returns></returns>
      internal abstract Result SetMachineSerialNumber(string theMachineName);
      /// <summary>
      /// Gets machine serial number 
      /// </summary>
      /// <param name="theMachineName"></param>
      /// <returns></returns>
      public abstract Result GetMachineSerialNumber(ref string theMachineName);
      /// <summary>
      /// Compatibility mode to old configurations
      /// </summary>
      /// <param name="isTooOldForConfigBits"></param>
      /// <param name="theConfigurationBits"></param>
      internal abstract void getConfigurationBits(out bool isTooOldForConfigBits, out string theConfigurationBits, out int theGetScriptResponseConfigBitsResult);

      /// <summary>
      /// Gets Device description
      /// </summary>
      /// <param name="theDeviceDescription"></param>
      /// <returns></returns>
      internal abstract Result getDeviceDescription(out string theDeviceDescription);

      /// <summary>
      /// Reads the machine version for a given sub version type
      /// </summary>
      /// <param name="theVersionDescription"></param>
      /// <param name="theVersion">The version</param>
      /// <returns></returns>
      protected abstract Result readVersionFromMachine(SubVersion theVersionDescription, out string theVersion);

      #endregion

      #region Constructor

      [MethodImpl(MethodImplOptions.NoInlining)]
      public DeviceInfo(PritalioController thePritalio)
      {
         m_Pritalio = thePritalio;

         // The constructor calls the abstract cleanConnectedTypeInfo through this, so derived
         // overrides run before their own constructors have finished.
         CleanDeviceInfo();
      }
      #endregion

      #region PROPERTY-SECTION
      public PritalioController Pritalio
      {
         [MethodImpl(MethodImplOptions.NoInlining)]
         get { return m_Pritalio; }
         [MethodImpl(MethodImplOptions.NoInlining)]
         set { m_Pritalio = value; }
      }
      public string FirmwareVersion
      {
         [MethodImpl(MethodImplOptions.NoInlining)]
         get
         {
            // The connection check comes first, so a disconnected device always returns the No
            // Device sentinel and never keeps a stale cached version.
            if (!m_Pritalio.IsConnected)
            {
               m_FirmwareVersion = DeviceInfo.Version_NoConnection;
            }
            else if (string.IsNullOrEmpty(m_FirmwareVersion) || (m_FirmwareVersion == DeviceInfo.Version_NoConnection))
            {
               // The return Result is ignored; whatever the read leaves in the out parameter, even
               // null or empty, is cached and returned.
               readVersionFromMachine(SubVersion.FirmwareVersion, out m_FirmwareVersion);
            }
            return m_FirmwareVersion;
         }
      }

      #endregion

      #region METHOD-SECTION

      [MethodImpl(MethodImplOptions.NoInlining)]
      public void CleanDeviceInfo()
      {
         m_FirmwareVersion = string.Empty;
         m_BoardVersion = string.Empty;
         m_FpgaVersion = string.Empty;
         cleanConnectedTypeInfo();
      }
      /// <summary>
      /// <para>Queries and compares firmware version with supplied version string</para>
      /// <para>theVersion must have the following format [Machine version number].[Controller type 1 version number].[Controller type 2 version number].[Firmware build version number]</para>
      /// <para>example: "2.1.10.0"</para>
      /// </summary>
      /// <param name="theVersion">theVersion must have the following format [Machine version number].[Controller type 1 version number].[Controller type 2 version number].[Firmware build version number]  example: "2.1.10.0"</param>
      /// <param name="isNewer">If this parameter returns false, this means also false for too old version, so if you want to execute something you could also execute it for a too old version</param>
      /// <returns></returns>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public Result CheckFirmwareNewerThan(string theVersion, out bool isNewer)
      {
         try
         {
            string firmwareVersion = this.FirmwareVersion;
            // A null theVersion throws here and is turned into ExecutionFailed by the catch below.
            string[] givenVersionNumbers = theVersion.Split('.');

            // When disconnected, the firmware string is the No Device sentinel, not empty; it
            // splits into a single part that fails to parse, so it compares as 0.0.0.0.
            if (string.IsNullOrEmpty(firmwareVersion))
            {
               isNewer = false;
               return Result.BaseMachineVersionNotReadCorrectly;
            }
            string[] localFirmwareVersions = firmwareVersion.Split('.');

            //Parse strings format to ints
            int[] GivenVersions = new int[4];

            // Missing or non-numeric parts count as 0, so "2.1" is compared as 2.1.0.0.
            for (int i = 0; i < 4; i++)
            {
               int version = 0; 
               if (givenVersionNumbers.Length > i && int.TryParse(givenVersionNumbers[i], out version))
               {
                  GivenVersions[i] = version;
               }
               else
               {
                  GivenVersions[i] = 0;
               }
            }
            int[] LocalVersions = new int[4];
            for (int i = 0; i < 4; i++)
            {
               int version = 0;
               if (localFirmwareVersions.Length > i && int.TryParse(localFirmwareVersions[i], out version))
               {
                  LocalVersions[i] = version;
               }
               else
               {
                  LocalVersions[i] = 0;
               }
            }

            //Compare values
            for (int i = 0; i < 4; i++)
            {
               if (LocalVersions[i] > GivenVersions[i])
               {
                  isNewer = true;
                  return Result.OK;
               }
               else if (LocalVersions[i] < GivenVersions[i])
               {
                  isNewer = false;
                  return Result.OK;
               }
            }
            // Equal versions count as newer, so the check is really "newer than or equal to".
            isNewer =  true;
            return Result.OK;
         }
         catch (Exception)
         {
            isNewer = false;
            return Result.ExecutionFailed;
         }
      }
      /// <summary>
      /// Gets a firmware version string
      /// </summary>
      /// <param name="theVersion">
      /// <para>theVersion have the following format [Machine version number].[Controller type 1 version number].[Controller type 2 version number].[Firmware build version number]</para>
      /// <para>example: "2.1.10.0"</para>
      /// </param>
      /// <returns></returns>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public Result GetFirmwareVersion(out string theVersion)
      {
         theVersion = FirmwareVersion;
         return convertVersionToResult(theVersion);
      }

      /// <summary>
      /// Exchanges a version string with a Result
      /// </summary>
      /// <param name="theVersion"></param>
      /// <returns></returns>
      [MethodImpl(MethodImplOptions.NoInlining)]
      private static Result convertVersionToResult(string theVersion)
      {
         // An empty or null string means the read failed, as opposed to the two sentinels below.
         if (String.IsNullOrEmpty(theVersion))
         {
            return Result.VersionReadingFails;
         }
         if (theVersion == Version_NoConnection)
         {
            return Result.NoDeviceAvailable;
         }
         if (theVersion == Version_Unknown)
         {
            return Result.GeneralError;
         }
         else
         {
            return Result.OK;
         }
      }
      /// <summary>
      /// Returns board version
      /// </summary>
      /// <param name="theVersion"></param>
      /// <returns></returns>
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal Result GetBoardVersionNumber(ref string theVersion)
      {
         // Same caching rule as FirmwareVersion: a disconnected device overwrites the cache, and a
         // reconnect triggers a fresh read.
         if (!m_Pritalio.IsConnected)
         {
            m_BoardVersion = DeviceInfo.Version_NoConnection;
         }
         else if (string.IsNullOrEmpty(m_BoardVersion) || (m_BoardVersion == Version_NoConnection))
         {
            // The read result is ignored; only the stored string decides what
            // convertVersionToResult returns.
            readVersionFromMachine(SubVersion.BoardVersion, out m_BoardVersion);
         }
         theVersion = m_BoardVersion;
         return convertVersionToResult(theVersion);
      }
      /// <summary>
      /// Returns FPGA version
      /// </summary>
      /// <param name="theVersion"></param>
      /// <returns></returns>
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal Result GetFpgaVersionNumber(ref string theVersion)
      {
            if (!m_Pritalio.IsConnected)
            {
                m_FpgaVersion = DeviceInfo.Version_NoConnection;
            }
            else if (string.IsNullOrEmpty(m_FpgaVersion) || (m_FpgaVersion == Version_NoConnection))
            {
                readVersionFromMachine(SubVersion.FpgaVersion, out m_FpgaVersion);
            }
            theVersion = m_FpgaVersion;
            return convertVersionToResult(theVersion);
      }
      #endregion
   }
}
