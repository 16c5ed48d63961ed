namespace GALDELIO.Pritalio.UI.Wizard
{
	using GALDELIO.Core;
	using GALDELIO.Core.Client.IContracts.Enumerations;
	using GALDELIO.Core.IContracts;
	using GALDELIO.Core.ToolLibrary;
	using GALDELIO.Core.Utility;
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Windows.Forms;

	/// <summary>
	/// This class implements the Wizard for first time user
	/// </summary>
	class OperationECWizard : OperationBaseWizard
	{
		FormECWizard myForm;

        /// <summary>
        /// Records whether the user had mounted the vacuum table.
        /// </summary>
        bool myIsVacuumTableMounted;

        /// <summary>
        /// Records whether the user has mounted the MKHP plate instead of a vacuum table.
        /// </summary>
        bool myIsMKHPPlateMounted;

        /// <summary>
        /// Records whether the user has mounted the camera.
        /// </summary>
        bool myIsCameraMounted;
				
		#region constructors
		/// <summary>
		/// Constructor
		/// </summary>
		public OperationECWizard()
			: base(1040)
		{
		}
		#endregion
		
		#region public types
		/// <summary>
		/// Returns the connecting steps panel of the wizard form.
		/// Is used by the ConnectionFrame
		/// </summary>
		public System.Windows.Forms.FlowLayoutPanel ConnectingStepsPanel
		{
			get
			{
					return myForm.ConnectingStepsPanel;
			}
		}
		#endregion
		#region protected methods

		/// <summary>
		/// Defines, if this operation can be executed when the other
		/// operation with the specified ID is active.
		/// </summary>
		/// <param name="theOtherOperationID">ID of the other operation.</param>
		/// <returns><b>true</b> = operation can be executed; <b>false</b> if not</returns>
		public override bool IsValid(int theOtherOperationID)
		{					
			return (theOtherOperationID == 39 || theOtherOperationID == 20);
		}

		/// <summary>
		/// Starts the Operation by creating the dialogbox Form.
		/// </summary>
		protected override void startOperation()
		{
			initValues();
            myForm.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			if (myForm.ShowDialog(UILogicController.MainFrame as FormMainFrame) == System.Windows.Forms.DialogResult.OK)
			{				
				if (saveValues() == Result.Success)
				{
					Commit();
				}
				else
				{
					Abort();
				}
			}
			else
			{
				Abort();
			}  
		}

		/// <summary>
		/// An event from ECWizardForm is received
		/// </summary>
		/// <param name="theArgs"></param>
		private void ChapterChanged(object sender, GALDELIO.Core.Utility.EventArgs.IdAndReturnEventArgs theArgs)
		{
			// cid starts as the chapter the form asks for and is redirected by the checks below.
			// Whatever is written to theArgs.Return at the end is the chapter that is actually
			// shown.
			ChapterID cid = (ChapterID)theArgs.ID;

			// Is only the case if the abort button was pressed while the Wizard was opening!
			if (myActualChapter == ChapterID.None)
			{
				// With no current chapter this handler falls back to Connect and leaves without
				// running any other checks.
				myActualChapter = ChapterID.Connect;
				theArgs.Return = (int)myActualChapter;
				return;
			}
			// particular Chapter need checking before changing to another chapter
			if (myActualChapter == ChapterID.Connect)
			{
				// If the machine is already connected or selected skip the connection chapters.
				if (isMachineConectOrSelect)
				{
					// When a machine is connected or already chosen, the connection step is jumped
					// over and the wizard goes straight to the Machine chapter.
					cid = ChapterID.Machine;
				}
				// Try to connect only in in the one case: If the user pressed the next button in the connection chapter.
				else if (myActualChapter == ChapterID.Connect)
				{
					cid = ChapterID.ConnectSteps;
					// Clearing the machine selection before connecting means tryToConnect selects
					// only the machine that was actually found.
					resetMachineChapter();
				}
				// Update display
				myForm.SelectAChapter(cid);
				myForm.Refresh();
			}
			// Stay in the Machine chapter as long as no machine is connected or selected.
			if (myActualChapter == ChapterID.Machine && !isMachineConectOrSelect)
			{
				myForm.ShowWizardMessage(MessageID.ConectMachine);
				theArgs.Return = (int)myActualChapter;
				return;
			}

			// The connection attempt runs only for ConnectSteps and only when no machine is known
			// yet. OK on the failure message goes back to Connect; any other answer goes on to
			// manual selection in the Machine chapter.
			if (cid == ChapterID.ConnectSteps && !isMachineConectOrSelect)
			{
				if (tryToConnect() == false)
				{
					if (myForm.ShowWizardMessage(MessageID.CheckMachineConect) == System.Windows.Forms.DialogResult.OK)
					{
						cid = ChapterID.Connect;
					}
					else
					{
						cid = ChapterID.Machine;
					}
				}
			}

			// After connecting we needed to check the isMachineConectOrSelect again.
			if (myActualChapter == ChapterID.Machine && !isMachineConectOrSelect)
			{
				myForm.ShowWizardMessage(MessageID.ConectMachine);
				theArgs.Return = (int)myActualChapter;
				return;
			}

			// The option defaults are reapplied every time the user leaves the Machine chapter, so
			// changing the machine resets the vacuum and camera choices.
			if (myActualChapter == ChapterID.Machine)
			{
				preselectVacuumTableOptions();
                preselectCameraOption();
			}

			// Options and DispenserTools may be skipped, depending on the machine that is selected
			// and on which button was pressed.
			if (cid == ChapterID.Options)
			{
				cid = CheckMachineOptions();
				theArgs.Return = (int) cid;
			}
			
			if(cid == ChapterID.DispenserTools)
			{
				cid = checkDispenserOption();
				theArgs.Return = (int) cid;
			}

			// The isToolSelected getter shows a dialog; Retry keeps the user in Tools and Ignore
			// lets them go on with no tools.
			if (myActualChapter == ChapterID.Tools && !isToolSelected)
			{
				cid = myActualChapter;
				theArgs.Return = (int)cid;
			}

			// The chapter that SetChapter returns wins over every change made above.
			cid = SetChapter(cid);

			theArgs.Return = (int)cid;

			if (cid == ChapterID.ECWsummary)
			{
				myForm.NextButtonText = TranslationController.tr("BTN_DONE");
			}
			else
			{
				myForm.NextButtonText = TranslationController.tr("BTN_NEXT");
			}
		}

		/// <summary>
		/// A user selected or a non user action deselected a section. 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="theArgs"></param>
		private void onSectionChanged(object sender, GALDELIO.Core.Utility.EventArgs.GuiEventArgs theArgs)
		{
			// The section change goes to the base class first, and only then are the derived state
			// and the toolsets updated.
			ChangeSectionById(theArgs.ID, theArgs.State, theArgs.Value);
			SectionID sid = GetSectionIdByIndex(theArgs.ID);

			switch (sid)
			{
				case SectionID.AllTools:
					allToolsSelected = theArgs.State;
					return;
				case SectionID.Toolset:
					toolsetSelected = theArgs.State;
					return;
                case SectionID.RFToolset:
                    rfToolsetSelected = theArgs.State;
                    return;
				case SectionID.VacuumTable:
					vacuumSelected = theArgs.State;
					return;

                case SectionID.Camera:
                    cameraSelected = theArgs.State;
                    return;

				default:
					// deselect toolsets if a tool is deselected.
                    if (isSectionMillDrillTool(sid))
                    {
                        // A tool counts as removed when it is deselected or its value is 0.1 or
                        // less. Either case also clears AllTools and any toolset that contains the
                        // tool.
                        if (theArgs.State == false || theArgs.Value <= 0.1)
                        {
                            removeCorespondingToolset(sid);
                        }
                    }
					return;
			}
		}

        #region MachineChapter Events
        /// Either a machine is connected or a machine was chosen in the machine chapter.
        private bool isMachineConectOrSelect
        {
            get
            {
                // If the machine is already connected return true
                if (UILogicController.InstanceRP.MachineController.IsMachineConnected)
                {
                    return true;
                }
                // On true if machine is in the selected chapter.
                if (isItemSelected(ChapterID.Machine))
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Tries to connect to the machine.
        /// </summary>
        /// <returns>On false if connection fails.</returns>
        bool tryToConnect()
        {
            bool result = false;
            // The buttons are locked while MachineConnectFirstFound runs, so the user cannot start
            // a second chapter change during the attempt.
            myForm.NextButtonEnabled = false;
            myForm.CancelButtonEnabled = false;

            if (UILogicController.InstanceRP.MachineController.MachineConnectFirstFound())
            {
                result = true;
                resetMachineChapter();
                setMachineType = UILogicController.InstanceRP.MachineController.MachineType;
                // After a connection, only the connected machine stays enabled in the Machine
                // chapter.
                disableNonSelectedMachines();
            }

            myForm.NextButtonEnabled = true;
            myForm.CancelButtonEnabled = true;
            
            return result;
        }

        /// <summary>
        /// Resets the selection of all machines.
        /// </summary>
        void resetMachineChapter()
        {
            SectionID sid;
            foreach (Machines.Pritalio.PritalioTypes item in Enum.GetValues(typeof(Machines.Pritalio.PritalioTypes)))
            {
                if (SectionToEnum.MachineTypeToSectionId.TryGetValue(item, out sid))
                {
                    EnableSection(sid, true);
                    SetSelection(sid, false);
                }
            }
        }

        /// <summary>
        /// Enables the possible selection of all machines.
        /// </summary>
        void enableMachineChapter()
        {
            SectionID sid;
            foreach (Machines.Pritalio.PritalioTypes item in Enum.GetValues(typeof(Machines.Pritalio.PritalioTypes)))
            {
                if (SectionToEnum.MachineTypeToSectionId.TryGetValue(item, out sid))
                {
                    EnableSection(sid, true);
                }
            }
        }


        /// <summary>
        /// Disables the not selected machines in the machinechapter.
        /// </summary>
        void disableNonSelectedMachines()
        {
            SectionID sid;
            foreach (Machines.Pritalio.PritalioTypes item in Enum.GetValues(typeof(Machines.Pritalio.PritalioTypes)))
            {
                if (SectionToEnum.MachineTypeToSectionId.TryGetValue(item, out sid))
                {
                    bool isSelected = isSectionSelected(sid);
                    EnableSection(sid, isSelected);                  
                }
            }
        }

        /// <summary>
        /// Set the machine type settings according to the new machine setting.
        /// </summary>
        /// Options:
        /// 1. New machine is selected -> select and enable it.
        Machines.Pritalio.PritalioTypes setMachineType
        {
            set
            {
                switch (value)
                {
                    // None and E44 have no machine section and leave the selection unchanged. Any
                    // other type must have an entry in MachineTypeToSectionId, or the indexer
                    // throws KeyNotFoundException.
                    case Machines.Pritalio.PritalioTypes.None:
                        break;
                    case Machines.Pritalio.PritalioTypes.E44:
                        break;
                    default:
                        SectionID sid = SectionToEnum.MachineTypeToSectionId[value];
                        SetSelection(sid, true);
                        EnableSection(sid, true);
                        break;
                }
            }
        }

        #endregion

        #region Tools Chapter
        bool isToolSelected
        {
            get
            {
                if (isItemSelected(ChapterID.Tools) == false)
                {
                    // Retry returns OK and keeps the user in the chapter; every other answer,
                    // Ignore included, counts as tools selected.
                    DialogResult ret = GALDELIO.Core.UI.Common.CoreResources.Forms.CProMessageBox.ShowDialogOn(
                            UILogicController.MainFrame,
                            TranslationController.tr("FRM_ERR_NO_TOOLS", this),
                            TranslationController.tr("MSG_ERR_NO_TOOLS", this),
                            TranslationController.tr("BTN_RETRY"),
                            TranslationController.tr("BTN_IGNORE"),
                            System.Windows.Forms.MessageBoxIcon.Warning
                            );
                    if (ret == DialogResult.OK)
                    {
                        return false;
                    }
                }
                return true;
            }
        }
        #endregion

        #region Plating
        /// <summary>
        /// Is there a plating method selected.
        /// </summary>
        bool isPlatingSelected
        {
            get
            {
                if (isItemSelected(ChapterID.Plating))
                {
                    return true;
                }
				ShowMessage(MessageID.SelectPlating);
                return false;
            }
        }
        #endregion

        #region Multilayer
        /// <summary>
        /// Is a multilayer selected
        /// </summary>
        bool isPressSelected
        {
            get
            {
                if (isItemSelected(ChapterID.Multilayer))
                {
                    return true;
                }
                ShowMessage(MessageID.SelectPress);
                return false;
            }
        }
        #endregion

        #region Machine Options handling
        /// <summary>
		/// Step through the options in the MachineOptions chapter
		/// </summary>
		/// <returns></returns>
		ChapterID CheckMachineOptions()
		{
			// Only S43, S63 and S103 have an Options chapter. For other machines Next goes on to
			// Tools and Previous goes back to Machine.
			SectionID sid = GetFirstSelectedSection(ChapterID.Machine);
			MatrixMachineOptions();
			switch (sid)
			{
				case SectionID.S43:
				case SectionID.S63:
                case SectionID.S103:
					return ChapterID.Options;
			}
            // With neither button recorded, the wizard stays in the current chapter and shows a
            // message.
            if (myClickButton == ButtonID.Next)
            {
                return ChapterID.Tools;
            }
            if (myClickButton == ButtonID.Previous)
            {
                return ChapterID.Machine;
            }
            ShowMessage(MessageID.NoOptionAvailable);
            return (ChapterID)myActualChapter;
        }



		ChapterID checkDispenserOption()
		{
			SectionID sid = GetFirstSelectedSection(ChapterID.Machine);

			// The DispenserTools chapter opens for S63 only when the Dispenser option is ticked,
			// and always for S103. Otherwise it is skipped in the direction of travel.
			if (sid == SectionID.S63 && isSectionSelected(SectionID.Dispenser))
			{
				return ChapterID.DispenserTools;
			}
            else if (sid == SectionID.S103)
            {
                return ChapterID.DispenserTools;
            }
            else
            {
                if (myClickButton == ButtonID.Next)
                {
                    return ChapterID.Plating;
                }
                if (myClickButton == ButtonID.Previous)
                {
                    return ChapterID.Tools;
                }
				ShowMessage(MessageID.NoOptionAvailable);

                return (ChapterID)myActualChapter;
            }
		}


        /// <summary>
        /// Hide the options which are not available for the selected machine.
        /// </summary>
		void MatrixMachineOptions()
		{
			// With no machine selected, the option sections keep whatever enabled state they had
			// before.
			SectionID sid = GetFirstSelectedSection(ChapterID.Machine);
            if (sid == SectionID.None)
            {
                return;
            }

			switch (sid)
			{
				case SectionID.S103:
					EnableSelection(SectionID.VacuumTable, true);
                    EnableSelection(SectionID.Dispenser, false);
                    EnableSelection(SectionID.Camera, false);
					break;
				case SectionID.S63:
					EnableSelection(SectionID.VacuumTable, true);
					EnableSelection(SectionID.Dispenser, true);
					EnableSelection(SectionID.Camera, false);
					break;
				case SectionID.S43:
					EnableSelection(SectionID.VacuumTable, true);
					EnableSelection(SectionID.Dispenser, false);
                    EnableSelection(SectionID.Camera, true);
					break;
                case SectionID.E33:
                    EnableSelection(SectionID.VacuumTable, false);
					EnableSelection(SectionID.Dispenser, false);
					EnableSelection(SectionID.Camera, false);
					break;
				default:
					EnableSelection(SectionID.VacuumTable, false);
					EnableSelection(SectionID.Dispenser, false);
                    EnableSelection(SectionID.Camera, false);
					break;
			}
		}
        #endregion
        
        /// <summary>
		/// Handles the options for vacuum table and HF32 parent plates.
		/// </summary>

		void preselectVacuumTableOptions()
		{
			myIsVacuumTableMounted = false;
			myIsMKHPPlateMounted = false;
			SectionID sid = GetFirstSelectedSection(ChapterID.Machine);

			// These are defaults from the machine type. A connected machine replaces them with its
			// stored settings below, whatever machine was selected.
			if (sid == SectionID.S63)
			{
				myIsMKHPPlateMounted = true;
			}

			if (sid == SectionID.S103)
			{ 
				myIsVacuumTableMounted = true;
				SetSelection(SectionID.VacuumTable, true);
			}

            Machines.Pritalio.Machine.PritalioController pc = UILogicController.InstanceRP.MachineController.Pritalio;
            if (pc != null && pc.IsConnected)
            {
                // The stored MKHP state is read, but only the vacuum checkbox is set from it.
                myIsVacuumTableMounted = pc.PritalioSettings.IsVacuumTableMounted;
                myIsMKHPPlateMounted = pc.PritalioSettings.MaterialSettings.IsMKHPPlateMounted;
                SetSelection(SectionID.VacuumTable, myIsVacuumTableMounted);
            }
		}

        /// <summary>
        /// Convenient function to wrap the show dialog of vacuum table options.
        /// </summary>
        bool vacuumSelected
        {
            set
            {
                myIsVacuumTableMounted = value;
                // Each change to the vacuum checkbox clears the MKHP flag first. It is set again
                // only when the user unticks vacuum on an S63 and answers Yes.
                myIsMKHPPlateMounted = false;

                if (value == false && GetFirstSelectedSection(ChapterID.Machine) == SectionID.S63)
                {
                    if (GALDELIO.Core.UI.Common.CoreResources.Forms.CProMessageBox.ShowDialog(TranslationController.tr("MSG_MKHP_IS_MOUNTED", "GALDELIO.Pritalio.UI.SettingsMachine"), string.Empty, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        myIsMKHPPlateMounted = true;
                    }
                }
            }
        }

		/// <summary>
		/// Saves the vacuum table settings to the machine.
		/// </summary>
		void saveVacuumTableOptions()
		{
            Machines.Pritalio.Machine.PritalioController pc = UILogicController.InstanceRP.MachineController.Pritalio;
            if (pc != null && pc.IsConnected)
            {
                if (myIsVacuumTableMounted != pc.PritalioSettings.IsVacuumTableMounted
                    || myIsMKHPPlateMounted != pc.PritalioSettings.MaterialSettings.IsMKHPPlateMounted)
                {
                    pc.PritalioSettings.IsVacuumTableMounted = myIsVacuumTableMounted;
                    pc.PritalioSettings.MaterialSettings.IsMKHPPlateMounted = myIsMKHPPlateMounted;
                    // Changing the table or plate mounting invalidates the stored surface level,
                    // so it has to be defined again.
                    UILogicController.InstanceRP.ProcessDatas.IsSurfaceLevelDefined = false;
                }
            }
		}


        /// <summary>
        /// Preselect the camera option according to the last mounted camera.
        /// </summary>
        void preselectCameraOption()
        {
            myIsCameraMounted = false;
            SectionID sid = GetFirstSelectedSection(ChapterID.Machine);

            // S63 and S103 default to a camera. A connected machine of the same type replaces that
            // default with whether its camera head is available.
            if (sid == SectionID.S63 || sid == SectionID.S103)
            {
                myIsCameraMounted = true;
                SetSelection(SectionID.Camera, true);
            }

            if (isConnectedAndSelectedMachineEqual)
            {
                Machines.Pritalio.Machine.PritalioController pc = UILogicController.InstanceRP.MachineController.Pritalio;
                myIsCameraMounted = pc.Head.IsHeadAvailableForMachine(Machines.Pritalio.HeadTypes.CameraHead);
                SetSelection(SectionID.Camera, myIsCameraMounted);
            }
        }

        /// <summary>
        /// Wrapper function for the show dialog of the camera options.
        /// </summary>
        bool cameraSelected
        {
            set
            {
                myIsCameraMounted = value;
            }
        }

        /// <summary>
        /// Saves the camera option to the machine and the ui.
        /// </summary>
        void saveCameraOption()
        {
            Machines.Pritalio.Machine.PritalioController pc = UILogicController.InstanceRP.MachineController.Pritalio;
            // Camera settings are written only when the connected machine matches the one chosen
            // in the wizard; otherwise the camera choice is dropped.
            if (isConnectedAndSelectedMachineEqual)
            {
                if (myIsCameraMounted)
                {
                    if ((UILogicController.MainFrame as FormMainFrame).CameraViewFrame.IsOpen == false)
                    {   
                        (UILogicController.MainFrame as FormMainFrame).CameraViewFrame.Open();
                    }
                    (UILogicController.MainFrame as FormMainFrame).CameraViewFrame.Show();
                    // The camera view is opened before the dialog is shown and closed after
                    // HasCamera is set to No, so the view is never open while the camera is marked
                    // absent.
                    pc.PritalioSettings.Camera.HasCamera = State.TripleState.Yes;
                    pc.Camera.ShowCameraDialog(UILogicController.MainFrame, myIsCameraMounted);
                    OperationCamera.UpdateCameraMenu(true, true);
                }
                else
                {
                    pc.Camera.ShowCameraDialog(UILogicController.MainFrame, myIsCameraMounted);
                    pc.PritalioSettings.Camera.HasCamera = State.TripleState.No;
                    (UILogicController.MainFrame as FormMainFrame).CameraViewFrame.Hide();
                    if ((UILogicController.MainFrame as FormMainFrame).CameraViewFrame.IsOpen)
                    {
                        (UILogicController.MainFrame as FormMainFrame).CameraViewFrame.Close();
                    }
                }
            }           
        }

        /// <summary>
        /// To prevent messing around with the camera.
        /// Some camera settings are only correct if the same machine is selected and connected
        /// as in the wizard summary page.
        /// </summary>
        bool isConnectedAndSelectedMachineEqual
        {
            get
            {
                Machines.Pritalio.Machine.PritalioController pc = UILogicController.InstanceRP.MachineController.Pritalio;
                SectionID sid;
                if (pc != null && pc.IsConnected
                    && SectionToEnum.MachineTypeToSectionId.TryGetValue(pc.MachineType, out sid)
                    && sid == GetFirstSelectedSection(ChapterID.Machine))
                {
                    return true;
                }
                return false;
            }
        }


		
		/// <summary>
		/// When selecting or deselecting all, we need
		/// to call the recursive setSection instead of
		/// setAllSelection.
		/// </summary>
		bool allToolsSelected
		{
			set
			{
				// The numeric value follows the selection: 1 when selected and 0 when not.
				// Deselecting all tools also deselects both toolsets.
				int val = 0;
				if (value == true)
				{
					val = 1;
				}

				foreach (StandardTools stdT in System.Enum.GetValues(typeof(StandardTools)))
				{
					SectionID sid = SectionToEnum.StandardToolsToSectionId(stdT);
					SetSelection(sid, value, val);
				}

				if (value == false)
				{
					SetSelection(SectionID.Toolset, false);
                    SetSelection(SectionID.RFToolset, false);
				}
			}
		}

		/// <summary>
		/// If the Toolset section is selected, select all
		/// and do not deselect them.
		/// </summary>
		bool toolsetSelected
		{
			set
			{
                enableToolsetTools(value, StandardToolIDs.ToolsetType.NonRFIDToolset);				
			}
		}

        bool rfToolsetSelected
        {
            set
            {
                enableToolsetTools(value, StandardToolIDs.ToolsetType.RFIDToolset);
            }
        }			
        /// <summary>
        /// Select all or deselect alle tools in the toolset.
        /// </summary>
		void enableToolsetTools(bool theIsEnabled, StandardToolIDs.ToolsetType theToolset)
		{
            
			// The toolset counts are added to or taken away from each tool's current value, and
			// the result is then clamped to 0 or 1. For example, a value of 1 plus 3 from the
			// toolset gives 1, and 1 minus 3 gives 0 and deselects the tool.
			bool setToolsetOff = false;
			foreach (StandardTools toolEnum in System.Enum.GetValues(typeof(StandardTools)))
			{
				// ContourRouter_20_RFID is left unchanged by both toolset switches.
				if (toolEnum == StandardTools.ContourRouter_20_RFID)
				{
					continue; // this tool is skipped.
				}
				bool val = theIsEnabled;

				int number = (int) GetSectionValue(SectionToEnum.StandardToolsToSectionId(toolEnum));
				if (theIsEnabled == true)
				{
					number += getNumberOfToolsInAToolset(toolEnum, theToolset);
					
				}
				else
				{
					number -= getNumberOfToolsInAToolset(toolEnum, theToolset);
					if (number <= 0)
					{
						number = 0;
						val = false; // deselect
						// AllTools is cleared as soon as removing a toolset drops any tool to
						// zero.
						setToolsetOff = true;
					}

				}


				if (number > 0)
				{
					number = 1;
					val = true;
				}
				else
				{
					val = false;
					number = 0;
				}
				SetSelection(SectionToEnum.StandardToolsToSectionId(toolEnum), val, number);
			}
			if (setToolsetOff)
			{
				SetSelection(SectionID.AllTools, false);
			}
		}


        /// <summary>
        /// Takes toolsetType and returns the number of tool for one toolset.
        /// Use for easily reading in summary.
        /// </summary>
        int getNumberOfToolsInAToolset(StandardTools theTool, StandardToolIDs.ToolsetType theToolset)
        {
            if (theToolset == StandardToolIDs.ToolsetType.RFIDToolset)
            {
                return StandardToolIDs.GetNumberOfToolInToolsetRF(theTool);
            }
            return StandardToolIDs.GetNumberOfToolInToolset(theTool);
        }


		/// <summary>
		/// If a tool which belongs to the toolset is deselected,
		/// the toolset needs to be deselected too.
		/// </summary>
		void removeCorespondingToolset(SectionID theTool)
		{
			// Any mill or drill change clears AllTools, even when the tool is not in either
			// toolset.
			SetSelection(SectionID.AllTools, false);

			StandardTools sty;
			if (SectionToEnum.SectionIdToStandardTools.TryGetValue(theTool, out sty))
			{
				foreach (StandardTools sty2 in StandardToolIDs.GALDELIOToolset)
				{
					if (sty2 == sty)
					{
						SetSelection(SectionID.Toolset, false);
                    }
				}

                foreach (StandardTools sty2 in StandardToolIDs.GALDELIOToolsetRF)
                {
                    if (sty2 == sty)
                    {
                        SetSelection(SectionID.RFToolset, false);
                    }
                }
			}
		}

        /// <summary>
        /// Check if a given section is a mill drill section.
        /// </summary>
        /// <param name="theSection"></param>
        /// <returns></returns>
        bool isSectionMillDrillTool(SectionID theSection)
        {
            switch (theSection)
            {
                case SectionID.AllTools:
                case SectionID.Toolset:
                case SectionID.RFToolset:
                case SectionID.MicroCutter:
                case SectionID.UniversalCutter:
                case SectionID.EndMill_015:
                case SectionID.EndMill_025:
                case SectionID.EndMill_04:
                case SectionID.EndMill_08:
                case SectionID.EndMill_10:
                case SectionID.EndMill_20:
                case SectionID.EndMill_30:
                case SectionID.EndMillLong_10:
                case SectionID.EndMillLong_20:
                case SectionID.ContourRouter_10:
                case SectionID.ContourRouter_20:
                case SectionID.SpiralDrill_02:
                case SectionID.SpiralDrill_03:
                case SectionID.SpiralDrill_04:
                case SectionID.SpiralDrill_05:
                case SectionID.SpiralDrill_06:
                case SectionID.SpiralDrill_07:
                case SectionID.SpiralDrill_08:
                case SectionID.SpiralDrill_085:
                case SectionID.SpiralDrill_09:
                case SectionID.SpiralDrill_10:
                case SectionID.SpiralDrill_11:
                case SectionID.SpiralDrill_12:
                case SectionID.SpiralDrill_13:
                case SectionID.SpiralDrill_14:
                case SectionID.SpiralDrill_15:
                case SectionID.SpiralDrill_16:
                case SectionID.SpiralDrill_17:
                case SectionID.SpiralDrill_18:
                case SectionID.SpiralDrill_19:
                case SectionID.SpiralDrill_20:
                case SectionID.SpiralDrill_21:
                case SectionID.SpiralDrill_22:
                case SectionID.SpiralDrill_23:
                case SectionID.SpiralDrill_24:
                case SectionID.SpiralDrill_295:
                case SectionID.SpiralDrill_30:
                    return true;
                default:
                    return false;
            }
        }
        #endregion
        
        #region private methods
        /// <summary>
		/// Initializes the Wizard Form
		/// </summary>
		void initValues()
		{
			myForm = new FormECWizard();
			// The form events are wired before the stored configuration is applied, so the
			// SetSelection calls below reach the form controls.
			myForm.SendChapterChanged += new EventHandler<GALDELIO.Core.Utility.EventArgs.IdAndReturnEventArgs>(ChapterChanged);
			myForm.ControlValueChanged += new EventHandler<GALDELIO.Core.Utility.EventArgs.GuiEventArgs>(onSectionChanged);
			myForm.SendClickButton += new EventHandler<GALDELIO.Core.Utility.EventArgs.IdAndBoolEventArgs>(ClickButtonChanged);

			SendMessage += new EventHandler<GALDELIO.Core.Utility.EventArgs.IdAndReturnEventArgs>(myForm.ReceiveMessage);
			ChangeControlShape += new EventHandler<GALDELIO.Core.Utility.EventArgs.IdAndBoolEventArgs>(myForm.ReceiveEnableSection);
            SendDisableSection += new EventHandler<GALDELIO.Core.Utility.EventArgs.IdAndBoolEventArgs>(myForm.OnDisableSection);
			ChangeControlValue += new EventHandler<GALDELIO.Core.Utility.EventArgs.GuiEventArgs>(myForm.ReceiveSelectSection);
			
			theSectionsAsArrayList = myForm.TheSections;

			// do easy stuff
			checkAndSetStandardMaterial();

			// Read in config
			string configGroup = WizardConfigGroup;

            GALDELIO.Core.UI.Common.PreferencesController pc = UILogicController.PreferencesController;

			// Preference 1000 is set to 1 by saveValues, so the stored choices are loaded only
			// after one successful save.
			if (pc.GetIntegerValue(null, 1000) > 0)
			{
				SetOptionViaString(ChapterID.Machine, pc.GetStringValue(configGroup, 1053));
				SetOptionViaString(ChapterID.Options, pc.GetStringValue(configGroup, 1055));
				SetOptionViaString(ChapterID.Tools, pc.GetStringValue(configGroup, 1056));
				SetOptionViaString(ChapterID.Plating, pc.GetStringValue(configGroup, 1058));
                SetOptionViaString(ChapterID.Multilayer, pc.GetStringValue(configGroup, 1059));
                SetOptionViaString(ChapterID.Finishing, pc.GetStringValue(configGroup, 1060));
                SetOptionViaString(ChapterID.CAD, pc.GetStringValue(configGroup, 1061));
								
				// go thru the tools and set the default values
				bool isSetAllMillDrill = true;
				// Stored tools that the library no longer has are deselected. This also leaves
				// AllTools off, because the stored set no longer matches the full tool list.
				for (int i = 0; i < myForm.TheSections.Count; i++)
				{
					SectionDescriptor sd = (SectionDescriptor)myForm.TheSections[i];
					// check if a tool is available, this is important if f.e. an old wizard configuration is used with a new application.
					if (sd.chapter == ChapterID.Tools)
					{
						// This initial value is overwritten by TryGetValue and is never used.
						StandardTools st = StandardTools.EndMill_020_Coated_2FL;
						if (SectionToEnum.SectionIdToStandardTools.TryGetValue(sd.section, out st))
						{
                            if (isStandardToolAvailable(st))
                            {
                                SetSelection(sd.section, true, GetSectionValue(sd.section));
                            }
                            else
                            {
                                SetSelection(sd.section, false, 0);
                                isSetAllMillDrill = false;
                            }
						}
					}

					if (sd.chapter == ChapterID.DispenserTools)
					{
						DispenserTools dt = DispenserTools.DC500;
						if (SectionToEnum.SectionIdToDispenserTools.TryGetValue(sd.section, out dt))
						{
							if (isDispenserToolAvailable(dt))
							{
								SetSelection(sd.section, true, 1);
							}
							else
							{
								SetSelection(sd.section, false, 0);
							}
						}
					}
				}
				SetSelection(SectionID.AllTools, isSetAllMillDrill);

			}

		}

        /// <summary>
        /// Checks if the tool is available in the database or it exist as a tool class.
        /// </summary>
        /// <param name="theStandardTool">The tool which should be looked at.</param>
        /// <returns>true if the tool exist in the database.</returns>
        static bool isStandardToolAvailable(StandardTools theStandardTool)
        {
            string id = StandardToolIDs.ToolToClassID(theStandardTool);
            foreach (ToolClass item in GALDELIO.Core.UI.OperationTools.LibraryTools)
            {
                if (item.ClassID == id) return true;
            }
            return false;
        }

        /// <summary>
        /// Checks if the tool is available in the database or it exist as a tool class.
        /// </summary>
        /// <param name="theStandardTool">The tool which should be looked at.</param>
        /// <returns>true if the tool exist in the database.</returns>
        static bool isDispenserToolAvailable(DispenserTools theStandardTool)
        {
            string id = DispenserToolIDs.ToolToClassID(theStandardTool);
            foreach (ToolClass item in GALDELIO.Core.UI.OperationTools.LibraryTools)
            {
                if (item.ClassID == id) return true;
            }
            return false;
        }

		/// <summary>
		/// Saves the values from the Config File
		/// and from the Machine Controller.
		/// 
		/// Can block the Wizards finish by returning
		/// a result != Result.Success.
		/// </summary>
		Result saveValues()
		{
            Result result = Result.Success;
            GALDELIO.Core.UI.Common.PreferencesController pc = UILogicController.PreferencesController;
			
			// save first time user !!
			pc.SetValue(null, 1000, 1);

			string configGroup = WizardConfigGroup;

			
			pc.SetValue(configGroup, 1053, GetOptionString(ChapterID.Machine));
			pc.SetValue(configGroup, 1055, GetOptionString(ChapterID.Options));
			pc.SetValue(configGroup, 1056, GetOptionString(ChapterID.Tools));
            pc.SetValue(configGroup, 1058, GetOptionString(ChapterID.Plating));
            pc.SetValue(configGroup, 1059, GetOptionString(ChapterID.Multilayer));
            pc.SetValue(configGroup, 1060, GetOptionString(ChapterID.Finishing));
            pc.SetValue(configGroup, 1061, GetOptionString(ChapterID.CAD));

            // Store vacuum option.
            saveVacuumTableOptions();
            //Store camer option
            saveCameraOption();

            // Remove sound preference for making becomeVisible silent.
            bool lastSound = pc.GetBoolValue(null, 52);
            // The sound preference is switched off while the tool set is updated and put back only
            // when the update succeeds, so after a failed update it stays off.
            pc.SetValue(null, 52, false);

			// Tools

            IList<StandardTools> listOfTools2Save = new List<StandardTools>();
            IList<DispenserTools> listOfDispenserTools2Save = new List<DispenserTools>();

			StandardTools stdT;
            DispenserTools dispT;
			foreach(SectionDescriptor sec in myForm.TheSections)
			{
                if (sec.chapter == ChapterID.Tools && sec.isSet && SectionToEnum.SectionIdToStandardTools.TryGetValue(sec.section, out stdT))
                {
                    listOfTools2Save.Add(stdT);
                }
                if (sec.chapter == ChapterID.DispenserTools && sec.isSet &&
                    SectionToEnum.SectionIdToDispenserTools.TryGetValue(sec.section, out dispT))
                {
                    listOfDispenserTools2Save.Add(dispT);
                }
			}

            #region Dispenser tools :temporary
            // The string built here is stored under key 1057 and lists every dispenser tool except
            // Empty, so the selections collected just above only add duplicates to the save list
            // and never change the stored configuration. Example: values A, Empty, B give "A:B".
            string config = "";
            foreach (DispenserTools dt in Enum.GetValues(typeof(DispenserTools)))
            {
                if (dt!=DispenserTools.Empty)
                {
                    if (string.IsNullOrEmpty(config) == false)
                    {
                        config += ':';
                    }
                    config += dt.ToString();
                    listOfDispenserTools2Save.Add(dt);
                }
            }
            pc.SetValue(configGroup, 1057, config);
            #endregion

            // The returned result becomes the result of the whole wizard; anything other than
            // Success makes startOperation abort instead of commit, even though the preferences
            // written above are already set.
            result = GALDELIO.Core.UI.OperationTools.GetInstance().UpdateSetOfStandardTools(listOfTools2Save, true, true);
            if (result == Result.Success)
            {
                pc.SetValue(null, 52, lastSound);
                // make the interface move on with the settings.
                UILogicController.InstanceRP.OnPreferencesChanged(new object(), new GALDELIO.Core.IContracts.EventArgs.EventArgs());
            }
            // The tool library filter, the magazine and the holder view are refreshed even when
            // the tool update failed.
            UILogicController.InstanceRP.InitToolLibraryFilter(MachineSelected);

            #region update machine assignments and save machine settings in memory
            UILogicController.InstanceRP.MachineController.UpdateToolMagazine();
            UILogicController.InstanceRP.MachineController.UpdateToolHolderView();
            
            #endregion

            // Call saving to file for error case.
            pc.SynchronizeToTransientValues(false);
            
            return result;
        }

        /// <summary>
        /// Check if a default material is defined in mkhmd.
        /// </summary>
        void checkAndSetStandardMaterial()
        {
            ToolDataHandler handler = UILogicController.InstanceRP.ToolLibrary.ToolDataHandler;
            foreach (Material item in handler.GetAvailableMaterials())
            {
                // Returning on the first element is only a check for an empty sequence; the
                // standard material is added only when no material exists at all.
                return;
            }
            handler.AddMaterial(GALDELIO.Core.ToolLibrary.Enumerations.StandardMaterials.LP61_62);
        }

		/// <summary>
		/// Read in the last selected machine from the preferences.
		/// </summary>
        public static GALDELIO.Machines.Pritalio.PritalioTypes MachineSelected
		{
			get
			{
                string configGroup = WizardConfigGroup;

                var pc = UILogicController.PreferencesController;
                if (pc.IsValueFound(configGroup, 1053))
				{
					SectionID s;
                    string parse = pc.GetStringValue(configGroup, 1053);
					try
					{
                        // Enum.Parse throws ArgumentException for an empty or unknown name; both
                        // are treated as no machine selected.
                        s = (SectionID)Enum.Parse(typeof(SectionID), parse);
					}
					catch (ArgumentException)
					{
						return GALDELIO.Machines.Pritalio.PritalioTypes.None;
					}

					GALDELIO.Machines.Pritalio.PritalioTypes pt;
					if (SectionToEnum.SectionIdToMachineType.TryGetValue(s, out pt))
					{
						return pt;
					}
				}
                return GALDELIO.Machines.Pritalio.PritalioTypes.None;
			}
        }

        /// <summary>
        /// Returns the camera selection via a given Machine.
        /// This method is useful for calling it before the wizard ran, because the
        /// option is not known than.
        /// </summary>
        /// <param name="theMachine"></param>
        /// <returns></returns>
        public static State.TripleState IsCameraSelected(GALDELIO.Machines.Pritalio.PritalioTypes theMachine)
        {
            // Only the machine stored by the last wizard run can report Yes or NotSet; any other
            // machine always gives No.
            if (theMachine == MachineSelected)
            {
                string configGroup = WizardConfigGroup;
                var pc = UILogicController.PreferencesController;
                if (pc.IsValueFound(configGroup, 1053))
                {
                    string options = pc.GetStringValue(configGroup, 1055);
                    // This is a plain substring test on the stored options string, so any option
                    // whose name contains the text of Camera also counts.
                    if (string.IsNullOrEmpty(options) == false && options.Contains(SectionID.Camera.ToString()))
                    {
                        return State.TripleState.Yes;
                    }
                    else
                    {
                        return State.TripleState.NotSet;
                    }
                }
            }
            return State.TripleState.No;
        }

        #endregion
    }
}
