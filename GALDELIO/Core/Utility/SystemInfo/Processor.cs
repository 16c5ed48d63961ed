/*
 * Reads processor details from the WMI Win32_Processor class and exposes each one as a string
 * property. All Processor instances share one static, lazily loaded collection. Each getter checks
 * CollectionCPU, then passes the collection and one WMI property name to
 * ObjectCollector.getProperty. No call order is needed, because the first property read runs the
 * query. Any failure gives an empty string instead of an exception, so callers cannot tell a
 * missing value from a failed query.
 */
using System;
using System.Management;
using System.Windows.Forms;

namespace GALDELIO.Core.Utility.SystemInfo
{
    public class Processor
    {
        #region <= Fields <=

        /// <summary>
        /// This field is static, so one successful query is reused by every instance; null means it
        /// has not loaded yet or the last attempt failed.
        /// </summary>
        private static ManagementObjectCollection myCollectionCPU;

        #endregion

        #region <= Properties <=

        /// <summary>
        /// While the field is null, each access retries the query; once a query succeeds, the same
        /// collection is returned from then on.
        /// </summary>
        internal static ManagementObjectCollection CollectionCPU
        {
            get
            {
                if (myCollectionCPU == null)
                {
                    try
                    {
                        myCollectionCPU = Core.Utility.SystemInfo.ObjectCollector.GetManObjCol("Win32_Processor");
                    }
                    catch
                    {
                        // A thrown query leaves the field null, so the next access tries again
                        // instead of caching the failure.
                        myCollectionCPU = null;
                    }
                }
                return myCollectionCPU;
            }
        }

        /// <summary>
        /// gets the name of the selected processor
        /// </summary>
        public string Name
        {
            get
            {
                // Every getter below follows this pattern: start empty, fetch only when the
                // collection loaded, and fall back to empty if the lookup throws. For example,
                // with WMI unavailable, CollectionCPU is null and the getter returns an empty
                // string.
                string name = string.Empty;
                try
                {
                    if (CollectionCPU != null)
                    {
                        // This reads the WMI SystemName value, not the Win32_Processor Name value.
                        name = ObjectCollector.getProperty(CollectionCPU, "SystemName");
                    }
                }
                catch
                {
                    name = string.Empty;
                }
                return name;
            }
        }

        /// <summary>
        /// gets the right manufacturer of the processor
        /// </summary>
        public string Manufacturer
        {
            get
            {
                string manufacturer = string.Empty;
                try
                {
                    if (CollectionCPU != null)
                    {
                        manufacturer = ObjectCollector.getProperty(CollectionCPU, "Manufacturer");
                    }
                }
                catch
                {
                    manufacturer = string.Empty;
                }
                return manufacturer;
            }
        }

        /// <summary>
        /// gets the processor type
        /// </summary>
        public string Type
        {
            get
            {
                string type = string.Empty;
                try
                {
                    if (CollectionCPU != null)
                    {
                        // ProcessorType is a numeric WMI code, so it comes back as the text of
                        // that number.
                        type = ObjectCollector.getProperty(CollectionCPU, "ProcessorType");
                    }
                }
                catch
                {
                    type = string.Empty;
                }
                return type;
            }
        }

        /// <summary>
        /// gets the number of cores of the proccessor
        /// </summary>
        public string NumberOfCores
        {
            get
            {
                string numberOfCores = string.Empty;
                try
                {
                    if (CollectionCPU != null)
                    {
                        // Numeric WMI values come back as text, e.g. a four-core processor gives
                        // "4", so callers must parse it and handle the empty fallback.
                        numberOfCores = ObjectCollector.getProperty(CollectionCPU, "NumberOfCores");
                    }
                }
                catch
                {
                    numberOfCores = string.Empty;
                }
                return numberOfCores;
            }
        }


        /// <summary>
        /// gets the maximum clock frequence of the processor
        /// </summary>
        public string ClockFrequency
        {
            get
            {
                string clockFrequency = string.Empty;
                try
                {
                    if (CollectionCPU != null)
                    {
                        // WMI reports MaxClockSpeed in megahertz, so "3600" means 3.6 GHz.
                        clockFrequency = ObjectCollector.getProperty(CollectionCPU, "MaxClockSpeed");
                    }
                }
                catch
                {
                    clockFrequency = string.Empty;
                }
                return clockFrequency;
            }
        }


        public string ID
        {
            get
            {
                string id = string.Empty;
                try
                {
                    if (CollectionCPU != null)
                    {
                        id = ObjectCollector.getProperty(CollectionCPU, "DeviceID");
                    }
                }
                catch
                {
                    id = string.Empty;
                }
                return id;
            }
        }

        /// <summary>
        /// returns Addresswidth of the processor
        /// </summary>
        public string AddressWidth
        {
            get
            {
                string addressWidth = string.Empty;
                try
                {
                    if (CollectionCPU != null)
                    {
                        // WMI gives AddressWidth in bits, such as "64".
                        addressWidth = ObjectCollector.getProperty(CollectionCPU, "AddressWidth");
                    }
                }
                catch
                {
                    addressWidth = string.Empty;
                }
                return addressWidth;
            }
        }


        /// <summary>
        /// returns the description of the processor
        /// </summary>
        public string Description
        {
            get
            {
                string description = string.Empty;
                try
                {
                    if (CollectionCPU != null)
                    {
                        description = ObjectCollector.getProperty(CollectionCPU, "Description");
                    }
                }
                catch
                {
                    description = string.Empty;
                }
                return description;
            }
        }
        #endregion
    }
}
