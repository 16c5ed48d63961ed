/*
 * Runs as a Windows Installer custom action that installs, rolls back and removes USB-serial
 * driver packages through a driver-installer executable, and tidies related registry values and
 * configuration folders. Install only records values in the state dictionary: the passed-in
 * parameters, the driver folders derived from them and the processor architecture. Commit,
 * Rollback and Uninstall read those entries back, so they depend on Install having stored them.
 * Commit installs the drivers. Rollback and Uninstall ask before removing them, then free reserved
 * COM numbers for ports that are no longer present. Dialogs are parented to the installer window
 * found by product name, and errors are written to the install log.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Security;


namespace Setup.CustomActions
{
    /// <summary>
    /// RunInstaller(true) lets installer tooling discover this class and call its Install, Commit,
    /// Rollback and Uninstall overrides. Each override calls the base method first and then guards
    /// against a null state dictionary.
    /// </summary>
    [RunInstaller(true)]
    public class CustomAction : Installer
    {

        /// <summary>
        /// OFF keeps reportError and reportInfo from showing message boxes and lets the driver
        /// installer run with /Q. ON shows every error and info box and suppresses /Q, so the
        /// driver installer's own UI appears.
        /// </summary>
        private static DebugMode myDebugMode = DebugMode.OFF;
        /// <summary>
        /// Gates driver removal in Uninstall only; Rollback removes drivers whenever the user
        /// answers Yes, whatever this value is.
        /// </summary>
        private static bool isUninstallDrivers = true;
        /// <summary>
        /// With the value false as initialized here, the optional virtual-COM and USB packages are
        /// skipped in Commit, Rollback and Uninstall alike, and only the main package is handled.
        /// </summary>
        private static bool isInstallAtmeldrivers = false;
        /// <summary>
        /// When false, the optional USB package is handled only on non-x64 targets. When true, it
        /// is handled on every architecture.
        /// </summary>
        private static bool isInstallAtmelUSBdriverOnX64Systems = false;
        

        /// <summary>
        /// Windows lists the COM ports that currently exist as values under this key, each holding
        /// a name such as "COM3"; GetComPortList reads them.
        /// </summary>
        private const String mySerialComReg = @"HARDWARE\DEVICEMAP\SERIALCOMM";
        /// <summary>
        /// The ComDB value under this key is a bitmap of reserved COM numbers: bit 0 of byte 0
        /// stands for COM1, and bit 7 of byte 1 for COM16.
        /// </summary>
        private const String mySerialComBlocking = @"SYSTEM\CurrentControlSet\Control\COM Name Arbiter";
        private const String myBlockingKey = "ComDB";

        /// <summary>
        /// Key and value name written on Commit and deleted on Rollback or Uninstall. The value
        /// name is kept as given.
        /// </summary>
        private const String myFtdiRegSerKey = @"SYSTEM\CurrentControlSet\Control\UsbFlags";
        private const String myFtdiRegSerValue = @"IgnoreHWSerNum04036001";


        #region MessageBoxes
        /// <summary>
        /// Shown in Commit before the drivers are installed, and in Uninstall before they are
        /// removed. Like every dialog here, it reads ProductName from the state dictionary to find
        /// the owner window.
        /// </summary>
        private void promptUserToUnplugMachine(IDictionary theSavedState)
        {
            String theTitle = "Warning!";
            String theMessage = "Please make sure the machine is not connected to the PC. The USB cable needs to be unplugged.";

            showMessageBox(theSavedState, theMessage, theTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
        /// <summary>
        /// Rollback and Uninstall remove drivers only on DialogResult.Yes. No or closing the box
        /// leaves the drivers, the USB flag value and the COM reservations as they are.
        /// </summary>
        private DialogResult askUserToUninstallFTDIDrivers(IDictionary theSavedState)
        {
            String theTitle = "Uninstall USB-driver";
            String theMessage = "USB-Driver found. It is possibly needed by other Applications.\nWould you like to uninstall it?";

            return showMessageBox(theSavedState, theMessage, theTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
        }
        /// <summary>
        /// Called from checkForAndDeleteConfigData only when at least one of the two configuration
        /// folders exists. A single answer covers both folders.
        /// </summary>
        private DialogResult askToDeleteConfigData(IDictionary theSavedState)
        {
            String theTitle = "Delete configuration data";
            String theMessage = "Configuration data exists.\nWould you like to delete it?";

            return showMessageBox(theSavedState, theMessage, theTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
        }
        /// <summary>
        /// Shown at the end of Commit when CheckReaderPDF finds no registered handler for .pdf
        /// files. It is informational only and does not affect the install result.
        /// </summary>
        private void promptUserToInstallReaderPDF(IDictionary theSavedState)
        {
            String theTitle = "CircuitPro help system";
            String theMessage = "Adobe Reader is needed to use the CircuitPro help system.\nPlease visit www.adobe.com to download the latest version and install it before using CircuitPro.";
            
            showMessageBox(theSavedState, theMessage, theTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
        #endregion

        #region Installer Overrides (Install, Commit, Rollback, Uninstall)
        /// <summary>
        /// Install changes nothing on the machine. It only fills stateSaver, which the installer
        /// persists and hands back as savedState to Commit, Rollback and Uninstall.
        /// </summary>
        [SecurityPermission(SecurityAction.Demand)]
        public override void Install(IDictionary stateSaver)
        {
            base.Install(stateSaver);
            if (stateSaver == null)
            {
                reportError("stateSaver is null", "Exception at Install-Entry Point");
                return;
            }
            
            //Get Parameteres passed in by WiX and save them to the stateSaver
            saveParamInStateSaver(stateSaver, Keys.TargetDirectory, Context.Parameters[Keys.TargetDirectory]);
            // Manufacturer and ProductName are later combined into the configuration folder paths.
            // ProductName is also the window title that showMessageBox searches for.
            saveParamInStateSaver(stateSaver, Keys.Manufacturer, Context.Parameters[Keys.Manufacturer]);
            saveParamInStateSaver(stateSaver, Keys.ProductName, Context.Parameters[Keys.ProductName]);

            //Prepare all Paths for driver-installation relative to the target directory.
            saveParamInStateSaver(stateSaver, Keys.FTDIDir, Path.Combine(stateSaver[Keys.TargetDirectory].ToString(), @"Support Files\Runtime\FTDI_driver\2.08.02\"));
            // Each driver folder is joined onto the target directory. With a target of C:\App, the
            // main package folder becomes C:\App\Support Files\Runtime\FTDI_driver\2.08.02\, and
            // dpinst is later looked up inside it.
            saveParamInStateSaver(stateSaver, Keys.AtmelVCOMDir, Path.Combine(stateSaver[Keys.TargetDirectory].ToString(), @"Support Files\Runtime\Atmel\virtualCOM\"));
            saveParamInStateSaver(stateSaver, Keys.AtmelUSBDir, Path.Combine(stateSaver[Keys.TargetDirectory].ToString(), @"Support Files\Runtime\Atmel\USB\"));

            //Determine TargetPlatform       
            try
            {
                // Read from the machine-level environment rather than the process, so a 32-bit
                // installer process on 64-bit Windows still gets the machine's architecture.
                saveParamInStateSaver(stateSaver, Keys.TargetPlatform, Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE", EnvironmentVariableTarget.Machine));
            }
            catch(Exception e)
            {
                reportError("Could not save PROCESSOR_ARCHITECTURE in stateSaver.\n" + e.Message, e.ToString());
            }

            // DPInstName is stored only inside this branch. Commit, Rollback and Uninstall all
            // combine it with a driver folder, so they depend on this value having been present.
            if (!String.IsNullOrEmpty(stateSaver[Keys.TargetPlatform].ToString()))
            {
                String theProcessorArchitecture = stateSaver[Keys.TargetPlatform].ToString();
                reportInfo("Value from EnviromentVariables: " + theProcessorArchitecture, "Processor Architecture");

                // The comparison is exact and matches only these four spellings. "AMD64" selects
                // dpinst64.exe; "x86", or any other value, falls through to dpinst32.exe.
                if (theProcessorArchitecture == "AMD64" || theProcessorArchitecture == "amd64" ||
                    theProcessorArchitecture == "X64" || theProcessorArchitecture == "x64")
                {
                    saveParamInStateSaver(stateSaver, Keys.DPInstName, "dpinst64.exe");
                    // The return keeps the 32-bit name below from overwriting the 64-bit choice.
                    return;
                }    
                saveParamInStateSaver(stateSaver, Keys.DPInstName, "dpinst32.exe");
            }
        }


        /// <summary>
        /// Driver installation runs at commit time, after the files are in place, because the
        /// dpinst executable and .inf files are read from under the target directory.
        /// </summary>
        [SecurityPermission(SecurityAction.Demand)]
        public override void Commit(IDictionary savedState)
        {
            base.Commit(savedState);
            if (savedState == null)
            {
                reportError("savedState is null", "Exception at Commit-Entry Point");
                return;
            }
            // The prompt comes before any driver work so the device is detached while the drivers
            // are installed.
            promptUserToUnplugMachine(savedState);

            // The flag value is written before the main package is installed, so it is already set
            // when the driver is installed.
            setIgnoreFtdiSerNumberKey();
            // The main package runs quietly (unless debug mode is on) and without legacy mode. For
            // Install, the .inf argument is ignored and null is passed.
            dpinstOperations(InstallAction.Install, 
                            Path.Combine(savedState[Keys.FTDIDir].ToString(), savedState[Keys.DPInstName].ToString()),
                            null,
                            true, 
                            false);
            
            // The optional packages run with /LM, the driver installer's legacy-mode switch. Quiet
            // mode is off, so the driver installer's own UI is shown.
            if (isInstallAtmeldrivers)
            {
                dpinstOperations(InstallAction.Install,
                                Path.Combine(savedState[Keys.AtmelVCOMDir].ToString(), savedState[Keys.DPInstName].ToString()),
                                null,
                                false,
                                true);

                String theArchitecture = savedState[Keys.TargetPlatform].ToString();

                // The USB package is installed on any non-x64 architecture, or on x64 only when
                // isInstallAtmelUSBdriverOnX64Systems is set. For "AMD64" with the flag false, the
                // condition is false and the package is skipped.
                if ((theArchitecture != "AMD64" &&
                     theArchitecture != "amd64" &&
                     theArchitecture != "X64" &&
                     theArchitecture != "x64") ||
                     isInstallAtmelUSBdriverOnX64Systems)
                {
                    dpinstOperations(InstallAction.Install,
                                     Path.Combine(savedState[Keys.AtmelUSBDir].ToString(), savedState[Keys.DPInstName].ToString()),
                                     null,
                                     false,
                                     true);
                }
            }

            // The check runs after all driver steps, so a missing PDF handler never blocks driver
            // installation.
            if (!CheckReaderPDF())
            {
                promptUserToInstallReaderPDF(savedState);
            }               
        }


        /// <summary>
        /// Rollback repeats the Uninstall driver steps without deleting configuration data and
        /// without the unplug prompt. It also ignores isUninstallDrivers.
        /// </summary>
        [SecurityPermission(SecurityAction.Demand)]
        public override void Rollback(IDictionary savedState)
        {
            base.Rollback(savedState);
            if (savedState == null)
            {
                reportError("savedState is null", "Exception at Rollback-Entry Point");
                return;
            }

            // Each .inf is passed in its own run of the driver installer. A missing .inf makes
            // dpinstOperations report an error and skip only that run.
            if (DialogResult.Yes == askUserToUninstallFTDIDrivers(savedState))
            {
                dpinstOperations(InstallAction.Uninstall,
                        Path.Combine(savedState[Keys.FTDIDir].ToString(), savedState[Keys.DPInstName].ToString()),
                        infFiles.FDTIBus,
                        true,
                        false);
                dpinstOperations(InstallAction.Uninstall,
                        Path.Combine(savedState[Keys.FTDIDir].ToString(), savedState[Keys.DPInstName].ToString()),
                        infFiles.FDTIPort,
                        true,
                        false);

                // Removed after the main package's .inf files, to undo the value written in
                // Commit.
                delIgnoreFtdiSerNumberKey();

                if (isInstallAtmeldrivers)
                {
                    dpinstOperations(InstallAction.Uninstall,
                            Path.Combine(savedState[Keys.AtmelVCOMDir].ToString(), savedState[Keys.DPInstName].ToString()),
                            infFiles.AtmelVirtualCOMa,
                            false,
                            true);
                    dpinstOperations(InstallAction.Uninstall,
                            Path.Combine(savedState[Keys.AtmelVCOMDir].ToString(), savedState[Keys.DPInstName].ToString()),
                            infFiles.AtmelVirtualCOMb,
                            false,
                            true);

                    String theArchitecture = savedState[Keys.TargetPlatform].ToString();
                    if ((theArchitecture != "AMD64" &&
                        theArchitecture != "amd64" &&
                        theArchitecture != "X64" &&
                        theArchitecture != "x64")||
                        isInstallAtmelUSBdriverOnX64Systems)
                    {
                        dpinstOperations(InstallAction.Uninstall,
                                Path.Combine(savedState[Keys.AtmelUSBDir].ToString(), savedState[Keys.DPInstName].ToString()),
                                infFiles.AtmelUSB,
                                false,
                                true);
                    }
                }
                // COM reservations are cleared only on the Yes path, after the drivers are
                // removed, so ports from the removed devices no longer show in the current port
                // list.
                ClearBlockedComPorts();
            }
        }
        

        /// <summary>
        /// Configuration data is offered for deletion before driver removal and whatever
        /// isUninstallDrivers is. Driver removal then needs both the flag and a Yes answer.
        /// </summary>
        [SecurityPermission(SecurityAction.Demand)]
        public override void Uninstall(IDictionary savedState)
        {
            base.Uninstall(savedState);
            if (savedState == null)
            {
                reportError("savedState is null", "Exception at Uninstall-Entry Point");
                return;
            }

            checkForAndDeleteConfigData(savedState);

            if (isUninstallDrivers)
            {
                if (DialogResult.Yes == askUserToUninstallFTDIDrivers(savedState))
                {
                    // The unplug prompt follows the Yes answer here, whereas Commit shows it
                    // unconditionally.
                    promptUserToUnplugMachine(savedState);
                    dpinstOperations(InstallAction.Uninstall,
                            Path.Combine(savedState[Keys.FTDIDir].ToString(), savedState[Keys.DPInstName].ToString()),
                            infFiles.FDTIBus,
                            true,
                            false);
                    dpinstOperations(InstallAction.Uninstall,
                            Path.Combine(savedState[Keys.FTDIDir].ToString(), savedState[Keys.DPInstName].ToString()),
                            infFiles.FDTIPort,
                            true,
                            false);

                    delIgnoreFtdiSerNumberKey();

                    if (isInstallAtmeldrivers)
                    {
                        dpinstOperations(InstallAction.Uninstall,
                                Path.Combine(savedState[Keys.AtmelVCOMDir].ToString(), savedState[Keys.DPInstName].ToString()),
                                infFiles.AtmelVirtualCOMa,
                                false,
                                true);
                        dpinstOperations(InstallAction.Uninstall,
                                Path.Combine(savedState[Keys.AtmelVCOMDir].ToString(), savedState[Keys.DPInstName].ToString()),
                                infFiles.AtmelVirtualCOMb,
                                false,
                                true);

                        String theArchitecture = savedState[Keys.TargetPlatform].ToString();
                        if ((theArchitecture != "AMD64" &&
                            theArchitecture != "amd64" &&
                            theArchitecture != "X64" &&
                            theArchitecture != "x64")||
                            isInstallAtmelUSBdriverOnX64Systems)
                        {
                            dpinstOperations(InstallAction.Uninstall,
                                    Path.Combine(savedState[Keys.AtmelUSBDir].ToString(), savedState[Keys.DPInstName].ToString()),
                                    infFiles.AtmelUSB,
                                    false,
                                    true);
                        }
                    }
                    // Runs only after a Yes answer, once every selected package has been removed.
                    ClearBlockedComPorts();
                }
            }
        }
        #endregion

        #region ComPortHandling
        /// <summary>
        /// Returns the numbers of the COM ports that currently exist, for example 1 and 3 when the
        /// key holds "COM1" and "COM3". Values not starting with "COM" (case-insensitive) are
        /// skipped.
        /// </summary>
        public static IList<Int32> GetComPortList()
        {
            IList<Int32> listOfComPorts = new List<Int32>();

            // Opened read-only. A missing key, as on a machine with no serial devices, gives an
            // empty list.
            RegistryKey masterUsbKey = Registry.LocalMachine.OpenSubKey(mySerialComReg, false);
            if (masterUsbKey == null)
                return listOfComPorts;
            String[] usbKeys = masterUsbKey.GetValueNames();
            foreach (String aKey in usbKeys)
            {
                // Each value is cast to String and trimmed before the prefix test. The digits
                // after the three-character prefix are then parsed, so "COM12" yields 12.
                String keyValue = ((String)masterUsbKey.GetValue(aKey)).Trim();
                if (keyValue.StartsWith("COM", true, null))
                {
                    Int32 portValue = Convert.ToInt32(keyValue.Remove(0, 3));
                    if (portValue >= 0)
                    {
                        listOfComPorts.Add(portValue);
                    }
                }
            }
            masterUsbKey.Close();
            return listOfComPorts;
        }

        /// <summary>
        /// Rewrites ComDB so it keeps a reservation only where a port currently exists, plus COM1
        /// and COM2. All other reserved numbers are released, and the new bitmap keeps the old
        /// length.
        /// </summary>
        public static void ClearBlockedComPorts()
        {
            RegistryKey masterUsbKey = Registry.LocalMachine.CreateSubKey(mySerialComBlocking);
            // Without a ComDB value nothing is reserved, so there is nothing to free.
            Byte[] theKey = (Byte[])masterUsbKey.GetValue(myBlockingKey);
            if (theKey == null)
                return;
            // setKey starts all zero and collects one bit for each present port before being
            // masked with the old bitmap.
            Byte[] setKey = new Byte[theKey.Length];

            IList<Int32> listOfComPorts = GetComPortList();
            foreach (Int32 aValue in listOfComPorts)
            {
                // Port n maps to byte (n-1)/8 and bit (n-1)%8. COM10 gives byte 1 and offset 2, so
                // the mask is 2^1 = 2. Ports beyond the existing bitmap length are ignored.
                Int32 theIndex = (aValue - 1) / 8;
                if (theIndex < theKey.Length)
                {
                    Int32 offset = (aValue - 1) % 8 + 1;
                    // Math.Pow returns a double. For offsets 1 to 8 it is exact, giving masks from
                    // 1 to 128.
                    Byte theByteMask = (byte)Math.Pow(2, offset - 1);
                    setKey[theIndex] |= theByteMask;
                }
            }

            //Ensure COM1 and COM2 will be set
            setKey[0] |= 3;
            // The AND keeps only numbers that were reserved before and are present now (or are
            // COM1/COM2). For example, old byte 0x0F with COM1 and COM3 present gives 0x05 | 0x03
            // = 0x07, which frees COM4.
            for (Int32 i = 0; i < theKey.Length; i++)
            {
                //Delete current ports from blocked ports
                setKey[i] &= theKey[i];
            }

            masterUsbKey.SetValue(myBlockingKey, setKey);
        }

        //Check if (an) Adobe Reader (version) is installed and able to open a pdf
        public static bool CheckReaderPDF()
        {
            bool bReturnValue = false;
        
            RegistryKey oBaseKey = Registry.ClassesRoot.OpenSubKey(".pdf");
            if(oBaseKey != null)
            {
                //Registry exists? Are there apps on the list that can open a (pdf) file?
                RegistryKey oListKey = oBaseKey.OpenSubKey("OpenWithList");
                if (oListKey != null && oListKey.SubKeyCount > 0)
                    bReturnValue = true;              
            }
            return bReturnValue;
        }
        #endregion

        #region HelperMethods
        /// <summary>
        /// Stores a value whether or not the key already exists: it overwrites on a second call and
        /// adds otherwise. A null value is stored as null, so callers that later call ToString on
        /// it would throw.
        /// </summary>
        private void saveParamInStateSaver(IDictionary theSavedState, String aKey, String aValue)
        {

            if (theSavedState == null)
            {
                reportError("StateSaver is null", "Exception at saving params in stateSaver.");
                return;
            }
            try
            {
                // Checking Contains first avoids the ArgumentException that IDictionary.Add raises
                // for a duplicate key.
                if (theSavedState.Contains(aKey))
                {
                    theSavedState[aKey] = aValue;
                }
                else
                {
                    theSavedState.Add(aKey, aValue);
                }
            }
            catch (Exception ex)
            {
                reportError("Exception during savig parameters to StateSaver. Whether the StateSaver-Object or the parameter are corrupt. Please check check the CustomActionData-Property.\n" + ex.ToString(), ex.ToString());
            }
        }


        /// <summary>
        /// Runs the driver installer at theDPInstPath and waits for it to exit. Only exceptions are
        /// reported; the process exit code is not read. Any failure is reported and logged, never
        /// thrown, so the installer override that called it continues with its next step.
        /// </summary>
        private void dpinstOperations(InstallAction theAction, String theDPInstPath, String theInfFileName, Boolean QuietMode, Boolean LegacyMode)
        {
            String errorTitle = "Error at driver-installation";
            String infoTitle = "Info from driver-installation";
            String warningMessage = "The Path for dpinst could be corrupted. Check if your ParameterKeys in the CustomActionData-Property fit the predefined Keys in the CustomAction.dll!";
            try
            {
                // The path comes from the saved driver folder and DPInstName. If either was saved
                // wrongly, the file is missing and nothing runs.
                if (!File.Exists(theDPInstPath))
                {
                    reportError("DPInst.exe not found!\n" + warningMessage, errorTitle);
                    return;
                }

                if (theAction == InstallAction.Uninstall)
                {
                    // A null or empty .inf name switches to removing all five known .inf files in
                    // one run.
                    if (String.IsNullOrEmpty(theInfFileName))
                    {
                        reportInfo("No Parameter. Trying to uninstall all drivers.", infoTitle);
                    }
                    else if (!(theInfFileName.EndsWith(".inf") && File.Exists(Path.Combine(Path.GetDirectoryName(theDPInstPath), theInfFileName))))
                    {
                        reportError(".inf-File not found!\nSearched in:\n" + Path.Combine(Path.GetDirectoryName(theDPInstPath), theInfFileName), errorTitle);
                        return;
                    }
                }

                ProcessStartInfo theStartInfo = new ProcessStartInfo(theDPInstPath);
                // The working directory is set to the installer's own folder, so relative .inf
                // names in /U resolve against the package folder.
                theStartInfo.WorkingDirectory = Path.GetDirectoryName(theDPInstPath);
                theStartInfo.CreateNoWindow = false;
                theStartInfo.UseShellExecute = false;
                theStartInfo.WindowStyle = ProcessWindowStyle.Normal;

                // Arguments start empty and each switch adds a trailing space. A quiet uninstall
                // of ftdibus.inf ends up as /Q /U "ftdibus.inf".
                if (QuietMode && myDebugMode == DebugMode.OFF)            
                    theStartInfo.Arguments += "/Q ";

                if (LegacyMode)
                    theStartInfo.Arguments += "/LM ";

                switch (theAction)
                {
                    case InstallAction.Install:
                        try
                        {
                            // WaitForExit blocks the custom action until the driver installer
                            // exits, so the next package or step never overlaps with it.
                            using (Process theProcess = Process.Start(theStartInfo))
                            {
                                theProcess.WaitForExit();
                            }
                        }
                        catch (Exception ex)
                        {
                            reportError("Could not finish the installation of drivers.\n" + ex.Message, errorTitle);
                        }
                        break;
                    case InstallAction.Uninstall:
                        if (String.IsNullOrEmpty(theInfFileName))
                        {
                            // With no .inf given, all five names are passed as separate /U
                            // switches in a fixed order. Each is quoted, and no trailing space is
                            // added after the last.
                            theStartInfo.Arguments += "/U \"" + infFiles.FDTIBus + "\" " +
                                                      "/U \"" + infFiles.FDTIPort + "\" " +
                                                      "/U \"" + infFiles.AtmelVirtualCOMa + "\" " +
                                                      "/U \"" + infFiles.AtmelVirtualCOMb + "\" " +
                                                      "/U \"" + infFiles.AtmelUSB + "\"";
                        }
                        else
                            theStartInfo.Arguments += "/U \"" + theInfFileName + "\"";

                        // Shown only in debug mode; the argument string is not logged.
                        reportInfo("This is the Argument:\n" + theStartInfo.Arguments, infoTitle);

                        try
                        {
                            using (Process theProcess = Process.Start(theStartInfo))
                            {
                                theProcess.WaitForExit();
                            }
                        }
                        catch (Exception ex)
                        {
                            reportError("Could not finish the uninstallation of drivers\n" + ex.Message, errorTitle);
                            return;
                        }
                        break;
                }
            }
            catch (Exception e)
            {
                reportError("Undefined error during Install/Uninstall drivers.\n" + e.Message, errorTitle); 
            }
        }



        /// <summary>
        /// CreateSubKey opens the key, or creates it if it is absent, so the value deletion below
        /// always has a key to work on.
        /// </summary>
        private void delIgnoreFtdiSerNumberKey()
        {
            RegistryKey masterUsbKey = Registry.LocalMachine.CreateSubKey(myFtdiRegSerKey);
            // A missing value is ignored, for example on a second uninstall.
            masterUsbKey.DeleteValue(myFtdiRegSerValue, false);
        }

        /// <summary>
        /// Writes the flag as a single byte 0x01 of binary kind, creating the key if needed and
        /// overwriting any existing value.
        /// </summary>
        private void setIgnoreFtdiSerNumberKey()
        {
            RegistryKey masterUsbKey = Registry.LocalMachine.CreateSubKey(myFtdiRegSerKey);
            Byte[] theValue = new Byte[] { 0x01 };

            masterUsbKey.SetValue(myFtdiRegSerValue, theValue, RegistryValueKind.Binary);
        }


        /// <summary>
        /// Builds two candidate folders, per-user local application data and machine-wide common
        /// application data, each followed by Manufacturer\ProductName. After one confirmation it
        /// deletes whichever of them exist and collects any failure messages into a single error
        /// report.
        /// </summary>
        private void checkForAndDeleteConfigData(IDictionary theSavedState)
        {
            if (theSavedState == null)
            {
                reportError("savedState is null", "Exception at deleting config data");
                return;
            }

            String theUserProfilePath = String.Empty;
            Boolean theIsUserProfilePath = false;
            String theGlobalProfilePath = String.Empty;
            Boolean theIsGlobalProfilePath = false;

            // Both keys must be present, because addProductSubDirectory reads them with ToString.
            // Without them the method reports an error and deletes nothing.
            if (theSavedState.Contains(Keys.Manufacturer) && theSavedState.Contains(Keys.ProductName))
            {
                // For manufacturer "M" and product "P", the per-user candidate is
                // <LocalApplicationData>\M\P and the machine-wide one is
                // <CommonApplicationData>\M\P.
                theUserProfilePath = getUserProfilePath(theSavedState);
                theIsUserProfilePath = Directory.Exists(theUserProfilePath);
                theGlobalProfilePath = getGlobalProfilePath(theSavedState);
                theIsGlobalProfilePath = Directory.Exists(theGlobalProfilePath);
            }
            else
            {
                reportError("theSavedState does not contain Keys.Manufacturer && Keys.ProductName", "Error determining config paths");
                return;
            }

            try
            {
                if (theIsUserProfilePath || theIsGlobalProfilePath)
                {
                    DialogResult theUserResult = askToDeleteConfigData(theSavedState);
                    if (theUserResult == DialogResult.Yes)
                    {
                        // Every failure from both deletions is appended to this string, so an
                        // empty string after both calls means no exception occurred.
                        String result = "";
                        if (theIsUserProfilePath)
                        {
                            deleteDirectoryRecursively(theUserProfilePath, ref result);
                        }
                        if (theIsGlobalProfilePath)
                        {
                            deleteDirectoryRecursively(theGlobalProfilePath, ref result);
                        }

                        if (result != "")
                        {
                            reportError("An error occurred while trying to delete configuration data:\n" + result, "Error while deleting configuration data");
                        }
                    }
                }
                else
                {
                    reportInfo("ConfigPaths were not definied or do not exist.", "Info while from delete-config-data-method");
                }
            }
            catch (Exception e)
            {
                reportError("Exception while trying to delete config files: " + e.Message + "There might be files left.", e.ToString());
            }
               
        }


        /// <summary>
        /// Deletes files first, then subdirectories depth-first, then the now-empty folder itself,
        /// because Directory.Delete without the recursive flag needs an empty folder. Messages are
        /// collected rather than thrown.
        /// </summary>
        private void deleteDirectoryRecursively(String thePath, ref String theResult)
        {
            try
            {
                String[] theFiles = Directory.GetFiles(thePath);
                foreach (String aFile in theFiles)
                {
                    // Directory.GetFiles returns paths that already include thePath. Path.Combine
                    // returns its second argument when that is rooted, so a rooted entry from
                    // GetFiles passes through unchanged.
                    String aFilepath = Path.Combine(thePath, aFile);
                    FileAttributes theAttributes = File.GetAttributes(aFilepath);
                    // File.Delete fails on read-only files, so the read-only bit is cleared first
                    // while the other attributes are kept.
                    File.SetAttributes(aFilepath, theAttributes & ~FileAttributes.ReadOnly);
                    File.Delete(aFilepath);
                }
                {
                    String[] theDirectories = Directory.GetDirectories(thePath);
                    foreach (String aDirectory in theDirectories)
                    {
                        String aDirectoryPath = Path.Combine(thePath, aDirectory);
                        // A failing child adds its messages but does not stop its siblings. The
                        // parent's Directory.Delete then fails because the parent is not empty,
                        // and adds one more message.
                        deleteDirectoryRecursively(aDirectoryPath, ref theResult);
                    }
                    Directory.Delete(thePath);
                }
            }
            catch (Exception e)
            {
                // The first exception ends the work on this folder, so files after the failing one
                // are left in place. The inner exception's message is added as well when one is
                // present.
                theResult += e.Message + "\n";
                if (e.InnerException != null)
                {
                    theResult += e.InnerException.Message + "\n";
                }
            }
        }

        private String getGlobalProfilePath(IDictionary theStateServer)
        {
            String theAppDataPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

            return addProductSubDirectory(theAppDataPath, theStateServer);
        }

        private String getUserProfilePath(IDictionary theStateServer)
        {
            String theAppDataPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

            return addProductSubDirectory(theAppDataPath, theStateServer);
        }

        /// <summary>
        /// Returns the base path unchanged when it is null or empty. Otherwise it appends
        /// Manufacturer and then ProductName, in that order.
        /// </summary>
        private String addProductSubDirectory(String thePath, IDictionary theSavedState)
        {
            if (!String.IsNullOrEmpty(thePath))
            {
                String theProductName = theSavedState[Keys.ProductName].ToString();
                String theManufacturer = theSavedState[Keys.Manufacturer].ToString();

                return Path.Combine(Path.Combine(thePath, theManufacturer), theProductName);
            }
            return thePath;
        }

        #endregion

        #region ErrorHandling
        /// <summary>
        /// Lets MessageBox.Show take the running installer's main window as its owner.
        /// NativeWindow.AssignHandle attaches to an existing handle without creating a window;
        /// ReleaseHandle in Dispose detaches it again.
        /// </summary>
        internal class WindowHandleWrapper : IWin32Window, IDisposable
        {
            private NativeWindow myMainWindow;

            public WindowHandleWrapper(String theInstallerWindowTitle)
            {
                myMainWindow = new NativeWindow();
                myMainWindow.AssignHandle(GetWindowHandleOfInstallerByWindowTitle(theInstallerWindowTitle));
            }

            /// <summary>
            /// Scans all processes for one named msiexec (case-insensitive) whose main window title
            /// equals the given title. The first match wins. If no process matches, IntPtr.Zero is
            /// returned and callers fall back to a different owner.
            /// </summary>
            public static IntPtr GetWindowHandleOfInstallerByWindowTitle(String theInstallerWindowTitle)
            {
                Process[] theProcesses = Process.GetProcesses();

                foreach (Process aProcess in theProcesses)
                {
                    if (aProcess.ProcessName.Equals("msiexec", StringComparison.OrdinalIgnoreCase) &&
                        aProcess.MainWindowTitle.Equals(theInstallerWindowTitle, StringComparison.OrdinalIgnoreCase))
                    {
                        return aProcess.MainWindowHandle;
                    }
                }

                return new IntPtr(0);
            }

            public IntPtr Handle
            {
                get
                {
                    return this.myMainWindow.Handle;
                }
            }

            public void Dispose()
            {
                this.myMainWindow.ReleaseHandle();
            }
        }

        /// <summary>
        /// Passing the product name as the title finds the installer dialog, so the message box
        /// opens in front of it. When no such window exists, a hidden TopMost form serves as owner
        /// instead, so the box is not hidden behind other windows.
        /// </summary>
        private DialogResult showMessageBox(IDictionary theSavedState, String text, String caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            WindowHandleWrapper theMainWindow = new WindowHandleWrapper(theSavedState[Keys.ProductName].ToString());
            if (theMainWindow.Handle == IntPtr.Zero)
            {
                // The form is never shown; it only acts as owner, and the using block disposes it
                // once MessageBox.Show returns.
                using (System.Windows.Forms.Form theMessageBoxWindow = new System.Windows.Forms.Form())
                {
                    theMessageBoxWindow.TopMost = true;
                    return System.Windows.Forms.MessageBox.Show(theMessageBoxWindow, text, caption, buttons, icon);
                }
            }
            else
            {
                return System.Windows.Forms.MessageBox.Show(theMainWindow, text, caption, buttons, icon);
            }
        }

        /// <summary>
        /// Always writes to the install log via Context.LogMessage with a fixed prefix, and shows a
        /// box only in debug mode. Context is the installer's context, so this is meant for calls
        /// made while an installer step is running.
        /// </summary>
        private void reportError(String error, String errorTitle)
        {
            if (myDebugMode == DebugMode.ON)
            {
                System.Windows.Forms.MessageBox.Show(error, errorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            Context.LogMessage("MYMESSAGE " + errorTitle + " " + error);
        }

        /// <summary>
        /// Static, with no Context access, so it can be used where no installer instance exists.
        /// Outside debug mode it does nothing.
        /// </summary>
        private static void reportErrorNoLogOutput(String error, String errorTitle)
        {
            if (myDebugMode == DebugMode.ON)
            {
                System.Windows.Forms.MessageBox.Show(error, errorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }          
        }

        /// <summary>
        /// Shows a box only in debug mode and writes nothing to the log, so info messages are
        /// invisible in normal runs.
        /// </summary>
        private void reportInfo(String message, String messageTitle)
        {
            if (myDebugMode == DebugMode.ON)
            {
                System.Windows.Forms.MessageBox.Show(message, messageTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        #endregion


        #region HelperStructs
        /// <summary>
        /// State-dictionary keys shared by Install, which writes them, and the other overrides,
        /// which read them. The first three are also the parameter names looked up in
        /// Context.Parameters, so they must match the names passed into the custom action.
        /// </summary>
        private struct Keys
        {
            internal const String TargetDirectory = "targetdir";
            internal const String TargetPlatform = "targetplatform";
            internal const String Manufacturer = "manufacturer";
            internal const String ProductName = "productname";
            internal const String DPInstName = "dpinstname";
            internal const String FTDIDir = "ftdidir";
            internal const String AtmelVCOMDir = "atmelvcomdir";
            internal const String AtmelUSBDir = "atmelusbdir";
        }

        /// <summary>
        /// File names handed to the driver installer's /U switch. Each must exist in the folder of
        /// the driver installer that is removing it.
        /// </summary>
        private struct infFiles
        {
            internal const String FDTIBus = "ftdibus.inf";
            internal const String FDTIPort = "ftdiport.inf";
            internal const String AtmelVirtualCOMa = "at32uc3xxx_cdc.inf";
            internal const String AtmelVirtualCOMb = "avr_cdc.inf";
            internal const String AtmelUSB = "atmel_usb_dfu.inf";
        }
        #endregion


        #region HelperEnum
        /// <summary>
        /// Install runs the driver installer without /U and ignores the .inf name; Uninstall adds
        /// one or more /U switches.
        /// </summary>
        private enum InstallAction
        {
            Install,
            Uninstall
        }
        private enum DebugMode
        {
            OFF,
            ON
        }


        #endregion

    }
}
