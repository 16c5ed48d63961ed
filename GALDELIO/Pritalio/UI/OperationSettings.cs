/*
 * Builds the settings tree for this machine and controls the user level, asking for a password
 * before the service level is accepted. The constructor creates the general page from the parallel
 * user level key and value arrays and subscribes to its level change event. It then adds the
 * display, measurement, import, format, diverse, CAM and machine pages beneath one root node.
 * startOperation enables the machine page only while a machine is connected, and commitOperation
 * updates the machine after the base commit. onUserLevelChanged decides whether a requested level
 * is kept and which application mode follows, with key index 0 as the default level and index 1 as
 * the service level.
 */
using System;
using System.Windows.Forms;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.UI;

namespace GALDELIO.Pritalio.UI
{
	/// <summary>
	/// User settings controller
	/// </summary>
	internal sealed class OperationSettings : GALDELIO.Core.UI.OperationSettings {
		#region membervariables
		/// <summary>
		/// Service password string
		/// </summary>
		private String myServicePassword = eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(69420);

        /// <summary>
        /// MachineNode
        /// </summary>
        private TreeNode myMachineNode;

        /// <summary>
        /// GeneralSettings
        /// </summary>
        private GALDELIO.Core.UI.SettingsGeneral myGeneralSettings;

        /// <summary>
        /// available userlevel keys
        /// </summary>
        private readonly string[] userLevelKeys = {eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(69432), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(69462)};

        /// <summary>
        /// available machine specific userlevels
        /// </summary>
        private readonly string[] pritalioUserLevels = { eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(69480), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(69518) };
        #endregion membervariables

		#region public functions
		/// <summary>
		/// Constructor
		/// </summary>
		public OperationSettings()
			:base() {
            // userLevelKeys and pritalioUserLevels are parallel arrays: entry i of one belongs to
            // entry i of the other.
            myGeneralSettings = new SettingsGeneral(mySettingsController, userLevelKeys);
            (myGeneralSettings as SettingsGeneral).UserLevelValues = pritalioUserLevels;
            // Every user level change made on the general page goes through onUserLevelChanged,
            // which can cancel it through the event arguments.
            myGeneralSettings.UserLevelChanged += onUserLevelChanged;
			// The root node is added with a null parent; every other page below hangs from
			// aMachine or from one of its descendants.
			TreeNode aMachine = mySettingsController.AddTreeNodeItem(null, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(69554), myGeneralSettings);

            // When the general page already starts at the service level, the application mode is
            // set to service directly, without involving the password prompt in
            // onUserLevelChanged.
            if (myGeneralSettings.UserLevel == getUserLevelService())
            {
                UILogicController.InstanceRP.MachineControllerPritalio.ApplicationAndCoverMode = ApplicationMode.Service;
            }

			mySettingsController.AddTreeNodeItem(aMachine, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(69582),
												 new SettingsDisplay(mySettingsController));

			mySettingsController.AddTreeNodeItem(aMachine, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(69610),
												 new SettingsMeasurement(mySettingsController));

            // anImport is kept as the parent for the two import pages, the export configuration
            // page and the format group below.
            TreeNode anImport = mySettingsController.AddTreeNodeItem(aMachine, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(69646),
                                     new SettingsImportGeneral(mySettingsController));
            mySettingsController.AddTreeNodeItem(anImport, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(69686),
                                                 new SettingsImportAssignments(mySettingsController));
            mySettingsController.AddTreeNodeItem(anImport, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(69736),
                                                 new GALDELIO.CPro2DBase.UI.SettingsExportConfigurations(mySettingsController));
            // A bare Panel acts as a grouping node with no settings of its own;
            // isDisableUserOptions returns true for any Panel node.
            TreeNode anImportFormats = mySettingsController.AddTreeNodeItem(anImport, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(69792),
                                                 new Panel());
            mySettingsController.AddTreeNodeItem(anImportFormats, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(69820),
                                                 new SettingsGerber(mySettingsController));
            mySettingsController.AddTreeNodeItem(anImportFormats, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(69846),
                                                 new SettingsExcellon(mySettingsController));
            mySettingsController.AddTreeNodeItem(anImportFormats, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(69876),
                                                 new SettingsLMD(mySettingsController));
            mySettingsController.AddTreeNodeItem(anImportFormats, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(69896),
                                                 new SettingsHPGL(mySettingsController));
            mySettingsController.AddTreeNodeItem(anImportFormats, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(69918),
                                                 new SettingsDXF(mySettingsController));
            // Another empty Panel entry, placed after the five format pages.
            mySettingsController.AddTreeNodeItem(anImportFormats, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(69938),
                                                 new Panel());
            mySettingsController.AddTreeNodeItem(aMachine, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(69960),
                                                 new SettingsDiverse(mySettingsController));
            mySettingsController.AddTreeNodeItem(aMachine, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(70000),
                                                 new SettingsCAM(mySettingsController));

            // The node is stored so that startOperation can enable or disable this page each time
            // the settings open.
            myMachineNode = mySettingsController.AddTreeNodeItem(aMachine, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(70020),
                                                 new SettingsMachine(mySettingsController));
        }

		/// <summary>
		/// Enable the machine settings only while a machine is connected
		/// </summary>
		protected override void startOperation() {
			// The conditions are evaluated left to right and && stops at the first false one, so
			// IsMachineConnected is read only when both controllers are non-null; otherwise the
			// machine page is disabled.
			if(UILogicController.InstanceRP.MachineController != null &&
               UILogicController.InstanceRP.MachineControllerPritalio != null &&
               UILogicController.InstanceRP.MachineController.IsMachineConnected) {
				mySettingsController.EnableTreeNode(myMachineNode);
			}
			else {
				mySettingsController.DisableTreeNode(myMachineNode);
			}

			// The demo mode flag is handed to the general page on every start, so it follows the
			// current state of UILogicController.
			myGeneralSettings.SetDemoMode(UILogicController.InstanceRP.IsDemoMode);

			// The base start runs last, after the machine node state and demo mode have been set.
			base.startOperation();
		}

		/// <summary>
		/// Update the machine with the current jump speed (TM #100029886)
		/// </summary>
        protected override void commitOperation()
        {
            // The base commit runs before the machine controller is asked to update its settings.
            base.commitOperation();

			UILogicController.InstanceRP.MachineController.UpdateMachineSettings();

			// The jump speed is pushed only while a Pritalio instance exists; otherwise it is only
			// stored.
			if(UILogicController.InstanceRP.MachineControllerPritalio.Pritalio != null)
            {
				// The jump speed is taken from the Pritalio instance's own PritalioSettings and
				// applied to that same instance.
				SettingSynchronization.setJumpSpeedXY(UILogicController.InstanceRP.MachineControllerPritalio.Pritalio, UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.PritalioSettings);
            }
        }


        /// <summary>
        /// Check, if the given user settings node should be available
        /// or enabled
        /// </summary>
        /// <param name="theNodeItem">settings node</param>
        /// <returns>true, if node should be disabled</returns>
        protected override bool isDisableUserOptions(object theNodeItem)
        {
            // True for grouping Panels, the general page and the user levels page; any other page
            // object gives false.
            if (theNodeItem is Panel ||
                theNodeItem is GALDELIO.Core.UI.SettingsGeneral ||
                theNodeItem is GALDELIO.Core.UI.SettingsUserLevels) return true;
            else return false;
        }

        /// <summary>
        /// Set the default user level
        /// </summary>
        public void SetUserLevelDefault()
        {
            // Resets the level to the key at index 0 and updates the main frame's operation mode
            // message with the flag false, whereas the service path passes true.
            myGeneralSettings.UserLevel = getUserLevelDefault();
            GALDELIO.Core.UI.UILogicController.MainFrame.SetOperationModeMessage(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(70048), false);
        }

        /// <summary>
        /// Key of the default user level
        /// </summary>
        /// <returns>default user level key</returns>
        public string GetUserLevelDefaultKey()
        {
            // Same value as getUserLevelDefault, exposed for callers outside this class; it needs
            // userLevelKeys to hold at least one entry.
            return userLevelKeys[0];
        }

        /// <summary>
        /// Key of the default user level
        /// </summary>
        /// <returns>default user level key</returns>
        private string getUserLevelDefault()
        {
            return userLevelKeys[0];
        }

        /// <summary>
        /// Key of the service user level
        /// </summary>
        /// <returns>service user level key</returns>
        private string getUserLevelService()
        {
            // userLevelKeys holds two entries, so index 1 exists; comparisons against this key
            // select the password path.
            return userLevelKeys[1];
        }

        /// <summary>
        /// Ask for the service password when the service user level is chosen
        /// and set the application mode accordingly
        /// </summary>
        /// <param name="theSender">sender</param>
        /// <param name="theArgs">user level change arguments</param>
        private void onUserLevelChanged(object theSender, GALDELIO.Core.UI.SettingsGeneral.UserLevelChangedEventArgs theArgs)
        {
            // Cancel starts as true, so an abandoned service request is rejected; the mode starts
            // as Normal and becomes Service only after a correct password.
            bool aCancel = true;
            ApplicationMode aMode = ApplicationMode.Normal;

            if (theArgs.UserLevelToBeSet == getUserLevelService())
            {
                string aPassword = String.Empty;
                // The prompt repeats until the right password is entered or the dialog returns
                // null. Example: one wrong entry shows one error box, then a correct one shows the
                // information box and ends with mode Service and cancel false.
                while (aPassword != null)
                {
                    aPassword = GALDELIO.Core.UI.Common.CoreResources.Forms.CProTextBoxDialog.GetInputString(GALDELIO.Core.Utility.TranslationController.tr(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(70054), this),
                                                                                                         GALDELIO.Core.Utility.TranslationController.tr(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(70098), this),
                                                                                                         String.Empty, OperationView as FormSettings, true);
                    // A null result ends the loop with aCancel still true, since aCancel becomes
                    // false only in the branch that breaks out, and the mode stays Normal.
                    if (aPassword == null)
                        break;

                    // Password is needed to enter service
                    aCancel = aPassword != myServicePassword;
                    // The C# string != operator compares ordinally, so the entry must match
                    // myServicePassword exactly, including letter case.
                    if (aCancel)
                    {
                        GALDELIO.Core.UI.Common.CoreResources.Forms.CProMessageBox.ShowErrorOn(OperationView as FormSettings,
                            GALDELIO.Core.Utility.TranslationController.tr(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(70262), this),
                                                                                          GALDELIO.Core.Utility.TranslationController.tr(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(70306), this));
                    }
                    else
                    {
                        GALDELIO.Core.UI.Common.CoreResources.Forms.CProMessageBox.ShowInformationOn(OperationView as FormSettings,
                            GALDELIO.Core.Utility.TranslationController.tr(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(70152), this),
                                                                                          GALDELIO.Core.Utility.TranslationController.tr(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(70196), this));
                        // The mode is recorded here but applied only after the loop, together with
                        // the cancel flag.
                        aMode = ApplicationMode.Service;
                        GALDELIO.Core.UI.UILogicController.MainFrame.SetOperationModeMessage(string.Empty, true);
                        // Leaving the loop here skips any further prompt while aCancel is false.
                        break;
                    }
                }
            }
            else
            {
                // Any level other than the service key is accepted without a prompt, and the mode
                // message is set with the flag false.
                aCancel = false;
                GALDELIO.Core.UI.UILogicController.MainFrame.SetOperationModeMessage(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(70366), false);
            }

            // The mode is written on every call, so a cancelled service request and a change to a
            // non-service level both leave the mode at Normal.
            UILogicController.InstanceRP.MachineControllerPritalio.ApplicationAndCoverMode = aMode;
            // The cancel flag is passed back through the event arguments so that the sender can
            // accept or reject the requested level.
            theArgs.Cancel = aCancel;
        }
		#endregion	// public functions

	}	// class OperationSettings
}
