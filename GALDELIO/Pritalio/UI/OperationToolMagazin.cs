using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.ToolLibrary;



using GALDELIO.Core.Device.SyreDex;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.CPro2DBase.Machines;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.ToolControlling;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.CoverSwitches;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.Machines.Settings;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.UI;
using CancelEventArgs = System.ComponentModel.CancelEventArgs;

namespace GALDELIO.Pritalio.UI
{
	/// <summary>
	/// The <see cref="OperationToolMagazin"/> contains actions for the tool magazine assignment.
	/// </summary>
	public partial class OperationToolMagazin : OperationController, IParameterizable
	{
    /// <summary>
    /// class property 
    /// list of all (laser) machine Tools
    /// sets the matching MachineType toolTasks to all-Tools
    /// </summary>
    private IList<ToolInstance> allMachineLaserTools
    {
      get
      {
        ToolDataHandler toolDataHandler = ((Core.UI.UILogicController)UILogicController.InstanceRP).ToolLibrary.ToolDataHandler;
        List<ToolInstance> availableMachineTools = new List<ToolInstance>();

        List<Core.Client.IContracts.Enumerations.Type.ToolType> converterList = new List<Core.Client.IContracts.Enumerations.Type.ToolType>();
        ToolClassFilter machineToolsFilter = new ToolClassFilter();
        // Only the one laser type fitted to this machine is filtered, so laser classes of other
        // types are never listed.
        converterList.Add(UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.PritalioLaser.LaserType);
        machineToolsFilter.ToolTypeList = converterList;
        IEnumerable<ToolClass> toolClasses = toolDataHandler.GetFilteredToolClasses(machineToolsFilter);

        Material materialToFind = toolDataHandler.FindMaterial(((MachineSettings)UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.PritalioSettings).Material.Material_InsertedType);

        ToolTaskFilter taskFilter1 = new ToolTaskFilter(UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.SpindleMotorType);
        foreach (ToolClass TC in toolClasses)
        {
          List<ToolInstance> listTI = toolDataHandler.FindToolInstancesByClass(TC);
          if (!ReferenceEquals(null, listTI))
          {
            // Same rule as for drilling and milling tools: a missing laser instance is created
            // only without a magazine and kept only once it is saved.
            if ((listTI.Count <= 0) && (HasMagazin == false))
            {
              ToolInstance magSlotLaserInst = null;
              if ((toolDataHandler.CreateToolInstance(TC, out magSlotLaserInst) == Result.Success) && toolDataHandler.Save())
              {// created successful in memory AND saved persistent
                listTI.Add(magSlotLaserInst);
              }
              else
              {
                CProMessageBox.ShowErrorOn(
                  this.myFormToolMagazin,
                  TranslationController.tr(GetType().Name, this),
                  TranslationController.format("CreateNoTools_InMemoryOrPersistent_MagSlotClass(s):{0}", this, TC.Name));
              }
            }

            // Cleared for the same reason as in allMachineTools, since taskFilter1 is shared
            // across classes.
            taskFilter1.ToolClassList.Clear();
            taskFilter1.ToolClassList.Add(TC);
            IEnumerable<ToolTask> launchers = toolDataHandler.GetFilteredToolTasks(taskFilter1);
            List<ToolTask> matchingLaunchers = new List<ToolTask>();
            foreach (ToolTask launcher1 in launchers)
            { // by MachineTypes
              if (UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.ToolController.IsToolTaskValidForMachine(launcher1))
              {
                matchingLaunchers.Add(launcher1);
              }
            }

            ToolTask matchedTT = null;
            if (!ReferenceEquals(null, materialToFind))
            {
              foreach (ToolTask tt1 in matchingLaunchers)
              { // by Materials
                if (tt1.Material.IsEqual(materialToFind))
                {
                  matchedTT = tt1;
                  break;
                }
              }
            }

            if ((ReferenceEquals(null, matchedTT)) && (System.Linq.Enumerable.Count<ToolTask>(matchingLaunchers) > 0))
            {
              matchedTT = System.Linq.Enumerable.First<ToolTask>(matchingLaunchers); // but take the 1st free
            }

            foreach (ToolInstance tinj in listTI)
            {
              tinj.CurrentToolTask = matchedTT; // no toolTasks -> NULL
            }

            availableMachineTools.AddRange(listTI);
          }
        }

        return availableMachineTools;
      }
    }
    
    
    /// <summary>
    /// Holds the Magazine informations for showing and check issues.
    /// </summary>
    private ToolHolderMagazine myMagazine;

    /// <summary>
    /// Holds a string for showing additional infos to the user
    /// </summary>
    private string myUserInfo;
    private FormToolMagazin myFormToolMagazin;
    private FormToolMagazin myFormLaserTools;
    private static double aDistanceBetweenLines = 5;
    private static bool myIsToolFineAdjustmentTriggered;

    
    
    /// <summary>
    /// Constructor.
    /// </summary>
    public OperationToolMagazin() :
      base((int)OperationID.ToolMagazinAsignment)
    {
      myMeasureWidthCoords = new List<double>();
      myMessages = new MachineMessages();
      myNumberOfSpots = -1;
      myUserInfo = null;
      myIsToolRemoveNecessary = false;
      myIsCurrentlyPickingTool = false;
    }

    
        /// <summary>
    /// Executes the operation to start a manuell tool exchange.
    /// <remarks>Use <see cref="ExecuteToolMagazineAssignment"/> for starting.</remarks>
    /// </summary>
    protected override void startOperation()
    {
      MachineLogicController logic = UILogicController.InstanceRP.MachineControllerPritalio;
      if (!logic.IsMachineConnected || logic.Pritalio == null ||
        logic.Pritalio.ToolController == null)
      {
        UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_ERROR,
          TranslationController.tr("MSG_ERR_NO_MACHINE_ACCESS"));
        Abort();
        return;
      }

      //Show the 3DView
      UILogicController.InstanceRP.MachiningDisplay.ShowMachiningView();

      //switch off the mSpindleMotor is turned on
      logic.Pritalio.SpindleMotor.SwitchOff(false, false);

      // The manual dialog is used when there is no magazine, no defined position, or a machine
      // configured for manual exchange without a magazine.
      if (logic.Pritalio.ToolController.ToolHolderMagazine == null ||
        (logic.Pritalio.ToolController.ToolHolderMagazine != null && logic.Pritalio.ToolController.ToolHolderMagazine.LastDefinedPos < 0) ||
        logic.Pritalio.TypeOfToolExchange == ToolExchangeType.MANUAL)
      {
        //Sync the ToolLibrary to the Machine
        logic.Pritalio.ToolController.SyncWithToolLibrary();

        //move to the exchange position
        logic.MoveToAbsPos(new Point4D(logic.Pritalio.PritalioSettings.ToolExchangeManualPosition_mm.X, logic.Pritalio.PritalioSettings.ToolExchangeManualPosition_mm.Y, logic.Pritalio.PritalioSettings.ToolExchangeManualPosition_mm.Z));


        if (myManualForm == null)
        {
          myManualForm = new FormManualToolExchange();
          myManualForm.ResetActualTool += onResetCurrentTool;
        }

        //reset Flag
        myIsToolResetted = false;
        myManualForm.ToolsAvailable = allMachineTools;
        myManualForm.ActualToolInstance = logic.Pritalio.ToolController.CurrentlyLoadedTool;
        // This is added on every start, not only when the form is created.
        myManualForm.ToolExchangeConfirmed += onManualToolExchangeConfirmed;

        if (myManualForm.ShowDialog(UILogicController.MainFrame) == DialogResult.OK)
        {
          // Subscribed only around the exchange, so onMeasureMillingWidth sets the flag only for
          // this tool change.
          logic.MeasureMillingWidth += onMeasureMillingWidth;
          toolExchange(resetAndGetActualToolInstance());
          logic.MeasureMillingWidth -= onMeasureMillingWidth;
        }

        // I did my part!
        Commit();
      }
      else
      {
        //Find out if we need to open a different form
        if (logic.Pritalio.ToolController.ToolHolderMagazine.LastDefinedPos <= 1)
        {
          // The form is rebuilt when the position count differs from the one it was built for.
          if (myFormToolsRequired == null || logic.Pritalio.ToolController.ToolHolderMagazine.LastDefinedPos != myNumberOfSpots)
          {
            myNumberOfSpots = logic.Pritalio.ToolController.ToolHolderMagazine.LastDefinedPos;
            myFormToolsRequired = new FormToolsRequired();
          }
          myFormToolsRequired.ToolsNeeded = UILogicController.InstanceRP.ProcessTools.GetProcessingToolsForToolpaths(null).Values.ToList();
          myFormToolsRequired.ToolsNeededAmount = UILogicController.InstanceRP.ProcessTools.AmountOfTools;
          myFormToolsRequired.ShowDialog(UILogicController.MainFrame);

          // I did my part!
          Commit();
        }
        else
        {
          // Sync with the latest configuration
          logic.Pritalio.ToolController.SyncWithToolLibrary();

          // create a backup of current magazine so we cab work with the real (physical) magazine
          myMagazine = new ToolHolderMagazine();
          // From here on the form edits this deep copy. The physical magazine is only overwritten
          // in onViewOk, or before a measurement or a define-area step.
          ToolHolderMagazine.DeepCopy(logic.Pritalio.ToolController.ToolHolderMagazine, out myMagazine);

          //switch off Monitoring or we cannot move, if the cover is open
          logic.MoveToPause();

          // clean up previous session
          myCheckMillingWidthMonitor = null;

          // Recreated when disposed or when the number of positions changed, because the form is
          // laid out for a fixed count of holders.
          if (myFormToolMagazin == null || myFormToolMagazin.IsDisposed ||
            logic.Pritalio.ToolController.ToolHolderMagazine.LastDefinedPos != myNumberOfSpots)
          {
            myNumberOfSpots = logic.Pritalio.ToolController.ToolHolderMagazine.LastDefinedPos;

            // create Form
            myFormToolMagazin = FormToolMagazin.CreateForm(UILogicController.MainFrame, myNumberOfSpots);
            myFormToolMagazin.PickTool += onPickTool;
            myFormToolMagazin.ReplaceToolInHolder += onReplaceToolInHolder;
            myFormToolMagazin.CheckMillingWidthCalled += onCheckMillingWidthCalled;
            myFormToolMagazin.ResetLifetimeCalled += onResetLifetimeCalled;
            myFormToolMagazin.DiscardToolCalled += onDiscardToolCalled;
            myFormToolMagazin.DropToolCalled += onDropToolCalled;
            myFormToolMagazin.SelectedToolChanged += myFormToolMagazin_SelectionChanged;
            myFormToolMagazin.CheckedToolsChanged += myFormToolMagazin_CheckedChanged;
            myFormToolMagazin.NewToolRequested += onNewToolRequested;

            OperationView = myFormToolMagazin;
          }

          myFormToolMagazin.CurrentMaterialGUID = logic.Pritalio.PritalioSettings.Material.Material_InsertedType;
          myFormToolMagazin.ToolsNeeded = UILogicController.InstanceRP.ProcessTools.GetProcessingToolsForToolpaths(null).Values.ToList();
          myFormToolMagazin.ToolsNeededAmount = UILogicController.InstanceRP.ProcessTools.AmountOfTools;
          List<ToolClass> toolClasses;
          List<ToolInstance> toolInstances;
          if (getAvailableTools(out toolClasses, out toolInstances))
          {
            myFormToolMagazin.AvailableTools = toolInstances;
            myFormToolMagazin.AvailableToolClasses = toolClasses;
          }
          myFormToolMagazin.ToolHolder = myMagazine;
          updateView();

          //TR: register for cover state changed
          logic.Pritalio.EventsAndMessages.CoverStateChanged += onCoverStateChanged;
          myFormToolMagazin.UserInfo = myUserInfo;
          showOperationView();
          // The info text is shown once. The next start without a parameter has none.
          myUserInfo = null;
        }
      }
    }

    /// <summary>
    /// Indicates whether <see cref="OperationToolMagazin"/> is currently valid
    /// or not.
    /// </summary>
    /// <param name="theOtherOperationID">Extra 'Parameter' if operation is intend to switch on
    /// top of some other operation</param>
    /// <returns>A bool indicating whether any operation can be started</returns>
    public override bool IsValid(int theOtherOperationID)
    {
      // The width measurement may run on top of this operation. Every other operation falls back
      // to the base rule.
      if (theOtherOperationID == ((int)OperationID.MeasureMillingWidth))
        return true;

      return base.IsValid(theOtherOperationID);
    }

    /// <summary>
    /// Hides the operation view from the user
    /// </summary>
    private void hideOperationView()
    {
      if (myFormToolMagazin != null && !myFormToolMagazin.IsDisposed)
      {
        if (myFormToolMagazin.InvokeRequired)
          myFormToolMagazin.Invoke(new Action(() => { myFormToolMagazin.Hide(); }));
        else
          myFormToolMagazin.Hide();
      }
    }

    
    /// <summary>
    /// Event handler for cover-state changed.
    /// </summary>
    /// <param name="theSender">Machine controller invoking event.</param>
    /// <param name="theArgs">Arguments specify the operation.</param>
    private void onCoverStateChanged(object theSender, CoverStateEventArgs theArgs)
    {
      updateView();
    }

    /// <summary>
    /// Confirms the form input. Resets machines and writes current magazine information to
    /// file system.
    /// </summary>
    protected override void commitOperation()
    {
      MachineLogicController machine = UILogicController.InstanceRP.MachineControllerPritalio;
      if (machine != null && machine.Pritalio != null &&
        machine.Pritalio.ToolController != null)
      {
        // update machine
        machine.Pritalio.ToolController.SaveToolHolderMagazineSettings();
      }
    }

    /// <summary>
    /// Pick up the tool from the toolholder-magazine. And pickup.
    /// </summary>
    /// <param name="theSpotNumber"></param>
    /// <param name="theMagazine"></param>
    /// <param name="theIsForceDepthLimiter"></param>
    /// <returns></returns>
    private int pickToolFromMagazine(int theSpotNumber, ToolHolderMagazine theMagazine, bool theIsForceDepthLimiter)
    {
      // check for tool magazin
      PritalioController machine = UILogicController.InstanceRP.MachineControllerPritalio.Pritalio;
      if (machine == null || machine.ToolController == null)
        return -1;

      // An empty or undefined copy falls back to the machine's own magazine.
      ToolHolderMagazine toolHolderMagazine = theMagazine;
      if (toolHolderMagazine == null || 1 > toolHolderMagazine.MaxToolPositions)
      {
        toolHolderMagazine = machine.ToolController.ToolHolderMagazine;
      }

      if (toolHolderMagazine == null || toolHolderMagazine.MaxToolPositions < 1)
      {
        // can't pick Tool from magazine
        return -1;
      }

      if (theSpotNumber > toolHolderMagazine.MaxToolPositions)
      {
        return -1;
      }

      ToolInstance toolInstance = GetIToolFromSpot(theSpotNumber, machine, toolHolderMagazine, UILogicController.InstanceRP.ToolLibrary);

      // When the spot has a class but no instance GUID, an instance is created for it. A spot with
      // a GUID that no longer resolves is rejected.
      if (toolInstance == null && theSpotNumber > 0)
      {
        string classId = toolHolderMagazine[theSpotNumber].ToolType_ClassId;
        if (!string.IsNullOrEmpty(classId))
        {
          ToolClass toolClass = UILogicController.InstanceRP.ToolLibrary.ToolDataHandler.FindToolClass(classId);

          if (toolClass != null && string.IsNullOrEmpty(toolHolderMagazine[theSpotNumber].ToolInstance_GUID))
            toolInstance = GetToolInstance(toolClass, machine.ToolController, true, theSpotNumber);

          if (toolInstance == null)
            return -1;
        }
        else
          return -1;
      }

      bool fastStopState = machine.Cover.IsFastStopActive;

      //TR: Add safety measures to users input
      UILogicController.InstanceRP.MachineControllerPritalio.CoverMonitoring = true;
      UILogicController.InstanceRP.MachineControllerPritalio.ManualMoveActive = false;

      // Blocks further picks in updateView while the machine is moving.
      myIsCurrentlyPickingTool = true;
      updateView();
      try
      {
        //TR: Get the last active ToolId to update holder status view if nesccessary
        int lastToolId = machine.ToolController.ActiveToolId;

        var result = Result.Success;
        // myIsToolRemoveNecessary is set after a failed exchange or adjustment. The next pick
        // therefore clears the spindle first, whatever spot is asked for.
        if (theSpotNumber < 0 || myIsToolRemoveNecessary)
        {
          result = machine.ToolController.RemoveTool();
          if (result != Result.Success)
          {
            myMessages.ErrRemoveTool(result);
            return -1;
          }
          myIsToolRemoveNecessary = false;
          UILogicController.InstanceRP.MachineControllerPritalio.UpdateToolHolderSettings(lastToolId);
          // A spot number below zero only removes the tool and returns 0. Any positive return
          // value is the spot that was loaded.
          if (theSpotNumber < 0)
            return 0;

          // After a forced removal the previous active id has changed, and the holder view update
          // needs the current one.
          lastToolId = machine.ToolController.ActiveToolId;
        }


        // Both the physical magazine and the edited copy get the same assignment, so writing the
        // copy back later does not lose the pick.
        if (theSpotNumber > 0 && machine.ToolController.ToolHolderMagazine != null && !string.IsNullOrEmpty(toolInstance.ToolClass.ClassID))
        {
          machine.ToolController.ToolHolderMagazine[theSpotNumber].Tool = toolInstance.ToolClass.Name;
          machine.ToolController.ToolHolderMagazine[theSpotNumber].ToolType_ClassId = toolInstance.ToolClass.ClassID;
          machine.ToolController.ToolHolderMagazine[theSpotNumber].ToolInstance_GUID = toolInstance.GUID;

          myMagazine[theSpotNumber].Tool = toolInstance.ToolClass.Name;
          myMagazine[theSpotNumber].ToolType_ClassId = toolInstance.ToolClass.ClassID;
          myMagazine[theSpotNumber].ToolInstance_GUID = toolInstance.GUID;
        }

        // Width measurement needs the depth limiter. A spindle holding a tool has to be emptied
        // before the limiter can be mounted.
        if (theIsForceDepthLimiter)
        {
          if (machine.Pen.IsDepthLimiterMounted != TripleState.IsFalse)
          {
            // need to remove the tool to unmount
            result = machine.ToolController.RemoveTool();
            if (result != Result.Success)
              return -1;
            if (!OperationMaterialParametersHelperPritalio.MountDepthLimiter(true))
              return -1;
          }
        }
        //TR if we use 3D material remove the depth limitter and measure the spindle depth.
        else if (MachineProcessDatas.Is3DJob &&
            machine.Pen.IsDepthLimiterMounted != TripleState.IsTrue &&
            machine.Pen.SupportsRemovingDepthLimiter)
        {
          //TR: remove the actual tool from the machine
          result = machine.ToolController.RemoveTool();
          if (result != Result.Success)
            return -1;
          else if (!OperationMaterialParametersHelperPritalio.DepthLimiterDismount(true))
          {
            //TR: show Error-Message
            return -1;
          }
        }

        result = machine.ToolController.ExchangeTool(theSpotNumber, toolInstance);
        if (result != Result.Success)
        {
          myMessages.ErrToolChange(result);
          // The spindle state is uncertain after a failed exchange, so the next pick removes the
          // tool first.
          myIsToolRemoveNecessary = true;

          return -1;
        }

        var updateResult = machine.ToolController.UpdateToolParameters(toolInstance);
        if (updateResult != Result.Success)
        {
          UILogicController.InstanceRP.MachineControllerPritalio.faultMonitoring(MachineLogicController.errorUnit.ToolUpdate,
              updateResult, updateResult.ToString(), InfoType.ErrorGroup);
        }

        int adjustResult = adjustTool(machine, toolInstance, ref result);
        if (adjustResult < 0)
          return adjustResult;

        UILogicController.InstanceRP.MachineControllerPritalio.UpdateToolHolderSettings(lastToolId);

        return theSpotNumber;
      }
      finally
      {
        // The finally block restores cover monitoring, the pause move and manual-move activation
        // on every return path, including the -1 exits. It also clears the picking flag so the
        // pick buttons come back.
        UILogicController.InstanceRP.MachineControllerPritalio.CoverMonitoring = fastStopState;
        UILogicController.InstanceRP.MachineControllerPritalio.MoveToPause();
        UILogicController.InstanceRP.MachineControllerPritalio.ManualMoveResetActivation();

        myIsCurrentlyPickingTool = false;
        updateView();
      }
    }

    /// <summary>
    /// Holds the coordinates for measuring the width of the drill, depending on the number of tools
    /// </summary>
    private List<double> myMeasureWidthCoords;

    /// <summary>
    /// Set to true, if the manual form for tool exchange was reseted, else flase.
    /// </summary>
    private bool myIsToolResetted;

    /// <summary>
    /// Indicates the async result for the async process "Monitoring on cover state changed".
    /// </summary>
    private IAsyncResult myCheckMillingWidthMonitor;

    // Visuals
    private MachineMessages myMessages;
    private FormToolsRequired myFormToolsRequired;
    private FormManualToolExchange myManualForm;

    /// <summary>
    /// Hold the number of HoldPositions when creating the form
    /// </summary>
    private int myNumberOfSpots;

    private bool myIsToolRemoveNecessary;
    private bool myIsCurrentlyPickingTool;

    /// <summary>
    /// Handles the confirmation of the manual form.
    /// </summary>
    /// <param name="sender">Sender of this event (manual form for tool exchange).</param>
    /// <param name="e">Event argument specifies if form confirmation should be cancled.</param>
    private void onManualToolExchangeConfirmed(object sender, CancelEventArgs e)
    {
      if (myManualForm != null)
        // disables resetted tools
        e.Cancel = !HasValidToolTask(myManualForm.SelectedToolInstance);
    }

    /// <summary>
    /// Handles the event reset the current tool.
    /// </summary>
    /// <param name="theSender">ManualForm</param>
    /// <param name="theArgs">EventArgs</param>
    private void onResetCurrentTool(object theSender, System.EventArgs theArgs)
    {
      //TR: get actual tool
      ToolController toolController = UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.ToolController;

      ToolInstance actualToolInstance = toolController.CurrentlyLoadedTool;
      if (actualToolInstance != null)
      {
        // Works on a copy with LifeCycle 0, so the library is not touched until the dialog is
        // confirmed. myIsToolResetted records that the reset must be applied then.
        ToolInstance resettedInstance = new ToolInstance();
        resettedInstance.ToolClass = actualToolInstance.ToolClass;
        resettedInstance.CurrentToolTask = actualToolInstance.CurrentToolTask;
        resettedInstance.Copy(actualToolInstance);        
        resettedInstance.LifeCycle = 0;
        myManualForm.ActualToolInstance = resettedInstance;
        // reset Flag
        myIsToolResetted = true;
      }
    }

    /// <summary>
    /// Reset the LifeCycle of the actual and return the actual
    /// </summary>
    /// <returns></returns>
    private ToolInstance resetAndGetActualToolInstance()
    {
      ToolController toolController = UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.ToolController;
      ToolInstance selectedInstance = myManualForm.SelectedToolInstance;
      ToolInstance actualInstance = toolController.CurrentlyLoadedTool;

      bool selectedEqualsActual = false;
      if (actualInstance != null && selectedInstance != null)
      {
        if (selectedInstance.GUID == actualInstance.GUID)
          selectedEqualsActual = true;
      }

      if (actualInstance != null && myIsToolResetted)
      {
        // re-create the toolInstance so we can use updates from the to be removed tool
        ToolDataHandler toolDataHandler = UILogicController.InstanceRP.ToolLibrary.ToolDataHandler;

        // The reset is applied by removing the instance and creating a fresh one of the same
        // class. Its GUID changes, so a selection pointing at the old tool is moved to the new
        // one.
        toolDataHandler.RemoveToolInstance(actualInstance);
        Result errLibrary = toolDataHandler.CreateToolInstance(actualInstance.ToolClass, out actualInstance);

        if (errLibrary == Result.Success)
        {
          toolController.SyncWithToolLibrary();
          if (selectedEqualsActual)
            selectedInstance = actualInstance;
        }

        // Saved even when the re-creation failed, since the removal has already happened.
        toolDataHandler.Save();
      }

      return selectedInstance;
    }

    /// <summary>
    /// Exchange the tool (with magazine).
    /// </summary>
    /// <param name="theToolInstance"></param>
    private void toolExchange(ToolInstance theToolInstance)
    {
      if (theToolInstance == null)
        return;

      myMeasureMillingWidth = false;
      ToolController toolController = UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.ToolController;
      toolController.SyncWithToolLibrary();
      Result result = Result.Success;

      //TR: remove the actual (same) tool from the machine
      if (theToolInstance == toolController.CurrentlyLoadedTool)
      {
        result = toolController.RemoveTool();
        if (result != Result.Success)
        {
          myMessages.ErrToolChange(result);
          return;
        }
      }

      //TR if we use 3D material remove the depth limitter and measure the spindle depth.
      if (MachineProcessDatas.Is3DJob &&
          UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.Pen.IsDepthLimiterMounted != TripleState.IsTrue &&
          UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.Pen.SupportsRemovingDepthLimiter)
      {
        //TR: remove the actual tool from the machine
        result = toolController.RemoveTool();
        if (result != Result.Success)
        {
          myMessages.ErrToolChange(result);
          return;
        }
        else if (!OperationMaterialParametersHelperPritalio.DepthLimiterDismount(true))
        {
          //TR: show Error-Message
          myMessages.ErrToolChange(Result.ExchangeProcedureHasBeenCancelled);
          return;
        }

      }

      result = toolController.ExchangeTool(theToolInstance);
      if (result != Result.Success)
      {
        myMessages.ErrToolChange(result);
        return;
      }

      //TR: Check if we assign the Ramp-Tool to the holder
      if (myMeasureMillingWidth)
      {
        myMeasureMillingWidth = false;

        UILogicController.OperationStack.StartOperation(((int)OperationID.MeasureMillingWidth), null);
      }

      result = toolController.UpdateToolParameters(theToolInstance);

      if (result != Result.Success)
      {
        myMessages.ErrToolChange(result);
      }
    }

    /// <summary>
    /// Registered event handler for the measurement event of the spindle widht.
    /// </summary>
    /// <param name="theSender"></param>
    /// <param name="theArgs"></param>
    private void onMeasureMillingWidth(object theSender, Machines.Machine.ToolExchangeNeededEventArgs theArgs)
    {
      myMeasureMillingWidth = true;
    }

    /// <summary>
    /// Handles the selection on tool holder changed event. It updates the tool holder information.
    /// </summary>
    /// <param name="sender">The form that shows the tool holder.</param>
    /// <param name="e">Parameters specifies the tool holder and tool instance selection.</param>
    private void myFormToolMagazin_SelectionChanged(object sender, FormToolMagazin.SelectionChangedEventArgs e)
    {
      // Holder numbers start at 1. A zero or negative holder, or no selection, changes nothing.
      if (e == null || e.ToolHolder < 1 || e.Selection == null)
        return;

      if (e.Selection is ToolInstance)
      {
        ToolInstance toolInstance = e.Selection as ToolInstance;
        myMagazine[e.ToolHolder].Tool = toolInstance.ToolClass.Name;
        myMagazine[e.ToolHolder].ToolInstance_GUID = toolInstance.GUID;
        myMagazine[e.ToolHolder].ToolType_ClassId = toolInstance.ToolClass.ClassID;
        myMagazine[e.ToolHolder].PresentCycle = toolInstance.LifeCycle;
        myMagazine[e.ToolHolder].OffsetOnRamp_mm = toolInstance.OffsetOnRamp;
      }
      else if (e.Selection is string)
      {
        string toolName = e.Selection as string;

        if (toolName == ToolController.EmptyToolHolder)
        {
          myMagazine[e.ToolHolder].Tool = ToolController.EmptyToolHolder;
          myMagazine[e.ToolHolder].ToolInstance_GUID = String.Empty;
          myMagazine[e.ToolHolder].ToolType_ClassId = String.Empty;
          myMagazine[e.ToolHolder].PresentCycle = 0;
          myMagazine[e.ToolHolder].OffsetOnRamp_mm = 0;
        }
        else if (toolName == ToolController.UnknownToolInToolHolder)
        {
          myMagazine[e.ToolHolder].Tool = ToolController.UnknownToolInToolHolder;
          myMagazine[e.ToolHolder].ToolInstance_GUID = String.Empty;
          myMagazine[e.ToolHolder].ToolType_ClassId = ToolController.UnknownToolInToolHolder;
        }
      }

      myFormToolMagazin.AvailableTools = allMachineTools;
      myFormToolMagazin.ToolHolder = myMagazine;

      updateView();
    }

    /// <summary>
    /// Handles the event new Tool requested.
    /// </summary>
    /// <param name="sender">Sender of this event (FormToolMagazin).</param>
    /// <param name="theEvent">Event arguments with selected tool holder and tool class.</param>
    private void onNewToolRequested(object sender, FormToolMagazin.NewToolEventArgs theEvent)
    {
      //TR: check for valid argument
      if (theEvent == null || theEvent.ToolHolder < 1 || !ToolClass.IsValid(theEvent.ToolClass))
        return;

      ToolDataHandler toolDataHandler = UILogicController.InstanceRP.ToolLibrary.ToolDataHandler;
      ToolInstance toolInstance = null;

      // create a new ToolInstance and set it to the position
      if (toolDataHandler.CreateToolInstance(theEvent.ToolClass, out toolInstance) == Result.Success &&
        toolDataHandler.Save())
      {
        //TR: set the current/selected enttry in the tool holder hashtable
        myMagazine[theEvent.ToolHolder].Tool = toolInstance.ToolClass.Name;
        myMagazine[theEvent.ToolHolder].ToolInstance_GUID = toolInstance.GUID;
        myMagazine[theEvent.ToolHolder].ToolType_ClassId = toolInstance.ToolClass.ClassID;
        myMagazine[theEvent.ToolHolder].PresentCycle = toolInstance.LifeCycle;
        myMagazine[theEvent.ToolHolder].OffsetOnRamp_mm = toolInstance.OffsetOnRamp;

        // show info
        string info = "MSG_NEW_TOOL_CREATED_INFO";
        try
        {
          info = TranslationController.format(info, GetType().FullName, toolInstance.ToolClass.Name, theEvent.ToolHolder);
        }
        catch
        {
          // use default info
        }
        CProMessageBox.ShowInformationOn(myFormToolMagazin, TranslationController.tr("FRM_NEW_TOOL_CREATED", this), info);

        // Update available Tools
        myFormToolMagazin.AvailableTools = allMachineTools;
        myFormToolMagazin.ToolHolder = myMagazine;
        updateView();

        // if "routing tool" or "milling tool" show dialog to measure milling width
        if (theEvent.ToolClass.Type == ToolType.MillingTool || theEvent.ToolClass.Type == ToolType.RoutingTool)
        {
          //TR: need to define position and check area height: set the measure area
          if (CProMessageBox.ShowDialog(TranslationController.tr("FRM_CHECK_MILLING_WIDTH", this),
            TranslationController.tr("MSG_CHECK_MILLING_WIDTH", this),
            MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
          {
            myFormToolMagazin.SelectedTools = new List<int>() { theEvent.ToolHolder };
            startDefineCheckArea();
          }
        }
      }
      else
      {
        // show error message
        string errorInfo = "MSG_NEW_TOOL_ERROR_INFO";
        try
        {
          errorInfo = TranslationController.format(errorInfo, GetType().FullName, theEvent.ToolClass.Name);
        }
        catch
        {
          // use default error
        }
        CProMessageBox.ShowErrorOn(myFormToolMagazin, TranslationController.tr("FRM_NEW_TOOL_ERROR", this), errorInfo);
      }
    }

    /// <summary>
    /// Reacts on the selection or deselection of the tools so we can update the view correctly.
    /// </summary>
    /// <param name="theSender">FormToolMagazin</param>
    /// <param name="theArgs">EventArgs</param>
    private void myFormToolMagazin_CheckedChanged(object theSender, EventArgs theArgs)
    {
      updateView();
    }

    private void onResetLifetimeCalled(object sender, EventArgs e)
    {
      replaceToolsInMagazine(myFormToolMagazin, myFormToolMagazin.SelectedTools.ToArray(), myMagazine, this);
    }

    /// <summary>
    /// Discards tools.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">An <see cref="T:System.EventArgs"/> that contains the event data.</param>
    private void onDiscardToolCalled(object sender, EventArgs e)
    {
      int[] toolSpots = myFormToolMagazin.SelectedTools.ToArray();
      if (toolSpots == null || toolSpots.Length < 1)
        return;

      // show confirmation dialog
      if (CProMessageBox.ShowDialogOn(myFormToolMagazin, TranslationController.tr("FRM_DISCARD_TOOL", this),
        TranslationController.tr("MSG_CONFIRM_DISCARD_TOOL", this),
        MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
      {
        return;
      }

      discardTools(myFormToolMagazin, toolSpots, myMagazine, this);

      // remove checkbox selection
      ThreadSafeAccess.InvokeIfRequired(myFormToolMagazin, () =>
      { myFormToolMagazin.SelectedTools = new List<int>(); });

      myFormToolMagazin.AvailableTools = allMachineTools;
      myFormToolMagazin.ToolHolder = myMagazine;
      updateView();
    }

    /// <summary>
    /// Perform the drop of the selected tool
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">An <see cref="T:System.EventArgs"/> that contains the event data.</param>
    private void onDropToolCalled(object sender, EventArgs e)
    {
      // check for machine before doing anything
      MachineLogicController logic = UILogicController.InstanceRP.MachineControllerPritalio;
      if (!logic.IsMachineConnected || logic.Pritalio == null ||
        logic.Pritalio.ToolController == null)
      {
        UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_ERROR,
          TranslationController.tr("MSG_ERR_NO_MACHINE_ACCESS"));
        Abort();
        return;
      }

      // A negative active id means no tool is loaded, so there is nothing to drop.
      if (logic.Pritalio.ToolController.ActiveToolId < 0)
      {
        // seems there is no selected tool at the moment
        return;
      }

      // show confirmation dialog
      if (CProMessageBox.ShowDialogOn(myFormToolMagazin, TranslationController.tr("FRM_DROP_TOOL", this),
        TranslationController.tr("MSG_CONFIRM_DROP_TOOL", this),
        MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
      {
        return;
      }

      var result = logic.Pritalio.ToolController.RemoveToolByDropping();
      // A cancelled exchange still refreshes the view, because the magazine state may already have
      // changed.
      if (result == Result.Success || result == Result.ExchangeProcedureHasBeenCancelled)
      {
        myFormToolMagazin.AvailableTools = allMachineTools;
        myFormToolMagazin.ToolHolder = myMagazine;
        updateView();
      }
      else
        CProMessageBox.ShowErrorOn(myFormToolMagazin, TranslationController.tr("FRM_DROP_TOOL_ERROR", myFormToolMagazin), TranslationController.tr("MSG_DROP_TOOL_ERROR", myFormToolMagazin));
    }
    /// <summary>
    /// Shows the operation view to the user
    /// </summary>
    private void showOperationView()
    {
      if (myFormToolMagazin != null && !myFormToolMagazin.IsDisposed)
      {
        if (myFormToolMagazin.InvokeRequired)
          myFormToolMagazin.Invoke(new Action(()=>{myFormToolMagazin.ShowDialog(UILogicController.MainFrame);}));
        else
          myFormToolMagazin.ShowDialog(UILogicController.MainFrame);
      }
    }

    private void onPickTool(object theSender, IdAndBoolEventArgs theArgs)
    {
        var machine = UILogicController.InstanceRP.MachineControllerPritalio;
        if (machine != null)
        {
            if (theArgs.State)
                pickToolFromMagazine(theArgs.ID, myMagazine);
            else
                pickToolFromMagazine(-1, myMagazine);
        }
      updateView();
    }

    private void onReplaceToolInHolder(object theSender, IdAndBoolEventArgs theArgs)
    {
      PritalioController prot = UILogicController.InstanceRP.MachineControllerPritalio.Pritalio;
      ToolController toolCtrl = prot.ToolController;

      if (prot == null || prot.ToolController == null || toolCtrl == null)
        return;

      if (toolCtrl.MillingDepthAdjuster == null ||
        !toolCtrl.MillingDepthAdjuster.HasAdjusterRamp)
        return;


      if (pickToolFromMagazine(theArgs.ID, myMagazine) < 0 || toolCtrl.ActiveToolId < 0)
      {
        // The message key belongs to FormToolMagazin's translation context.
        string failedMessage = TranslationController.tr("MSG_CHANGE_TOOL_FAILED", "GALDELIO.Pritalio.UI.FormToolMagazin");
        UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_INFO, failedMessage);
        return;
      }

      ToolInstance toolInstance = toolCtrl.CurrentlyLoadedTool;
      if (toolInstance == null || toolInstance.ToolClass == null)
        return;

      // Only non-cylindrical short milling tools go on to the width check.
      if (toolInstance.ToolClass.ShapeAngle == ToolShapeType.Cylindrical)
        return;

      if (!Machines.Common.ToolTypeExtensions.IsShortMillingTool(toolInstance.ToolClass.Type))
        return;

      startDefineCheckArea();

      updateView();
    }

    /// <summary>
    /// Gets a list of the available tools.
    /// </summary>
    /// <returns></returns>
    private IList<ToolInstance> allMachineTools
    {
      get
      {

        ToolDataHandler toolDataHandler = UILogicController.InstanceRP.ToolLibrary.ToolDataHandler;
        List<ToolInstance> instanceList = new List<ToolInstance>();
        //load all classes and their toolinstances from harddisk
        List<ToolType> types = new List<ToolType>();
        // the machine's tools are the library's available classes (a catalogue class not yet in the library takes no instance)
        ToolClassFilter filter = new ToolClassFilter(FilterOption.NotDefined, FilterOption.True);
        foreach (ToolType toolType in Enum.GetValues(typeof(ToolType)))
          if (Machines.Common.ToolTypeExtensions.IsDrillingTool(toolType) || Machines.Common.ToolTypeExtensions.IsMillingTool(toolType))
            types.Add(toolType);
        filter.ToolTypeList = types;

        var toolClassList = toolDataHandler.GetFilteredToolClasses(filter);

        // get the current material
        Material currentMaterial = toolDataHandler.FindMaterial(UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.PritalioSettings.Material.Material_InsertedType);

        ToolTaskFilter taskFilter = new ToolTaskFilter(UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.SpindleMotorType);

        foreach (ToolClass currClass in toolClassList)
        {
          List<ToolInstance> toolInstanceList = toolDataHandler.FindToolInstancesByClass(currClass);

          if (toolInstanceList != null)
          {
            if (toolInstanceList.Count <= 0)
            {
              // With no magazine, each class needs at least one instance to choose from, so one is
              // created and saved.
              if (!HasMagazin)
              {
                ToolInstance tmp = null;
                // no instace found so create one and save
                if (toolDataHandler.CreateToolInstance(currClass, out tmp) == Result.Success &&
                  toolDataHandler.Save())
                {
                  toolInstanceList.Add(tmp);
                }
                else
                {
                  CProMessageBox.ShowErrorOn(myFormToolMagazin, string.Format(TranslationController.tr("MSG_NEW_TOOL_ERROR_INFO", this), currClass.Name),
                    TranslationController.tr("FRM_NEW_TOOL_ERROR", this));
                }
              }
            }

            // get the toolTask for current tool
            taskFilter.ToolClassList.Clear(); // remove the last class
            taskFilter.ToolClassList.Add(currClass);
            var toolTasks = toolDataHandler.GetFilteredToolTasks(taskFilter);

            // get the toolTask from the current material
            ToolTask toolTask = null;
            if (currentMaterial != null)
            {
              foreach (ToolTask task in toolTasks)
              {
                if (task.Material.IsEqual(currentMaterial))
                {
                  toolTask = task;
                  break;
                }
              }
            }

            // asume the first one, if no tool for current material is available
            if (toolTask == null && toolTasks.Count() > 0)
              toolTask = toolTasks.First();

            // get the lifecycle from current toolclass if it is fresh (0.0)
            foreach (ToolInstance toolInstance in toolInstanceList)
            {
              toolInstance.CurrentToolTask = toolTask;
            }

            instanceList.AddRange(toolInstanceList);
          }
        }
        return instanceList;
      }
    }

    private bool getAvailableTools(out List<ToolClass> theToolClasses, out List<ToolInstance> theToolInstances)
    {
      theToolClasses = new List<ToolClass>();
      theToolInstances = new List<ToolInstance>();

      if (UILogicController.InstanceRP == null || UILogicController.InstanceRP.ToolLibrary == null ||
        UILogicController.InstanceRP.ToolLibrary.ToolDataHandler == null)
        return false;

      // first get all classes
      ToolDataHandler toolDataHandler = UILogicController.InstanceRP.ToolLibrary.ToolDataHandler;
      List<ToolType> types = new List<ToolType>();
      ToolClassFilter classFilter = new ToolClassFilter();
      foreach (ToolType toolType in Enum.GetValues(typeof(ToolType)))
        if (Machines.Common.ToolTypeExtensions.IsDrillingTool(toolType) || Machines.Common.ToolTypeExtensions.IsMillingTool(toolType))
          types.Add(toolType);
      classFilter.ToolTypeList = types;

      var toolClasses = toolDataHandler.GetFilteredToolClasses(classFilter);

      // get the current material
      Material currentMaterial = toolDataHandler.FindMaterial(UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.PritalioSettings.Material.Material_InsertedType);


      ToolTaskFilter taskFilter = new ToolTaskFilter(UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.SpindleMotorType);

      foreach (ToolClass currClass in toolClasses)
      {
        // get the toolTask for current tool
        taskFilter.ToolClassList.Clear(); // remove the last class
        taskFilter.ToolClassList.Add(currClass);
        var toolTasks = toolDataHandler.GetFilteredToolTasks(taskFilter);

        // get the toolTask from the current material
        ToolTask toolTask = null;
        if (currentMaterial != null)
        {
          foreach (ToolTask task in toolTasks)
          {
            if (task.Material.IsEqual(currentMaterial))
            {
              toolTask = task;
              break;
            }
          }
        }


        // add if task could be found (if no current material is set tasks can't be found)
        if (toolTask != null || currentMaterial == null)
        {
          theToolClasses.Add(currClass);
        }

        List<ToolInstance> toolInstanceList = toolDataHandler.FindToolInstancesByClass(currClass);

        if (toolInstanceList != null && toolInstanceList.Count > 0)
        {
          // get the lifecycle from current toolclass if it is fresh (0.0)
          foreach (ToolInstance toolInstance in toolInstanceList)
          {
            // The task may be null here, for classes that have no task for this material.
            toolInstance.CurrentToolTask = toolTask;
          }

          theToolInstances.AddRange(toolInstanceList);
        }
      }

      return true;
    }

    public static ToolInstance GetToolInstance(ToolClass theTool, ToolController theToolCtrl, bool theHasMagazine, int theSpotToUse)
    {
      ToolInstance result = null;

      // Spot 0 takes the first library instance of the class. A negative spot does the same but
      // never creates an instance, because creation below requires spot >= 0.
      if (theSpotToUse == 0)
      {
        List<ToolInstance> toolInstance = UILogicController.InstanceRP.ToolLibrary.ToolDataHandler.FindToolInstancesByClassId(theTool.ClassID);
        if (toolInstance != null && toolInstance.Count > 0)
          result = toolInstance[0];
      }
      else if (theSpotToUse > 0 && theHasMagazine != false)
      {
        result = UILogicController.InstanceRP.ToolLibrary.ToolDataHandler.FindToolInstancesByGUID(
          theToolCtrl.ToolHolderMagazine[theSpotToUse].ToolInstance_GUID);
      }
      else
      {
        List<ToolInstance> toolInstance = UILogicController.InstanceRP.ToolLibrary.ToolDataHandler.FindToolInstancesByClassId(theTool.ClassID);
        if (toolInstance != null && toolInstance.Count > 0)
          result = toolInstance[0];
      }

      if (theSpotToUse >= 0 &&
        result == null && theTool != null)
      {
        // create a toolinstance
        ToolInstance newInstance = null;
        Result error = UILogicController.InstanceRP.ToolLibrary.ToolDataHandler.CreateToolInstance(theTool, out newInstance);
        result = newInstance;
        if (error == Result.Success &&
          newInstance != null)
        {
          // A new instance for a magazine spot takes over the spot's stored wear and ramp offset.
          // The spot is then linked to the new GUID, so the wear is not reset by the re-creation.
          if (theHasMagazine && theToolCtrl.ToolHolderMagazine != null && theToolCtrl.ToolHolderMagazine.LastDefinedPos >= theSpotToUse && theSpotToUse > 0)
          {
            newInstance.LifeCycle = theToolCtrl.ToolHolderMagazine[theSpotToUse].PresentCycle;
            newInstance.OffsetOnRamp = theToolCtrl.ToolHolderMagazine[theSpotToUse].OffsetOnRamp_mm;
            UILogicController.InstanceRP.ToolLibrary.ToolDataHandler.UpdateToolInstance(
              newInstance, ToolInstanceParams.OffsetOnRamp | ToolInstanceParams.LifeCycle);
            theToolCtrl.ToolHolderMagazine[theSpotToUse].ToolInstance_GUID = newInstance.GUID;
          }
        }
        else if (error != Result.Success)
        {
          // When creation fails, null is returned even though newInstance may have been set.
          result = null;
        }
      }

      return result;
    }

    public static void PickTool(double theToolX, double theToolY)
    {
      PritalioController prot = UILogicController.InstanceRP.MachineControllerPritalio.Pritalio;
      if (prot == null || prot.ToolController == null || prot.ToolController.ToolHolderMagazine == null ||
        prot.ToolController.ToolHolderMagazine.LastDefinedPos < 1)
        return;

      Point2D toolHolderPos = new Point2D(theToolX, theToolY);
      // get the magazine information and update views accordingly
      ToolHolderMagazine toolHolderMagazine = prot.ToolController.ToolHolderMagazine;

      for (int i = 1; i <= toolHolderMagazine.LastDefinedPos; ++i)
      {
        if (toolHolderMagazine[i].Position.ChebyshevDistanceTo(toolHolderPos) < ToolHolderDiameter)
        {
          // we do not exchange the tool while chosing
          UILogicController.InstanceRP.MachiningDisplay.MachiningView.ResetSelectionPreview();
          // Clicking the holder of the active tool puts the tool back instead of reloading it.
          if (prot.ToolController.ActiveToolId == i)
          {
            PickTool(-1);
          }
          else
          {
            PickTool(i);
          }
          UILogicController.InstanceRP.MachineControllerPritalio.UpdateToolHolderView();
        }
      }
    }

    /// <summary>
    /// Shows the Dialog to check the Milling width.
    /// </summary>
    public static Result CheckMillingWidth()
    {

      Result result = Result.Success;
      ToolController toolCtrl = UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.ToolController;

      var toolType = ToolShapeType.Default;
      double diameter = 0.0;
      if (toolCtrl.CurrentlyLoadedTool != null)
      {
        diameter = toolCtrl.CurrentlyLoadedTool.CurrentToolTask.CurrentParameterSet.Diameter;
        toolType = toolCtrl.CurrentlyLoadedTool.ToolClass.ShapeAngle;
      }

      if (diameter > 0.0 && toolType != ToolShapeType.Default)
      {
        result = toolCtrl.MillingDepthAdjuster.AdjustWidth(diameter, toolType);
      }

      if (result == Result.Success)
      {
        object param = null;
        // The value "Ramp" tells the measurement operation that an adjuster ramp is present.
        if (toolCtrl.MillingDepthAdjuster.HasAdjusterRamp)
        {
          param = "Ramp";
        }
        UILogicController.OperationStack.StartOperation(
          (int)OperationID.MeasureMillingWidth, param);
      }

      return result;
    }

    public static int GetToolHolderNumber(double thePosX, double thePosY)
    {

      if (HasMagazin)
      {
        // get the magazine information and update views accordingly
        PritalioController prot = UILogicController.InstanceRP.MachineControllerPritalio.Pritalio;
        ToolHolderMagazine toolHolderMagazine = prot.ToolController.ToolHolderMagazine;

        for (int i = 1; i <= toolHolderMagazine.LastDefinedPos; ++i)
        {
          // A click counts for a holder when it lies inside the 5 mm Chebyshev square around that
          // holder. The first matching holder, from spot 1 upward, wins.
          if (toolHolderMagazine[i].Position.ChebyshevDistanceTo(new Point2D(thePosX, thePosY)) < ToolHolderDiameter)
          {
            return i;
          }
        }
      }

      return -1;
    }

    public static Result PickTool(int theSpotNumber)
    {
      // check for tool magazin
      PritalioController machine = UILogicController.InstanceRP.MachineControllerPritalio.Pritalio;
      if (machine == null || machine.ToolController == null ||
        machine.ToolController.ToolHolderMagazine == null ||
        machine.ToolController.ToolHolderMagazine.MaxToolPositions < theSpotNumber || machine.ToolController.ToolHolderMagazine.LastDefinedPos < 1)
      {
        // can't pick Tool from magazine
        return Result.ToolDepotNotAccessible;
      }

      ToolHolderMagazine toolHolderMagazine = machine.ToolController.ToolHolderMagazine;

      ToolInstance toolInstance = GetIToolFromSpot(theSpotNumber, machine, toolHolderMagazine, UILogicController.InstanceRP.ToolLibrary);

      if (toolInstance == null && theSpotNumber > 0)
      {
        string classId = toolHolderMagazine[theSpotNumber].ToolType_ClassId;
        if (!string.IsNullOrEmpty(classId))
        {
          ToolClass toolClass = UILogicController.InstanceRP.ToolLibrary.ToolDataHandler.FindToolClass(classId);

          if (toolClass != null && string.IsNullOrEmpty(toolHolderMagazine[theSpotNumber].ToolInstance_GUID))
            toolInstance = GetToolInstance(toolClass, machine.ToolController, true, theSpotNumber);

          if (toolInstance == null || string.IsNullOrEmpty(toolInstance.ToolClass.ClassID))
            return Result.ErrorCreateToolInstance;
        }
        else
          return Result.ErrorCreateToolInstance;
      }

      // hide the tool info view
      var mainframe = (FormMainFrame)UILogicController.MainFrame;
      mainframe.ToolInfoViewFrame.DisableToolInfo();

      //TR: better save the cover state and reset after replacing the tool at the next position
      bool fastStopState = machine.Cover.IsFastStopActive;

      //TR: Add safety measures to users input
      UILogicController.InstanceRP.MachineControllerPritalio.CoverMonitoring = true;
      UILogicController.InstanceRP.MachineControllerPritalio.ManualMoveActive = false;

      //TR: Get the last active ToolId to update holder status view if nesccessary
      int lastToolId = machine.ToolController.ActiveToolId;

      Result result = Result.Success;
      // Negative spot: remove only. The same restore sequence runs before returning.
      if (theSpotNumber < 0)
      {
        result = machine.ToolController.RemoveTool();
        UILogicController.InstanceRP.MachineControllerPritalio.UpdateToolHolderSettings(lastToolId);
        UILogicController.InstanceRP.MachineControllerPritalio.CoverMonitoring = fastStopState;
        UILogicController.InstanceRP.MachineControllerPritalio.MoveToPause();
        UILogicController.InstanceRP.MachineControllerPritalio.ManualMoveResetActivation();
        UILogicController.InstanceRP.MachineControllerPritalio.UpdateToolInfo();
        return result;
      }

      toolHolderMagazine[theSpotNumber].Tool = toolInstance.ToolClass.Name;
      toolHolderMagazine[theSpotNumber].ToolType_ClassId = toolInstance.ToolClass.ClassID;
      toolHolderMagazine[theSpotNumber].ToolInstance_GUID = toolInstance.GUID;

      //TR if we use 3D material remove the depth limitter and measure the spindle depth.
      if (MachineProcessDatas.Is3DJob &&
          machine.Pen.IsDepthLimiterMounted != TripleState.IsTrue &&
          machine.Pen.SupportsRemovingDepthLimiter)
      {
        //TR: remove the actual tool from the machine
        result = machine.ToolController.RemoveTool();
        if (result != Result.Success)
        {
          UILogicController.InstanceRP.MachineControllerPritalio.CoverMonitoring = fastStopState;
          UILogicController.InstanceRP.MachineControllerPritalio.MoveToPause();
          UILogicController.InstanceRP.MachineControllerPritalio.ManualMoveResetActivation();
          UILogicController.InstanceRP.MachineControllerPritalio.UpdateToolInfo();
          return result;
        }
        else if (!OperationMaterialParametersHelperPritalio.DepthLimiterDismount(true))
        {
          //TR: show Error-Message
          UILogicController.InstanceRP.MachineControllerPritalio.CoverMonitoring = fastStopState;
          UILogicController.InstanceRP.MachineControllerPritalio.MoveToPause();
          UILogicController.InstanceRP.MachineControllerPritalio.ManualMoveResetActivation();
          UILogicController.InstanceRP.MachineControllerPritalio.UpdateToolInfo();
          return Result.ExchangeProcedureHasBeenCancelled;
        }
      }

      result = machine.ToolController.ExchangeTool(theSpotNumber, toolInstance);
      if (result != Result.Success)
      {
        UILogicController.InstanceRP.MachineControllerPritalio.CoverMonitoring = fastStopState;
        UILogicController.InstanceRP.MachineControllerPritalio.MoveToPause();
        UILogicController.InstanceRP.MachineControllerPritalio.ManualMoveResetActivation();
        UILogicController.InstanceRP.MachineControllerPritalio.UpdateToolInfo();
        return result;
      }

      result = machine.ToolController.UpdateToolParameters(toolInstance);
      if (result != Result.Success)
      {
        UILogicController.InstanceRP.MachineControllerPritalio.faultMonitoring(MachineLogicController.errorUnit.ToolUpdate,
          result, result.ToString(), InfoType.ErrorGroup);
      }

      // do not adjust when in 3D jobs
      bool adjustShortTools = Machines.Common.ToolTypeExtensions.IsShortMillingTool(toolInstance.ToolClass.Type) &&
        !(UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.Pen.IsDepthLimiterMounted == TripleState.IsTrue);
      // do not adjust when in 3D jobs but adjust for depth limiter
      bool adjustLongTools = Machines.Common.ToolTypeExtensions.IsLongTool(toolInstance.ToolClass.Type) && machine.PritalioSettings.ToolExchange_UseAdjustmentForLongTools ||
        UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.Pen.IsDepthLimiterMounted == TripleState.IsTrue;


      if (adjustShortTools)
      {
        double diameter = toolInstance.CurrentToolTask.CurrentParameterSet.Diameter;
        // The same wear-based widening as in adjustTool. Past the class threshold the adjusted
        // diameter grows by one step.
        if (toolInstance.LifeCycle > toolInstance.ToolClass.ThresholdLifeCycle_AdjustmentIncrease)
          diameter += toolInstance.ToolClass.AdjustmentIncrease_Step;

        result = machine.ToolController.MillingDepthAdjuster.AdjustWidth(diameter, toolInstance.ToolClass.ShapeAngle);
        if (result != Result.Success)
        {
          UILogicController.InstanceRP.MachineControllerPritalio.CoverMonitoring = fastStopState;
          UILogicController.InstanceRP.MachineControllerPritalio.MoveToPause();
          UILogicController.InstanceRP.MachineControllerPritalio.ManualMoveResetActivation();
          UILogicController.InstanceRP.MachineControllerPritalio.UpdateToolInfo();
          return result;
        }
      }
      else if (adjustLongTools)
      {
        // The value -1 is used unless the depth limiter is mounted, in which case AdjustingDepth
        // (2.1 mm) is used.
        double depth = -1;
        if (UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.Pen.IsDepthLimiterMounted == TripleState.IsTrue)
        {
          depth = AdjustingDepth;
        }
        result = machine.ToolController.MillingDepthAdjuster.AdjustDepth(depth);
        if (result != Result.Success)
        {
          UILogicController.InstanceRP.MachineControllerPritalio.CoverMonitoring = fastStopState;
          UILogicController.InstanceRP.MachineControllerPritalio.MoveToPause();
          UILogicController.InstanceRP.MachineControllerPritalio.ManualMoveResetActivation();
          UILogicController.InstanceRP.MachineControllerPritalio.UpdateToolInfo();
          return result;
        }
      }

      UILogicController.InstanceRP.MachineControllerPritalio.UpdateToolHolderSettings(lastToolId);
      UILogicController.InstanceRP.MachineControllerPritalio.CoverMonitoring = fastStopState;
      UILogicController.InstanceRP.MachineControllerPritalio.MoveToPause();
      UILogicController.InstanceRP.MachineControllerPritalio.ManualMoveResetActivation();
      UILogicController.InstanceRP.MachineControllerPritalio.UpdateToolInfo();
      return Result.Success;
    }

    /// <summary>
    /// Adjusts the tool. Currently available only for short milling tools.
    /// </summary>
    /// <param name="theMachine">The PritalioController</param>
    /// <param name="theTool">The ToolInstance</param>
    /// <param name="theError">Result to be set if error occures</param>
    /// <returns>-1 if error occures</returns>
    private int adjustTool(PritalioController theMachine, ToolInstance theTool, ref Result theError)
    {
      // With the limiter mounted, only the fixed limiter depth is set and no width adjustment is
      // done.
      if (theMachine.Pen.IsDepthLimiterMounted == TripleState.IsTrue)
      {
        theError = theMachine.ToolController.MillingDepthAdjuster.AdjustDepth(AdjustingDepth);
        if (theError != Result.Success)
        {
          myMessages.ErrAdjustMillingWidth(theError);
          myIsToolRemoveNecessary = true;
          return -1;
        }
        return 0;
      }

      if (Machines.Common.ToolTypeExtensions.IsShortMillingTool(theTool.ToolClass.Type))
      {
        double diameter = theTool.CurrentToolTask.CurrentParameterSet.Diameter;
        // Worn tools are set wider. With diameter 0.2, threshold 0.5 and step 0.02, a tool at
        // LifeCycle 0.6 is adjusted to 0.22.
        if (theTool.LifeCycle > theTool.ToolClass.ThresholdLifeCycle_AdjustmentIncrease)
          diameter += theTool.ToolClass.AdjustmentIncrease_Step;

        theError = theMachine.ToolController.MillingDepthAdjuster.AdjustWidth(diameter, theTool.ToolClass.ShapeAngle);
        if (theError != Result.Success)
        {
          myMessages.ErrAdjustMillingWidth(theError);
          myIsToolRemoveNecessary = true;
          return -1;
        }
      }
      else if (Machines.Common.ToolTypeExtensions.IsLongTool(theTool.ToolClass.Type) && theMachine.PritalioSettings.ToolExchange_UseAdjustmentForLongTools)
      {
        // The value -1 is passed where a mounted limiter would pass AdjustingDepth.
        theError = theMachine.ToolController.MillingDepthAdjuster.AdjustDepth(-1);
        if (theError != Result.Success)
        {
          myMessages.ErrAdjustMillingWidth(theError);
          myIsToolRemoveNecessary = true;
          return -1;
        }
      }
      return 0;
    }
    
    /// <summary>
    /// Diameter of a tool holder at the tool table.
    /// </summary>
    public const double ToolHolderDiameter = 5.0; //milimeter

    /// <summary>
    /// Amount for depth adjustment in milimeter for <i>depth limiter</i> .
    /// </summary>
    public const double AdjustingDepth = 2.1;

    /// <summary>
    /// Indicates if the operation measures the width or not.
    /// </summary>
    private bool myMeasureMillingWidth;

    /// <summary>
    /// Resets the ToolLifeCycle and replaces the Tools.
    /// </summary>
    /// <param name="theParent">The parent Form</param>
    /// <param name="theSpotsToReset">the selected spots in the magazine</param>
    /// <param name="theMagazine">the active magazine</param>
    /// <param name="theMagazineOperation">the opertion to use if we want display to user occasionaly. Possibly null!</param>
    /// <returns>the result of this method</returns>
    private static Result replaceToolsInMagazine(Control theParent, int[] theSpotsToReset, ToolHolderMagazine theMagazine,
      OperationToolMagazin theMagazineOperation)
    {
      if (theSpotsToReset == null || theSpotsToReset.Length < 1 || theMagazine == null)
        return Result.ArgumentNull;
      // A throwaway instance serves only as the translation context for the message keys.
      OperationToolMagazin operation = new OperationToolMagazin();
      GALDELIOToolLibrary toolLibrary = UILogicController.InstanceRP.ToolLibrary;
      PritalioController machine = UILogicController.InstanceRP.MachineControllerPritalio.Pritalio;
      List<int> successfullSpots = new List<int>();
      bool goAhead = true;
      foreach (int theSpotToReset in theSpotsToReset)
      {
        ToolHolderMagazineSpot toolHolderMagazineSpot = theMagazine[theSpotToReset];
        // The cycle is reset even for spots whose GUID does not resolve. Such spots are otherwise
        // left as they are.
        toolHolderMagazineSpot.PresentCycle = 0;

        ToolInstance toolInstance = toolLibrary.ToolDataHandler.FindToolInstancesByGUID(toolHolderMagazineSpot.ToolInstance_GUID);
        if (ToolInstance.IsValid(toolInstance))
        {
          // FS#713: Wenn ein Werkzeug ausgewechselt werden soll, welches geraüde an der Maschine eingespannt ist, so soll das alte werkzeug entfernt werden und analog zur Auswahl von 'Neues Werkzeug' USW
          if (ToolInstance.IsValid(machine.ToolController.CurrentlyLoadedTool) && machine.ToolController.CurrentlyLoadedTool.IsEqual(toolInstance))
          {
            // When the tool to replace is in the spindle, it is put back first. The operation's
            // pick path is used when an operation is given, otherwise a plain removal that aborts
            // on failure.
            if (theMagazineOperation != null)
              theMagazineOperation.pickToolFromMagazine(-1, theMagazine);
            else
            {
              var result = machine.ToolController.RemoveTool();
              if (result != Result.Success)
                return result;
            }
          }

          //TR: lower the tool
          UILogicController.InstanceRP.MachineControllerPritalio.MoveToPause();

          CProMessageBox.ShowInformationOn(theParent, TranslationController.tr("FRM_CHANGE_TOOL", operation),
            string.Format(TranslationController.tr("MSG_CHANGE_TOOL", operation), theSpotToReset));

          ToolInstance newToolInstance = null;

          // On a failed creation the loop stops and the old instance stays. Spots already handled
          // keep their new instances, but nothing is saved.
          if (toolLibrary.ToolDataHandler.CreateToolInstance(toolInstance.ToolClass, out newToolInstance) != Result.Success)
          {
            UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_ERROR, TranslationController.tr("MSG_ERROR_CREATE_TOOL_INSTANCE", operation));
            goAhead = false;
            break;
          }

          // The old instance is removed only after its replacement exists.
          toolLibrary.ToolDataHandler.RemoveToolInstance(toolInstance);

          toolHolderMagazineSpot.ToolInstance_GUID = newToolInstance.GUID;
          toolHolderMagazineSpot.OffsetOnRamp_mm = newToolInstance.OffsetOnRamp;
          toolHolderMagazineSpot.PresentCycle = newToolInstance.LifeCycle;

          string toolMessage = TranslationController.tr("MSG_CHANGE_TOOL_SUCCESS", operation);
          toolMessage = string.Format(toolMessage, newToolInstance.ToolClass.Name);

          UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_INFO, toolMessage);

          // Spots are collected for a width check only when an operation instance is given, the
          // new class is measurable, and the spot is not flagged.
          if (OperationMeasureMillingWidth.IsToolTypeAllowed(newToolInstance.ToolClass, machine)
            && theMagazineOperation != null && !theMagazineOperation.myFormToolMagazin.IsWarningTool(theSpotToReset))
          {
            successfullSpots.Add(theSpotToReset);
          }
        }
      }

      if (!goAhead)
      {
        return Result.ToolDepotResetToolsFailed;
      }

      if (theMagazineOperation != null)
      {
        theMagazineOperation.myFormToolMagazin.AvailableTools = theMagazineOperation.allMachineTools;
        theMagazineOperation.myFormToolMagazin.ToolHolder = theMagazineOperation.myMagazine;

        if (!toolLibrary.ToolDataHandler.Save())
        {
          UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_INFO, TranslationController.tr("MSG_CHANGE_TOOL_FAILED", operation));
        }

        theMagazineOperation.updateView();
        theMagazineOperation.myFormToolMagazin.SelectedTools = successfullSpots;
        // Passes the collected spots through the same define-area flow as the button, so each
        // replaced tool is measured.
        theMagazineOperation.onCheckMillingWidthCalled(null, null);
      }
      else if (successfullSpots != null && successfullSpots.Count > 0)
      {
        // Without an operation, successfullSpots stays empty, so this branch is not reached.
        return CheckMillingWidth();
      }

      return Result.Success;
    }

    private static Result discardTools(Control theParent, int[] theSpotsToReset, ToolHolderMagazine theMagazine, OperationToolMagazin theMagazineOperation)
    {
      if (theSpotsToReset == null || theSpotsToReset.Length < 1 || theMagazine == null)
        return Result.ArgumentNull;
      OperationToolMagazin operation = new OperationToolMagazin();
      GALDELIOToolLibrary toolLibrary = UILogicController.InstanceRP.ToolLibrary;
      PritalioController machine = UILogicController.InstanceRP.MachineControllerPritalio.Pritalio;
      foreach (int theSpotToReset in theSpotsToReset)
      {
        ToolHolderMagazineSpot toolHolderMagazineSpot = theMagazine[theSpotToReset];
        toolHolderMagazineSpot.PresentCycle = 0;

        ToolInstance toolInstance = toolLibrary.ToolDataHandler.FindToolInstancesByGUID(toolHolderMagazineSpot.ToolInstance_GUID);
        if (ToolInstance.IsValid(toolInstance))
        {
          // FS#713: Wenn ein Werkzeug ausgewechselt werden soll, welches geraüde an der Maschine eingespannt ist, so soll das alte werkzeug entfernt werden und analog zur Auswahl von 'Neues Werkzeug' USW
          if (ToolInstance.IsValid(machine.ToolController.CurrentlyLoadedTool) && machine.ToolController.CurrentlyLoadedTool.IsEqual(toolInstance))
          {
            if (theMagazineOperation != null)
              theMagazineOperation.pickToolFromMagazine(-1, theMagazine);
            else
            {
              var result = machine.ToolController.RemoveTool();
              if (result != Result.Success)
                return result;
            }
          }

          //TR: lower the tool
          UILogicController.InstanceRP.MachineControllerPritalio.MoveToPause();

          CProMessageBox.ShowInformationOn(theParent, TranslationController.tr("FRM_DISCARD_TOOL", operation),
            string.Format(TranslationController.tr("MSG_DISCARD_{0}_TOOL", operation), theSpotToReset));

          // The instance is removed from the library and the spot is marked with the empty-holder
          // marker in every field.
          toolLibrary.ToolDataHandler.RemoveToolInstance(toolInstance);

          toolHolderMagazineSpot.ToolInstance_GUID = ToolController.EmptyToolHolder;
          toolHolderMagazineSpot.OffsetOnRamp_mm = 0;
          toolHolderMagazineSpot.PresentCycle = 0;
          toolHolderMagazineSpot.Tool = ToolController.EmptyToolHolder;
          toolHolderMagazineSpot.ToolType_ClassId = ToolController.EmptyToolHolder;
        }
      }
      // Saved once after all spots, not per spot.
      toolLibrary.ToolDataHandler.Save();


      return Result.Success;
    }

    
    
    /// <summary>
    /// Checks if the selected tool instance has a valid ToolTask.
    /// </summary>
    /// <param name="theToolInstance"></param>
    /// <returns></returns>
    public static bool HasValidToolTask(ToolInstance theToolInstance)
    {
      bool result = false;

      if (ToolInstance.IsValid(theToolInstance))
      {
        // check if toolTask is valid
        MachineLogicController machine = UILogicController.InstanceRP.MachineControllerPritalio;
        if (machine != null && machine.IsMachineConnected && machine.Pritalio != null &&
          machine.Pritalio.ToolController != null && UILogicController.InstanceRP.ToolLibrary != null
          && UILogicController.InstanceRP.ToolLibrary.ToolDataHandler != null)
        {
          ToolDataHandler dataHandler = UILogicController.InstanceRP.ToolLibrary.ToolDataHandler;

          Material unInsertedMaterial =
            dataHandler.FindMaterial(machine.Pritalio.PritalioSettings.Material.Material_InsertedType);

          // find a toolTask with toolClass
          ToolTaskFilter filter = new ToolTaskFilter(theToolInstance.ToolClass);
          filter.CombineWith(new ToolTaskFilter(machine.Pritalio.SpindleMotorType));
          if (Material.IsValid(unInsertedMaterial))
            filter.CombineWith(new ToolTaskFilter(unInsertedMaterial));

          result = dataHandler.GetFilteredToolTasks(filter).Count() > 0;
        }
      }

      return result;
    }

    public static bool HasMagazin
    {
      get
      {
        MachineLogicController machineLogic = UILogicController.InstanceRP.MachineControllerPritalio;
        if (!machineLogic.IsMachineConnected || machineLogic.Pritalio == null ||
          machineLogic.Pritalio.ToolController == null)
        {
          return false;
        }

        if (machineLogic.Pritalio.ToolController.ToolHolderMagazine == null ||
          (machineLogic.Pritalio.ToolController.ToolHolderMagazine != null && machineLogic.Pritalio.ToolController.ToolHolderMagazine.LastDefinedPos < 2))
        {
          return false;
        }

        return true;
      }
    }
    
    
    public static bool UpdateToolInstance(ToolInstance theTool, ToolController theToolCtrl, int theSpotToUse)
    {
      bool result = false;

      if (theToolCtrl.ToolHolderMagazine != null && theToolCtrl.ToolHolderMagazine.IsMagazineDefined)
      {
        // Writes to the magazine spot when the spot number passes this range check. Without a
        // defined magazine, the loaded tool itself is updated instead.
        if (theSpotToUse <= theToolCtrl.ToolHolderMagazine.LastDefinedPos && theSpotToUse > 0)
        {
          theToolCtrl.ToolHolderMagazine[theSpotToUse].ToolInstance_GUID = theTool.GUID;
          theToolCtrl.ToolHolderMagazine[theSpotToUse].OffsetOnRamp_mm = theTool.OffsetOnRamp;
          theToolCtrl.ToolHolderMagazine[theSpotToUse].PresentCycle = theTool.LifeCycle;
          result = true;
        }
      }
      else if (theToolCtrl.CurrentlyLoadedTool != null)
      {
        theToolCtrl.CurrentlyLoadedTool.GUID = theTool.GUID;
        theToolCtrl.CurrentlyLoadedTool.OffsetOnRamp = theTool.OffsetOnRamp;
        theToolCtrl.CurrentlyLoadedTool.LifeCycle = theTool.LifeCycle;
        result = true;
      }

      return result;
    }

    /// <summary>
    /// Starts the define area dialog.
    /// </summary>
    private void startDefineCheckArea()
    {
      // Width checks are refused for 3D jobs. DialogResult None keeps the modal form from closing
      // because of the click.
      if (MachineProcessDatas.Is3DJob)
      {
        myFormToolMagazin.DialogResult = DialogResult.None;
        CProMessageBox.ShowInformation(TranslationController.tr("FRM_NOT_ALLOWED_IN_3D", "GALDELIO.Pritalio.UI.OperationMeasureMillingWidth"),
          TranslationController.tr("MSG_NOT_ALLOWED_IN_3D", "GALDELIO.Pritalio.UI.OperationMeasureMillingWidth"));
        return;
      }

      List<int> indexList = myFormToolMagazin.SelectedTools;

      if (indexList.Count == 0)
        return;
      GALDELIOToolLibrary toolLib = UILogicController.InstanceRP.ToolLibrary;
      PritalioController pc = UILogicController.InstanceRP.MachineControllerPritalio.Pritalio;

      Result result;
      // A pending forced removal is done before the magazine is written back, so the spindle
      // matches the saved state.
      if (myIsToolRemoveNecessary)
      {
        result = pc.ToolController.RemoveTool();
        if (result != Result.Success)
        {
          myMessages.ErrRemoveTool(result);
          return;
        }
        myIsToolRemoveNecessary = false;
      }

      // The same write-back as before a measurement, so the define-area step and the later picks
      // see the edited assignments.
      pc.ToolController.ToolHolderMagazine = myMagazine;
      UILogicController.InstanceRP.MachineControllerPritalio.UpdateToolHolderView();
      pc.ToolController.SaveToolHolderMagazineSettings();
      pc.ToolController.SyncWithToolLibrary();

      List<ToolInstance> toolInstances = new List<ToolInstance>();
      // This filter must stay identical to the one in executeCheckMillingWidth. That method uses a
      // running counter into myMeasureWidthCoords, which only works if both loops skip exactly the
      // same spots.
      foreach (var index in indexList)
      {
        ToolInstance temp = toolLib.ToolDataHandler.FindToolInstancesByGUID(myMagazine[index].ToolInstance_GUID);
        if (ToolInstance.IsValid(temp) &&
          OperationMeasureMillingWidth.IsToolTypeAllowed(temp.ToolClass, pc) &&
          !myFormToolMagazin.IsWarningTool(index))
        {
          toolInstances.Add(temp);
        }
      }

      // define area to check
      Rect2D area = new Rect2D(0, 0, 0, 0);
      OperationMeasureMillingWidth opMeasureMillingWidth =
          UILogicController.InstanceRP.MachineControllerPritalio.GetOperation((int)OperationID.MeasureMillingWidth) as OperationMeasureMillingWidth;
      if (opMeasureMillingWidth == null)
        return;
      // If no start point remains afterwards, a 10 mm wide strip at the material's lower-left
      // corner is used.
      opMeasureMillingWidth.ShiftStartPoint(true);
      if (opMeasureMillingWidth.StartPoint != null)
      {
        area = new Rect2D(opMeasureMillingWidth.StartPoint.X, opMeasureMillingWidth.StartPoint.X,
        opMeasureMillingWidth.StartPoint.Y, opMeasureMillingWidth.StartPoint.Y);
      }
      else
      {
        Rect2D materialArea = UILogicController.InstanceRP.MachineProcessing.ActualMaterialArea;
        area = new Rect2D(materialArea.XMin, materialArea.XMin + 10, materialArea.YMin, materialArea.YMin);
      }

      #region define y coordinates for each line
      double commonHeight = 0;
      myMeasureWidthCoords.Clear();
      foreach (ToolInstance tool in toolInstances)
      {
        //TR: commonHeight is previous hight. We scale
        if (tool.CurrentToolTask != null)
          commonHeight += (int)tool.CurrentToolTask.CurrentParameterSet.Diameter + 1;
        else
          commonHeight += (int)tool.ToolClass.DefaultParameterSet.Diameter + 1;
        // Each line's Y offset is the running sum of (whole-millimetre diameter + 1) plus the line
        // gap. For tools of 0.8 mm and 2.0 mm: first 0 + 1 + 5 = 6, then 6 + 3 + 5 = 14. The
        // values are still relative to the area's bottom edge here.
        commonHeight += aDistanceBetweenLines;
        myMeasureWidthCoords.Add(commonHeight);
      }
      #endregion

      area.XMax = area.XMin + 10;
      // The area is as tall as the summed offsets, so the last line still fits inside it.
      area.YMax = area.YMin + commonHeight;
      OperationDefineArea operation =
        UILogicController.InstanceRP.MachineControllerPritalio.GetOperation((int)OperationID.DefineArea) as OperationDefineArea;
      if (operation == null)
        return;
      operation.AreaColor = System.Drawing.Color.Yellow;
      operation.AreaRectangle = area;
      operation.BoundaryRectangle = pc.PritalioSettings.WorkingArea_mm;
      operation.InformationText = TranslationController.tr("MSG_SELECT_AREA_INFO", this);

      hideOperationView();
      if (myDefineAreaHandler == null)
      { myDefineAreaHandler = onDefineAreaFinished; }
      operation.Stopped += myDefineAreaHandler;
      operation.Start();
    }
    private EventHandler<GALDELIO.Core.IContracts.EventArgs.EventArgs> myDefineAreaHandler;

    /// <summary>
    /// Checks whether created area is valid or not.
    /// </summary>
    /// <param name="theSender">The operation OperationDefineArea</param>
    /// <param name="theArgs">Event arguments</param>
    private void onDefineAreaFinished(object theSender, GALDELIO.Core.IContracts.EventArgs.EventArgs theArgs)
    {
      OperationDefineArea operation = theSender as OperationDefineArea;
      // Unsubscribe first, so one define-area run triggers at most one measurement. The handler is
      // kept in a field, so a later run can add and remove the same delegate.
      operation.Stopped -= myDefineAreaHandler;

      // After an abort, only the magazine form comes back; no measurement is started.
      if (operation.ExecutionStatus == ExecutionStatus.Aborted)
      {
        // If operation was aborted, show form again
        showOperationView();
      }
      else
      {
        if (!operation.IsValidArea())
        {
          CProMessageBox.ShowErrorOn(UILogicController.MainFrame, TranslationController.tr("MSG_INVALID_AREA_ERROR",
            this), TranslationController.tr("MSG_INVALID_AREA_ERROR_INFO", this));
          showOperationView();
        }
        else
        {
          myMeasureWidthArea = operation.AreaRectangle;

          // Shifts the relative line offsets onto the chosen area and moves each back by half the
          // line gap. With YMin = 10 the offsets 6 and 14 become 13.5 and 21.5.
          for (int i = 0; i < myMeasureWidthCoords.Count; i++)
            myMeasureWidthCoords[i] += myMeasureWidthArea.YMin - aDistanceBetweenLines / 2;

          executeCheckMillingWidth();
        }
      }
    }

    /// <summary>
    /// Holds the positions for the measurement.
    /// </summary>
    private Rect2D myMeasureWidthArea;

    /// <summary>
    /// Shows the Dialog to check the Milling width.
    /// </summary>
    private void executeCheckMillingWidth()
    {
      try
      {
        hideOperationView();
        List<int> indexList = myFormToolMagazin.SelectedTools;

        if (indexList.Count == 0)
          return;

        PritalioController pc = UILogicController.InstanceRP.MachineControllerPritalio.Pritalio;
        // The measurement picks tools by spot on the machine magazine, so the edited copy must be
        // applied and saved before any pick.
        pc.ToolController.ToolHolderMagazine = myMagazine;
        UILogicController.InstanceRP.MachineControllerPritalio.UpdateToolHolderView();
        pc.ToolController.SaveToolHolderMagazineSettings();
        pc.ToolController.SyncWithToolLibrary();
        OperationMeasureMillingWidth opMeasureMillingWidth =
          UILogicController.InstanceRP.MachineControllerPritalio.GetOperation(
          (int)OperationID.MeasureMillingWidth) as OperationMeasureMillingWidth;

        if (opMeasureMillingWidth == null)
          return;

        int counter = 0;
        foreach (int index in indexList)
        {
          if (!myFormToolMagazin.IsWarningTool(index))
          {
            string id = myMagazine[index].ToolInstance_GUID;

            bool toolAllowed = true;
            ToolInstance toolInstance = UILogicController.InstanceRP.ToolLibrary.ToolDataHandler.FindToolInstancesByGUID(id);
            if (ToolInstance.IsValid(toolInstance))
            {
              toolAllowed = OperationMeasureMillingWidth.IsToolTypeAllowed(toolInstance.ToolClass, pc);
            }
            else
            {
              toolAllowed = false;
            }

            if (!toolAllowed)
            {
              UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_WARNING,
                TranslationController.tr("MSG_WRONG_TOOL_TYPE", opMeasureMillingWidth));
            }
            else
            {
              // Measurement needs the limited depth mode. If switching is refused, the run stops
              // and the form returns.
              if (UILogicController.InstanceRP.MachineControllerPritalio.SwitchDepthMode(DepthProcessMode.Milling0_35mm) != DepthProcessMode.Milling0_35mm)
              {
                showOperationView();
                return;
              }

              //TR: we don't need to exchange if the tool is already on board
              if (pc.ToolController.CurrentlyLoadedTool != null)
              {
                if (myMagazine[index].ToolInstance_GUID != pc.ToolController.CurrentlyLoadedTool.GUID)
                {
                  if (pickToolFromMagazine(index, myMagazine, true) < 0)
                  {
                    showOperationView();
                    return;
                  }
                }
              }
              else if (pickToolFromMagazine(index, myMagazine, true) < 0)
              {
                showOperationView();
                return;
              }

              var toolType = ToolShapeType.Default;
              double diameter;
              if (pc.ToolController.CurrentlyLoadedTool == null)
              {
                diameter = 0.0;
              }
              else
              {
                diameter = pc.ToolController.CurrentlyLoadedTool.CurrentToolTask.CurrentParameterSet.Diameter;
                toolType = pc.ToolController.CurrentlyLoadedTool.ToolClass.ShapeAngle;
              }

              // Width adjustment is skipped for an empty spindle or a tool without a shape type.
              if (diameter > 0.0 && toolType != ToolShapeType.Default)
              {
                Result error = pc.ToolController.MillingDepthAdjuster.AdjustWidth(diameter, toolType);
                if (error != Result.Success)
                {
                  myMessages.ErrAdjustMillingWidth(error);
                  showOperationView();
                  return;
                }
              }

              opMeasureMillingWidth.SetParameter(this);

              opMeasureMillingWidth.DefineLinePosition(
                new Point2D(myMeasureWidthArea.XMin, myMeasureWidthCoords[counter]), myMeasureWidthArea.Width, Orientation.Horizontal);

              opMeasureMillingWidth.Start();
              // In 3D jobs each measured tool is put back right after its run.
              if (MachineProcessDatas.Is3DJob)
              {
                //TR: remove the actual tool from the machine
                pickToolFromMagazine(-1, myMagazine);
              }

              // The counter only advances for measured tools, matching how myMeasureWidthCoords
              // was filled in startDefineCheckArea.
              counter++;
            }
          }
        }

        opMeasureMillingWidth.ResetLinePosition();
        if (myFormToolMagazin.InvokeRequired)
          myFormToolMagazin.Invoke(new Action(() =>
          {
            myFormToolMagazin.SelectedTools = new List<int>();
          }));
        else
          myFormToolMagazin.SelectedTools = new List<int>();
        showOperationView();

        #region Machine Cooperation Exception Ignorance

      }
      catch (Exception e)
      {
        // Exceptions from the measurement are re-thrown on the main form's thread, so they reach
        // the UI thread's handling.
        throwExceptionDelegate del = doThrow;
        UILogicController.MainFrame.Invoke(del, (object)e);
      }
      #endregion Machine Cooperation Exception Ignorance
    }
        private delegate void throwExceptionDelegate(Exception anException);

    private void doThrow(Exception anException)
    {
      throw anException;
    }
		
		/// <summary>
		/// Action call after ok button pressed on OperationView
		/// </summary>
		/// <param name="theSender">Object invoking the operation.</param>
		/// <param name="theArgs">libUsings information not used.</param>
		protected override void onViewOk(object theSender, EventArgs theArgs)
		{
			hideOperationView();

			MachineLogicController machineLogicController = UILogicController.InstanceRP.MachineControllerPritalio;
			// Cold-flow heads and the listed device types have no tool holder magazine to save;
			// the laser-tool branch below handles exactly those cases.
			if (machineLogicController != null
				&& machineLogicController.Pritalio != null
				&& machineLogicController.Pritalio.Head.ActiveHead != HeadTypes.ColdFlow
				&& machineLogicController.Pritalio.MachineType != PritalioTypes.GALDELIOColdflow
				&& machineLogicController.Pritalio.MachineType != PritalioTypes.CmdPritaLioC100)
			{
				PritalioController pritalioController = machineLogicController.Pritalio;
				pritalioController.ToolController.ToolHolderMagazine = myMagazine;
				machineLogicController.UpdateToolHolderView();
				pritalioController.ToolController.SaveToolHolderMagazineSettings();
			}

			if (myFormLaserTools != null && myFormLaserTools.SelectedTools.Count > 0)
			{
				// This reads machineLogicController.Pritalio without the null checks used above,
				// so it needs a current machine with a controller whenever laser tools are
				// selected.
				if (machineLogicController.Pritalio.Head.ActiveHead == HeadTypes.ColdFlow
					|| machineLogicController.Pritalio.MachineType == PritalioTypes.GALDELIOColdflow
					|| machineLogicController.Pritalio.MachineType == PritalioTypes.CmdPritaLioC100)
				{
					// SelectedTools holds indices into allMachineLaserTools; only the first
					// selected one is applied.
					ToolInstance sel_tool = allMachineLaserTools.ElementAt(myFormLaserTools.SelectedTools.First());
					machineLogicController.ProcessLaserToolChange(sel_tool.ToolClass);
				}
			}

			// The base call comes last, after the magazine is saved and the laser tool is chosen.
			base.onViewOk(theSender, theArgs);
		}

		/// <summary>
		/// Action call after close button pressed on OperationView
		/// </summary>
		/// <param name="theSender">Object invoking the operation.</param>
		/// <param name="theArgs">libUsings information not used.</param>
		protected override void onViewClose(object theSender, EventArgs theArgs)
		{
			hideOperationView();
			base.onViewClose(theSender, theArgs);
		}

    /// <summary>
    /// Performs required operations executed on stopping operation.
    /// </summary>
    protected override void stopOperation()
    {
    }

    /// <summary>
    /// Performs required operations executed on aborting operation.
    /// </summary>
    protected override void abortOperation()
    {
    }

    /// <summary>
    /// Register event handler during execution of this operation.
    /// </summary>
    protected override void resumeOperation()
    {
      MachineLogicController machine = UILogicController.InstanceRP.MachineControllerPritalio;

      if (machine != null && machine.Pritalio != null)
      {
        // register again to cover state changed event
        machine.Pritalio.EventsAndMessages.CoverStateChanged += onCoverStateChanged;
      }
    }

    /// <summary>
    /// Unregister event handler when pausing operation.
    /// </summary>
    protected override void suspendOperation()
    {
      MachineLogicController machine = UILogicController.InstanceRP.MachineControllerPritalio;

      if (machine != null && machine.Pritalio != null)
      {
        // unregister from cover state changed event
        machine.Pritalio.EventsAndMessages.CoverStateChanged -= onCoverStateChanged;
      }
    }
		#region Methods
		/// <summary>
		/// Executes this instance.
		/// </summary>
		/// <returns>indicates this operation is called successfully</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static bool ExecuteToolMagazineAssignment(string theInfoText)
		{
			// The operation stack refuses the start while the UI is busy with an operation that
			// may not be replaced.
			bool aResult = UILogicController.OperationStack.StartOperation((int)OperationID.ToolMagazinAsignment, theInfoText);

			// Blocks until the operation is idle again and pumps UI messages so the window stays
			// responsive. This loop runs even when the start failed, so the return value alone
			// does not show that anything ran.
			while (UILogicController.OperationStack.GetOperationState((int)OperationID.ToolMagazinAsignment) != OperationState.Idle)
			{
				Application.DoEvents();
			}

			return aResult;
		}
		#endregion

		#region Methods

		/// <summary>
		/// Executes this instance.
		/// </summary>
		/// <returns>indicates this operation is called successfully</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static bool ExecuteToolMagazineAssignment()
		{
			bool aResult = UILogicController.OperationStack.StartOperation((int)OperationID.ToolMagazinAsignment);

			while (UILogicController.OperationStack.GetOperationState((int)OperationID.ToolMagazinAsignment) != OperationState.Idle)
			{
				Application.DoEvents();
			}

			return aResult;
		}
		#endregion

		#region Methods
		/// <summary>
		/// Gets the tool from spot.
		/// The result may be null.
		/// </summary>
		/// <param name="theSpotNumber">The spot number.</param>
		/// <param name="thePritalio">The pritalio.</param>
		/// <param name="theMagazine">The magazine.</param>
		/// <param name="theToolLibrary">the ToolLibrary.</param>
		/// <returns>Get Tool from specified spot. May be invalid or null.</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static ToolInstance GetIToolFromSpot(int theSpotNumber, PritalioController thePritalio, ToolHolderMagazine theMagazine, GALDELIOToolLibrary theToolLibrary)
		{
			// Spot numbers start at 1; zero, negative and beyond-SpotCount spots return null.
			if ((theSpotNumber <= 0) || (thePritalio == null))
				return null;

			// With no magazine given, the primary tool holder is used. The cast throws if that
			// holder is not a ToolHolderMagazine.
			if ((theMagazine == null) && (thePritalio.ToolController != null))
				theMagazine = thePritalio.ToolController.ToolHolderMagazine;

			if ((theMagazine == null) || (theSpotNumber > theMagazine.LastDefinedPos))
				return null;

			// The tool library is not null-checked here, so the caller must pass one.
			return theToolLibrary.ToolDataHandler.FindToolInstancesByGUID(theMagazine[theSpotNumber].ToolInstance_GUID);
		}
		#endregion Methods

		#region Methods

		/// <summary>
		/// calculates the <see cref="GALDELIO.Core.Client.IContracts.Enumerations.State.TripleState"/> for a condition based on list of tool instances and the used material
		/// </summary>
		/// <remarks>it looks for the toolClass of the first element in the list and the material inserted in the machine</remarks>
		/// <param name="theToolInstances">list of tool instances used for a condition</param>
		/// <returns>summarized tool lifecycle</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static TripleState GetToolLifeCycleStatus(List<ToolInstance> theToolInstances)
		{
			TripleState aLifeCycleStatus = TripleState.Undefined;

			UILogicController theUILogicController = UILogicController.InstanceRP;

			var aMachineController = theUILogicController.MachineControllerPritalio;
			var aToolDatabase = theUILogicController.ToolLibrary.ToolDataHandler;
			// An empty list, a disconnected machine or a missing tool database returns Undefined.
			if (theToolInstances.Count > 0 && aMachineController != null && aMachineController.IsMachineConnected && aToolDatabase != null)
			{
				//get the used material
				var aMaterial = aToolDatabase.FindMaterial(aMachineController.Pritalio.PritalioSettings.Material.Material_InsertedType);
				// Only the first instance's tool class is used; the other instances are assumed to
				// share it.
				if (Material.IsValid(aMaterial) && ToolInstance.IsValid(theToolInstances[0]))
				{
					//calculate the total milling time and divide it to the number of available instances for this condition
					double aTotalMillingTime = theUILogicController.ProcessDatas.ProcessCycleOfTool(theToolInstances[0].ToolClass.ClassID, null);
					// A milling time of zero or less leaves the status Undefined, so nothing is
					// rated when no time is planned for this tool class.
					if (aTotalMillingTime > 0)
					{
						// create a filter that use ToolClassType, Material and ToolTaskLocation
						ToolTaskFilter aToolMaterialLocationFilter = new ToolTaskFilter(theToolInstances[0].ToolClass, aMaterial);

						// Narrows the class and material filter to tasks for the spindle motor
						// type of the connected machine.
						aToolMaterialLocationFilter.CombineWith(new ToolTaskFilter(aMachineController.Pritalio.SpindleMotorType));

						//get all possible tool task depending on the toolClass and the material
						IEnumerable<ToolTask> aAllToolTasks = aToolDatabase.GetFilteredToolTasks(aToolMaterialLocationFilter);

						List<ToolTask> aToolTasks = new List<ToolTask>();
						foreach (var aToolTask in aAllToolTasks)
						{
							// Without a tool controller every filtered task is kept. Otherwise the
							// controller must accept the task for this machine.
							if (aMachineController.Pritalio.ToolController == null ||
							   aMachineController.Pritalio.ToolController.IsToolTaskValidForMachine(aToolTask))
							{
								aToolTasks.Add(aToolTask);
							}
						}

						//summarize the lifecycle usage of the instances used for this condition
						if (aToolTasks.Count() == 1)
						{
							double aUsedLifeCycleInSeconds = aToolTasks.ElementAt(0).MaxLifeCycle;
							double aRemainingLifeCycleInSeconds = 0.0;
							foreach (ToolInstance aToolInstance in theToolInstances)
							{
								if (ToolInstance.IsValid(aToolInstance))
									aRemainingLifeCycleInSeconds = aRemainingLifeCycleInSeconds + (aUsedLifeCycleInSeconds * (1.0 - aToolInstance.LifeCycle));
							}

							// Both sides are divided by the same count, so the test reduces to
							// total remaining life >= total milling time; the result is Green if
							// it holds and Red otherwise. Example: MaxLifeCycle 1000 s, two tools
							// at LifeCycle 0.25 and 0.5 give 750 + 500 = 1250 s remaining, which
							// covers a milling time of 1200 s.
							if (aRemainingLifeCycleInSeconds / theToolInstances.Count >= aTotalMillingTime / theToolInstances.Count)
								aLifeCycleStatus = TripleState.Green;
							else
								aLifeCycleStatus = TripleState.Red;
						}
					}
				}
			}

			return aLifeCycleStatus;
		}
		#endregion Methods

		#region IParameterizable Members

		/// <summary>
		/// Sets the parameter.
		/// </summary>
		/// <param name="theParameter">The parameter.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void SetParameter(object theParameter)
		{
			myUserInfo = (string)theParameter;
		}
		#endregion // IParameterizable Members

    /// <summary>
    /// Updates the form to represent the current machine and tool holder state.
    /// </summary>
    private void updateView()
    {
      if (myFormToolMagazin == null || myFormToolMagazin.IsDisposed)
        return;

      bool enableToolPick = !myIsCurrentlyPickingTool;

      ToolController toolController = null;
      PritalioController machineCtrl = UILogicController.InstanceRP.MachineControllerPritalio.Pritalio;
      if (machineCtrl != null)
      {
        toolController = machineCtrl.ToolController;
        enableToolPick = enableToolPick && !toolController.ToolExchange.IsCurrentlyExchanging;

        if (machineCtrl.Cover != null)
        {
          // Outside maintenance mode, picking is allowed only while the cover is open. With no
          // cover, or in maintenance mode, the cover is not checked.
          if (machineCtrl.ApplicationMode != ApplicationMode.SERVICE)
          {
            if (enableToolPick)
            {
              // A failed cover query counts as open.
              CoverState coverState = CoverState.Open;
              var result = machineCtrl.Cover.GetCoverState(ref coverState, false);
              if (result == Result.Error)
                coverState = CoverState.Open;
              enableToolPick = coverState == CoverState.Open;
            }
          }
        }
      }

      myFormToolMagazin.ToolPickEnabled = enableToolPick;
      myFormToolMagazin.CheckMillingWidthVisible = toolController != null &&
                                                   toolController.MillingDepthAdjuster != null &&
                                                   toolController.MillingDepthAdjuster.HasAdjusterRamp;

      if (toolController != null)
      {
        myFormToolMagazin.ActiveToolId = toolController.ActiveToolId;
      }

      bool showDialog = toolController != null &&
        toolController.MillingDepthAdjuster != null &&
        toolController.MillingDepthAdjuster.HasAdjusterRamp;

      GALDELIOToolLibrary library = UILogicController.InstanceRP.ToolLibrary;
      TripleState selectionPossible = TripleState.IsUndefined;
      bool anyToolSelectable = false;

      // Holder positions are 1-based, up to LastDefinedPos inclusive.
      for (int i = 1; i <= myMagazine.LastDefinedPos; ++i)
      {
        ToolInstance toolInstance = GetIToolFromSpot(i, machineCtrl, myMagazine, library);
        if (ToolInstance.IsValid(toolInstance) &&
          myFormToolMagazin.IsSelectedTool(i))
        {
          if (OperationMeasureMillingWidth.IsToolTypeAllowed(toolInstance.ToolClass, machineCtrl))
          {
            // IsFalse is set by the first allowed, non-warning selected tool. Any disallowed
            // selected tool forces IsTrue for good. So the width check is offered only when every
            // valid selection is allowed and at least one is not flagged.
            if (selectionPossible == TripleState.IsUndefined && !myFormToolMagazin.IsWarningTool(i))
              selectionPossible = TripleState.IsFalse;
          }
          else
          {
            selectionPossible = TripleState.IsTrue;
          }

          // Reset of lifetime only needs some valid selected tool, whatever its type.
          anyToolSelectable = true;
        }
      }

      myFormToolMagazin.CheckMillingWidthAvailable = showDialog && selectionPossible == TripleState.IsFalse;
      myFormToolMagazin.ResetLifeTimeAvailable = anyToolSelectable;
    }

    /// <summary>
    /// Event Handler for the Btn CheckOutMillingWidthAndLength
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void onCheckMillingWidthCalled(object sender, System.EventArgs e)
    {
      startDefineCheckArea();
    }

    private int pickToolFromMagazine(int theSpotNumber, ToolHolderMagazine theMagazine)
    {
      return pickToolFromMagazine(theSpotNumber, theMagazine, false);
    }

    /// <summary>
    /// Gets the number of tools of a certain ToolClassId from magazine.
    /// </summary>
    /// <returns></returns>
    public static int GetCountOfToolsInMagazine(Core.OCC.Common.ToolDescriptorObject theTool)
    {
      MachineLogicController machineLogic = UILogicController.InstanceRP.MachineControllerPritalio;
      if (!machineLogic.IsMachineConnected || machineLogic.Pritalio == null ||
        machineLogic.Pritalio.ToolController == null)
      {
        return 0;
      }

      // Fewer than two defined positions count as no magazine. Both counters return 0 then, and
      // HasMagazin returns false.
      if (machineLogic.Pritalio.ToolController.ToolHolderMagazine == null ||
        (machineLogic.Pritalio.ToolController.ToolHolderMagazine != null && machineLogic.Pritalio.ToolController.ToolHolderMagazine.LastDefinedPos < 2))
      {
        return 0;
      }

      //TR: check the tools and get the Lifecylce for this tool
      int count = 0;

      ToolHolderMagazine mag = machineLogic.Pritalio.ToolController.ToolHolderMagazine;

      for (int i = 1; i <= mag.LastDefinedPos; i++)
      {
        if (mag[i].ToolType_ClassId == theTool.LibraryTool.ClassID)
        {
          count++;
        }
      }

      return count;
    }

    /// <summary>
    /// Gets the actual Cycle of a certain ToolClassId from magazine.
    /// </summary>
    /// <returns></returns>
    public static double GetActualCycleOfToolsInMagazine(Core.OCC.Common.ToolDescriptorObject theTool)
    {
      MachineLogicController machineLogic = UILogicController.InstanceRP.MachineControllerPritalio;
      if (!machineLogic.IsMachineConnected || machineLogic.Pritalio == null ||
        machineLogic.Pritalio.ToolController == null)
      {
        return 0;
      }

      if (machineLogic.Pritalio.ToolController.ToolHolderMagazine == null ||
        (machineLogic.Pritalio.ToolController.ToolHolderMagazine != null && machineLogic.Pritalio.ToolController.ToolHolderMagazine.LastDefinedPos < 2))
      {
        return 0;
      }

      double actualCycle = 0.0;

      // refresh tool holder
      machineLogic.Pritalio.ToolController.SyncWithToolLibrary();

      //TR: check the tools and get the Lifecylce for this tool
      ToolHolderMagazine mag = machineLogic.Pritalio.ToolController.ToolHolderMagazine;

      for (int i = 1; i <= mag.LastDefinedPos; i++)
      {
        if (mag[i].ToolType_ClassId == theTool.LibraryTool.ClassID)
        {
          actualCycle += mag[i].PresentCycle;
        }
      }

      return actualCycle;
    }

    #region tool fine adjustment
    /// <summary>
    /// Runs the tool fine adjustment as the milling width measurement and waits until it is
    /// finished; true when the measurement was started.
    /// </summary>
    public static bool CheckMillingWidthToolFineAdjustment()
    {
      // Until the fine adjustment ends the loop keeps the UI responsive by pumping messages
      // every 100 ms.
      myIsToolFineAdjustmentTriggered = true;
      if (!UILogicController.OperationStack.StartOperation((int)OperationID2DBase.MeasureMillingWidth))
      {
        myIsToolFineAdjustmentTriggered = false;
        return false;
      }

      // The measurement ends the fine adjustment: the wait also stops once it is idle again.
      while (myIsToolFineAdjustmentTriggered &&
        UILogicController.OperationStack.GetOperationState((int)OperationID2DBase.MeasureMillingWidth) != OperationState.Idle)
      {
        Application.DoEvents();
        System.Threading.Thread.Sleep(100);
      }
      myIsToolFineAdjustmentTriggered = false;
      return true;
    }
    #endregion
	}
}
