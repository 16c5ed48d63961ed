/*
 * Reports installed memory from a collection of Win32_PhysicalMemory objects that is fetched once,
 * when the class is first used, and shared by every instance. Both getters walk that same
 * collection with a fresh enumerator, dispose it afterwards, and return their results as strings.
 */
using System;
using System.Management;
using System.Runtime.CompilerServices;

namespace GALDELIO.Core.Utility.SystemInfo
{
    public class PhysicalMemory
    {
        static ManagementObjectCollection myCollectionRAM = ObjectCollector.GetManObjCol("Win32_PhysicalMemory");

        public string Capacity
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Summed in bytes across all modules; with an empty collection the total stays 0
                // and the getter returns "0".
                long lRet = 0;

                ManagementObjectCollection.ManagementObjectEnumerator myEnumRAM = myCollectionRAM.GetEnumerator();

                try
                {
                    ManagementObject myObjectRAM;
                    while (myEnumRAM.MoveNext())
                    {
                        myObjectRAM = (ManagementObject)myEnumRAM.Current;
                        // A module that reports no Capacity value adds nothing to the total.
                        if ( null != myObjectRAM.Properties["Capacity"].Value)
                            lRet += Convert.ToInt64(myObjectRAM.Properties["Capacity"].Value.ToString());
                    }
                }
                finally
                {
                    if (myEnumRAM != null)
                        myEnumRAM.Dispose();
                }

                // Integer division truncates: two 8589934592-byte modules give 17179869184 bytes,
                // and any remainder below one ObjectCollector.MiBFactor unit is dropped.
                lRet = lRet / ObjectCollector.MiBFactor;

                return lRet.ToString();
            }
        }

        public string NumberModules
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Counts every entry, including modules whose Capacity is null.
                int Count = 0;
                ManagementObjectCollection.ManagementObjectEnumerator myEnumRAM = myCollectionRAM.GetEnumerator();

                try
                {
                    while (myEnumRAM.MoveNext())
                    {
                        ManagementObject myObjectRAM = (ManagementObject)myEnumRAM.Current;

                        Count++;
                    }
                }
                finally
                {
                    if (myEnumRAM != null)
                        myEnumRAM.Dispose();
                }

                return Count.ToString();
            }
        }
    }
}
