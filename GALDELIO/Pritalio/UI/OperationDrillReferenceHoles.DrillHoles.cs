using System;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Machines.Pritalio.Machine;
using GALDELIO.Core.Utility.UI;
using GALDELIO.Machines.Pritalio.Common;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Machines.Pritalio.Operations;
using GALDELIO.Core.Client.IContracts;
using System.Collections.Generic;
using ToolType = GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType;
using HoleLocation = GALDELIO.Core.Utility.Point2D;

namespace GALDELIO.Pritalio.UI
{
    public class OperationDrillReferenceHoles : OperationController
    {
        #region Attributes

        /// <summary>
        /// Instance of Pritalio.
        /// </summary>
        private PritalioController myPritalio;
        /// <summary>
        /// Tool Library
        /// </summary>
        private GALDELIOToolLibrary myToolLibrary;
        /// <summary>
        /// Instance of myDrillingController.
        /// </summary>
        private ReferenceHoleDrillingController myDrillingController;

        private int myIsDrillBothStep;

        #endregion

        #region Methods

        /// <summary>
        /// Konstructor of the OperationDrillReferenceHoles Class <c>OperationDrillReferenceHoles</c>.
        /// Initializes the first subview.
        /// </summary>
        public OperationDrillReferenceHoles()
            : base(1061)
        {
            initOperationView();
            //
            // final setting of all fields
            // Important: If there is no pritalio connected, there are no initial values set.
            // By extracting the initialize stuff in an extra function we can call that function
            // again, whenever another Pritalio is connected (connect event).
            if (initMachine())
            {
                // Defaults are applied only if a machine is already connected at construction
                // time; otherwise startOperation calls initMachine again.
                setParametersToDefault();
            }
            myIsDrillBothStep = 0;
            
        }

        #region IsValid

        /// <summary>
        /// Overrides IsValid, used to determine, which OperationController may
        /// be followed by this OperationController.
        /// </summary>
        public override bool IsValid(int theOtherOperationID)
        {
            // This operation may only follow operations 1051 and 27. Operation 27 is also the one
            // started when no reference hole tool class exists.
            return (theOtherOperationID == 1051 ||
                theOtherOperationID == 27);
        }

        #endregion

        #region View methods

        /// <summary>
        /// inits the Operation View
        /// </summary>
        private void initOperationView()
        {
            FormDrillReferenceHoles operationView = OperationView as FormDrillReferenceHoles;
            // A closed form is disposed, so a new one is created with all handlers attached again
            // instead of reusing the old one.
            if (operationView == null || operationView.IsDisposed)
            {
                operationView = new FormDrillReferenceHoles();
                operationView.StartClicked += new EventHandler<GALDELIO.Core.IContracts.EventArgs.EventArgs>(DrillReferenceHolesDialog_StartClicked);
                operationView.StopClicked += new EventHandler<System.EventArgs>(DrillReferenceHolesDialog_StopClicked);
                operationView.CancelClicked += new EventHandler<GALDELIO.Core.IContracts.EventArgs.EventArgs>(DrillReferenceHolesDialog_CancelClicked);
                operationView.FormClosing += new System.Windows.Forms.FormClosingEventHandler(DrillReferenceHolesDialog_FormClosing);
                operationView.DeletePositionsClicked += new EventHandler<System.EventArgs>(DrillReferenceHolesDialog_DeletePositionsClicked);

                OperationView = operationView;
            }
        }

        /// <summary>
        /// Handles the FormClosing of the GUI. The form closes as usual.
        /// </summary>
        private void DrillReferenceHolesDialog_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
        }

        /// <summary>
        /// Closes the GUI, when the cancel button is clicked.
        /// </summary>
        private void DrillReferenceHolesDialog_CancelClicked(object theSender, GALDELIO.Core.IContracts.EventArgs.EventArgs theEventArgs)
        {
            FormDrillReferenceHoles operationView = OperationView as FormDrillReferenceHoles;
            if (operationView != null && !operationView.IsDisposed)
            {
                operationView.Close();
            }
        }

        /// <summary>
        /// hides the Operation View
        /// </summary>
        private void hideOperationView()
        {
            FormDrillReferenceHoles operationView = OperationView as FormDrillReferenceHoles;
            if (operationView != null && !operationView.IsDisposed)
            {
                // Hide may be called from a thread other than the UI thread, so the call is
                // marshalled to the form's thread.
                if (operationView.InvokeRequired)
                {
                    // Cross-thread access needs Invoke.
                    ThreadSafeAccess.ParameterlessVoidFunctionDelegate hideDelegate = new ThreadSafeAccess.ParameterlessVoidFunctionDelegate(operationView.Hide);
                    operationView.Invoke(hideDelegate);
                }
                else
                {
                    operationView.Hide();
                }
            }
        }

        /// <summary>
        /// Sets the parameters in the operation view to default values.
        /// Cannot be used before the machine has been connected and a operation view has been created...
        /// </summary>
        private void setParametersToDefault()
        {
            FormDrillReferenceHoles operationView = OperationView as FormDrillReferenceHoles;
            if (operationView != null && !operationView.IsDisposed)
            {
                operationView.DistanceBetweenRefHoles_mm = myPritalio.ReferenceHoleDistanceDefault_mm;
                operationView.OffsetReferenceHoleToHome_mm = 0;
                operationView.UseStandardSettings = true;
            }
        }



        #endregion

        private void DrillReferenceHolesDialog_StopClicked(object sender, System.EventArgs e)
        {
            stopDrilling();
        }

        protected void DrillReferenceHolesDialog_StandardSettingsWanted(object sender, GALDELIO.Core.IContracts.EventArgs.EventArgs e)
        {
            setParametersToDefault();
        }

        /// <summary>
        /// Sets the parameters of the machine and inits the view (connect event).
        /// </summary>
        private bool initMachine()
        {
            myPritalio = UILogicController.InstanceRP.MachineController.Pritalio;
            myToolLibrary = UILogicController.InstanceRP.ToolLibrary;
            // Dropping the controller here makes the next start build a new one bound to the
            // pritalio just read.
            myDrillingController = null; // it will be created in the moment it is required to drill.
            // Returns false when no pritalio is present or it is not connected; callers then skip
            // setting defaults or abort the operation.
            if ((myPritalio == null) ||
                !myPritalio.IsConnected)
            {
                return false;
            }
            return true;
        }

        protected override void startOperation()
        {
            FormDrillReferenceHoles operationView = OperationView as FormDrillReferenceHoles;
            if (operationView == null || operationView.IsDisposed)
            {
                initOperationView();
            }

            // updates, if a new machine was connected (machine was not known at design time and constructor time).
            if (!initMachine())
            {
                UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_ERROR, TranslationController.tr("MSG_ERR_NO_MACHINE"));
                // can't do anything, if we do not have a pritalio...
                Abort();
                return;
            }


            OperationView.ShowView(UILogicController.MainFrame);
            // Update Parameters in View (choice of standard settings..).
            (OperationView as FormDrillReferenceHoles).updateParametersView();

        }


        void DrillReferenceHolesDialog_DeletePositionsClicked(object sender, System.EventArgs e)
        {
            if ((myPritalio != null) && (myPritalio.PritalioSettings != null))
            {
                // (-1, -1) is the value written to mark both stored reference hole positions as
                // deleted.
                myPritalio.PritalioSettings.ReferenceHole_LastDrilled1stHole_mm = new HoleLocation(-1, -1);
                myPritalio.PritalioSettings.ReferenceHole_LastDrilled2ndHole_mm = new HoleLocation(-1, -1);
            }
            // This runs even when myPritalio or its settings are null, unlike the reset above.
            UILogicController.InstanceRP.MachineController.UpdateMachineSettings();
            myPritalio.PritalioSettings.SaveSettings();
        }


        /// <summary>
        /// Eventhandler that is called, when the start button is clicked in the GUI.
        /// </summary>
        /// <param name="theSender">sender of the event - not used</param>
        /// <param name="theEventArgs">eventargs of the event - not used</param>
        private void DrillReferenceHolesDialog_StartClicked(object theSender, GALDELIO.Core.IContracts.EventArgs.EventArgs theEventArgs)
        {

            // The controller is created on the first start and then reused; initMachine resets it
            // to null, so it is created again after each reconnect.
            if (myDrillingController == null)
            {
                myDrillingController = new ReferenceHoleDrillingController(myPritalio, true);
                myDrillingController.MessageEvent += new EventHandler<ReferenceHoleMessageEventArgs>(myDrillingController_MessageEvent);
            }

            ToolClass aToolClass;
            ToolInstance theReferenceHoleTool = getRefHoleTool(out aToolClass);

            if (theReferenceHoleTool != null)
            {
                myDrillingController.Parameters.Tool = theReferenceHoleTool;
            }
            else
            {
                // A null class means no usable reference hole tool class was found, so the user is
                // sent to the tool library. A non-null class means the tool exists but is not
                // available, so the magazine assignment is opened.
                if (aToolClass == null)
                {
                    CProMessageBox.ShowWarningOn(UILogicController.MainFrame, TranslationController.tr("MSG_HEADER_REFERENCE_HOLES", this),
                     TranslationController.tr("MSG_TEXT_REFERENCE_HOLES_NO_REFERENCE", this));
                    UILogicController.OperationStack.StartOperation((int)GALDELIO.Core.UI.OperationID.ToolLibrary);
                }
                else
                {
                    CProMessageBox.ShowWarningOn(UILogicController.MainFrame, TranslationController.tr("MSG_HEADER_REFERENCE_HOLES", this),
                        TranslationController.tr("MSG_TEXT_REFERENCE_HOLES_NO_DRILLING_TOOL", this));
                    OperationToolMagazin.ExecuteToolMagazineAssignment();
                }
                return;
            }

            // The tool passed the check above, but the drilling controller can still reject its
            // availability. This case leads to the same warning and magazine assignment.
            if (!myDrillingController.IsRefHoleDrillingToolAvailable)
            {
                CProMessageBox.ShowWarningOn(UILogicController.MainFrame, TranslationController.tr("MSG_HEADER_REFERENCE_HOLES", this),
                                TranslationController.tr("MSG_TEXT_REFERENCE_HOLES_NO_DRILLING_TOOL", this));
                OperationToolMagazin.ExecuteToolMagazineAssignment();
                return;
            }

            FormDrillReferenceHoles operationView = OperationView as FormDrillReferenceHoles;
            if (operationView == null)
            {
                CProMessageBox.ShowWarningOn(UILogicController.MainFrame, TranslationController.tr("MSG_HEADER_REFERENCE_HOLES", this),
                                TranslationController.tr("MSG_TEXT_REFERENCE_HOLES_NO_PARAMETERS", this));
                return;
            }

            // Update Parameters
            if (operationView.UseStandardSettings)
            {
                myDrillingController.Parameters.DistanceOfReferenceHoles_mm = myPritalio.ReferenceHoleDistanceDefault_mm;
                myDrillingController.Parameters.OffsetToHome_mm = 0;
            }
            else
            {
                myDrillingController.Parameters.DistanceOfReferenceHoles_mm = operationView.DistanceBetweenRefHoles_mm;
                myDrillingController.Parameters.OffsetToHome_mm = operationView.OffsetReferenceHoleToHome_mm;

            }

            //disable the gui thus not start two drillings simultaneously or stop befor the drilling has really started.
            operationView.IsBusy = true;

            // The pause move is done before drilling starts. Its result is overwritten by the
            // switch below, so a failed move here is never reported.
            Result myres = UILogicController.InstanceRP.MachineController.MoveToPause();

            switch (operationView.SelectedOperation)
            {
                case ReferenceHoleDrillingController.ReferenceHoleDrillingOperations.DRILL_BOTH_HOLES:
                    myres = drillBothHoles();
                    break;
                case ReferenceHoleDrillingController.ReferenceHoleDrillingOperations.DRILL_FIRST_HOLE:
                    myres = drillSingleHole(true);
                    break;
                case ReferenceHoleDrillingController.ReferenceHoleDrillingOperations.DRILL_SECOND_HOLE:
                    myres = drillSingleHole(false);
                    break;
                default:
                    // Any unknown selection is reported as a generic error and nothing is drilled
                    // or saved.
                    myres = Result.GENERIC_ERROR;
                    break;
            }

            operationView.IsBusy = false;

            // Hole positions are saved only after a fully successful run; an aborted or failed run
            // leaves the stored settings unchanged.
            if (myres == Result.OK)
            {
                // Save the settings at the end of Drilling.
                UILogicController.InstanceRP.MachineController.UpdateMachineSettings();

                myPritalio.PritalioSettings.SaveSettings();
            }
            else if (myres == Result.OPERATION_ABORTED)
            {
                // Drilling stopped by user
                UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_INFO, TranslationController.tr("MSG_USER_ABORT"));
            }
            else
            {
                UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_ERROR, TranslationController.tr("MSG_DRILLING_REFERENCE_HOLE_FAILED", this) + myres.ToString());
            }
            // Update Pritalio State.

            myres = UILogicController.InstanceRP.MachineController.MoveToPause();

        }

        /// <summary>
        /// Handles the messages, that come from the DrillingController in a thread safe manner.
        /// </summary>
        /// <param name="theSender">sender of the event</param>
        /// <param name="theEventArgs">eventargs</param>
        void myDrillingController_MessageEvent(object theSender, ReferenceHoleMessageEventArgs theEventArgs)
        {
            // This message only counts one life cycle on the current tool and shows nothing. Its
            // case in showMessageFromController is never reached from here.
            if (theEventArgs.Message == ReferenceHoleMessageEventArgs.ReferenceHoleMessage.REACHED_TOOL_LIFETIME)
            {
                // the moving between both holes is added to the first hole. Although this is very inaccurate, the user is evaluated to change
                // the spindle of it is too old.
                UILogicController.InstanceRP.MachineController.IncreaseCurrentLifeCycle(1);
            }
            else
            {
                showMessageFromController(theEventArgs.Message);
            }
        }

        /// <summary>
        /// Can throw multiple messages that have to guide the user in the drilling process.
        /// </summary>
        /// <param name="theMessage">the message to be displayed</param>
        private void showMessageFromController(ReferenceHoleMessageEventArgs.ReferenceHoleMessage theMessage)
        {
            System.Windows.Forms.Control operationView = OperationView as FormDrillReferenceHoles;

            string caption = TranslationController.tr("MSG_REFERENCE_HOLE_DRILLING", this);
            // This fallback text is only shown if a case below does not overwrite it. The default
            // case and ALL_DRILLING_DONE show nothing.
            string text = string.Format(TranslationController.tr("MSG_UNKNOWDETECTED", "GALDELIO.Pritalio.UI.MachineMessages"), theMessage.ToString());
            bool accepted;

            switch (theMessage)
            {
                // The default label is placed together with ALL_DRILLING_DONE, so messages not
                // listed here are ignored silently.
                case ReferenceHoleMessageEventArgs.ReferenceHoleMessage.ALL_DRILLING_DONE:
                default:
                    break;

                case ReferenceHoleMessageEventArgs.ReferenceHoleMessage.INSERT_CLEANING_TOOL:
                    // Monitoring is turned off while the dialog is open so the user can open the
                    // cover, then turned back on before waiting for the cover to close again.
                    UILogicController.InstanceRP.MachineController.CoverMonitoring = false;
                    text = TranslationController.tr("MSG_REFHOLECLEANINGTOOLNEEDED", this);
                    CProMessageBox.ShowInformationOn(operationView, caption, text);
                    UILogicController.InstanceRP.MachineController.CoverMonitoring = true;

                    // The drilling should continue, when the cover is closed.
                    UILogicController.InstanceRP.MachineController.WaitUntilCoverClosed();
                    break;

                case ReferenceHoleMessageEventArgs.ReferenceHoleMessage.GENERAL_ERROR:
                case ReferenceHoleMessageEventArgs.ReferenceHoleMessage.CONTROLLER_ERROR:
                    text = TranslationController.tr("MSG_REFHOLEERRORDRILLING", this);
                    CProMessageBox.ShowWarningOn(operationView, caption, text);
                    break;
                case ReferenceHoleMessageEventArgs.ReferenceHoleMessage.PICK_UP_TOOL_FAILED:
                    text = TranslationController.tr("MSG_REFHOLEERRORPICKUP", this);
                    CProMessageBox.ShowWarningOn(operationView, caption, text);
                    break;
                case ReferenceHoleMessageEventArgs.ReferenceHoleMessage.REACHED_TOOL_LIFETIME:
                    text = string.Empty;
                    break;
                case ReferenceHoleMessageEventArgs.ReferenceHoleMessage.REFERENCE_HOLE_MATERIAL_NEEDED:
                    {
                        // only show when we are not at the second hole.
                        if (myIsDrillBothStep != 2)
                        {
                            UILogicController.InstanceRP.MachineController.CoverMonitoring = false;
                            text = TranslationController.tr("MSG_REFHOLEREMOVEMATERIALANDUNDERLAYPLATE", this);
                            CProMessageBox.ShowInformationOn(operationView, caption, text);
                            UILogicController.InstanceRP.MachineController.CoverMonitoring = true;
                        }
                        break;
                    }
                case ReferenceHoleMessageEventArgs.ReferenceHoleMessage.WARNING_DEPTH_LIMITER_MUST_BE_DISMOUNTED:
                    // If the user declines to dismount the depth limiter, drilling is stopped
                    // instead of waiting for the cover.
                    accepted = OperationMaterialParameters.DismountDepthLimiter(true);
                    if (accepted)
                    {
                        UILogicController.InstanceRP.MachineController.WaitUntilCoverClosed();
                    }
                    else
                    {
                        myDrillingController.StopDrilling();
                    }
                    break;
                case ReferenceHoleMessageEventArgs.ReferenceHoleMessage.WRONG_TOOL_TYPE:
                    text = TranslationController.tr("MSG_REFHOLEWRONGTOOLTYPE", this);
                    CProMessageBox.ShowWarningOn(operationView, caption, text);
                    break;
                case ReferenceHoleMessageEventArgs.ReferenceHoleMessage.REFERENCE_HOLE_PIN_NEEDED:
                    //only if we don't want to drill both
                    if (myIsDrillBothStep != 1)
                    {
                        UILogicController.InstanceRP.MachineController.CoverMonitoring = false;
                        text = TranslationController.tr("MSG_REFHOLEINSERTREFPINS", this);
                        CProMessageBox.ShowInformationOn(operationView, caption, text);
                        UILogicController.InstanceRP.MachineController.CoverMonitoring = true;
                        UILogicController.InstanceRP.MachineController.WaitUntilCoverClosed();
                    }
                    break;
                case ReferenceHoleMessageEventArgs.ReferenceHoleMessage.FIRST_REF_HOLE_OUT_OF_RANGE:
                    text = TranslationController.tr("MSG_FIRST_HOLE_OUT_OF_RANGE", this);
                    CProMessageBox.ShowWarningOn(operationView, caption, text);
                    break;
                case ReferenceHoleMessageEventArgs.ReferenceHoleMessage.SECOND_REF_HOLE_OUT_OF_RANGE:
                    text = TranslationController.tr("MSG_SECOND_HOLE_OUT_OF_RANGE", this);
                    CProMessageBox.ShowWarningOn(operationView, caption, text);
                    break;
                case ReferenceHoleMessageEventArgs.ReferenceHoleMessage.REMOVE_UNDERLAY_PLATE:
                    {
                        if (myIsDrillBothStep != 2)
                        {
                            UILogicController.InstanceRP.MachineController.CoverMonitoring = false;
                            text = TranslationController.tr("MSG_REMOVEUNDERLAYPLATE_NOSTRIP", this);
                            CProMessageBox.ShowInformationOn(operationView, caption, text);
                            UILogicController.InstanceRP.MachineController.CoverMonitoring = true;
                        }
                        break;
                    }
            }
        }



        /// <summary>
        /// Stops the drilling process.
        /// </summary>
        private void stopDrilling()
        {
            if (myDrillingController != null)
            {
                myDrillingController.StopDrilling();

                // Cover monitoring is left off after a stop, matching the state the drill helpers
                // leave behind when they return.
                UILogicController.InstanceRP.MachineController.CoverMonitoring = false;
            }
        }

        /// <summary>
        /// Stop operation method to stop the reference hole drilling.
        /// </summary>
        protected override void stopOperation()
        {
            stopDrilling();
        }

        /// <summary>
        /// Drills the first and, if successful, the second reference hole.
        /// </summary>
        private Result drillBothHoles()
        {
            // Step 1 suppresses the reference pin prompt while the first hole is drilled. Step 2
            // suppresses the material and underlay plate prompts before the second hole, because
            // those were already handled for the first hole.
            myIsDrillBothStep = 1;
            // Cover monitoring is switched on only while the controller is actually drilling and
            // is switched off again between the two holes and after the second one.
            UILogicController.InstanceRP.MachineController.CoverMonitoring = true;

            Result myres = myDrillingController.ExecuteDrillFirst();
            UILogicController.InstanceRP.MachineController.CoverMonitoring = false;

            if (Result.OK == myres)
            {
                //parameters are already checked in this state
                myIsDrillBothStep = 2;
                UILogicController.InstanceRP.MachineController.CoverMonitoring = true;
                myres = myDrillingController.ExecuteDrillSecond();
                UILogicController.InstanceRP.MachineController.CoverMonitoring = false;
            }
            // Reset to 0 on every exit path, including failure of the first hole, so that later
            // single-hole runs show every prompt again.
            myIsDrillBothStep = 0;
            return myres;
        }

        /// <summary>
        /// Drills either the first or the second reference hole.
        /// </summary>
        private Result drillSingleHole(bool isFirstHole)
        {
            UILogicController.InstanceRP.MachineController.CoverMonitoring = true;
            Result myres;
            if (isFirstHole)
            {
                myres = myDrillingController.ExecuteDrillFirst();
            }
            else
            {
                myres = myDrillingController.ExecuteDrillSecond();
            }
            UILogicController.InstanceRP.MachineController.CoverMonitoring = false;
            return myres;
        }


        /// <summary>
        /// Gets an available refhole tool
        /// </summary>
        /// <returns>null if no tool available or assigned else an instance of the ToolClass Referecnoe</returns>
        private ToolInstance getRefHoleTool(out ToolClass theClass)
        {
            if (myPritalio.ToolController.CurrentlyLoadedTool != null)
            {
                if (myPritalio.ToolController.CurrentlyLoadedTool.ToolClass.Type == ToolType.REFERENCE_HOLE)
                {
                    theClass = myPritalio.ToolController.CurrentlyLoadedTool.ToolClass;
                    return myPritalio.ToolController.CurrentlyLoadedTool;
                }
            }

            ToolClassFilter aToolFilter = new ToolClassFilter(ToolType.REFERENCE_HOLE);
            theClass = null;

            // get tool classes
            IEnumerable<ToolClass> toolclasses = myToolLibrary.ToolDataHandler.GetFilteredToolClasses(aToolFilter);

            // check for availability
            if (toolclasses == null)
            {
                return null;
            }

            // iterate over tool classes
            foreach (ToolClass aClass in toolclasses)
            {
                // theClass ends up as the last class looked at. It is null on return only when no
                // class was found or when the last class tried had no instances in the library,
                // and the start handler uses that null to send the user to operation 27 instead of
                // the tool magazine assignment.
                theClass = aClass;
                // With an automatic tool changer a tool must be sitting in the magazine, so the
                // library alone is not enough; without one, any library instance of the class may
                // be chosen.
                if (myPritalio.HasAutoToolExchange)
                {
                    // look in tool magazine.
                    bool aClassFoundInMachine;
                    List<int> aToolHolderNumber;

                    Result result = myPritalio.ToolController.GetToolHolderSpotsWithTool(aClass, out aClassFoundInMachine, out aToolHolderNumber);

                    if (result == Result.OK)
                    {
                        if (aClassFoundInMachine && (aToolHolderNumber != null) && (aToolHolderNumber.Count > 0))
                        {
                            foreach (int aHolder in aToolHolderNumber)
                            {
                                // A holder listed for the class can still carry an empty GUID;
                                // such holders are skipped so the lookup below is never called
                                // with an empty key.
                                if (!string.IsNullOrEmpty(myPritalio.ToolController.ToolHolderMagazine[aHolder].ToolInstance_GUID))
                                {
                                    ToolInstance aResultTool = UILogicController.InstanceRP.ToolLibrary.ToolDataHandler.FindToolInstancesByGUID(myPritalio.ToolController.ToolHolderMagazine[aHolder].ToolInstance_GUID);
                                    if (aResultTool != null)
                                    {
                                        return (aResultTool);
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // look in the library.
                    IList<ToolInstance> toolInstances = UILogicController.InstanceRP.ToolLibrary.ToolDataHandler.FindToolInstancesByClass(aClass);
                    if (toolInstances != null && toolInstances.Count > 0)
                    {
                        ToolInstance aResultTool = toolInstances[0];
                        // Picks the instance with the highest LifeCycle, keeping the first one on
                        // ties. For example, LifeCycles of 10, 40 and 40 select the second entry.
                        for (int id = 1; id < toolInstances.Count; id++)
                        {
                            if (toolInstances[id].LifeCycle > aResultTool.LifeCycle)
                            {
                                aResultTool = toolInstances[id];
                            }
                        }
                        // finished
                        return (aResultTool);
                    }
                    else
                    {
                        // class cannot be used => look in another class
                        theClass = null;
                    }
                }
            }
            // not found
            return (null);
        }


        /// <summary>
        /// Aborts the drilling process.
        /// </summary>
        protected override void abortOperation()
        {
        }

        protected override void commitOperation()
        {

        }



        protected override void resumeOperation()
        {

        }

        protected override void suspendOperation()
        {

        }
        #endregion
    }
}
