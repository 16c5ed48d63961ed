using System;
using System.IO;

namespace GALDELIO.Core.Utility.SystemInfo
{
    /// <summary>
    /// Information about a disk drive of the system.
    /// </summary>
    public class HardDriveDisk
    {
        /// <summary>
        /// Free space in bytes of the drive with the root path theRootPath (e.g. "C:\").
        /// </summary>
        public Int64 GetFreeMemory(string theRootPath)
        {
            return new DriveInfo(theRootPath).AvailableFreeSpace;
        }
    }
}
