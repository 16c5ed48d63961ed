/*
 * Checks whether the host machine meets minimum hardware and operating-system requirements.
 * WinVersion maps Environment.OSVersion onto the Version enum, and SupportsCircuitPro builds on
 * it. Each Is…Ok method creates a helper object, reads one value from it and compares it with the
 * caller's threshold; any exception turns the answer into false. The count methods return 0, or a
 * partial count, when a query fails. No state is kept between calls, so every call queries the
 * system afresh.
 */
using System;
using System.Drawing;
using System.IO;
using GALDELIO.Core.Utility.SystemInfo;

namespace GALDELIO.Core.Utility.SystemInfo
{
    /// <summary>
    /// Every member is static, so callers never need an instance.
    /// </summary>
    public class SystemInfo
    {
        /// <summary>
        /// Unknown is the fallback for any platform or version number that WinVersion's mapping
        /// does not recognise.
        /// </summary>
        public enum Version
        {
            Unknown,
            Windows95,
            Windows98,
            WindowsMe,
            WindowsNT4,
            Windows2000,
            WindowsXP,
            WindowsServer2003,
            WindowsVista,
            Windows7,
            Windows8,
            Windows81,
            Windows10
        }

        /// <summary>
        /// Re-reads WinVersion on each access. It is true for XP, Server 2003, Vista, 7, 8, 8.1 and
        /// 10, and false for Unknown, the 9x family, NT4 and 2000.
        /// </summary>
        public static bool SupportsCircuitPro {
            get {
                switch (WinVersion) {
                    case Version.WindowsXP:
                    case Version.WindowsVista:
                    case Version.Windows7:
                    case Version.Windows8:
                    case Version.Windows81:
                        return true;

                    case Version.WindowsServer2003:
                        return true;

                    case Version.Windows10:
                        return true;

                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// Decides first by platform family, then by major and minor number. For example, NT 6.1
        /// passes the Win32NT and major 6 test and the minor switch returns Windows7, while NT 5.3
        /// falls out of its switch and yields Unknown.
        /// </summary>
        public static Version WinVersion {
            get {
                OperatingSystem system = Environment.OSVersion;

                // Within the Win32Windows family only the minor number is checked, with 0, 10 and
                // 90 telling the three releases apart.
                if (system.Platform == PlatformID.Win32Windows) {
                    if (system.Version.Minor == 0)
                        return Version.Windows95;
                    else if (system.Version.Minor == 10)
                        return Version.Windows98;
                    else if (system.Version.Minor == 90)
                        return Version.WindowsMe;
                    else
                        return Version.Unknown;
                }

                // Any minor number under NT major 4 maps to WindowsNT4.
                if (system.Platform == PlatformID.Win32NT &&
                    system.Version.Major == 4) {
                    return Version.WindowsNT4;
                }

                if (system.Platform == PlatformID.Win32NT &&
                    system.Version.Major == 5) {
                    switch (system.Version.Minor) {
                        case 0:
                            return Version.Windows2000;

                        case 1:
                            return Version.WindowsXP;

                        case 2:
                            return Version.WindowsServer2003;
                    }
                    return Version.Unknown;
                }

                if (system.Platform == PlatformID.Win32NT &&
                    system.Version.Major == 6) {
                    switch (system.Version.Minor) {
                        case 0:
                            return Version.WindowsVista;

                        case 1:
                            return Version.Windows7;

                        case 2:
                            return Version.Windows8;

                        case 3:
                            return Version.Windows8;
                    }
                    return Version.Unknown;
                }

                // Any minor number under NT major 10 maps to Windows10.
                if (system.Platform == PlatformID.Win32NT &&
                    system.Version.Major == 10)
                {
                    return Version.Windows10;
                }

                // Reached for other platform families and for NT major numbers other than 4, 5, 6
                // and 10.
                return Version.Unknown;
            }
        }

        /// <summary>
        /// True only when the processor's ClockFrequency, converted to int, is at least
        /// theCpuClock. An exception from creating Processor or from the conversion leaves the
        /// result false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool IsCpuOK(int theCpuClock)
        {
            bool bOk = false;
            try {
                Processor proc = new Processor();
                if (Convert.ToInt32(proc.ClockFrequency) >= theCpuClock)
                    bOk = true;
            }
            catch { }
            return bOk;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool IsRamOk(Int64 theRam)
        {
            bool bOk = false;
            try {
                PhysicalMemory mem = new PhysicalMemory();
                // A reported capacity of 0 counts as passing, so a machine whose memory size reads
                // as zero is not rejected.
                if (Convert.ToInt64(mem.Capacity) >= theRam || Convert.ToInt64(mem.Capacity) == 0)
                    bOk = true;
            }
            catch { }
            return bOk;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool IsDiskOk(Int64 theDiskSpace)
        {
            bool bOk = false;
            try {
                // Path.Combine with a single argument returns that argument, so this is the root
                // of the system directory, for example C:\ for C:\Windows\system32.
                string theRootPath = Path.Combine(Path.GetPathRoot(Environment.SystemDirectory));
                HardDriveDisk harddisk = new HardDriveDisk();
                // Passes when the free space reported for that root is at least theDiskSpace. Any
                // failure yields false.
                if (Convert.ToInt64(harddisk.GetFreeMemory(theRootPath)) >= theDiskSpace)
                    bOk = true;
            }
            catch { }
            return bOk;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool IsDiskOk(Int64 theDiskSpace, string theDrive)
        {
            bool bOk = false;
            try {
                string theRootPath;
                // A null or empty drive falls back to the system drive root, as in the
                // one-argument overload. Otherwise the drive is upper-cased, so d:\ becomes D:\,
                // before it is queried.
                if (String.IsNullOrEmpty(theDrive)) {
                    theRootPath = Path.Combine(Path.GetPathRoot(Environment.SystemDirectory));
                }
                else
                    theRootPath = theDrive.ToUpper();

                HardDriveDisk harddisk = new HardDriveDisk();

                if (Convert.ToInt64(harddisk.GetFreeMemory(theRootPath)) >= theDiskSpace)
                    bOk = true;
            }
            catch { }
            return bOk;
        }

        /// <summary>
        /// Runs three checks in order and returns false at the first failure: card memory below
        /// theRam, a primary monitor smaller than theResolution, then a banned-list match. Any
        /// exception also yields false; only passing all three sets true.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool IsGraphicCardOk(Int64 theRam, Size theResolution, string[] theBannedGraphicCards)
        {
            Size aSize;
            int index;
            bool bOk = false;
            try {
                GraphicCard graphicCard = new GraphicCard();
                if (Convert.ToInt64(graphicCard.Memory) < theRam)
                    return false;

                aSize = System.Windows.Forms.SystemInformation.PrimaryMonitorSize;
                // Both dimensions must reach the minimum. A 1920x1080 screen fails a 1280x1200
                // requirement because its height is smaller.
                if (aSize.Width < Convert.ToInt32(theResolution.Width) || aSize.Height < Convert.ToInt32(theResolution.Height))
                    return false;

                // A null banned list skips this check entirely.
                if (theBannedGraphicCards != null) {
                    for (index = 0; index < theBannedGraphicCards.Length; index++) {
                        // An entry bans the card when the entry contains the card's name, not the
                        // other way round. For example, the entry "XYZ 200 Pro" bans a card named
                        // "XYZ 200".
                        if (theBannedGraphicCards[index].IndexOf(graphicCard.Name) >= 0)
                            return false;
                    }
                }

                bOk = true;
            }
            catch { }
            return bOk;
        }

        /// <summary>
        /// Returns the count from UsbPorts, or 0 when creating it or querying it throws.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static int GetNumberOfUsbPorts()
        {
            int theUsbPorts = 0;
            try {
                UsbPorts ports = new UsbPorts();
                theUsbPorts = ports.GetNumberOfPorts();
            }
            catch { }
            return theUsbPorts;
        }

        /// <summary>
        /// Gets its count the same way as GetNumberOfUsbPorts, with 0 on failure.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static int GetNumberOfUsb2Ports()
        {
            int theUsbPorts = 0;
            try {
                UsbPorts ports = new UsbPorts();
                theUsbPorts = ports.GetNumberOfPorts();
            }
            catch { }
            return theUsbPorts;
        }

        /// <summary>
        /// The number of graphics devices the system reports (WMI Win32_VideoController); 0 when the
        /// query fails.
        /// </summary>
        public static int GetGraphicsDeviceCount()
        {
            try {
                return ObjectCollector.GetManObjCol("Win32_VideoController").Count;
            }
            catch { }
            return 0;
        }

        /// <summary>
        /// The number of graphics devices that offer OpenGL: those the system reports with an
        /// installed display driver; 0 when the query fails.
        /// </summary>
        public static int GetOpenGLDeviceCount()
        {
            int aCount = 0;
            try {
                // Each Win32_VideoController entry counts when its InstalledDisplayDrivers
                // property is non-null. If an exception occurs partway through, the count reached
                // so far is returned.
                foreach (System.Management.ManagementBaseObject aDevice in ObjectCollector.GetManObjCol("Win32_VideoController"))
                    if (aDevice["InstalledDisplayDrivers"] != null)
                        aCount++;
            }
            catch { }
            return aCount;
        }

    }//end of class SystemInfo
}//end of namespace GALDELIO.Core.Utility.SystemInfo
