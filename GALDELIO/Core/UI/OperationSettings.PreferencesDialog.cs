using System.Collections.Generic;
using System.Windows.Forms;

using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.UI {
    /// <summary>
    /// The <see cref="OperationSettings"/>.
    /// </summary>
    public abstract class OperationSettings : OperationController {

        #region Variables

        /// <summary>
        /// <see cref="SettingsPanelController"/>
        /// </summary>
        protected SettingsPanelController mySettingsController;

        /// <see cref="IsUseDocumentOptionsChecked"/>
        private bool myIsUseDocumentOptions;

        /// <summary>
        /// Saved Unitsystem
        /// </summary>
        private UnitSystemInfo mySavedUS;

        /// <summary>
        /// Saved decimal separator.
        /// </summary>
        private string mySavedDecimalSeparator;

        /// <summary>
        /// Saved boolean if OS culture should be used.
        /// </summary>
        private bool mySavedUseOsCulture;
        #endregion

        protected abstract bool isDisableUserOptions(object theNodeItem);

        #region Construction
        /// <summary>
        /// Standard constructor.
        /// </summary>
        public OperationSettings()
            : base((int)LogicCommandStates.Id.ID_CMD_SETTINGS) {

            FormSettings aFrmOptions = new FormSettings();
            base.OperationView = aFrmOptions;

            // The tree lives on the form's settings panel, so the controller must be built from
            // that panel before the AfterSelect handler can look up node items.
            mySettingsController = new SettingsPanelController(aFrmOptions.SettingsPanel);
            aFrmOptions.SettingsPanel.Tree.AfterSelect += onTreeAfterSelect;
        }

        /// <summary>
        /// After a treenode is selected.
        /// </summary>
        /// <param name="theSender">The sender.</param>
        /// <param name="theArgs">The event arguments.</param>
        private void onTreeAfterSelect(object theSender, TreeViewEventArgs theArgs) {
            FormSettings aFrmOptions = (FormSettings)OperationView;

            object aNodeItem = mySettingsController.GetTreeNodeItem(theArgs.Node);
            // Derived classes decide per node whether the 'use document' option applies to it.
            bool aDisable = isDisableUserOptions(aNodeItem);

            // The checkbox's enabled state doubles as a mode flag: while disabled,
            // myIsUseDocumentOptions holds the value the user last had, and it is restored when a
            // node that allows the option is selected again.
            if (aFrmOptions.IsUseDocumentOptionsEnabled) {
                if (aDisable) {
                    // if it is selected remember but clear it since 'use document' should be disabled for this settings tree view item
                    myIsUseDocumentOptions = aFrmOptions.IsUseDocumentOptionsChecked;
                    aFrmOptions.IsUseDocumentOptionsChecked = false;
                    aFrmOptions.IsUseDocumentOptionsEnabled = false;
                }
            } else {
                if (!aDisable) {
                    aFrmOptions.IsUseDocumentOptionsChecked = myIsUseDocumentOptions;
                    aFrmOptions.IsUseDocumentOptionsEnabled = true;
                }
            }
        }
    
        #endregion

        #region OperationController

        /// <summary>
        /// Internally called when a operation is about to be started.
        /// </summary>
        protected override void startOperation() {
            FormSettings aFrmOptions = (FormSettings)OperationView;
            loadPreferences(aFrmOptions);
            // An empty tree is skipped so ExpandAll and the selection of Nodes[0] are not
            // attempted on no nodes.
            if (aFrmOptions.SettingsPanel.Tree.Nodes.Count > 0) {
                aFrmOptions.SettingsPanel.Tree.ExpandAll();
                // Selecting the first node raises AfterSelect, which sets the 'use document'
                // checkbox state for that node.
                aFrmOptions.SettingsPanel.Tree.SelectedNode = aFrmOptions.SettingsPanel.Tree.Nodes[0];
            }

            // Units and separators are captured after loading so abortOperation can undo live
            // changes the panels make while the dialog is open.
            mySavedUS.AngleUnit = UnitSystem.UserUnits.AngleUnit;
            mySavedUS.LengthUnit = UnitSystem.UserUnits.LengthUnit;
            mySavedDecimalSeparator = DecimalSeparator.Separator;
            mySavedUseOsCulture = DecimalSeparator.IsUseOSCulture;

            aFrmOptions.ShowView(UILogicController.MainFrame);
        }

        /// <summary>
        /// Internally called when a operation is about to be commited.
        /// </summary>
        protected override void commitOperation() {
            PreferencesController aPrefController = UILogicController.PreferencesController;
            FormSettings aSettingsForm = OperationView as FormSettings;

            // When the checkbox is disabled its value was forced to false, so the remembered value
            // is stored instead.
            if (aSettingsForm.IsUseDocumentOptionsEnabled) {
                aPrefController.SetValue(null, (int)Preferences.Id.ID_PREF_PRIVATE_CONFIGURATION, aSettingsForm.IsUseDocumentOptionsChecked);
            } else {
                aPrefController.SetValue(null, (int)Preferences.Id.ID_PREF_PRIVATE_CONFIGURATION, myIsUseDocumentOptions);
            }
            
            savePreferences(aPrefController);
            // Settings are written first and only then synchronized, so the transient values
            // reflect the new values.
            aPrefController.SynchronizeToTransientValues(true);
            foreach (SettingsObjectBase aItem in getSettingsObjects()) {
                // One warning is enough however many settings objects report critical changes,
                // hence the break.
                if (aItem.IsCriticalValuesChanged()) {
                    CProMessageBox.ShowDialog("Restart required", "Please, restart the application in order for the new values to take effect", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    break;
                }
            }
        }

        /// <summary>
        /// Internally called when a operation is aborted.
        /// </summary>
        protected override void abortOperation() {
            // Angle and length units are restored by two separate calls because SetUserUnits takes
            // one unit at a time.
            UnitSystem.SetUserUnits(mySavedUS.AngleUnit);
            UnitSystem.SetUserUnits(mySavedUS.LengthUnit);
            DecimalSeparator.Separator = mySavedDecimalSeparator;
            DecimalSeparator.IsUseOSCulture = mySavedUseOsCulture;
        }

        #endregion OperationController

        #region Interface

        /// <summary>
        /// Initializes the user preferences.
        /// </summary>
        public void InitUserPreferences(PreferencesController thePreferencesController) {
            // Writes the current values of every settings object as the initial preferences, then
            // clears both user coordinate system entries.
            savePreferences(thePreferencesController);

            thePreferencesController.SetValue(null, (int)Preferences.Id.ID_PREF_DRAW_USER_COORD_SYS_XY, string.Empty);
            thePreferencesController.SetValue(null, (int)Preferences.Id.ID_PREF_DRAW_USER_COORD_SYS_XZ, string.Empty);
        }

        /// <summary>
        /// Translates the tree view nodes for this operation.
        /// </summary>
        public void TranslateOperationTtreeNodes() {
            mySettingsController.TranslateTree();
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Read the values.
        /// </summary>
        private void loadPreferences(FormSettings theSettingsForm) {
            PreferencesController aPrefController = UILogicController.PreferencesController;

            myIsUseDocumentOptions = aPrefController.IsUseDocumentPreferences();
            theSettingsForm.IsUseDocumentOptionsChecked = myIsUseDocumentOptions;

            // iterate over alle tree view nodes and let them read the values
            foreach (SettingsObjectBase settingsNode in getSettingsObjects()) {
                settingsNode.ReadSettings(aPrefController);
            }
        }

        /// <summary>
        /// Internally called when a operation is about to be stopped.
        /// </summary>
        protected override void stopOperation() {
        }

        /// <summary>
        /// Internally called when a operation is about to be resumed.
        /// </summary>
        protected override void resumeOperation() {
        }

        /// <summary>
        /// Internally called when a operation is about to be suspended.
        /// </summary>
        protected override void suspendOperation() {
        }

        /// <summary>
        /// Save the preferences.
        /// </summary>
        /// <param name="thePrefController"></param>
        private void savePreferences(PreferencesController thePrefController) {
            foreach (SettingsObjectBase settingsNode in getSettingsObjects()) {
                settingsNode.WriteSettings(thePrefController);
            }
        }

        /// <summary>
        /// Get the nodeItem.
        /// </summary>
        /// <param name="theNode"></param>
        /// <param name="theListToFill"></param>
        private void getNodeItem(TreeNode theNode, List<SettingsObjectBase> theListToFill) {
            if (theNode != null) {
                foreach (TreeNode aNode in theNode.Nodes) {
                    getNodeItem(aNode, theListToFill);
                }
                object aNodeItem = mySettingsController.GetTreeNodeItem(theNode);
                if(aNodeItem is SettingsObjectBase) {
                    theListToFill.Add(aNodeItem as SettingsObjectBase);
                }
            }
        }

        /// <summary>
        /// Get the setting objects.
        /// </summary>
        private IEnumerable<SettingsObjectBase> getSettingsObjects() {
            //Alle Settings Objekte aus aktueller Eine des TreeView holen
            List<SettingsObjectBase> aList = new List<SettingsObjectBase>();
            // Every root node is walked; an empty tree gives an empty list.
            foreach (TreeNode aNode in (OperationView as FormSettings).SettingsPanel.Tree.Nodes)
                getNodeItem(aNode, aList);
            return aList;
        }

        /// <summary>
        /// Whether the user changed a value on any settings page.
        /// </summary>
        protected bool isValuesChangedByUser() {
            foreach (SettingsObjectBase aSettingsObject in getSettingsObjects()) {
                if (aSettingsObject.IsValuesChangedByUser())
                    return true;
            }
            return false;
        }

        /// <summary>
        /// per class an interceptor can be installed (the full type name of the settings class).
        /// </summary>
        public bool SetSettingsSaveInterceptor(string theSettingsClassName, SettingsCustomUpdater theGrabber) {
            foreach (SettingsObjectBase aSettingsObject in getSettingsObjects()) {
                if (aSettingsObject.GetType().ToString() == theSettingsClassName) {
                    aSettingsObject.Interceptor = theGrabber;
                    return true;
                }
            }
            return false;
        }
        #endregion Helper Methods

        #region Start-up
        /// <summary>Applies the values of every settings page as the dialog's OK does, without showing the dialog
        /// (its pages read the document, which the start has not made yet); only the general page, which applies the
        /// language, reads the stored preferences first, so the others' are taken back afterwards, as the start does
        /// after InitUserPreferences.</summary>
        public void Apply() {
            foreach (SettingsObjectBase aPage in getSettingsObjects())
                if (aPage is SettingsGeneral) aPage.ReadSettings(UILogicController.PreferencesController);
            savePreferences(UILogicController.PreferencesController);
            UILogicController.PreferencesController.SynchronizeToPersistentValues();
        }
        #endregion
    }
}
