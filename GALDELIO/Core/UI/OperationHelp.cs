/*
 * Routes F1 and help-button requests from the main window to a help operation that opens the help
 * for the running operation or, failing that, for the active view. Initialize and
 * SwitchToCurrentLanguage look for a help file, first of the AIR kind and then of the PDF kind, in
 * the current language or else a default, and keep it in a HelpProvider. When the operation
 * starts, it launches the help manager with the saved context ID, opens the PDF, or shows a
 * message, and then aborts itself at once. A missing help file leaves the provider null, which
 * startOperation reports as invalid help files.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility;
using Microsoft.Win32;

namespace GALDELIO.Core.UI
{
    public partial class OperationHelp : OperationController, IParameterizable
    {
        /// <summary>
        /// ID of this operation; onHelpRequested checks for it so that a help request made while
        /// help is running does not use help's own ID as the context.
        /// </summary>
        private const int HELP_OPERATION_ID = 42;

        private HelpProvider myHelpProvider;
        /// <summary>
        /// Context ID set through SetParameter and passed to the help manager as the -id argument.
        /// </summary>
        private int myHelpContextID;
        private string myAIRHelpAppDir;
        private string myPDFHelpFileDir;

        /// <summary>
        /// F1 and the help buttons of the main window open the help of the running operation.
        /// </summary>
        public OperationHelp()
            : base(HELP_OPERATION_ID)
        {
            // The handler is attached only if the main frame exists when this object is built; a
            // frame created later gets no F1 routing from here.
            if (UILogicController.MainFrame != null)
            {
                UILogicController.MainFrame.HelpRequested += onHelpRequested;
            }
        }

        #region Private Methods

        /// <summary>
        /// Called when Application opened by Pressing F1 or Help Button belonging to the form
        /// </summary>
        private void onHelpRequested(Object theSender, HelpEventArgs theEvent)
        {
            // Marking the event handled stops the default Windows Forms help handling from also
            // running.
            theEvent.Handled = true;

            int operationID;

            IOperationController currentController = UILogicController.OperationStack.CurrentOperation;
            // The current operation's ID is used only when it is running and is not this help
            // operation; otherwise the context comes from the active view type.
            if (currentController != null && currentController.IsRunning() && currentController.ID != HELP_OPERATION_ID)
            {
                operationID = currentController.ID;
            }
            else
            {
                operationID = HelpIDs.GetIDViewType(UILogicController.MainFrame.ActiveViewType);
            }

            // The chosen ID goes through HelpIDs.GetReplacementID before use, so several
            // operations or views can share one help topic.
            operationID = HelpIDs.GetReplacementID(operationID);

            // Starts the help operation with the context ID as its parameter.
            UILogicController.OperationStack.StartOperation(HELP_OPERATION_ID, operationID);
        }

        #endregion

        #region IOperationController methods

        /// <summary>
        /// Load the helpfiles, define the namespace and link to the help.
        /// </summary>
        /// <param name="theAIRHelpAppDir">Contains Help</param>
        /// <param name="thePDFHelpFileDir">Directory for HelpFiles</param>
        public void Initialize(string theAIRHelpAppDir, string thePDFHelpFileDir)
        {
            myAIRHelpAppDir = theAIRHelpAppDir;
            myPDFHelpFileDir = thePDFHelpFileDir;

            // setHelpFile nulls the provider when no file is found, so if neither the AIR nor the
            // PDF directory yields a file, the provider stays null.
            if (!setHelpFile(myAIRHelpAppDir, HelpSystem.AIR))
            {
                setHelpFile(myPDFHelpFileDir, HelpSystem.PDF);
            }
        }

        /// <summary>
        /// Switch the Language Setting when the system language changed.
        /// </summary>
        public void SwitchToCurrentLanguage()
        {
            // Runs the same search as Initialize, so the file for the new language replaces the
            // old one, or falls back to the default file.
            if (!setHelpFile(myAIRHelpAppDir, HelpSystem.AIR))
            {
                setHelpFile(myPDFHelpFileDir, HelpSystem.PDF);
            }
        }

        #endregion

        #region IParameterizable methods

        /// <summary>
        /// Save the HelpId.
        /// </summary>
        /// <param name="theParameter">HelpId</param>
        public void SetParameter(object theParameter)
        {
            // Unboxes the parameter, so anything other than a boxed int throws
            // InvalidCastException, and null throws NullReferenceException.
            myHelpContextID = (int)theParameter;
        }

        #endregion

        #region OperationController methods

        /// <summary>
        /// Called when HelpFile recieved
        /// </summary>
        /// <param name="theParameter"></param>
        protected void startOperation(object theParameter)
        {
            SetParameter(theParameter);
            startOperation();
        }
        /// <summary>
        /// Start operation: open the help for the current help context.
        /// </summary>
        protected override void startOperation()
        {
            // helpLink holds the text of the message shown at the end; it stays null when the help
            // manager is launched, so no dialog appears in that case.
            string helpLink = null;
            string helpLinkName = null;
            LinkLabel.Link link = null;

            if (myHelpProvider == null)
            {
                helpLink = TranslationController.tr("HelpFilesAreInvalid", this);
            }
            else
            {
                try
                {
                    // Compares the DisplayName of each installed program exactly, case included,
                    // with the name given here.
                    if (isProgramIsInstalled("GALDELIO HELP MANAGER"))
                    {
                        Process helpProcess = new Process();

                        // The current help file path is the program to run, and the context ID is
                        // passed after the -id switch.
                        helpProcess.StartInfo = new ProcessStartInfo(myHelpProvider.HelpNamespace, string.Format("\"OLLS HelpManager\" -id {0}", myHelpContextID));

                        helpProcess.Start();
                    }
                    else if (isPDFReaderIsInstalled())
                    {
                        helpLink = string.Concat(TranslationController.tr("HelpIsOpenedInPDFReader", this), "\r\n", TranslationController.tr("HelpLink", this));
                        helpLinkName = TranslationController.tr("OpenHelpLink", this);

                        // The link position is taken from the raw text before string.Format
                        // replaces the {0} placeholder with the link text.
                        link = getLink(helpLink, helpLinkName);
                        helpLink = string.Format(helpLink, helpLinkName);

                        // Switches the provider to the PDF file before showing it, because the
                        // provider may hold an AIR file found first.
                        setHelpFile(myPDFHelpFileDir, HelpSystem.PDF);
                        Help.ShowHelp(UILogicController.MainFrame, myHelpProvider.HelpNamespace);
                    }
                    else
                    {
                        helpLink = TranslationController.tr("AdobeAIRAndPDFReaderNotFound", this);
                        helpLinkName = TranslationController.tr("HelpLinkToOnlineTutorials", this);

                        link = getLink(helpLink, helpLinkName);
                        helpLink = string.Format(helpLink, helpLinkName);
                    }
                }
                catch
                {
                    // Any exception from the registry lookups, the process start or ShowHelp ends
                    // up here and becomes one generic message.
                    helpLink = TranslationController.tr("HelpCouldNotBeOpened", this);
                }
            }

            if (!string.IsNullOrEmpty(helpLink))
            {
                if (link != null)
                {
                    CProMessageBox.ShowDialog(TranslationController.tr("AIRANDPDFNOTFOUND", this), helpLink, link, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    CProMessageBox.ShowDialog(TranslationController.tr("AIRINFO", this), helpLink, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            // Help has no lasting state, so the operation aborts right after opening the help or
            // showing the message.
            Abort();
        }

        private LinkLabel.Link getLink(string theText, string theLinkText)
        {
            // The link starts where {0} sits and is as long as the link text. For "See {0} now"
            // and "here", the index is 4 and the length 4; after formatting, "See here now" links
            // characters 4 to 7. Text without {0} gives null, and the dialog is shown without a
            // link.
            int index = theText.IndexOf("{0}");
            if (index >= 0)
            {
                return new LinkLabel.Link(index, theLinkText.Length, theLinkText);
            }

            return null;
        }

        private bool setHelpFile(string myHelpFileDir, HelpSystem theHelpSystem)
        {
            string fileName = getHelpFileName(myHelpFileDir, theHelpSystem);
            if (string.IsNullOrEmpty(fileName))
            {
                myHelpProvider = null;
                return false;
            }

            // The provider is created, and its navigator set on the main frame, only once; later
            // calls only change HelpNamespace.
            if (myHelpProvider == null)
            {
                myHelpProvider = new HelpProvider();

                myHelpProvider.SetHelpNavigator(UILogicController.MainFrame, HelpNavigator.TableOfContents);
            }

            myHelpProvider.HelpNamespace = fileName;

            return true;
        }

        private string getHelpFileName(string theHelpDir, HelpSystem theHelpSystem)
        {
            string fileName;
            string currentLanguage = TranslationController.GetCurrentLanguageName();

            switch (theHelpSystem)
            {
                case HelpSystem.PDF:
                    // The extension picks the help kind and is used both in the file search
                    // pattern and at the end of the regular expressions.
                    fileName = ".pdf";
                    break;

                case HelpSystem.AIR:
                    fileName = ".air";
                    break;

                default:
                    return null;
            }

            string help = parseForHelpFileName(theHelpDir, currentLanguage, fileName);
            string defaultHelp = parseForHelpFileName(theHelpDir, string.Empty, fileName);

            // The file for the current language wins only if a language name exists and the file
            // is on disk; otherwise the default file, searched with an empty language, is used.
            if (!string.IsNullOrEmpty(currentLanguage) && !string.IsNullOrEmpty(help) && File.Exists(help))
            {
                return help;
            }

            if (!string.IsNullOrEmpty(defaultHelp) && File.Exists(defaultHelp))
            {
                return defaultHelp;
            }

            return null;
        }

        private string parseForHelpFileName(string theHelpDir, string theLanguage, string theFileExtention)
        {
            // A missing or empty directory yields an empty string, which getHelpFileName treats as
            // no file.
            if (string.IsNullOrEmpty(theHelpDir) || !Directory.Exists(theHelpDir))
            {
                return string.Empty;
            }

            // A null language returns an empty string here, before any folder is
            // searched.
            if (theLanguage == null || string.IsNullOrEmpty(theHelpDir) || string.IsNullOrEmpty(theFileExtention))
            {
                return string.Empty;
            }

            try
            {
                // With an empty language this combines to the help directory itself, so the
                // default search lists the top-level files twice, which does not change the first
                // match.
                string languageFolder = Path.Combine(theHelpDir, theLanguage);

                List<string> files = new List<string>();

                string helpDir = theHelpDir;

                if (Directory.Exists(languageFolder))
                {
                    // Files in the language subfolder are added first, so a matching file there
                    // wins over one in the help directory.
                    files.AddRange(Directory.GetFiles(Path.Combine(theHelpDir, theLanguage), "*" + theFileExtention, SearchOption.TopDirectoryOnly));
                }

                if (Directory.Exists(helpDir))
                {
                    files.AddRange(Directory.GetFiles(theHelpDir, "*" + theFileExtention, SearchOption.TopDirectoryOnly));
                }

                // First pass: the language name, four digits, then the extension at the end,
                // matched ignoring case. With "de" and ".pdf", a file ending "de1234.pdf" matches.
                // With an empty language, any name ending in four digits plus the extension
                // matches.
                string pattern = string.Concat(theLanguage, @"[0-9]{4}", theFileExtention, "$");
                foreach (string fileName in files)
                {
                    Match match = Regex.Match(fileName, pattern, RegexOptions.IgnoreCase);
                    if (match.Success)
                    {
                        return fileName;
                    }
                }

                // Second pass, for files the first pass missed: four digits, an optional
                // underscore, two or three letters, optional digits, then the extension, for
                // example "help0001_en.pdf".
                pattern = string.Concat(@"[0-9]{4}[_]?[A-Za-z]{2,3}[0-9]*", theFileExtention, "$");
                foreach (string fileName in files)
                {
                    Match match = Regex.Match(fileName, pattern, RegexOptions.IgnoreCase);
                    if (match.Success)
                    {
                        return fileName;
                    }
                }
            }
            catch
            {
            }

            return string.Empty;
        }

        private bool isPDFReaderIsInstalled()
        {
            bool isInstalled = false;

            // A PDF reader counts as installed only if the .pdf class key exists and its
            // AcroExch.Document subkey has at least one subkey of its own.
            RegistryKey classes = Registry.ClassesRoot.OpenSubKey(@".pdf");
            if (classes != null)
            {
                RegistryKey adobeProduct = classes.OpenSubKey(@"AcroExch.Document");
                isInstalled = (adobeProduct == null) ? false : (adobeProduct.SubKeyCount > 0);
            }

            return isInstalled;
        }

        private bool isProgramIsInstalled(string theProgramName)
        {
            // Reads the machine-wide Uninstall list; if that key cannot be opened, the loop
            // throws, and startOperation's catch shows its generic message.
            RegistryKey uninstallKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall");
            try
            {
                foreach (string subKeyName in uninstallKey.GetSubKeyNames())
                {
                    RegistryKey subKey = uninstallKey.OpenSubKey(subKeyName);
                    try
                    {
                        // Subkeys without a DisplayName value are skipped, so GetValue is not
                        // called for a missing name.
                        if (new List<string>(subKey.GetValueNames()).Contains("DisplayName"))
                        {
                            if (subKey.GetValue("DisplayName").ToString() == theProgramName)
                            {
                                return true;
                            }
                        }
                    }
                    finally
                    {
                        // The finally block disposes each subkey even when a match returns early.
                        if (subKey != null)
                        {
                            subKey.Dispose();
                        }
                    }
                }
            }
            finally
            {
                if (uninstallKey != null)
                {
                    uninstallKey.Dispose();
                }
            }

            return false;
        }

        /// <summary>
        /// Checks if Operation is Valid
        /// </summary>
        /// <param name="theOtherOperationID"></param>
        public override bool IsValid(int theOtherOperationID)
        {
            // Help may start over any other operation.
            return true;
        }

        /// <summary>
        /// Checks if operation is granted.
        /// </summary>
        /// <returns>Granted or not</returns>
        public override bool IsGranted()
        {
            // Help needs no permission.
            return true;
        }

        /// <summary>
        /// Stop operation.
        /// </summary>
        protected override void stopOperation()
        {
        }

        /// <summary>
        /// Abort operation.
        /// </summary>
        protected override void abortOperation()
        {
        }

        /// <summary>
        /// Commit operation.
        /// </summary>
        protected override void commitOperation()
        {
        }

        /// <summary>
        /// Resume operation.
        /// </summary>
        protected override void resumeOperation()
        {
        }

        /// <summary>
        /// Suspend operation.
        /// </summary>
        protected override void suspendOperation()
        {
        }

        #endregion

        /// <summary>
        /// Menu text keys stored by operation ID.
        /// </summary>
        private readonly Dictionary<int, string> myHelpItems = new Dictionary<int, string>();

        /// <summary>
        /// Registers the help entry of an operation under its menu text key.
        /// </summary>
        public void addHelpItem(IOperationController theOperation, string theMenuKey)
        {
            // A null operation is ignored; a second entry for the same ID replaces the first.
            if (theOperation != null)
                myHelpItems[theOperation.ID] = theMenuKey;
        }
    }
}
