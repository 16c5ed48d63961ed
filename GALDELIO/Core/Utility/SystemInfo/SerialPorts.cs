/*
 * Describes the machine's serial ports from two sources: a shared Win32_SerialPort collection
 * fetched once per type and looked up by index through ObjectCollector, and the registry's
 * SERIALCOMM device map. GetComPortList turns the device map into port numbers.
 * ClearBlockedComPorts uses that list to rebuild the usbser VendorIDs bitmask, keeping only the
 * bits for ports that are currently present, plus the first two.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using System.Management;

namespace GALDELIO.Core.Utility.SystemInfo
{
    public class SerialPorts
    {
        static ManagementObjectCollection myCollectionCOM = ObjectCollector.GetManObjCol("Win32_SerialPort");

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetName(uint theCOMNumber)
        {
            // The index is zero-based into the collection, and any value at or past Count returns
            // an empty string instead of doing a lookup; the two getters below follow the same
            // rule.
            if (theCOMNumber < myCollectionCOM.Count)
                return ObjectCollector.getCOMPortProperty(myCollectionCOM, theCOMNumber, "Name");
            else
                return string.Empty;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetDescription(uint theCOMNumber)
        {
            if (theCOMNumber < myCollectionCOM.Count)
                return ObjectCollector.getCOMPortProperty(myCollectionCOM, theCOMNumber, "Description");
            else
                return string.Empty;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetProviderType(uint theCOMNumber)
        {
            if (theCOMNumber < myCollectionCOM.Count)
                return ObjectCollector.getCOMPortProperty(myCollectionCOM, theCOMNumber, "ProviderType");
            else
                return string.Empty;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IList<int> GetComPortList()
        {
            IList<int> OriginalComPortList = new List<int>();

            RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(@"HARDWARE\DEVICEMAP\SERIALCOMM", false);
            // A missing SERIALCOMM key means no ports are mapped, so the method returns an empty
            // list.
            if (registryKey == null)
                return OriginalComPortList;
            foreach (string oValueName in registryKey.GetValueNames())
            {
                string sValue = ((string)registryKey.GetValue(oValueName)).Trim();

                // The prefix check ignores case, so a value like com3 is accepted; the first three
                // characters are then stripped and the rest is parsed, giving 3.
                if (sValue.StartsWith(@"COM", true, null))
                {

                    int iComPortNumber = Convert.ToInt32(sValue.Remove(0, 3));

                    if (iComPortNumber >= 0)
                    {
                        OriginalComPortList.Add(iComPortNumber);
                    }
                }
            }

            registryKey.Close();


            return OriginalComPortList;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ClearBlockedComPorts()
        {
            RegistryKey registryKey = Registry.LocalMachine.CreateSubKey("SYSTEM\\CurrentControlSet\\Services\\usbser\\Parameters");
            byte[] originalRawValue = (byte[])registryKey.GetValue("VendorIDs");
            if (originalRawValue == null)
            {
                registryKey.Close();
                return;
            }
            byte[] rawValue = new byte[originalRawValue.Length];

            // write the original list of com ports that are allowed to use the GALDELIO devices to the registry
            IList<int> oComPortList = GetComPortList();

            foreach (int iComPorts in oComPortList)
            {
                // Port n maps to bit (n-1)%8 of byte (n-1)/8, so COM10 gives byte 1 with mask 2;
                // ports that fall beyond the stored array are skipped.
                int iByte = (iComPorts - 1) / 8;

                if (iByte >= originalRawValue.Length)
                    continue;

                byte bValue = (byte)Math.Pow(2, (iComPorts - 1) % 8);

                rawValue[iByte] = (byte)(rawValue[iByte] | bValue);
            }

            // The bits for COM1 and COM2 are set whether or not those ports are present, though
            // the mask applied below can still clear them.
            rawValue[0] |= 3;

            // Only bits that are already set in the stored value can survive, so this step never
            // adds a port that was not there before.
            for (int iRaw = 0; iRaw < originalRawValue.Length; iRaw++)
            {
                rawValue[iRaw] &= originalRawValue[iRaw];
            }

            registryKey.SetValue("VendorIDs", rawValue);
        }
    }
}
