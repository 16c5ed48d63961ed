/*
 * Reads WMI data: one method fetches every instance of a named WMI class, and three readers walk
 * such a collection to return one property value as a string. The value comes from the first
 * instance that has it, from the instance whose identifying property matches a given name, or from
 * the instance at a 1-based position. Readers return null when an argument is null or empty, and
 * String.Empty when no instance gives a non-null value, so callers can tell bad input from an
 * absent value. Each reader disposes its enumerator in a finally block, including on early return.
 */
using System;
using System.Management;
using System.Runtime.CompilerServices;

namespace GALDELIO.Core.Utility.SystemInfo
{
    class ObjectCollector
    {
        /// <summary>
        /// Bytes in one mebibyte (1024 × 1024), for turning byte-sized WMI values into MiB; for
        /// example 2147483648 / MiBFactor = 2048.
        /// </summary>
        internal static long MiBFactor = 1048576;

        /// <summary>
        /// Method to get ManagementObjectCollection
        /// </summary>
        /// <param name="theWin32_Class">string - Win32_classname (Win32_Processor)</param> 
        /// <returns>ManagementObjectCollection</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ManagementObjectCollection GetManObjCol(object theWin32_Class)
        {
            // A null or empty class name yields null instead of a query, and a non-string argument
            // makes the cast throw.
            if (String.IsNullOrEmpty((string)theWin32_Class)) return null;
            ManagementClass oMClass = new ManagementClass((string)theWin32_Class);
            // Returns all instances of the class in the default scope; this is the collection the
            // getProperty overloads and getCOMPortProperty take.
            return oMClass.GetInstances();
        }

        /// <summary>
        /// Method to get a property value
        /// </summary>
        /// <param name="theCollection">ManagementObjectCollection</param>
        /// <param name="theProperty">string - Win32_Property (CurrentClockSpeed)</param> 
        /// <returns>string - Result</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static String getProperty(object theCollection, object theProperty)
        {
            // These casts throw InvalidCastException if the arguments are not a collection and a
            // string.
            if ((ManagementObjectCollection)theCollection == null) return null;
            if (String.IsNullOrEmpty((string)theProperty)) return null;

            if (theCollection != null)
            {
                ManagementObjectCollection.ManagementObjectEnumerator oEnum = ((ManagementObjectCollection)theCollection).GetEnumerator();

                try
                {
                    // Stops at the first instance whose property is non-null and skips the rest,
                    // so with values null, "2400", "3000" the result is "2400".
                    while (oEnum.MoveNext())
                    {
                        ManagementObject objManObj = (ManagementObject)oEnum.Current;

                        if (objManObj.Properties[(string)theProperty].Value != null)
                        {
                            return objManObj.Properties[(string)theProperty].Value.ToString();
                        };
                    }
                }
                finally
                {
                    if (oEnum != null)
                        ((IDisposable)oEnum).Dispose();
                }
            }
            // Reached when the collection is empty or every instance has a null value.
            return String.Empty;

        }


        /// <summary>
        /// Method to get a property value on specified ManagementObject
        /// </summary>
        /// <param name="theCollection">ManagementObjectCollection</param>
        /// <param name="theProperty">Win32_Property (CurrentClockSpeed)</param>
        /// <param name="theManObjName">Win32_ManagementObjectName (DeviceID)</param>
        /// <returns>Result</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static String getProperty(object theCollection, object theProperty,object theManObjName)
        {
            if ((ManagementObjectCollection)theCollection == null) return null;
            if (String.IsNullOrEmpty((string)theProperty)) return null;
            if (String.IsNullOrEmpty((string)theManObjName)) return null;

            if (theCollection != null)
            {
                ManagementObjectCollection.ManagementObjectEnumerator oEnum = ((ManagementObjectCollection)theCollection).GetEnumerator();

                try
                {
                    while (oEnum.MoveNext())
                    {
                        ManagementObject ManObj = (ManagementObject)oEnum.Current;

                        // Only instances whose first looked-up property is set are compared; a
                        // second looked-up property is then matched to theManObjName by exact,
                        // case-sensitive string equality.
                        if (ManObj.Properties[global::ResourceStrings.StringLookup.eddZd7xLc(14190)].Value != null)
                        {
                            if (ManObj.Properties[global::ResourceStrings.StringLookup.eddZd7xLc(14202)].Value.ToString() == (string)theManObjName)
                            {
                                // A match with a null value does not return; the loop moves on, so
                                // a later matching instance can still supply the value.
                                if (ManObj.Properties[(string)theProperty].Value != null)
                                {
                                    return ManObj.Properties[(string)theProperty].Value.ToString();
                                }
                            }
                        }
                    }
                }
                finally
                {
                    if (oEnum != null)
                        ((IDisposable)oEnum).Dispose();
                }
            }
            return String.Empty;

        }

        /// <summary>
        /// Method to get a property value for COM port on ManagementObject
        /// </summary>
        /// <param name="theCollection">ManagementObjectCollection</param>
        /// <param name="theCOMNumber">uint - COM Number</param>
        /// <param name="theProperty">string - Win32_Property (CurrentClockSpeed)</param>
        /// <returns>string = Result</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static String getCOMPortProperty(object theCollection, uint theCOMNumber, object theProperty)
        {
            // If index is 0, return  
            if (theCOMNumber < 1) return null;

            // If theCollection is null, return
            if ((ManagementObjectCollection)theCollection == null) return null;

            if (String.IsNullOrEmpty((string)theProperty)) return null;

            // The position counter is 1-based to match theCOMNumber and rises for every instance,
            // so a theCOMNumber of 3 selects the third instance in enumeration order.
            int iCOMNum = 1;
            String strVal = String.Empty;

            if (theCollection != null)
            {
                ManagementObjectCollection.ManagementObjectEnumerator oEnum = ((ManagementObjectCollection)theCollection).GetEnumerator();

                try
                {
                    while (oEnum.MoveNext())
                    {
                        ManagementObject oMngtObj = (ManagementObject)oEnum.Current;
                        if (iCOMNum == (long)theCOMNumber)
                        {
                            //  Check if the property contains a string, if yes return the value.
                            if (oMngtObj.Properties[(string)theProperty].Value != null)
                            {
                                strVal = oMngtObj.Properties[(string)theProperty].Value.ToString();
                                return strVal;
                            }
                        }
                        // Count up the Number
                        iCOMNum++;
                    }
                }
                finally
                {
                    if (oEnum != null)
                        ((IDisposable)oEnum).Dispose();
                }
            }
            // Returned when theCOMNumber is larger than the instance count or the selected
            // instance's property is null.
            return String.Empty;
        }
    }
}
