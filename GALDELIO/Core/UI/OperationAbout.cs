using System;
using System.Collections;
using System.Reflection;
using System.IO;
using System.Text;

using GALDELIO.Core.UI;
using GALDELIO.Core.Utility;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI.Common;

namespace GALDELIO.Core.UI
{
    using Resources = GALDELIO.Core.UI.Properties.Resources;

    /// <summary>
    /// This operation shows a form with informations about
    /// the application such as version infos
    /// </summary>
    public sealed partial class OperationAbout : OperationController
    {
        private static bool myIsDemoVersion;

        private FormAbout myViewOperation;

        private FormFileView myViewFileForm;

        /// <summary>
        /// Fills the about box with the application's version and build hash and one row per
        /// component, and lets its buttons open the licences.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public OperationAbout()
            : base((int)OperationID.About, TransactionSupport.None)
        {
            myViewOperation = new FormAbout();
            foreach (Assembly anAssembly in getMainAssimblies())
            {
                addAssemblyInfo(myViewOperation, anAssembly);
            }
            foreach (AssemblyName aName in getReferencedAssemblies())
            {
                addAssemblyInfo(myViewOperation, aName);
            }
            myViewOperation.SetApplicationVersionText(UILogicController.Instance.GetApplicationName() + ", " + GetVersionInfo().Replace("\n", ", ") + " (" + getBuildHashCode() + ")");
            myViewOperation.ContractBtnClick += onContractBtnClick;
            myViewOperation.ThirdPartBtnClick += onThirdPartBtnClick;
            myViewFileForm = new FormFileView();
            OperationView = myViewOperation;
        }

        #region private methods

        /// <summary>
        /// Adds one row for a loaded component. Its version has the trailing zero block trimmed,
        /// and the entry assembly gets the remaining workdays when demo mode is set.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void addAssemblyInfo(FormAbout theForm, Assembly theAssembly)
        {
            // Only the file name is shown, so two components loaded from different folders with
            // the same file name look the same in the list.
            FileInfo myFileInfo = new FileInfo(theAssembly.Location);
            String myVersionString = null;

            // set the normal version string
            myVersionString = AssemblyVersion.TrimTrailingZeroBlock(theAssembly.GetName().Version.ToString());

            // Only the entry assembly gets the demo suffix. The full names are compared, so
            // another component with the same version but a different name is left unmarked.
            if (myIsDemoVersion && theAssembly.FullName == Assembly.GetEntryAssembly().FullName)
            {
                // the main application is a demo version, add the demo state
                myVersionString = myVersionString + " " + TranslationController.format(Resources.STR_INTERFACE_HEADER_COPY_DEMO_WORKDAYS_LEFT, this, UILogicController.Instance.DemoDaysLeft());
            }

            // show the informations about the component in the form
            theForm.AddAssemblyInfo(myFileInfo.Name, myVersionString);
        }

        /// <summary>
        /// Adds one row for a referenced component, using only its name and its trimmed version.
        /// The component does not have to be loaded.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void addAssemblyInfo(FormAbout theForm, AssemblyName theAssemblyName)
        {
            // show the informations about the component in the form
            theForm.AddAssemblyInfo(theAssemblyName.Name + "", AssemblyVersion.TrimTrailingZeroBlock(theAssemblyName.Version.ToString()));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static Assembly[] getMainAssimblies()
        {
            // The order here (entry, main UI, client) is part of the build hash input. Reordering
            // these entries changes the hash for the same set of versions.
            Assembly[] result = new Assembly[3];
            result[0] = Assembly.GetEntryAssembly();
            result[1] = getMainUiAssembly();
            result[2] = getMotionIOAssembly();
            return result;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static Assembly getMainUiAssembly()
        {
            // The main UI assembly is the one that defines the runtime type of the logic
            // controller singleton.
            return Assembly.GetAssembly(UILogicController.Instance.GetType());
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static Assembly getMotionIOAssembly()
        {
            // The client is built into the main program, so its assembly is the one holding its
            // classes.
            return typeof(GALDELIO.Core.Client.ClientControl).Assembly;
        }

        #endregion private methods

        #region public methods

        /// <summary>
        /// This method is used to indicate the demo status of the application.
        /// If this property is true, the operation shows the demo status of the application
        /// </summary>
        public static bool IsDemoVersion
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { myIsDemoVersion = value; }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static AssemblyName[] getReferencedAssemblies()
        {
            AssemblyName[] result = getMainUiAssembly().GetReferencedAssemblies();
            // Sorting makes the hash independent of the order in which the references are
            // reported. Both this list and the hash depend on the sort order.
            Array.Sort(result, new AssemblyNameComparer());
            return result;
        }

        /// <summary>
        /// This method adds new version information to the AboutForm.
        /// </summary>
        /// <param name="theComponent"> Name of the component.</param>
        /// <param name="theVersion"> Version of the component.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AddVersionInfo(String theComponent, String theVersion)
        {
            myViewOperation.AddAssemblyInfo(theComponent, theVersion);
        }

        /// <summary>
        /// This method updates new version information to the AboutForm.
        /// </summary>
        /// <param name="theName"> Name.</param>
        /// <param name="theVersion"> Version.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void UpdateInfoLine(String theName, String theVersion)
        {
            FormAbout myView = myViewOperation;
            myView.UpdateAssemblyInfo(theName, theVersion);
        }

        /// <summary></summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void startOperation()
        {
            // ShowDialog blocks until the About dialog is closed. Only then does the operation
            // commit, and it commits on every close.
            myViewOperation.ShowDialog(UILogicController.MainFrame);
            Commit();
        }

        /// <summary>
        /// This method creates a string containing the version information
        /// of the application in a human readable form
        /// </summary>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static String GetVersionInfo()
        {
            // Builds three lines separated by "\n": the specific version, the maintenance number
            // and the build number. For example: "<version>: 2.1\nMaintenance: 3\n<build>: 456".
            StringBuilder myBuilder = new StringBuilder();

            myBuilder.Append(Resources.STR_SW_VERSION + ": ");
            myBuilder.Append(ApplicationInfo.SpecificVersionNumber);
            myBuilder.Append("\n");
            myBuilder.Append("Maintenance: ");
            myBuilder.Append(ApplicationInfo.Version.Maintainance);
            myBuilder.Append("\n");
            myBuilder.Append(Resources.STR_SW_BUILD + ": ");
            myBuilder.Append(ApplicationInfo.BuildNumber);

            return myBuilder.ToString();
        }

        /// <summary>
        /// This version calculates a simple hashcode for the all assemblies included in the packages.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static String getBuildHashCode()
        {
            StringBuilder myBuilder = new StringBuilder();

            Assembly[] myAssemblies = getMainAssimblies();
            foreach (Assembly myAssemblie in myAssemblies)
            {
                // The full name is parsed back into an AssemblyName only to read its version.
                // Names and cultures do not enter the hash, only the version lines do.
                AssemblyName myAssemblyName = new AssemblyName(myAssemblie.FullName);
                myBuilder.AppendLine(myAssemblyName.Version.ToString());
            }

            AssemblyName[] myPackageNames = getReferencedAssemblies();
            foreach (AssemblyName myName in myPackageNames)
            {
                myBuilder.AppendLine(myName.Version.ToString());
            }

            // The hash covers only the concatenated version lines, one per line. Renaming a
            // component without changing its version leaves the result unchanged.
            int myHashCode = myBuilder.ToString().GetHashCode();
            // A negative hash is negated so that the usual result has no leading minus sign.
            if (myHashCode < 0)
            {
                myHashCode = -myHashCode;
            }

            // The decimal text of the hash is returned, for example "123456789".
            return myHashCode.ToString();
        }

        /// <summary>
        /// Function tests if an operation is granted to do its action
        /// We are always on with the about operation
        /// The operation returns every time true
        /// </summary>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override bool IsGranted()
        {
            // The About dialog can be opened without any permission check.
            return true;
        }

        /// <summary>
        /// This method tests if an operation are valid
        /// every time for the about operation
        /// </summary>
        /// <param name="theOtherOperationID">ID</param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override bool IsValid(int theOtherOperationID)
        {
            // The About operation is valid alongside every other operation ID.
            return true;
        }

        /// <summary>
        /// opens the contract in a window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onContractBtnClick(Object sender, EventArgs e)
        {
            //open the licenses in the user interface
            String myApplicationLicences = SettingsConfiguration.GetApplicationLicences();
            // The standard licence base name is the application name followed by the licence
            // suffix resource. It is then resolved for the current language.
            String myRTFFileStandard = Path.Combine(myApplicationLicences, ApplicationInfo.Name + Resources.STR_CORE_UI_LIC_FILE);
            String myFile = getLocalizedLicenceFileName(myRTFFileStandard);

            // The file is loaded before the dialog opens, so the viewer shows the chosen file as
            // soon as it appears.
            myViewFileForm.loadFile(myFile);
            // The licence viewer is owned by the About dialog, so it stays in front of it while
            // open.
            myViewFileForm.ShowDialog(myViewOperation);
        }

        /// <summary>
        /// opens the contract in a window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onThirdPartBtnClick(Object sender, EventArgs e)
        {
            //open the licenses in the user interface
            String myApplicationLicences = SettingsConfiguration.GetApplicationLicences();
            // The third-party licence base name does not include the application name.
            String myRTFFileThirdPart = Path.Combine(myApplicationLicences, Resources.STR_CORE_UI_THIRD_PART);

            String myFile = getLocalizedLicenceFileName(myRTFFileThirdPart);
            myViewFileForm.loadFile(myFile);
            myViewFileForm.ShowDialog(myViewOperation);
        }

        /// <summary>
        /// returns the localized file name for a given localization. Tries
        /// different versions of the filename.
        /// </summary>
        /// <param name="theFile">the raw filename to use as base name.</param>
        /// <returns>returns the localized filename if it has been found.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string getLocalizedLicenceFileName(string theFile)
        {
            string myLocalization = TranslationController.GetCurrentLanguageName();
            if (myLocalization != null)
            {
                // The localized file is tried first, for example "<base>_de.rtf" when the current
                // language name is "de". If no language is set, this step is skipped.
                if (File.Exists(theFile + "_" + myLocalization + ".rtf"))
                    return theFile + "_" + myLocalization + ".rtf";
            }

            // The second choice is the unlocalized "<base>.rtf".
            if (File.Exists(theFile + ".rtf"))
                return theFile + ".rtf";

            // If neither file exists, the licence suffix is appended without checking the file.
            // The viewer then receives a name that may not exist.
            return theFile + Resources.STR_CORE_UI_LIC_FILE;
        }

        #endregion public methods

        #region Abortable Implementation

        /// <include file="$DOC_INCLUDES_PATH$" path="Abortable/Abort/Method[@name='abortOperation']"/>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void abortOperation()
        {
        }

        #endregion

        #region Committable Implementation

        /// <include file="$DOC_INCLUDES_PATH$" path="Committable/Commit/Method[@name='commitOperation']"/>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void commitOperation()
        {
        }

        #endregion

        #region Stogglable Implementation

        /// <include file="$DOC_INCLUDES_PATH$" path="Stogglable/Stop/Method[@name='stopOperation']"/>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void stopOperation()
        {
        }

        #endregion

        #region Suspendable Implementation

        /// <include file="$DOC_INCLUDES_PATH$" path="Suspendable/Resume/Method[@name='resumeOperation']"/>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void resumeOperation()
        {
        }

        #endregion

        #region Suspendable Implementation

        /// <include file="$DOC_INCLUDES_PATH$" path="Suspendable/Suspend/Method[@name='suspendOperation']"/>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void suspendOperation()
        {
        }

        #endregion

        #region ToString Implementation

        /// <summary></summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            // The text form is delegated to the operation stack.
            return OperationStack.ToString(this);
        }

        #endregion

        /// <summary>
        /// Orders AssemblyName objects by their display string, which starts with the simple name.
        /// Names therefore sort alphabetically, and the version decides ties.
        /// </summary>
        private class AssemblyNameComparer : IComparer
        {
            /// <include file="$DOC_INCLUDES_PATH$" path="Comparable/Compare/Method[@name='Compare']"/>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public int Compare(object x, object y)
            {
                return x.ToString().CompareTo(y.ToString());
            }
        }
    }
}
