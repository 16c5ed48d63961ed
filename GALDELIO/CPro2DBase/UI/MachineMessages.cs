namespace GALDELIO.CPro2DBase.UI
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Threading;
	using System.Windows.Forms;

	using GALDELIO.Core.UI;
	using GALDELIO.Core.UI.Common.CoreResources.Forms;
	using GALDELIO.Core.Utility.UI;
	using GALDELIO.Core.ToolLibrary;
	using GALDELIO.Core.IContracts;
	using GALDELIO.Core.Utility;
	using GALDELIO.Core.Client.IContracts.Enumerations;

	using Machines.Auxiliaries.Communication;

	/// <summary>This class reacts on messages from LogicController and MachineController</summary>
	public class MachineMessages
	{
		#region Protected Attributes

		/// <summary>Messagebox form.</summary>
		protected CProMessageBox myMessageForm;

		/// <summary>MometCtrl's parent form.</summary>
		protected Control myParentForm;

		/// <summary>Warm-up dialog</summary>
		protected CProMachineMessages myWarmUpDialog;

		#endregion // Protected Attributes

		#region Private Attributes

		/// <summary>Messagebox form.</summary>
		private CProMessageBox myCoverMessage;

		/// <summary>Pressure low message box form.</summary>
		private CProMessageBox myPressureLowMessage;

		/// <summary>
		/// Temporary messages are forms that appear without causing the UI to wait.
		/// They can reappear for a new signal type, or be closed by the machine when
		/// the temporary operation is deemed to be complete.
		/// </summary>
		private Dictionary<Object, CProMessageBox> myMesssageMap;

		/// <summary>
		/// Allow opening of a limited number of tempory machine message boxes for
		/// improved performance.
		/// </summary>
		private Stack<CProMessageBox> myMessageCache;

		/// <summary>Number of message boxes to cache.</summary>
		private int myMessageCacheSize;

		/// <summary>Key for CustomMessageBox.</summary>
		private Object myCustomTmpMsgId;

		private Dictionary<CProMessageBox, EventHandler> myMainFrameShownHandler;

		#endregion // Private Attributes

		#region Constructors

		/// <summary>Initializes a new instance of the class.</summary>
		public MachineMessages()
		{
			myMessageForm = new CProMessageBox();

            myCoverMessage = new CProMessageBox();
			myCoverMessage.HideButtons();
			myCoverMessage.UpdateIcon( MessageBoxIcon.Asterisk );

			myPressureLowMessage = new CProMessageBox();
			myPressureLowMessage.HideButtons();
			myPressureLowMessage.UpdateIcon( MessageBoxIcon.Exclamation );

			// The warm-up dialog is created once and reused. The abort and skip handlers are
			// virtual no-ops here, so the buttons do nothing unless a subclass overrides them.
			myWarmUpDialog = CProMachineMessages.CreateCProForm( null );
			myWarmUpDialog.PrimaryButtonClicked += onAbortWarmUpClicked;
			myWarmUpDialog.SecondaryButtonClicked += onSkipWarmUpClicked;
			myWarmUpDialog.IsLocalizable = false;
			myWarmUpDialog.CloseIconVisible = false;
			myWarmUpDialog.LocKey = "W0051";
			myWarmUpDialog.ButtonText = "Cancel";
			myWarmUpDialog.Size = new Size(300, 180);
			myWarmUpDialog.LocalizeObject();

			// create temporary machine message stuff
			{
				myMessageCache = new Stack<CProMessageBox>();
				myMessageCacheSize = 3;
				myMesssageMap = new Dictionary<Object, CProMessageBox>();
				myCustomTmpMsgId = new Object();
				myMainFrameShownHandler = new Dictionary<CProMessageBox, EventHandler>();
			}

			// The parent form is taken from MainFrame at construction. All modal dialogs marshal
			// through it, so MainFrame must exist before this object is created.
			ParentForm = UILogicController.MainFrame;
		}

		#endregion // Constructors

		#region Public Properties

		/// <summary>
		/// Gets or sets the form of the parent.
		/// The parent form (MainFrame) is given to LogicController.
		/// So, this class creates parts of the messages for bi-directional
		/// communication with user.
		/// </summary>
		/// <value>The form of the parent.</value>
		public Control ParentForm
		{
			set { myParentForm = value; }
		}

		#endregion // Public Properties

		#region Public Methods
		/// <summary>Gets the phase instruction.</summary>
		/// <param name="thePhase">The phase.</param>
		/// <returns>The phase instruction.</returns>
        public string GetPhaseInstruction(PhaseID thePhase)
        {
            switch (thePhase)
            {
                case PhaseID.MountMaterial:
                case PhaseID.DrillFiducial:
                case PhaseID.DispenseTop:
                case PhaseID.DispenseBottom:
                // This value is not a named PhaseID member, yet it is treated like the mount
                // phases and gets the mounting instruction.
                case (PhaseID)1000:
                    if (getIsVacuum())
                    {
                        return TranslationController.tr("MOUNT_VACUUM", this);
                    }
                    else
                    {
                        return TranslationController.tr("T1098", this);
                    }
                case PhaseID.FlipMaterial:
                    return TranslationController.tr("T1109", this);
                case PhaseID.DismountMaterial:
                    return TranslationController.tr("T1113", this);
                case PhaseID.MountLaminat:
                    return TranslationController.tr("T1125", this);
                case PhaseID.MountMaterialTop:
                    // Welding is checked before vacuum, so a welding scenario always gets the
                    // LX/LY text even when vacuum is also reported.
                    if (getIsWelding())
                    {
                        return TranslationController.tr("MOUNT_LX_LY_TOP", this);
                    }
                    else if (getIsVacuum())
                    {
                        return TranslationController.tr("MOUNT_VACUUM_TOP", this);
                    }
                    else
                    {
                        return TranslationController.tr("T1126", this);
                    }
                case PhaseID.MountMaterialBottom:
                    if (getIsWelding())
                    {
                        return TranslationController.tr("MOUNT_LX_LY", this);
                    }
                    else if (getIsVacuum())
                    {
                        return TranslationController.tr("MOUNT_VACUUM_BOTTOM", this);
                    }
                    else
                    {
                        return TranslationController.tr("T1128", this);
                    }
                case PhaseID.PrepareCore:
                    return TranslationController.tr("T1132", this);
                case PhaseID.PrepareLaminatBottom:
                    return TranslationController.tr("T1133", this);
                case PhaseID.PrepareLaminatTop:
                    return TranslationController.tr("T1137", this);
                case PhaseID.MillingTop:
                    return TranslationController.tr("T1129", this);
                case PhaseID.MillingLayer2:
                case PhaseID.MillingLayer3:
                case PhaseID.MillingLayer4:
                case PhaseID.MillingLayer5:
                case PhaseID.MillingLayer6:
                case PhaseID.MillingLayer7:
                    // The layer number is derived from the enum value: the offset 23 maps
                    // MillingLayer2..7 onto 2..7, assuming those members are consecutive.
                    // Reordering PhaseID breaks this numbering, and the same applies to the
                    // offsets 65, 34 and 73 below.
                    return TranslationController.format("T1130", this, (int)thePhase - 23);
                case PhaseID.MillingBottom:
                    return TranslationController.tr("T1131", this);
                case PhaseID.MillingTextTop:
                    return TranslationController.tr("T1139", this);
                case PhaseID.MillingTextLayer2:
                case PhaseID.MillingTextLayer3:
                case PhaseID.MillingTextLayer4:
                case PhaseID.MillingTextLayer5:
                case PhaseID.MillingTextLayer6:
                case PhaseID.MillingTextLayer7:
                    return TranslationController.format("T1140", this, (int)thePhase - 65);
                case PhaseID.MillingTextBottom:
                    return TranslationController.tr("T1141", this);
                case PhaseID.Milling25DTop:
                case PhaseID.Process25DTop:
                    return TranslationController.tr("T1142", this);
                case PhaseID.Milling25DBottom:
                case PhaseID.Process25DBottom:
                    return TranslationController.tr("T1143", this);
                case PhaseID.MarkingDrills:
                    return TranslationController.tr("T1208", this);
                case PhaseID.DrillingPlated:
                    return TranslationController.tr("T1144", this);
                case PhaseID.DrillingUnplated:
                    return TranslationController.tr("T1145", this);
                case PhaseID.ReadFiducialsTop:
                    return TranslationController.tr("T1146", this);
                case PhaseID.ReadFiducialLayer2:
                case PhaseID.ReadFiducialLayer3:
                case PhaseID.ReadFiducialLayer4:
                case PhaseID.ReadFiducialLayer5:
                case PhaseID.ReadFiducialLayer6:
                case PhaseID.ReadFiducialLayer7:
                    return TranslationController.format("T1147", this, (int)thePhase - 34);
                case PhaseID.ReadFiducialsBottom:
                    return TranslationController.tr("T1148", this);
                case PhaseID.ReadTopographyTop:
                    return TranslationController.tr("T1150", this);
                case PhaseID.ReadTopographyLayer2:
                case PhaseID.ReadTopographyLayer3:
                case PhaseID.ReadTopographyLayer4:
                case PhaseID.ReadTopographyLayer5:
                case PhaseID.ReadTopographyLayer6:
                case PhaseID.ReadTopographyLayer7:
					return TranslationController.format("T1151", this, (int)thePhase - 73);
                case PhaseID.ReadTopographyBottom:
                    return TranslationController.tr("T1152", this);
                case PhaseID.ThroughHolePlating:
					return TranslationController.tr("T1153", this);
				case PhaseID.ProcessProConduct:
					return TranslationController.tr("T1161", this);
				case PhaseID.ProcessEasyContac:
					return TranslationController.tr("T1162", this);
                case PhaseID.ContourRouting:
                    return TranslationController.tr("T1170", this);
                case PhaseID.PressLayerTop_Bottom:
                    return TranslationController.tr("T1127", this);
                case PhaseID.PressLayer2_Layer7:
                    return TranslationController.tr("T1134", this);
                case PhaseID.PressLayer3_Layer6:
                    return TranslationController.tr("T1135", this);
                case PhaseID.PressLayer2_Layer5:
                    return TranslationController.tr("T1136", this);
                case PhaseID.PressAllLayer:
                    return TranslationController.tr("T1138", this);
                case PhaseID.ApplyProtectionFilm:
                    return TranslationController.tr("T1210", this);
                case PhaseID.BoardProductionFinished:
                    return TranslationController.tr("T1199", this);
                default:
                    break;
            }
            
            // Phases without a specific text fall back to a generic instruction that contains the
            // enum name.
            return TranslationController.format("PHASE_INSTRUCTION", this, thePhase.ToString());
        }

		/// <summary>Gets the is welding.</summary>

        protected virtual bool getIsWelding()
        {
            // This is false when the 2D base controller or its MachineController is not yet
            // available, so early calls get the non-welding texts.
            return (UILogicController.Instance2DBase != null) &&
                   (UILogicController.Instance2DBase.MachineController != null) &&
                   (UILogicController.Instance2DBase.MachineController.IsWeldingScenario);
        }

        protected virtual bool getIsVacuum()
        {
            // The base implementation never reports vacuum, so the vacuum texts appear only in
            // subclasses that override this.
            return false;
        }

		/// <summary>Sets the texts for the standard buttons.</summary>
		/// <remarks>
		/// Removes all existing texts and assigns the camino-standard button labels.
		/// </remarks>
		private void setStandardButtonTexts()
		{
			// YES
			myMessageForm.UpdateButtonText(CProStdButton.YES,
			                                    TranslationController.tr("T1001"));

			// CORRECT
			myMessageForm.UpdateButtonText(CProStdButton.RETRY,
			                                    TranslationController.tr("T1048"));
			
			// CANCEL
			myMessageForm.UpdateButtonText(CProStdButton.CANCEL,
			                                    TranslationController.tr("T1049"));

			// CONTINUE
			myMessageForm.UpdateButtonText(CProStdButton.IGNORE,
			                                    TranslationController.tr("T1081"));

			// NO
			myMessageForm.UpdateButtonText(CProStdButton.NO,
			                                    TranslationController.tr("T1002"));
			
			// ABORT
			myMessageForm.UpdateButtonText(CProStdButton.ABORT,
			                                    TranslationController.tr("T1076"));
			
			// YES
			myMessageForm.UpdateButtonText(CProStdButton.OK,
			                                    TranslationController.tr("T1001"));
		}

		/// <summary>
		/// Forwards the event to the CProMessageBox
		/// and selects the passed dialog result
		/// as default button, if necessary.
		/// </summary>
		/// <param name="theSender"></param>
		/// <param name="theArgs"></param>
		/// <param name="theButtons"></param>
		private void myMessageForm_Activated(object theSender,
		                                     EventArgs theArgs,
		                                     CProStdButton theButtons)
		{
			// Button3 is preselected only for the exact YES|NO|CANCEL set, which StartingNewPhase
			// uses for fiducial phases. Any other combination keeps the form's current default.
			if (theButtons.Equals(
			    	CProStdButton.YES | CProStdButton.NO | CProStdButton.CANCEL))
			{
				myMessageForm.DefaultButton =
					MessageBoxDefaultButton.Button3;
			}
		}

		/// <summary>
		/// This is a safe function for calling myMessageForm.ShowDialogOn
		/// out of another Thread.
		/// </summary>
		/// <param name="theHeaderText">Header info text.</param>
		/// <param name="theMessageText">Message text.</param>
		/// <param name="theButtons">Buttons to show.</param>
		/// <param name="theIconType">Icon to show.</param>
		/// <returns>The dialog result.</returns>
		protected DialogResult showModal(string theHeaderText,
		                                 string theMessageText,
		                                 CProStdButton theButtons,
		                                 MessageBoxIcon theIconType)
		{
			DialogResult aResult = DialogResult.None;

			// Use SafeInvoke
			if (myParentForm.InvokeRequired)
			{
				aResult = (DialogResult)myParentForm.Invoke(
						new showModalDelegate(showModal),
						new object[] { theHeaderText,
						               theMessageText,
						               theButtons,
						               theIconType
						             });
			}
			else
			{
				// Lock the modal messages
				// to prevent parallel showing
				// executed trough external requests
				lock (myMessageForm)
				{
					EventHandler activatedHandler = new EventHandler(
						(theSender, theArgs) =>
							{
								myMessageForm_Activated(
									theSender,
									theArgs,
									theButtons);
							});

					// A new Activated handler is added on every call and removed from the shared
					// form once the dialog has closed. Each handler holds its own theButtons.
					myMessageForm.Activated += activatedHandler;

					// Disable paintings to canvas while updating the dialog
					myMessageForm.SuspendLayout();

					myMessageForm.HeaderText = theHeaderText;
					myMessageForm.InfoText = theMessageText;

					// Assign the standard button labels
					setStandardButtonTexts();

					// Update now
					myMessageForm.UpdateButtons(theButtons);
					myMessageForm.UpdateIcon(theIconType);

					// Reenable painting to canvas immediatly
					myMessageForm.ResumeLayout();

					// Show dialog centered and save result for
					// next message
					aResult = myMessageForm.ShowDialogOn(myParentForm);
					myMessageForm.Activated -= activatedHandler;
				} // !lock
			} // !

			return (aResult);
		}

		/// <summary>
		/// This is a safe function for calling myMessageForm.ShowDialogOn
		/// out of another Thread.
		/// </summary>
		/// <param name="theHeaderText">Header info text.</param>
		/// <param name="theMessageText">Message text.</param>
		/// <param name="theButtons">Buttons to show.</param>
		/// <param name="theIconType">Icon to show.</param>
		/// <returns>The dialog result.</returns>
		protected DialogResult showModal(
			string theHeaderText,
			string theMessageText,
			IDictionary<CProStdButton, string> theButtons,
			MessageBoxIcon theIconType)
		{
			DialogResult aResult = DialogResult.None;

			// Use SafeInvoke
			if (myParentForm.InvokeRequired)
			{
				aResult = (DialogResult)myParentForm.Invoke(
						new showModalDelegateExt(this.showModal),
						new object[] { theHeaderText,
						               theMessageText,
						               theButtons,
						               theIconType
						             });
			}
			else
			{
				// Lock the modal messages
				// to prevent parallel showing
				// executed trough external requests
				lock (myMessageForm)
				{
					{
						
						// Disable paintings to canvas while closing last status-window
						myMessageForm.SuspendLayout();

						myMessageForm.HeaderText = theHeaderText;
						myMessageForm.InfoText = theMessageText;

						// Clear all shown buttons
						CProStdButton aButton = 0;

						// Add the desired buttons
						foreach ( var button in theButtons)
						{
							aButton |= button.Key;
							// Button texts are set per call and stay on the shared form until the
							// next showModal call replaces them.
							myMessageForm.UpdateButtonTextDelLocKey(button.Key, button.Value);
						}

						// Update now
						myMessageForm.UpdateButtons(aButton);
						myMessageForm.UpdateIcon(theIconType);

						// Reenable painting to canvas immediatly
						myMessageForm.ResumeLayout();

						// Show dialog centered and save result for
						// next message
						aResult = myMessageForm.ShowDialogOn(myParentForm);
					}
				} // !lock
			} // !

			return (aResult);
		}
		
		/// <summary>Method showing a dialog in cutting machine notifying start of new phase.</summary>
		/// <param name="thePhase">The phase.</param>
		/// <param name="theName">The name of the phase.</param>
		/// <returns>Result of the messageform.</returns>
		public DialogResult StartingNewPhase(PhaseID thePhase, string theName)
		{
			// The material settings phase gets no dialog and counts as confirmed.
			if (thePhase == PhaseID.MaterialSettings)
				return DialogResult.OK;

			// The main frame is restored first so that the modal phase dialog is visible to the
			// operator.
			if (((Form)UILogicController.MainFrame).WindowState == FormWindowState.Minimized)
				((Form)UILogicController.MainFrame).WindowState = FormWindowState.Normal;

			var aPhaseInstruction = GetPhaseInstruction(thePhase);
			var aPhaseText = TranslationController.tr("S1021", this) + ": " + theName;


			// .. pick option
			CProStdButton aPhaseButtons;

			// Fiducial phases offer three answers (YES/NO/CANCEL), while all other phases only
			// confirm or cancel.
			switch (thePhase)
			{
				case PhaseID.ReadFiducialsTop:
				case PhaseID.ReadFiducialLayer2:
				case PhaseID.ReadFiducialLayer3:
				case PhaseID.ReadFiducialLayer4:
				case PhaseID.ReadFiducialLayer5:
				case PhaseID.ReadFiducialLayer6:
				case PhaseID.ReadFiducialLayer7:
				case PhaseID.ReadFiducialsBottom:
					aPhaseButtons = CProStdButton.YES | CProStdButton.NO | CProStdButton.CANCEL;
					break;
				default:
					aPhaseButtons = CProStdButton.OK | CProStdButton.CANCEL;
					break;
			}

			// .. show message
			return showModal(aPhaseText, aPhaseInstruction, aPhaseButtons, MessageBoxIcon.Information);
		}

		/// <summary>Shows result of FiducialReading.</summary>
		/// <param name="theResult">Result of Messageform.</param>
		public void ReadFiducialResult(DialogResult theResult)
		{
			string aError = "";

			switch (theResult)
			{
				case DialogResult.OK:
					break;
				default:
					aError = TranslationController.tr("T1051", this);
					break;
			}

			// Any result other than OK, including Cancel or None, is logged as a warning. Only OK
			// logs the success message.
			if (aError != "")
			{
                UILogicController.MessageController.AddMessage(MSG_TYPE.WRN_GENERAL, aError);
			}
			else
			{
                UILogicController.MessageController.AddMessage(MSG_TYPE.INF_GENERAL, TranslationController.tr("T1052", this));
			}
		}

		/// <summary>Method showing message to open cover.</summary>
		/// <returns>Result of the messageform.</returns>
		public DialogResult AskCloseCover()
		{
			string aHeaderText = TranslationController.tr("T1063", this);	// Machine cover. Please close to continue.
			string anInfoText  = TranslationController.tr("T1064", this);	// Machine cover is open. Please close it to allow machining.

			return showModal(aHeaderText, anInfoText, CProStdButton.OK | CProStdButton.CANCEL, MessageBoxIcon.Warning);
		}

		/// <summary>Method showing message for disconnected dispensing module.</summary>
		/// <returns>Result of the messageform.</returns>
		public DialogResult AskDispenserDisconnected()
		{
			string aHeaderText = TranslationController.tr("T1094", this);
			string anInfoText  = TranslationController.tr("T1095", this); // Error occurred in communication with Dispense Module. Please connect the Dispense Module to proceed.

			return showModal(aHeaderText, anInfoText, CProStdButton.RETRY | CProStdButton.CANCEL, MessageBoxIcon.Warning);
		}

		/// <summary>Method showing message for cutting again after error been occurred.</summary>
		/// <returns>Result of the messageform.</returns>
		public DialogResult AskRetryCancelAfterError(string theProcessName)
		{
			string aHeaderText = TranslationController.tr("T1063", this);
			string anInfoText  = TranslationController.format("T1065", this, theProcessName);

			return AskRetryCancel( aHeaderText, anInfoText );
		}

		/// <summary>
		/// Method showing message for cutting again after error been occurred.
		/// </summary>
		/// <param name="theCaption">Headline text.</param>
		/// <param name="theError">Error text.</param>
		/// <returns></returns>
		public DialogResult AskRetryCancel( string theCaption, string theError )
		{
			string aHeaderText = theCaption;
			string anInfoText = theError;

			return showModal( aHeaderText, anInfoText, CProStdButton.RETRY | CProStdButton.CANCEL, MessageBoxIcon.Warning );
		}

		/// <summary>Method showing message for abort or contiue job after error been occurred.</summary>
		/// <returns>Result of the messageform.</returns>
		public DialogResult AskContinueProcessing(string theInfo)
		{
			string aHeaderText = TranslationController.tr("T1065", this);
			string anInfoText  = TranslationController.format("T1155", this, theInfo); // Board was not processed completly. Do you want to continue board production? 

			// create the buttons map
			Dictionary<CProStdButton,string> aDict = new Dictionary<CProStdButton,string>( 3 );

			// add the known enums
			aDict[ CProStdButton.OK ] = TranslationController.tr( "T1156" ); // Cancel production and start new board.
			// The OK key carries the cancel-production text and CANCEL carries the continue text,
			// so callers must read DialogResult.OK as "start new board".
			aDict[ CProStdButton.CANCEL ] = TranslationController.tr( "T1157" ); // Continue production.

			return showModal(aHeaderText, anInfoText, aDict, MessageBoxIcon.Warning);
		}

		/// <summary>
		/// Method showing message for abort or contiue job after error been occurred.
		/// </summary>
		/// <param name="theInfo">Additional information that shall be displayed.</param>
		/// <returns>Result of the messageform.</returns>
		public DialogResult AskRestartProcessing( string theInfo )
		{
			string aHeaderText = TranslationController.tr( "T1065", this );
			string anInfoText = TranslationController.format( "T1155", this, theInfo ); // Board was not processed completly. Do you want to continue board production? 

			// create the buttons map
			Dictionary<CProStdButton,string> aDict = new Dictionary<CProStdButton,string>( 3 );

			// add the known enums
			aDict[ CProStdButton.OK ]     = TranslationController.tr( "T1156" ); // Cancel production and start new board.
			// IGNORE stands for restarting the current phase, as the third option next to the two
			// in AskContinueProcessing.
			aDict[ CProStdButton.IGNORE ] = TranslationController.tr( "T1172" ); // Jump back to beginning of current phase and restart production.
			aDict[ CProStdButton.CANCEL ] = TranslationController.tr( "T1157" ); // Continue production.

			return showModal( aHeaderText, anInfoText, aDict, MessageBoxIcon.Warning );
		}

		/// <summary>Method showing message for moving back to reference.</summary>
		/// <returns>Result of the messageform.</returns>
		public DialogResult AskMoveToReference()
		{
			string aHeaderText = TranslationController.tr("T1066", this);
			string anInfoText  = TranslationController.tr("T1067", this);

			return showModal(aHeaderText, anInfoText, CProStdButton.YES | CProStdButton.NO, MessageBoxIcon.Information);
		}

		/// <summary>
		/// Ask if the process should be continued even if the vacuum sensors indicate loss of vacuum.
		/// </summary>
		/// <returns>Result of messageform.</returns>
		public DialogResult AskWeldingStart()
		{
			string aHeaderText = TranslationController.tr("GRILL_WARNING", this);
			string anInfoText = TranslationController.tr("VACUUM_LOW", this);

			var aDict = new Dictionary<CProStdButton, string>(2);
			// Cancel production and start new board.
			aDict[CProStdButton.OK] = TranslationController.tr("T1156");
			// Continue production.
			aDict[CProStdButton.CANCEL] = TranslationController.tr("T1157");

			return showModal(aHeaderText, anInfoText, aDict, MessageBoxIcon.Information);
		}

		/// <summary>Method showing message for moving back to reference.</summary>
		/// <returns>Result of the messageform.</returns>
		public DialogResult AskMoveToReferenceStandby()
		{
			string aHeaderText = TranslationController.tr("T1066", this);
			string anInfoText  = TranslationController.tr("T1185", this);

			return showModal(aHeaderText, anInfoText, CProStdButton.YES | CProStdButton.NO, MessageBoxIcon.Information);
		}

		/// <summary>Method showing message for moving back to reference.</summary>
		/// <returns>Result of the messageform.</returns>
		public DialogResult AskOutOfWorkingArea()
		{
			string aHeaderText = TranslationController.tr("T1070", this);
			string anInfoText  = TranslationController.tr("T1071", this);

			var aDict = new Dictionary<CProStdButton, string>(3);

			// skip current phase and go ahead
			aDict[CProStdButton.IGNORE] = TranslationController.tr("T1072");

			// abort the job
			aDict[CProStdButton.OK] = TranslationController.tr("T1156");

			// retry the current phase
			aDict[CProStdButton.CANCEL] = TranslationController.tr("T1048");

			return showModal(aHeaderText, anInfoText, aDict, MessageBoxIcon.Warning);
		}

		/// <summary>Method showing message for moving back to reference /skipping or aborting for production on standby.</summary>
		/// <returns>Result of the messageform.</returns>
		public DialogResult AskOutOfCameraArea()
		{
			// show the error message
			string aHeaderText = TranslationController.tr("S1282", this); // A reference point failed to be found.
			string anInfoText  = TranslationController.tr("S1283", this); // Please review the settings in Devices Fiducial Camera Settings.

			var aDict = new Dictionary<CProStdButton, string>(3);

			// skip current phase and go ahead
			aDict[CProStdButton.IGNORE] = TranslationController.tr("S1284"); // Skip Reference Point Measurement in this Milling process
			
			// abort the job
			aDict[CProStdButton.OK] = TranslationController.tr("T1156");

			// retry the current phase
			aDict[CProStdButton.CANCEL] = TranslationController.tr("T1048");

			return showModal(aHeaderText, anInfoText, aDict, MessageBoxIcon.Warning);
		}

		/// <summary>Method showing message for reassigning the tools.</summary>
		public void AskReassignTools()
		{
			string aHeaderText = TranslationController.tr("T1189", this);
			string anInfoText  = TranslationController.tr("T1190", this);
			
			showModal(aHeaderText, anInfoText, CProStdButton.OK, MessageBoxIcon.Hand);
		}

		/// <summary>Method showing message for assigning the tools.</summary>
		public void AskAssignTools()
		{
			string aHeaderText = TranslationController.tr("T1097", this);
			string anInfoText  = TranslationController.tr("T1096", this);

			showModal(aHeaderText, anInfoText, CProStdButton.OK, MessageBoxIcon.Information);
		}
		
		/// <summary>Method showing message for tool lifetime of drilling tool.</summary>
		/// <returns>Result of the messageform.</returns>
		public DialogResult AskToolLifeTime()
		{
			string aHeaderText = TranslationController.tr("T1187", this);
			string anInfoText  = TranslationController.tr("T1188", this);

			return showModal(aHeaderText, anInfoText, CProStdButton.ABORT | CProStdButton.IGNORE, MessageBoxIcon.Warning);
		}

        /// <summary>Method showing message for an open machine cover.</summary>
        /// <returns>Result of the messageform.</returns>
        public DialogResult WarCoverOpen()
        {
            string aHeaderText = TranslationController.tr("COVER_WARNING_HEADER", this);
            string anInfoText = TranslationController.tr("COVER_WARNING_TEXT", this);

            return showModal(aHeaderText, anInfoText, CProStdButton.OK, MessageBoxIcon.Error);
        }

        /// <summary>Method showing message for a lost connection.</summary>
        public void ErrConnectionLost()
        {
            string aHeaderText = string.Empty;
            string anInfoText = string.Empty;

            aHeaderText = TranslationController.tr("T1170", this);
            anInfoText = TranslationController.tr("T1178", this);

            showModal(aHeaderText, anInfoText, CProStdButton.OK, MessageBoxIcon.Error);
        }

		/// <summary>Method showing message for tool change error.</summary>
		public void ErrRemoveTool( Result theError )
		{
            string aHeaderText = string.Empty;
            string anInfoText = string.Empty;

            aHeaderText = TranslationController.tr("T1170", this);
            anInfoText = TranslationController.format("T1182", this, theError); // Error occurred during tool change.

			showModal(aHeaderText, anInfoText, CProStdButton.OK, MessageBoxIcon.Error);
		}

		/// <summary>Method asking whether the milling width shall be used.</summary>
		public DialogResult ErrCheckMillingWidth()
		{
			string aHeaderText = TranslationController.tr("T1170", this);
			string anInfoText  = TranslationController.tr("T1213", this);

			// create the buttons map
			var aDict = new Dictionary<CProStdButton,string>( 2 );

			// add the known enums
			aDict[ CProStdButton.OK     ] = TranslationController.tr( "T1001", this ); // Yes, use plated milling width
			aDict[ CProStdButton.CANCEL ] = TranslationController.tr( "T1049" ); // Cancel

			return showModal(aHeaderText, anInfoText, aDict, MessageBoxIcon.Error);
		}
		
		/// <summary>Method showing error for common adjusting error.</summary>
		public void ErrAdjustMillingWidth( Result theError )
		{
			// show the error message
			string aHeaderText = TranslationController.tr("T1170", this);
			string anInfoText  = TranslationController.format("T1214", this, theError); // Adjusting the milling tool failed.

			showModal(aHeaderText, anInfoText, CProStdButton.OK, MessageBoxIcon.Error);
		}
		
		/// <summary>Method showing error for common adjusting error.</summary>
		public void ErrAdjustMillingDepth( Result theError )
		{
			// show the error message
			string aHeaderText = TranslationController.tr("T1170", this);
			string anInfoText  = TranslationController.format("T1217", this, theError); // Adjusting the comparator chip failed.

			showModal(aHeaderText, anInfoText, CProStdButton.OK, MessageBoxIcon.Error);
		}
		
		/// <summary>Method showing missing tool for task.</summary>
		public void ErrNoToolTask(string theMaterial)
		{
            string aHeaderText = TranslationController.tr("T1170", this);
            string anInfoText = String.Empty;

			// A null material selects a different text. The material value itself is not put into
			// the message.
			if (theMaterial == null)
			{
				anInfoText = TranslationController.tr("T1179", this);
			}
			else
            {
                anInfoText = TranslationController.tr("T1177", this);
            }

			showModal(aHeaderText, anInfoText, CProStdButton.OK, MessageBoxIcon.Error);
		}

		/// <summary>Method showing error for tool change falure.</summary>
		public void ErrToolChange( Result theError )
		{
			string aMessage = "";

			// This one result code is logged as a warning with its own text. All other codes are
			// logged as tool-change errors that include the code.
			if (theError != (Result)4110)
			{
                aMessage = TranslationController.format("T1182", this, theError.ToString()); // Error occurred during tool change.
                UILogicController.MessageController.AddMessage(MSG_TYPE.ERR_GENERAL, aMessage);
			}
			else
			{
				aMessage = TranslationController.tr("T1648", this);
                UILogicController.MessageController.AddMessage(MSG_TYPE.WRN_GENERAL, aMessage);
			}
		}

		/// <summary>Method showing sometimes occuring error.</summary>
		public void ErrAbort( string theErrorTxt )
		{
			string aHeaderText = TranslationController.tr("T1170", this);

            showModal(aHeaderText, theErrorTxt, CProStdButton.ABORT, MessageBoxIcon.Error);
		}

		/// <summary>Method showing sometimes occuring error, used for if milling process could not be started.</summary>
		public DialogResult ErrIgnoreAbort( string theErrorTxt )
		{
			string aHeaderText = TranslationController.tr("T1170", this);

			var aButtons = new Dictionary<CProStdButton, string>(2);

			// skip current phase and go ahead
			aButtons[CProStdButton.IGNORE] = TranslationController.tr("T1081");
			aButtons[CProStdButton.ABORT] = TranslationController.tr("T1076");

			return showModal(aHeaderText, theErrorTxt, aButtons, MessageBoxIcon.Error);
		}

		/// <summary>Method showing sometimes occuring error, used for if surface detection fails.</summary>
		public DialogResult ErrIgnoreAbort( string theHeadLine, string theErrorTxt )
		{
			var aButtons = new Dictionary<CProStdButton,string>( 2 );

			// skip current phase and go ahead
			aButtons[ CProStdButton.IGNORE ] = TranslationController.tr( "T1081" );
			aButtons[ CProStdButton.ABORT  ] = TranslationController.tr( "T1076" );

			return showModal(theHeadLine, theErrorTxt, aButtons, MessageBoxIcon.Error);
		}

        /// <summary>Method show message for removing the dispense module.</summary>
        public void MsgDispenserRemove()
        {
            string aHeaderText = TranslationController.tr("T1193", this);
            string anInfoText = TranslationController.tr("T1203", this);  // The module only needs to be replaced if you want to change the SMD content.

            showModal(aHeaderText, anInfoText, CProStdButton.OK, MessageBoxIcon.Information);
        }

        /// <summary>Method show missing cartiage for task.</summary>
        public void MsgDispenserCheckTool()
        {
            string aHeaderText = TranslationController.tr("T1193", this);
            string anInfoText = TranslationController.tr("T1194", this);  // The cartridge and nozzle that fit on your dispense module were chosen. You may replace them to restart tool monitoring!

            showModal(aHeaderText, anInfoText, CProStdButton.OK, MessageBoxIcon.Information);
        }

        /// <summary>Show a message about the start of the process.</summary>
        public void MsgProcessStarted()
        {
            // The start time is formatted into the log entry only. No dialog is shown.
            string anInfoText = TranslationController.format("T1204", this, DateTime.Now.ToLocalTime());
            UILogicController.MessageController.AddMessage(MSG_TYPE.INF_GENERAL, anInfoText);
        }

        /// <summary>Show a message about the finish of the process.</summary>
        public void MsgProcessFinished(string theProcessingTime)
        {
            if (((Form)UILogicController.MainFrame).WindowState ==
                FormWindowState.Minimized)
            {
                ((Form)UILogicController.MainFrame).WindowState =
                    FormWindowState.Normal;
            }

            // The processing time is both logged and shown in a blocking dialog, so the caller
            // waits for OK.
            string theMessage = TranslationController.tr("T1205", this) + " " + theProcessingTime + ".";

            UILogicController.MessageController.AddMessage(MSG_TYPE.INF_GENERAL, theMessage);

            theMessage = TranslationController.format("T1171", this, theProcessingTime);
            showModal(
                TranslationController.tr("T2138", this),
                theMessage,
                CProStdButton.OK,
                MessageBoxIcon.Information);
        }

        /// <summary>Show a message about the finish of the welding process.</summary>
        public void MsgWeldingProcessFinished(string theProcessingTime)
        {
            if (((Form)UILogicController.MainFrame).WindowState ==
                FormWindowState.Minimized)
            {
                ((Form)UILogicController.MainFrame).WindowState =
                    FormWindowState.Normal;
            }

            string theMessage = TranslationController.tr("T1205", this) + " " + theProcessingTime + ".";

            UILogicController.MessageController.AddMessage(MSG_TYPE.INF_GENERAL, theMessage);

            theMessage = TranslationController.format("T1171", this, theProcessingTime);
            showModal(
                TranslationController.tr("T2138", this),
                theMessage,
                CProStdButton.OK,
                MessageBoxIcon.Information);
        }

		/// <summary>Method show change tool in spot message.</summary>
		public void MsgChangeToolInSpot( ToolClass theTool, int theSpotNumber )
		{
			string aHeaderText = TranslationController.tr("T1195", this);
			string anInfoText  = TranslationController.format("T1202", this, theTool.Name, theSpotNumber); // Please insert tool "%1" into toolchanger spot %2 and press "OK"!

			showModal(aHeaderText, anInfoText, CProStdButton.OK, MessageBoxIcon.Information);
		}

		/// <summary>Shows a temporary message box to inform the user to
		/// wait for a cutting result.</summary>
		/// <param name="theHeadLine">Headline text.</param>
		/// <param name="theMessage">The message.</param>
		public void MsgShowTemporary(string theHeadLine,
		                             string theMessage)
		{
			// One shared key object serves all custom temporary messages. A second call while the
			// box is visible keeps the first texts, and MsgHideTemporary closes that single box.
			showTmpMessage(myCustomTmpMsgId, theHeadLine, theMessage);
		}

		/// <summary>Hides the temporary message box.</summary>
		public void MsgHideTemporary()
		{
			hideTmpMessage(myCustomTmpMsgId);
		}

		/// <summary>Show warmup-dialog with given seconds to cut.</summary>
		/// <param name="theTotalTime">Time in sec.</param>
		public void WarmUpShow(Double theTotalTime)
		{
			WarmUpShow( theTotalTime, theTotalTime );
		}

		/// <summary>Show warmup-dialog with given seconds to cut.</summary>
		/// <param name="theTimeLeft">Time in sec. left.</param>
		/// <param name="theTotalTime">Time in sec. total.</param>
		public void WarmUpShow(Double theTimeLeft,
		                       Double theTotalTime)
		{
			myWarmUpDialog.ShowProgress( theTimeLeft, theTotalTime, "W0051", "W0052" );
		}

		/// <summary>Sets texts of WarmUpDialog.</summary>
		public void SetWarmUpTexts(String theTitle, String theInfoText)
		{
			myWarmUpDialog.Text = theTitle;
			myWarmUpDialog.InfoText = theInfoText;
		}

		/// <summary>Hide warmup-dialog.</summary>
		public void WarmUpHide()
		{
			// A missing or disposed dialog is skipped, so hiding can be called repeatedly and
			// after shutdown.
			if (myWarmUpDialog != null && !myWarmUpDialog.IsDisposed)
			{
				myWarmUpDialog.HideMessage();
			}
		}

		/// <summary>
		/// Sets WarmUp seconds left.
		/// </summary>
		public Double WarmUpSecondsLeft
		{
			set
			{
				myWarmUpDialog.SetSecondsLeft( value );
			}
		}

		/// <summary>
		/// Sets WarmUp-Dialog Skip Warmup Button visible/invisible
		/// </summary>
		public Boolean SetWarmupSkipVisible
		{
			set
			{
				myWarmUpDialog.SetSkipVisible(value);
			}
		}

		/// <summary>
		/// Sets WarmUp-Dialog Skip Warmup Button clickable/non-clickable
		/// </summary>
		public Boolean SetWarmupSkipEnabled
		{
			set
			{
				// since the control is displayed on a separate thread, we access it on that thread
				ThreadSafeAccess.InvokeIfRequired( myWarmUpDialog, (System.Action)(() => { myWarmUpDialog.SetSkipButtonEnabled( value ); } ) );
			}
		}

		/// <summary>Handles the WarmUpDlg Abort Warmup button.</summary>
		protected virtual void onAbortWarmUpClicked(object theSender, EventArgs theArgs)
		{
		}

		/// <summary>Handles the Warmup Skip button.</summary>
		protected virtual void onSkipWarmUpClicked(object theSender, EventArgs theArgs)
		{
		}

		/// <summary>
		/// Shows information that cover is open not modal in foreground.
		/// </summary>
		/// <param name="theIsCoverOpen">In, True if cover is open</param>
		public void CoverOpenMessage(Boolean theIsCoverOpen)
		{
			if (theIsCoverOpen == true)
			{
				// Internal messages maybe create an information box
				// Allows only one message at a time
				if (myCoverMessage.Visible)
				{
					return;
				}

				myCoverMessage.HeaderText = TranslationController.tr("T1063",
				                                                     UILogicController.Instance2DBase.MachineController);
				myCoverMessage.InfoText = TranslationController.tr("T1065",
				                                                   UILogicController.Instance2DBase.MachineController);

				// Owning the box by the main frame keeps it above that window without making it
				// modal.
				myCoverMessage.Owner = (Form)UILogicController.MainFrame;

				myCoverMessage.ShowSafe(UILogicController.MainFrame);
			}
			else
			{
				myCoverMessage.HideSafe();
			}
		}

		/// <summary>Brings the cover open message to front.</summary>
		public void CoverOpenMessageToFront()
		{
			if (myCoverMessage.Visible)
			{
				myCoverMessage.TopMost = true;
				myCoverMessage.BringToFront();
			}
		}

		/// <summary>
		/// Shows information that pressure is low not modal in foreground.
		/// </summary>
		/// <param name="theIsPressureLow">In, True if pressure is low</param>
		public void PressureLowMessage(Boolean theIsPressureLow)
		{
			if ( theIsPressureLow )
			{
				// Internal messages maybe create an information box
				// Allows only one message at a time
				if (myPressureLowMessage.Visible)
				{
					return;
				}

				myPressureLowMessage.HeaderText = TranslationController.tr( "T1049",
				                                                            UILogicController.Instance2DBase.MachineController );
				myPressureLowMessage.InfoText = TranslationController.tr( "W0043",
																		  UILogicController.Instance2DBase.MachineController );

				myPressureLowMessage.Owner = (Form)UILogicController.MainFrame;

				myPressureLowMessage.ShowSafe( UILogicController.MainFrame );
			}
			else
			{
				myPressureLowMessage.HideSafe( );
			}
		}

		/// <summary>
		/// Displays a low pressure message with a RETRY / CANCEL button
		/// </summary>
		public DialogResult PressureLowMessageWithButtons()
		{
			DialogResult dr = DialogResult.None;
			
			// this object is created in main thread and therefore the MessageBox has to be send safely
			string infotext = TranslationController.tr("W0043",
			                                           UILogicController.Instance2DBase.MachineController); 
			string headerText = TranslationController.tr("T1049",
			                                             UILogicController.Instance2DBase.MachineController);
			// This uses a separate top-most dialog and not the shared myMessageForm, so it is not
			// serialized with showModal calls.
			dr = CProMessageBox.ShowDialogOnTopMost(UILogicController.MainFrame, infotext, headerText, MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning);

			return dr;
		}

		public DialogResult Smcu2FaststopMessageWithButtons()
		{
			DialogResult dr = DialogResult.None;

			// this object is created in main thread and therefore the MessageBox has to be send safely
			string infotext = TranslationController.tr("T1572",
			                                           UILogicController.Instance2DBase.MachineController); // "Mechanical microswitch E-stop triggered. Please acknowledge the machine cover if it is open. ";
			string headerText = TranslationController.tr("T1049",
			                                             UILogicController.Instance2DBase.MachineController);
			dr = CProMessageBox.ShowDialogOnTopMost(UILogicController.MainFrame, infotext, headerText, MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning);

			return dr;
		}

		public DialogResult InsufficientVacuumMessageWithButtons()
		{
			DialogResult dr = DialogResult.None;

			// this object is created in main thread and therefore the MessageBox has to be send safely
			string infotext = TranslationController.tr("VACUUM_LOW_CHECK_TABLE", "Vacuum low. Please check the table.");
			string headerText = TranslationController.tr("VACUUM_LOW", "Vacuum low");
			dr = CProMessageBox.ShowDialogOnTopMost(UILogicController.MainFrame, infotext, headerText, MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning);

			return dr;
		}

		/// <summary>
		/// Shows information that pressure is low not modal in foreground.
		/// </summary>
		public void PressureLowMessageToFront()
		{
			if (myPressureLowMessage.Visible)
			{
				myPressureLowMessage.TopMost = true;
				myPressureLowMessage.BringToFront();
			}
		}

		/// <summary>
		/// Shows or hides a temporary message for a signal of the machine.
		/// </summary>
		/// <param name="theMessageType">The kind of the machine signal.</param>
		/// <param name="theStatus">The status of the signal.</param>
		public void TemporaryMachineMessage(TemporaryMessageEventArgs.Type theMessageType,
		                                    TemporaryMessageEventArgs.Status theStatus)
		{
			// Any status other than 0 hides the box for this signal type. Only status 0 goes on to
			// show one.
			if (theStatus != (TemporaryMessageEventArgs.Status)0)
			{
				hideTmpMessage(theMessageType);
				return;
			}

			string aHeaderText = TranslationController.tr("TMP_HEADER", this);
			// These generic texts are used only when the type has no case below, and then they are
			// shown modally.
			string anInfoText  = TranslationController.format("TMP_INFO", this, theMessageType.ToString());

			switch (theMessageType)
			{
				case (TemporaryMessageEventArgs.Type)7:
					aHeaderText = TranslationController.tr("TMP_HEADER_7", this);
					anInfoText  = TranslationController.tr("TMP_INFO_7", this);
					break;
				case (TemporaryMessageEventArgs.Type)6:
					aHeaderText = TranslationController.tr("TMP_HEADER_6", this);
					anInfoText  = TranslationController.tr("TMP_INFO_6", this);
					break;
				case (TemporaryMessageEventArgs.Type)0:
					aHeaderText = TranslationController.tr("TMP_HEADER_0", this);
					anInfoText  = TranslationController.tr("TMP_INFO_0", this);
					break;
				case (TemporaryMessageEventArgs.Type)1:
					aHeaderText = TranslationController.tr("TMP_HEADER_1", this);
					anInfoText  = TranslationController.tr("TMP_INFO_1", this);
					break;
				case (TemporaryMessageEventArgs.Type)3:
					aHeaderText = TranslationController.tr("TMP_HEADER_3", this);
					anInfoText  = TranslationController.tr("TMP_INFO_3", this);
					break;
				case (TemporaryMessageEventArgs.Type)4:
					aHeaderText = TranslationController.tr("TMP_HEADER_4", this);
					anInfoText  = TranslationController.tr("TMP_INFO_4", this);
					break;
				case (TemporaryMessageEventArgs.Type)8:
					aHeaderText = TranslationController.tr("TMP_HEADER_8", this);
					anInfoText  = TranslationController.tr("TMP_INFO_8", this);
					break;
				case (TemporaryMessageEventArgs.Type)10:
					aHeaderText = TranslationController.tr("TMP_HEADER_10", this);
					anInfoText  = TranslationController.tr("TMP_INFO_10", this);
					break;
				case (TemporaryMessageEventArgs.Type)11:
					aHeaderText = TranslationController.tr("TMP_HEADER_11", this);
					anInfoText  = TranslationController.tr("TMP_INFO_11", this);
					break;
				case (TemporaryMessageEventArgs.Type)9:
					aHeaderText = TranslationController.tr("TMP_HEADER_9", this);
					anInfoText  = TranslationController.tr("TMP_INFO_9", this);
					break;
				case (TemporaryMessageEventArgs.Type)12:
					aHeaderText = TranslationController.tr("TMP_HEADER_12", this);
					anInfoText  = TranslationController.tr("TMP_INFO_12", this);
					break;
				case (TemporaryMessageEventArgs.Type)18:
					aHeaderText = TranslationController.tr("TMP_HEADER_18", this);
					anInfoText  = TranslationController.tr("TMP_INFO_18", this);
					break;
				case (TemporaryMessageEventArgs.Type)19:
					aHeaderText = TranslationController.tr("TMP_HEADER_19", this);
					anInfoText  = TranslationController.tr("TMP_INFO_19", this);
					break;
				case (TemporaryMessageEventArgs.Type)20:
					aHeaderText = TranslationController.tr("TMP_HEADER_20", this);
					anInfoText  = TranslationController.tr("TMP_INFO_20", this);
					break;
				case (TemporaryMessageEventArgs.Type)22:
					aHeaderText = TranslationController.tr("TMP_HEADER_22", this);
					anInfoText  = TranslationController.tr("TMP_INFO_22", this);
					break;
				default:
					// no temporary box known for this signal, inform the user modally
					showModal(aHeaderText, anInfoText, CProStdButton.OK, MessageBoxIcon.Information);
					return;
			}

			// The message type itself is the map key, so each signal type has at most one
			// temporary box at a time. Hiding the same type later closes exactly this box.
			showTmpMessage(theMessageType, aHeaderText, anInfoText);
		}

		/// <summary>Converts windows message box buttons to the standard buttons.</summary>
		/// <param name="theWinButtons">The windows message box buttons.</param>
		/// <returns>The matching standard buttons.</returns>
		protected CProStdButton getCProStdButtons(MessageBoxButtons theWinButtons)
		{
			CProStdButton aButtons = 0;

			// Values that are not listed leave no buttons set (0).
			switch (theWinButtons)
			{
				case MessageBoxButtons.OK:
					aButtons = CProStdButton.OK;
					break;
				case MessageBoxButtons.OKCancel:
					aButtons = CProStdButton.OK | CProStdButton.CANCEL;
					break;
				case MessageBoxButtons.AbortRetryIgnore:
					aButtons = CProStdButton.ABORT | CProStdButton.RETRY | CProStdButton.IGNORE;
					break;
				case MessageBoxButtons.YesNoCancel:
					aButtons = CProStdButton.YES | CProStdButton.NO | CProStdButton.CANCEL;
					break;
				case MessageBoxButtons.YesNo:
					aButtons = CProStdButton.YES | CProStdButton.NO;
					break;
				case MessageBoxButtons.RetryCancel:
					aButtons = CProStdButton.RETRY | CProStdButton.CANCEL;
					break;
			}

			return aButtons;
		}

		/// <summary>Asks whether to go on although the topography is undefined.</summary>
		/// <returns>True if the user answered with yes.</returns>
		public bool AskTopohgraphyUndefined()
		{
			string aHeaderText = TranslationController.tr("TOPOGRAPHY_UNDEFINED_HEADER", this);
			string anInfoText  = TranslationController.tr("TOPOGRAPHY_UNDEFINED_TEXT", this);

			DialogResult aResult = showModal(aHeaderText, anInfoText, CProStdButton.YES | CProStdButton.NO, MessageBoxIcon.Question);

			// Only Yes counts as consent. No, closing the dialog, or None all return false.
			return DialogResult.Yes == aResult;
		}

		/// <summary>Asks whether to go on although measuring the offset failed.</summary>
		/// <returns>True if the user answered with yes.</returns>
		public bool AskMeasureOffsetFailed()
		{
			string aHeaderText = TranslationController.tr("MEASURE_OFFSET_FAILED_HEADER", this);
			string anInfoText  = TranslationController.tr("MEASURE_OFFSET_FAILED_TEXT", this);

			// Only Yes counts as consent, as in AskTopohgraphyUndefined.
			DialogResult aResult = showModal(aHeaderText, anInfoText, CProStdButton.YES | CProStdButton.NO, MessageBoxIcon.Question);

			return DialogResult.Yes == aResult;
		}

		#endregion // Public Methods

		#region Private Methods

		/// <summary>
		/// Given an identification key, provides a CProMessageBox instance
		/// for yet to be defined DialogResult.  The temporary map is where
		/// all of the unique CProMessageBoxes are exclusively accessed for
		/// modification since they share a common shape, but have different
		/// strings to communicate current activity with the user.
		/// </summary>
		/// <param name="theMessageId">The identification key.</param>
		/// <returns>An instance of CProMessageForm.</returns>
		private GALDELIO.Core.UI.Common.CoreResources.Forms.CProMessageBox getTmpMessageInstance(Object theMessageId)
		{
			GALDELIO.Core.UI.Common.CoreResources.Forms.CProMessageBox aTmpMessage = null;

			if (myMesssageMap.ContainsKey(theMessageId))
			{
				aTmpMessage = myMesssageMap[theMessageId];

				return aTmpMessage;
			}
			else if (myMessageCache.Count > 0)
			{
				aTmpMessage = myMessageCache.Pop();
			}
			else
			{
				aTmpMessage = new GALDELIO.Core.UI.Common.CoreResources.Forms.CProMessageBox();
			}

			// Add to the tmp messages
			myMesssageMap.Add(theMessageId, aTmpMessage);

			return aTmpMessage;
		}

		/// <summary>
		/// Garbage collecting accessor for temporary message boxes.  Destroys a
		/// box instance unless it can be accomondated by the minimum cache size.
		/// </summary>
		/// <param name="theMessageId">Identification key for temporary box.</param>
		/// <param name="theForceDestroy">Is it allowed to cache it anyway?</param>
		private void freeTmpMessageInstance(Object theMessageId, Boolean theForceDestroy)
		{
			// An id that is not in the map is ignored, so freeing the same id twice is harmless.
			if (myMesssageMap.ContainsKey(theMessageId))
			{
				GALDELIO.Core.UI.Common.CoreResources.Forms.CProMessageBox aTmpMessage = myMesssageMap[theMessageId];

				myMesssageMap.Remove(theMessageId);
				// At most myMessageCacheSize boxes are kept for reuse. With a size of 3 and three
				// boxes already cached, a fourth freed box is closed instead of pushed. Forced
				// destruction skips the cache whatever its fill level.
				if (theForceDestroy || myMessageCache.Count >= myMessageCacheSize)
				{
					aTmpMessage.Close();
				}
				else
				{
					myMessageCache.Push(aTmpMessage);
				}
			}
		}

		/// <summary>
		/// Method showing a temporary message box with content determined
		/// by what is insturcted by the machine during cutting, reading fiducials.
		/// If the main frame is minimized, the box is shown as soon as the
		/// main frame is restored.
		/// </summary>
		/// <param name="theMessageId">The identification key.</param>
		/// <param name="theHeaderText">The message header.</param>
		/// <param name="theInfoText">The message body.</param>
		private void showTmpMessage(Object theMessageId, String theHeaderText, string theInfoText)
		{
			// this method is executed on the machine controller thread
			Form aParentForm = UILogicController.MainFrame as FormMainFrame;

			// the message box relies on the parent's graphics, therefore it is
			// used on the right thread context
			ThreadSafeAccess.InvokeIfRequired( aParentForm, (System.Action)(() =>
			{
				// The lock guards the map and the cache together, because getTmpMessageInstance
				// and freeTmpMessageInstance change both.
				lock (myMesssageMap)
				{
					GALDELIO.Core.UI.Common.CoreResources.Forms.CProMessageBox aTmpMessage = getTmpMessageInstance(theMessageId);

					// A box that is already visible for this id is left as it is. Its texts are
					// not replaced, so a repeated signal does not flicker the box.
					if (aTmpMessage == null || aTmpMessage.Visible)
					{
						return;
					}

					aTmpMessage.SuspendLayout();
					aTmpMessage.HeaderText = theHeaderText;
					aTmpMessage.InfoText = theInfoText;
					aTmpMessage.HideButtons();
					aTmpMessage.UpdateIcon(MessageBoxIcon.None);
					aTmpMessage.ResumeLayout(true);

					// Showing a form owned by a minimized main frame would leave it hidden. The
					// show is therefore deferred to the frame's next Resize into a non-minimized
					// state.
					if (aParentForm != null &&
					    !aParentForm.IsDisposed &&
					    aParentForm.WindowState == FormWindowState.Minimized)
					{
						// Only one deferred handler per box may stay attached. The previous one is
						// removed first, so one restore does not show the box several times.
						if (myMainFrameShownHandler.ContainsKey(aTmpMessage) &&
						    myMainFrameShownHandler[aTmpMessage] != null)
						{
							aParentForm.Resize -= myMainFrameShownHandler[aTmpMessage];
						}

						// aTmpMessage and aParentForm are captured by the closure. If the box is
						// freed before the restore, the IsDisposed check prevents showing a closed
						// form.
						EventHandler aShowHandler = delegate( object o, EventArgs anArgs )
						{
							// Resize also fires while the frame is still minimized or hidden.
							// Those calls are ignored and the handler stays attached until a real
							// restore happens.
							if (aParentForm == null ||
							    !aParentForm.Visible ||
							    aParentForm.WindowState == FormWindowState.Minimized)
							{
								return;
							}

							if (aTmpMessage != null && !aTmpMessage.IsDisposed)
							{
								ThreadSafeAccess.SafeShow( aTmpMessage, aParentForm );
							}

							// The handler unregisters itself once it has run, so the box appears
							// only once per request.
							if (myMainFrameShownHandler.ContainsKey(aTmpMessage) &&
							    myMainFrameShownHandler[aTmpMessage] != null)
							{
								aParentForm.Resize -= myMainFrameShownHandler[aTmpMessage];
								myMainFrameShownHandler.Remove(aTmpMessage);
							}
						};

						myMainFrameShownHandler[aTmpMessage] = aShowHandler;
						aParentForm.Resize += myMainFrameShownHandler[aTmpMessage];
					}
					else
					{
						aTmpMessage.Show(aParentForm);
					}
				}
			} ) );
		}

		/// <summary>
		/// Closes a temporary message based on an identification key.
		/// </summary>
		/// <param name="theMessageId">The identification key .</param>
		private void hideTmpMessage( Object theMessageId )
		{
			Form aParentForm = UILogicController.MainFrame as FormMainFrame;

			// make sure we're in the right thread context before we close it
			if (aParentForm.InvokeRequired)
			{
				// The call re-enters this method on the UI thread and waits there, so the map lock
				// below is only ever taken on that thread.
				aParentForm.Invoke( new Action<Object>( hideTmpMessage ), new object[] { theMessageId } );
				return;
			}

			lock (myMesssageMap)
			{
				GALDELIO.Core.UI.Common.CoreResources.Forms.CProMessageBox aTmpMessage = getTmpMessageInstance(theMessageId);

				if (aTmpMessage != null)
				{
					// A visible box was really shown, so it may go back to the cache. An invisible
					// one was never shown, or is still waiting for the main frame to be restored,
					// and is closed outright so that the pending Resize handler has no live box to
					// show later.
					if (aTmpMessage.Visible)
					{
						aTmpMessage.Hide();
						freeTmpMessageInstance(theMessageId, false);
					}
					else
					{
						aTmpMessage.Hide();
						freeTmpMessageInstance(theMessageId, true);
					}
				}

				// The pending show handler must be detached even when the box is hidden. Otherwise
				// a later restore of the main frame would show a message that was already hidden.
				if (myMainFrameShownHandler.ContainsKey(aTmpMessage))
				{
					if (myMainFrameShownHandler[aTmpMessage] != null)
					{
						aParentForm.Resize -= myMainFrameShownHandler[aTmpMessage];
						myMainFrameShownHandler.Remove(aTmpMessage);
					}
				}
			}
		}

		#endregion // Private Methods

		#region Delegates

		private delegate DialogResult showModalDelegate(string theHeaderText,
		                                                string theMessageText,
		                                                CProStdButton theButtons,
		                                                MessageBoxIcon theIconType);

		private delegate DialogResult showModalDelegateExt(string theHeaderText,
		                                                   string theMessageText,
		                                                   IDictionary<CProStdButton, string> theButtons,
		                                                   MessageBoxIcon theIconType);

		private delegate void showNonModalDelegate(string theHeaderText, string theMessageText);

		#endregion // Delegates
	}
}
