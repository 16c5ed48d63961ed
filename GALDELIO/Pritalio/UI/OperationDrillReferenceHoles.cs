using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.UI;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Pritalio.Machines.Common;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.Operations;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using GALDELIO.Pritalio.Machines.ToolControlling;
using GALDELIO.Core.ToolLibrary;
using CoreEventArgs = GALDELIO.Core.IContracts.EventArgs.EventArgs;
using RefHoleMessage = GALDELIO.Pritalio.Machines.Common.ReferenceHoleMessageEventArgs.ReferenceHoleMessage;

namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    ///   operation class for the reference holes drilling dialog
    /// </summary>
    // ReSharper disable once ClassNeverInstantiated.Global
    public partial class OperationDrillReferenceHoles : OperationController
    {
        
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

        
        
        /// <summary>
        /// Konstructor of the OperationDrillReferenceHoles Class <c>OperationDrillReferenceHoles</c>.
        /// Initializes the first subview.
        /// </summary>
        public OperationDrillReferenceHoles()
            : base((int)OperationID.DrillReferenceHoles)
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
        /// <summary>
        /// if this operation is valid to be started when the other operation is running
        /// as this operation is running, the other operations must not be allowed to run
        /// </summary>
        /// <param name="theOtherOperationID">the other operation</param>
        /// <returns>true if this operation is valid to be started when the other operation ist running</returns>
        public override bool IsValid(int theOtherOperationID)
        {
            // Only the tool magazine assignment and the tool library may run alongside this one; the library is also the operation
            // started from here when no reference hole tool class exists.
            return ((theOtherOperationID == (int)OperationID.ToolMagazinAsignment) ||
                    (theOtherOperationID == (int)GALDELIO.Core.UI.OperationID.ToolLibrary));
        }

        /// <summary>
        ///   prepares the operation view of the formDrillReferenceHoles
        /// </summary>
        private void initOperationView()
        {
            FormDrillReferenceHoles formDrillRefHoles = OperationView as FormDrillReferenceHoles;
            // A disposed form cannot be shown again, so a new one is created and its handlers are
            // attached once per form instance.
            if (formDrillRefHoles == null || formDrillRefHoles.IsDisposed)
            {
                formDrillRefHoles = new FormDrillReferenceHoles();

                //hook-up the eventhandler of the dialog
                formDrillRefHoles.StartClicked += DrillReferenceHolesDialog_StartClicked;
                formDrillRefHoles.StopClicked += DrillReferenceHolesDialog_StopClicked;
                formDrillRefHoles.CancelClicked += DrillReferenceHolesDialog_CancelClicked;
                formDrillRefHoles.FormClosing += DrillReferenceHolesDialog_FormClosing;
                formDrillRefHoles.DeletePositionsClicked += DrillReferenceHolesDialog_DeletePositionsClicked;

                //assign the dialog to the operationController
                OperationView = formDrillRefHoles;
            }
        }
        
        /// <summary>
        /// form closing event
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">form closing args</param>
        private void DrillReferenceHolesDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        /// <summary>
        ///   Occurs when the cancel Button on the formDrillReferenceHoles is pressed
        /// </summary>
        /// <param name="theSender">sender</param>
        /// <param name="theEventArgs">event args</param>
        private void DrillReferenceHolesDialog_CancelClicked(object theSender, CoreEventArgs theEventArgs)
        {
            FormDrillReferenceHoles formDrillRefHoles = OperationView as FormDrillReferenceHoles;
            if (formDrillRefHoles == null) return;

            if (formDrillRefHoles.IsDisposed) return;

            //close the dialog
            formDrillRefHoles.Close();
        }

        /// <summary>
        ///   hides the operation view of the formDrillReferenceHoles
        /// </summary>
        private void hideOperationView()
        {
            FormDrillReferenceHoles formDrillRefHoles = OperationView as FormDrillReferenceHoles;
            if (formDrillRefHoles == null) return;

            if (formDrillRefHoles.IsDisposed) return;

            // Hide may be called from a non-UI thread, so it is marshalled onto the form's thread.
            if (formDrillRefHoles.InvokeRequired)
            {
                ThreadSafeAccess.ParameterlessVoidFunctionDelegate handler = formDrillRefHoles.Hide;
                formDrillRefHoles.Invoke(handler);
                return;
            }
            
            formDrillRefHoles.Hide();
        }

        /// <summary>
        ///   Sets the parameters to the default values
        /// </summary>
        private void setParametersToDefault()
        {
            FormDrillReferenceHoles formDrillRefHoles = OperationView as FormDrillReferenceHoles;
            if (formDrillRefHoles == null) return;

            if (formDrillRefHoles.IsDisposed) return;

            formDrillRefHoles.DistanceBetweenRefHoles_mm = myPritalio.ReferenceHoleDistanceDefault_mm;
            formDrillRefHoles.OffsetReferenceHoleToHome_mm = 0.0;
            formDrillRefHoles.UseStandardSettings = true;
        }

        private void DrillReferenceHolesDialog_StopClicked(object sender, EventArgs e)
        {
            stopDrilling();
        }

        /// <summary>
        /// Sets the parameters to standard values (just called after the form is shown)
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        protected void DrillReferenceHolesDialog_StandardSettingsWanted(object sender, CoreEventArgs e)
        {
            setParametersToDefault();
        }

        /// <summary>
        ///   initializes the reference holde drilling paramters and the gui 
        /// </summary>
        private bool initMachine()
        {
            // Connection state is checked on every start; the library and controller are fetched
            // again each time.
            myPritalio = UILogicController.InstanceRP.MachineControllerPritalio.Pritalio;
            myToolLibrary = UILogicController.InstanceRP.ToolLibrary;
            myDrillingController = null;

            if (myPritalio == null) return false;

            if (!myPritalio.IsConnected) return false;

            return true;
        }

        /// <summary>
        ///   The initialization of the operation
        /// </summary>
        protected override void startOperation()
        {
            FormDrillReferenceHoles formDrillReferenceHoles = OperationView as FormDrillReferenceHoles;
            if (formDrillReferenceHoles == null || formDrillReferenceHoles.IsDisposed)
            {
                //Init Operation View
                initOperationView();
            }

            // Without a connected machine the operation adds an error message and aborts before
            // the dialog is shown.
            if (!initMachine())
            {
                UILogicController.MessageController.AddMessage(MSG_TYPE.MT_Error, TranslationController.tr(StringRes.M_XCOULD_NOT_CONNECT));
                Abort();
                return;
            }

            OperationView.ShowView(UILogicController.MainFrame);

            // The view was created or kept alive above, so the cast is expected to succeed here.
            FormDrillReferenceHoles formDrillRefHoles = OperationView as FormDrillReferenceHoles;
            formDrillRefHoles.updateParametersView();
        }

        /// <summary>
        /// deletes the positions of the reference holes 
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        private void DrillReferenceHolesDialog_DeletePositionsClicked(object sender, EventArgs e)
        {
            if (myPritalio != null)
            {
                if (myPritalio.PritalioSettings != null)
                {
                    // (-1, -1) marks a stored hole position as cleared.
                    myPritalio.PritalioSettings.ReferenceHole_LastDrilled1stHole_mm = new Point2D(-1, -1);
                    myPritalio.PritalioSettings.ReferenceHole_LastDrilled2ndHole_mm = new Point2D(-1, -1);
                }
            }

            // These run even when myPritalio was null above, and would then fail on the null
            // reference.
            UILogicController.InstanceRP.MachineControllerPritalio.UpdateMachineSettings();
            myPritalio.PritalioSettings.SaveSettings();
        }

        /// <summary>
        ///   Occurs when the formDrillReferenceHoles triggers the start button
        /// </summary>
        /// <param name="theSender">sender</param>
        /// <param name="theEventArgs">event args</param>
        private void DrillReferenceHolesDialog_StartClicked(object theSender, CoreEventArgs theEventArgs)
        {
            Result aResult;

            // The controller is created once per operation (initMachine resets it to null) and
            // reused by later Start clicks, so the message handler is attached only once.
            if (myDrillingController == null)
            {
                myDrillingController = new ReferenceHoleDrillingController(myPritalio, true);
                myDrillingController.MessageEvent += myDrillingController_MessageEvent;
            }

            // look for the tool for the reference holes
            ToolClass aToolClass;
            ToolInstance aTool = getRefHoleTool(out aToolClass);
            // A tool class without a tool leads to magazine assignment; no tool class at all
            // starts the tool library instead.
            if (aTool == null)
            {
                if (aToolClass != null)
                {
                    CProMessageBox.ShowWarningOn(UILogicController.MainFrame,
                        TranslationController.tr(StringRes.M_REFERENCE_HOLE_DRILLING, this),
                        TranslationController.tr(StringRes.M_NO_REFERENCE_HOLEDRILLING_TOOL_IN_MAGAZINE, this));
                    OperationToolMagazin.ExecuteToolMagazineAssignment();
                    return;
                }

                CProMessageBox.ShowWarningOn(UILogicController.MainFrame,
                    TranslationController.tr(StringRes.M_REFERENCE_HOLE_DRILLING, this),
                    TranslationController.tr(StringRes.M_NO_REFERENCE_HOLEDRILLING_TOOL, this));
                UILogicController.OperationStack.StartOperation((int)GALDELIO.Core.UI.OperationID.ToolLibrary);
                return;
            }

            // The tool must be assigned before IsRefHoleDrillingToolAvailable is read, because the
            // availability check runs on these parameters.
            myDrillingController.Parameters.Tool = aTool;

            if (!myDrillingController.IsRefHoleDrillingToolAvailable)
            {
                CProMessageBox.ShowWarningOn(UILogicController.MainFrame,
                    TranslationController.tr(StringRes.M_REFERENCE_HOLE_DRILLING, this),
                    TranslationController.tr(StringRes.M_REFERENCE_HOLEDRILLING_TOOL_NOT_AVAILABLE, this));
                OperationToolMagazin.ExecuteToolMagazineAssignment();
                return;
            }

            FormDrillReferenceHoles formDrillRefHoles = OperationView as FormDrillReferenceHoles;
            if (formDrillRefHoles == null)
            {
                CProMessageBox.ShowWarningOn(UILogicController.MainFrame,
                    TranslationController.tr(StringRes.M_REFERENCE_HOLE_DRILLING, this),
                    TranslationController.tr(StringRes.M_REFERENCE_HOLE_DIALOG_NOT_AVAILABLE, this));
                return;
            }

            // take over the parameters
            if (formDrillRefHoles.UseStandardSettings)
            {
                myDrillingController.Parameters.DistanceOfReferenceHoles_mm = myPritalio.ReferenceHoleDistanceDefault_mm;
                myDrillingController.Parameters.OffsetToHome_mm = 0.0;
            }
            else
            {
                myDrillingController.Parameters.DistanceOfReferenceHoles_mm = formDrillRefHoles.DistanceBetweenRefHoles_mm;
                myDrillingController.Parameters.OffsetToHome_mm = formDrillRefHoles.OffsetReferenceHoleToHome_mm;
            }

            // IsBusy brackets the blocking drill call on the UI thread and is cleared before
            // results are reported, whatever the outcome.
            formDrillRefHoles.IsBusy = true;
            UILogicController.InstanceRP.MachineControllerPritalio.MoveToPause();

            // select the operation
            ReferenceHoleDrillingController.ReferenceHoleDrillingOperations aSelOp = formDrillRefHoles.SelectedOperation;

            switch (aSelOp)
            {
                case ReferenceHoleDrillingController.ReferenceHoleDrillingOperations.DrillBoth:
                    aResult = drillBothHoles();
                    break;

                case ReferenceHoleDrillingController.ReferenceHoleDrillingOperations.DrillFirst:
                    aResult = drillSingleHole(true);
                    break;

                case ReferenceHoleDrillingController.ReferenceHoleDrillingOperations.DrillSecond:
                    aResult = drillSingleHole(false);
                    break;

                default:
                    aResult = Result.R_ERROR;
                    break;
            }

            formDrillRefHoles.IsBusy = false;
           
            // Hole positions are saved and the material area is reset to its default only on
            // success; an abort only adds an information message.
            if (aResult == Result.R_OK)
            {
                UILogicController.InstanceRP.MachineControllerPritalio.UpdateMachineSettings();
                myPritalio.PritalioSettings.SaveSettings();
                UILogicController.InstanceRP.MachineControllerPritalio.MaterialRectangle = OperationMaterialParameters.CreateDefaultMaterialArea();
            }
            else if (aResult == Result.R_ABORTED)
            {
                UILogicController.MessageController.AddMessage(MSG_TYPE.MT_Information, TranslationController.tr(StringRes.M_REFERENCE_HOLE_DRILLING_ABORTED_BY_USER));
            }
            else
            {
                // Error results append the Result name to the translated failure text.
                UILogicController.MessageController.AddMessage(MSG_TYPE.MT_Error, TranslationController.tr(StringRes.M_DRILLING_OF_REFERENCE_HOLES_FAILED, this) + aResult.ToString());
            }

            // Both before and after drilling the machine is sent to its pause position.
            UILogicController.InstanceRP.MachineControllerPritalio.MoveToPause();
        }

        /// <summary>
        /// an event handler for displaying the messages of the controller
        /// here the controller is dominanted
        /// </summary>
        /// <param name="theSender">the message object</param>
        /// <param name="theEventArgs">the event args parameter</param>
        private void myDrillingController_MessageEvent(Object theSender, ReferenceHoleMessageEventArgs theEventArgs)
        {
            // Each single drilled hole counts one cycle toward the tool's life. This message shows
            // no box and returns here.
            if (theEventArgs.Message == RefHoleMessage.HoleDrilled)
            {
                // one more drilling for the life cycle of the tool
                UILogicController.InstanceRP.MachineControllerPritalio.IncreaseAndSaveCurrentLifeCycle(1.0);
                return;
            }
             
            showMessageFromController(theEventArgs.Message);
        }

        /// <summary>
        /// shows the message from the refholedrilling machine controller
        /// </summary>
        /// <param name="theMessage">the message type</param>
        private void showMessageFromController(ReferenceHoleMessageEventArgs.ReferenceHoleMessage theMessage)
        {
            Control parentControl = OperationView as FormDrillReferenceHoles;
            string messageBoxHeaderText = TranslationController.tr(StringRes.M_REFERENCE_HOLE_DRILLING, this);
            // Generic error text shown for messages with no case of their own below; it includes
            // the message name as a parameter.
            string messageBoxText = TranslationController.format(StringRes.M_ERROR_OCCURED_DURING_DRILLING,
                UILogicController.Instance2DBase.MachineController.MachineMessages,
                new object[] { theMessage.ToString() });

            switch (theMessage)
            {
                case RefHoleMessage.R_EndpositionReached:
                    messageBoxText = TranslationController.tr(StringRes.M_END_POSITON_REACHED, this);
                    CProMessageBox.ShowWarningOn(parentControl, messageBoxHeaderText, messageBoxText);
                    break;

                case RefHoleMessage.R_PositionIsHome:
                case RefHoleMessage.R_PositionIsAlreadyDrilled:
                    messageBoxText = TranslationController.tr(StringRes.M_CANT_DRILL_ON_X_AXIS_ZERO, this);
                    CProMessageBox.ShowWarningOn(parentControl, messageBoxHeaderText, messageBoxText);
                    break;

                // Cover monitoring is switched off while the modal box is open so that opening the
                // cover to look at the board does not raise a second stop. It is switched back on
                // and the code waits for the cover to close before the machine continues.
                case RefHoleMessage.R_DrillingAbortedByUser:
                    UILogicController.InstanceRP.MachineControllerPritalio.CoverMonitoring = false;
                    messageBoxText = TranslationController.tr(StringRes.M_REFERENCE_HOLE_DRILLING_ABORTED_BY_USER, this);
                    CProMessageBox.ShowInformationOn(parentControl, messageBoxHeaderText, messageBoxText);
                    UILogicController.InstanceRP.MachineControllerPritalio.CoverMonitoring = true;
                    UILogicController.InstanceRP.MachineControllerPritalio.WaitUntilCoverClosed();
                    break;

                case RefHoleMessage.ErrorPickingUpTool:
                    messageBoxText = TranslationController.tr(StringRes.M_NO_REFERENCE_HOLEDRILLING_TOOL, this);
                    CProMessageBox.ShowWarningOn(parentControl, messageBoxHeaderText, messageBoxText);
                    break;

                // Never reached from the message event, which handles this message itself; the
                // case only clears the text.
                case RefHoleMessage.HoleDrilled:
                    messageBoxText = string.Empty;
                    break;

                // In both-holes mode this message also arrives during step 2; it is suppressed
                // there so the user sees only the final result box.
                case RefHoleMessage.R_ZeroPosistionDrilled:
                    // not shown while the second hole is drilled
                    if (myIsDrillBothStep == 2)
                    {
                        break;
                    }
                    // Monitoring is paused only while the box is shown and restored before
                    // drilling continues; unlike the abort and finished cases, it does not wait
                    // for the cover.
                    UILogicController.InstanceRP.MachineControllerPritalio.CoverMonitoring = false;
                    messageBoxText = TranslationController.tr(StringRes.M_ZERO_HOLE_DRILLED, this);
                    CProMessageBox.ShowInformationOn(parentControl, messageBoxHeaderText, messageBoxText);
                    UILogicController.InstanceRP.MachineControllerPritalio.CoverMonitoring = true;
                    break;

                // If the depth limiter can be dismounted or Z moved, drilling continues once the
                // cover is closed; otherwise the running drill cycle is stopped.
                case RefHoleMessage.R_DepthTestFail:
                    if (OperationMaterialParametersHelperPritalio.DepthLimiterDismountOrZMove(true))
                    {
                        UILogicController.InstanceRP.MachineControllerPritalio.WaitUntilCoverClosed();
                    }
                    else
                    {
                        myDrillingController.StopDrilling();
                    }
                    break;

                case RefHoleMessage.R_DrillReferenceHolesDoneSuccessfully:
                    // not shown while the first hole is drilled
                    if (myIsDrillBothStep == 1)
                    {
                        break;
                    }
                    UILogicController.InstanceRP.MachineControllerPritalio.CoverMonitoring = false;
                    messageBoxText = TranslationController.tr(StringRes.M_REFERENCE_HOLE_PROCESS_FINISHED, this);
                    CProMessageBox.ShowInformationOn(parentControl, messageBoxHeaderText, messageBoxText);
                    UILogicController.InstanceRP.MachineControllerPritalio.CoverMonitoring = true;
                    UILogicController.InstanceRP.MachineControllerPritalio.WaitUntilCoverClosed();
                    break;

                // Suppressed in step 2 for the same reason as the zero-position message, so one
                // run does not stack several information boxes.
                case RefHoleMessage.R_ZeroReferenceHolesDoneSuccessfully:
                    // not shown while the second hole is drilled
                    if (myIsDrillBothStep == 2)
                    {
                        break;
                    }
                    UILogicController.InstanceRP.MachineControllerPritalio.CoverMonitoring = false;
                    messageBoxText = TranslationController.tr(StringRes.M_ZERO_AND_REFERENCE_DRILLING_SUCCEEDED, this);
                    CProMessageBox.ShowInformationOn(parentControl, messageBoxHeaderText, messageBoxText);
                    UILogicController.InstanceRP.MachineControllerPritalio.CoverMonitoring = true;
                    break;

                case RefHoleMessage.R_ZeroReferenceHolesError:
                    messageBoxText = TranslationController.tr(StringRes.M_ZERO_AND_REFERENCE_HOLE_DRILLING_FAILED, this);
                    CProMessageBox.ShowWarningOn(parentControl, messageBoxHeaderText, messageBoxText);
                    break;

                case RefHoleMessage.R_DrillReferenceHoleOnlyError:
                    messageBoxText = TranslationController.tr(StringRes.M_REFERENCE_HOLE_DRILLING_FAILED, this);
                    CProMessageBox.ShowWarningOn(parentControl, messageBoxHeaderText, messageBoxText);
                    break;
            }
        }

        /// <summary>
        ///   stops the drilling of reference holdes before operation is done
        /// </summary>
        private void stopDrilling()
        {
            if (myDrillingController != null)
            {
                myDrillingController.StopDrilling();
                // Monitoring is switched off after a stop so the cover may be opened without
                // another stop being triggered.
                UILogicController.InstanceRP.MachineControllerPritalio.CoverMonitoring = false;
            }
        }

        /// <summary>
        ///   handles the abort of an operation
        /// </summary>
        protected override void stopOperation()
        {
            stopDrilling();
        }

        // Drilling two holes
        private Result drillBothHoles()
        {
            Result aResult;

            // myIsDrillBothStep tells the message handler which half of a both-holes run is
            // active: 1 for the first hole, 2 for the second, and 0 outside a both-holes run. It
            // must be set before each Execute call, because messages are raised during that call.
            myIsDrillBothStep = 1;

            // Cover monitoring is active only while a drill call runs and is switched off right
            // after it, so the message boxes and dialog between steps are not affected by the
            // cover.
            UILogicController.InstanceRP.MachineControllerPritalio.CoverMonitoring = true;

            aResult = myDrillingController.ExecuteDrillFirst();

            UILogicController.InstanceRP.MachineControllerPritalio.CoverMonitoring = false;

            // The second hole is drilled only if the first succeeded; the step is reset so later
            // single-hole messages are not filtered.
            if (aResult != Result.R_OK)
            {
                myIsDrillBothStep = 0;
                return aResult;
            }

            myIsDrillBothStep = 2;

            UILogicController.InstanceRP.MachineControllerPritalio.CoverMonitoring = true;
            
            aResult = myDrillingController.ExecuteDrillSecond();

            UILogicController.InstanceRP.MachineControllerPritalio.CoverMonitoring = false;
            
            myIsDrillBothStep = 0;

            return aResult;
        }
         
        // Calling the drilling process
        private Result drillSingleHole(bool isFirstHole)
        {
            Result aResult;

            // Same monitoring bracket as in drillBothHoles. myIsDrillBothStep stays 0, so no
            // success or zero message is suppressed.
            UILogicController.InstanceRP.MachineControllerPritalio.CoverMonitoring = true;
            
            if (isFirstHole)
            {
                aResult = myDrillingController.ExecuteDrillFirst();
            }
            else
            {
                aResult = myDrillingController.ExecuteDrillSecond();
            }

            UILogicController.InstanceRP.MachineControllerPritalio.CoverMonitoring = false;
            return aResult;

        }

        /// <summary>
        /// returns the optimal tool for drilling the ref hole tool:
        /// it is searched for the tool of class type RefHole with the best lifecycle
        /// </summary>
        /// <param name="theClass">returns the class of the found tool</param>
        /// <returns>the found instance of tool</returns>
        private ToolInstance getRefHoleTool(out ToolClass theClass)
        {
            //a loaded reference hole drilling tool is used directly
            if ((myPritalio.ToolController.CurrentlyLoadedTool != null) &&
                (myPritalio.ToolController.CurrentlyLoadedTool.ToolClass.Type == ToolType.RefHole))
            {
                theClass = myPritalio.ToolController.CurrentlyLoadedTool.ToolClass;
                return myPritalio.ToolController.CurrentlyLoadedTool;
            }

            //the filter of the tool class
            ToolClassFilter aToolclassFilter = new ToolClassFilter(ToolType.RefHole);
            theClass = null;

            //the found tool classes
            IEnumerable<ToolClass> aToolClasses = myToolLibrary.ToolDataHandler.GetFilteredToolClasses(aToolclassFilter);

            // A null class list returns with theClass still null, which the caller treats as "no
            // reference hole tool class at all".
            if (aToolClasses == null)
            {
                return null;
            }

            // For each RefHole class in library order, the first class that yields a usable tool
            // wins, so library order decides the tool. theClass keeps the last class examined,
            // which tells the caller whether a class existed even when no tool was found.
            foreach (ToolClass aToolClass in aToolClasses)
            {
                theClass = aToolClass;

                // With an automatic tool changer only tools sitting in the magazine count; a tool
                // that exists only in the library cannot be reached by the machine.
                if (myPritalio.HasAutoToolExchange)
                {
                    //search only through the tools in the magazine
                    bool isAnyToolFound;
                    List<Int32> aToolHolderSpotIndexList;
                    Result aResult =
                        myPritalio.ToolController.GetToolHolderSpotsWithTool(aToolClass, out isAnyToolFound,
                            out aToolHolderSpotIndexList);

                    if (aResult == Result.R_OK)
                    {
                        //there are spots that have a tool instance by this tool class id
                        if (isAnyToolFound && aToolHolderSpotIndexList != null && aToolHolderSpotIndexList.Count > 0)
                        {
                            foreach (Int32 aToolHolderSpotIndex in aToolHolderSpotIndexList)
                            {
                                //get the tool instance from the tool holder
                                ToolHolderMagazineSpot aToolInstanceGUID =
                                    myPritalio.ToolController.ToolHolderMagazine[aToolHolderSpotIndex];

                                // A magazine spot can belong to the class but hold no instance
                                // GUID; such spots are skipped rather than treated as a failure.
                                if (string.IsNullOrEmpty(aToolInstanceGUID.ToolInstance_GUID))
                                {
                                    continue;
                                }

                                ToolInstance aToolInstance =
                                    UILogicController.InstanceRP.ToolLibrary.ToolDataHandler.FindToolInstancesByGUID(
                                        aToolInstanceGUID.ToolInstance_GUID);
                                if (aToolInstance != null)
                                {
                                    return aToolInstance;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // tool changing not possible

                    List<ToolInstance> aToolInstanceList =
                        UILogicController.InstanceRP.ToolLibrary.ToolDataHandler.FindToolInstancesByClass(aToolClass);

                    if ((aToolInstanceList != null) && (aToolInstanceList.Count > 0))
                    {
                        // looking for the tool in instanceList with the largest lifecycle
                        ToolInstance aTmpTool = aToolInstanceList[0];
                        // Keeps the first instance on ties, because only a strictly larger
                        // LifeCycle replaces it. Example: LifeCycles 3, 7, 7 pick the instance at
                        // index 1.
                        for (int i = 1; i < aToolInstanceList.Count; i++)
                        {
                            if (aToolInstanceList[i].LifeCycle > aTmpTool.LifeCycle)
                            {
                                aTmpTool = aToolInstanceList[i];
                            }
                        }

                        return aTmpTool;
                    }

                    // Without auto exchange, a class with no instances resets theClass, so a null
                    // result with a null class sends the caller to tool management instead of the
                    // magazine assignment.
                    theClass = null;
                }
            }

            return null;
        }

        /// <summary>
        ///   handles the abort of an operation
        /// </summary>
        protected override void abortOperation()
        {
        }

        /// <summary>
        ///   handles the commit of an operation
        /// </summary>
        protected override void commitOperation()
        {
        }

        /// <summary>
        ///   handles the resume of an operation
        /// </summary>
        protected override void resumeOperation()
        {
        }

        /// <summary>
        ///   handles the suspend of an operation
        /// </summary>
        protected override void suspendOperation()
        {
        }
    }
}
