/*
 * Counts the hubs a WMI query on Win32_USBHub returns, using a collection fetched once into a
 * static field that all instances share.
 */
using System.Management;

namespace GALDELIO.Core.Utility.SystemInfo
{
    public class UsbPorts
    {

        static  ManagementObjectCollection myUsbInfos = ObjectCollector.GetManObjCol("SELECT * FROM Win32_USBHub");        
      
        public int GetNumberOfPorts()
        {
             int acount = 0;

            foreach (ManagementObject device in myUsbInfos)
            {
                acount++;
            }
            return acount;
        }
    }
}
