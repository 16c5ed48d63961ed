/*
 * Runs a settings dialog as an operation. On start it reads stored preferences into every settings
 * object attached to the dialog's tree, remembers the current units and number format, and shows
 * the dialog. Commit writes the "use document options" flag and each settings object back to the
 * preferences controller, synchronizes transient values, and warns if any critical value changed.
 * Abort puts back the remembered units and number format. Settings objects are collected by
 * walking the tree on every call, so the tree must already be filled when start, commit or
 * interceptor installation runs.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility;


namespace GALDELIO.Core.UI
{
    public abstract partial class OperationSettings : GALDELIO.Core.UI.Common.OperationController
    {
        /// <summary>
        /// Acts only on transitions. Selecting a node whose item disables user options while the
        /// checkbox is enabled clears and disables it. Selecting a node that allows them while the
        /// checkbox is disabled re-enables it and restores the saved state. Repeated selections of
        /// the same kind leave myIsUseDocumentOptions untouched.
        /// </summary>
        private void onTreeAfterSelect(object theSender, TreeViewEventArgs theArgs)
        {
            FormSettings settingsDlg = this.OperationView as FormSettings;
            object nodeItem = mySettingsController.GetTreeNodeItem(theArgs.Node);
            bool isDisable = isDisableUserOptions(nodeItem);

            if (settingsDlg.IsUseDocumentOptionsEnabled)
            {
                // Disable all user options
                if (isDisable)
                {
                    // The state is saved before the box is cleared; otherwise the later restore
                    // would always bring back false.
                    myIsUseDocumentOptions = settingsDlg.IsUseDocumentOptionsChecked;
                    settingsDlg.IsUseDocumentOptionsChecked = false;
                    settingsDlg.IsUseDocumentOptionsEnabled = false;
                }
            }
            else if (!isDisable)
            {
                settingsDlg.IsUseDocumentOptionsChecked = myIsUseDocumentOptions;
                settingsDlg.IsUseDocumentOptionsEnabled = true;
            }
        }


        protected override void startOperation()
        {
            FormSettings settingsDlg = this.OperationView as FormSettings;
            loadPreferences(settingsDlg);
            TreeView tree = settingsDlg.SettingsPanel.Tree as TreeView;
            if (tree.Nodes.Count > 0)
            {
                tree.ExpandAll();
                //Make sure that the first item is selected.
                tree.SelectedNode = tree.Nodes[0];
            }
            // This snapshot is taken after loadPreferences, so abortOperation can undo any unit or
            // number-format changes made while the dialog is open.
            UnitSystemInfo info = UnitSystem.UserUnits;
            mySavedUS.AngleUnit = info.AngleUnit;
            mySavedUS.LengthUnit = UnitSystem.UserUnits.LengthUnit;
            mySavedDecimalSeparator = NumberProvider.DecimalSeparator;
            mySavedUseOsCulture = NumberProvider.IsUseOSCulture;
            settingsDlg.ShowView(UILogicController.MainFrame);
        }         
       
        
        /// <summary>
        /// Stops at the first settings object reporting a user change. Returns false when the tree
        /// holds no settings objects.
        /// </summary>
        protected bool isValuesChangedByUser()
        {
            foreach (SettingsObjectBase aSettingsObject in getSettingsObjects())
            {
                if (aSettingsObject.IsValuesChangedByUser())
                    return true;
            }
            return false;
        }
        

        protected override void commitOperation()
        {
            PreferencesController prefController = UILogicController.PreferencesController as PreferencesController;
            FormSettings settingsDlg = this.OperationView as FormSettings;

            // A disabled checkbox is forced to false on screen, so in that case the value saved
            // before disabling is written instead of the displayed one.
            if (settingsDlg.IsUseDocumentOptionsEnabled)
            {
                prefController.SetValue(null, 0, settingsDlg.IsUseDocumentOptionsChecked);
            }
            else
            {
                prefController.SetValue(null, 0, myIsUseDocumentOptions);
            }


            savePreferences(prefController);
            // This runs only after every settings object has written its values, so the
            // synchronization sees the new set.
            prefController.SynchronizeToTransientValues(true);


            // The break shows the restart message at most once, even if several objects changed
            // critical values.
            foreach (SettingsObjectBase aSettingsObject in getSettingsObjects())
            {
                if (aSettingsObject.IsCriticalValuesChanged())
                {
                    CProMessageBox.ShowDialog(TranslationController.tr(TextId.RestartApplicationMessageBoxCaption, this), TranslationController.tr(TextId.RestartApplicationMessageBoxText, this), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    break;
                }
            }

        }


        protected override void abortOperation()
        {
            // Angle and length units are restored by separate calls. Stored preferences are not
            // touched, because nothing was written to them before commit.
            UnitSystem.SetUserUnits(this.mySavedUS.AngleUnit);
            UnitSystem.SetUserUnits(this.mySavedUS.LengthUnit);
            NumberProvider.DecimalSeparator = this.mySavedDecimalSeparator;
            NumberProvider.IsUseOSCulture = this.mySavedUseOsCulture;
        }


        /// <summary>
        /// Writes every settings object's current values as the initial preferences, then sets two
        /// further entries to empty strings.
        /// </summary>
        public void InitUserPreferences(PreferencesController thePreferencesController)
        {
            savePreferences(thePreferencesController);

            thePreferencesController.SetValue(null, 56, string.Empty);
            thePreferencesController.SetValue(null, 57, string.Empty);
        }


        public void TranslateOperationTtreeNodes()
        {
            mySettingsController.TranslateTree();
        }


        private void loadPreferences(FormSettings theSettingsForm)
        {           
            PreferencesController prefController = UILogicController.PreferencesController as PreferencesController;
            myIsUseDocumentOptions = prefController.IsUseDocumentPreferences();
            theSettingsForm.IsUseDocumentOptionsChecked = myIsUseDocumentOptions;

            foreach (SettingsObjectBase MySettingsObject in getSettingsObjects())
            {
                MySettingsObject.ReadSettings(prefController);
            }
        }


        protected override void stopOperation()
        {
        }


        protected override void resumeOperation()
        {
        }


        protected override void suspendOperation()
        {
        }


        private void savePreferences(PreferencesController thePrefController)
        {
            foreach (SettingsObjectBase MySettingsObject in getSettingsObjects())
                MySettingsObject.WriteSettings(thePrefController);            
        }


        /// <summary>
        /// Walks the tree in post-order, so children are added before their parent. A null node
        /// adds nothing. A node whose item is not a SettingsObjectBase is skipped, but its children
        /// are still visited.
        /// </summary>
        private void getNodeItem(TreeNode theNode, List<GALDELIO.Core.UI.Common.SettingsObjectBase> theListToFill)
        {
            if (theNode != null)
            {
                foreach (TreeNode childNode in theNode.Nodes)
                {
                    getNodeItem(childNode, theListToFill);
                }
                object nodeItem = mySettingsController.GetTreeNodeItem(theNode);
                if (nodeItem is GALDELIO.Core.UI.Common.SettingsObjectBase)
                    theListToFill.Add(nodeItem as GALDELIO.Core.UI.Common.SettingsObjectBase);
            }
        }

        private IEnumerable<GALDELIO.Core.UI.Common.SettingsObjectBase> getSettingsObjects()
        {
            // A fresh list is built on each call, so every caller pays for a full tree walk.
            List<GALDELIO.Core.UI.Common.SettingsObjectBase> result = new List<GALDELIO.Core.UI.Common.SettingsObjectBase>();
            // Every root node is walked, so settings objects under all root nodes are read,
            // written and checked.
            foreach (TreeNode root in ((OperationView as FormSettings).SettingsPanel.Tree as TreeView).Nodes)
                getNodeItem(root, result); 
            return result;
         }


        /// <summary>
        /// per class an interceptor can be installed.
        /// </summary>
        public bool SetSettingsSaveInterceptor(string theSettingsClassName, SettingsCustomUpdater theGrabber)
        {
            // Matching uses the namespace-qualified name from GetType().ToString(). Only the first
            // matching object gets the interceptor. Returns false when no object's type name
            // matches.
            bool bRes = false;
            foreach (SettingsObjectBase aSettingsObject in getSettingsObjects())
            {
                if (aSettingsObject.GetType().ToString() == theSettingsClassName)
                {
                    aSettingsObject.Interceptor = theGrabber;
                    bRes = true;
                    break;
                }
            }
            return bRes;
        }

    }

}
