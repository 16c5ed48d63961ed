using System;
using System.Management;

namespace GALDELIO.Core.Utility.SystemInfo
{
    /// <summary>
    /// Information about the graphic card of the system, read from the WMI class Win32_VideoController.
    /// 
    /// http://msdn.microsoft.com/library/en-us/wmisdk/wmi/win32_videocontroller.asp
    /// </summary>
    public class GraphicCard
    {
        /// <summary>
        /// Filled once by the static constructor, so every instance shares the same WMI query
        /// result.
        /// </summary>
        private static ManagementObjectCollection myCollectionGPU;

        /// <summary>
        /// GetProperty of Name
        /// Label that identifies the device.
        /// 
        /// Hardware-dependent property (if this is an on-board video adapter).
        /// 
        /// Microsoft MSDN: Caption is also exposed in WMI as a property of most logical devices, 
        /// but typically it is not set for the devices.
        /// </summary>
        public string Name
        {
            get
            {
                return ObjectCollector.getProperty(myCollectionGPU, "Caption");
            }
        }

        /// <summary>
        /// GetProperty of Description
        /// Description of the video adapter.
        /// 
        /// Hardware-dependent property (if this is an on-board video adapter).
        /// </summary>
        public string Description
        {
            get
            {
                return ObjectCollector.getProperty(myCollectionGPU, "Description");
            }
        }
        
        /// <summary>
        /// GetPropertyvalue of Memory
        /// Amount of memory (in MiB) of the video adapter.
        /// 
        /// Hardware-dependent property (if this is an on-board video adapter).
        /// </summary>
        public string Memory
        {
            get
            {
                Int64 Value = 0;
                // A missing or unparsable AdapterRAM value is reported as 0 rather than raising an
                // error.
                if (!Int64.TryParse(ObjectCollector.getProperty(myCollectionGPU, "AdapterRAM"), out Value))
                {
                    Value = 0;
                }
                // Integer division truncates any partial MiB.
                return (Value / ObjectCollector.MiBFactor).ToString();
            }
        }

        /// <summary>
        /// GetProperty of CurrentVideoMode
        /// (Refresh rate of the video adapter.)
        /// </summary>
        public string CurrentVideoMode
        {
            get
            {
                // Despite the property name, this returns the refresh rate reported by WMI.
                return ObjectCollector.getProperty(myCollectionGPU, "CurrentRefreshRate");
            }
        }

        /// <summary>
        /// GetProperty of ChipType
        /// Chip that makes up the video adapter.
        /// 
        /// Hardware-dependent property (if this is an on-board video adapter)
        /// </summary>
        public string ChipType
        {
            get
            {
                return ObjectCollector.getProperty(myCollectionGPU, "VideoProcessor");
            }
        }
        
        /// <summary>
        /// determine of internal or external graphic card
        /// </summary>
        public bool IsInternalGPU
        {
            get
            {
                // Matches only an exact, case-sensitive "Intel" name. Any other name counts as
                // external.
                if (ObjectCollector.getProperty(myCollectionGPU, "Name") == "Intel") return true;
                return false;
            }
        }

    
        /// <summary>
        /// Constructor
        /// </summary>
        public GraphicCard(){
        }
        /// <summary>
        /// Constructor
        /// </summary>
        static GraphicCard()
        {
            // Runs once per process, before the first use of the type. Any exception here leaves
            // the type unusable for the rest of the process.
            myCollectionGPU = ObjectCollector.GetManObjCol("Win32_VideoController");
        }
    }
}
