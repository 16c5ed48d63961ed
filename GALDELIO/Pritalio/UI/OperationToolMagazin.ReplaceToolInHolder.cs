/*
 * Handles the magazine operation's response to a tool replaced in a cartridge holder, its commit
 * step, and the lookup of machine tools with their tool tasks. The replace handler walks the
 * machine controller chain and picks the tool for the event's id from myMagazine. For a laser tool
 * it then starts the check-area definition and refreshes the view. Both tool-list properties
 * filter tool classes by type, may create a missing instance when the machine has no magazine, and
 * attach one machine-accepted task to every instance, preferring the inserted material.
 * HasValidToolTask runs a similar query, but a valid material also narrows the query.
 */
namespace GALDELIO.Pritalio.UI
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Windows.Forms;

  using GALDELIO.CPro2DBase.Machines.Settings;
  using GALDELIO.Core.Client;
  using GALDELIO.Core.Client.UI.Action;
  using GALDELIO.Core.Device.CommonAxis.Settings;
  using GALDELIO.Core.IContracts;
  using GALDELIO.Core.IContracts.Events;
  using GALDELIO.Core.MathUtilities;
  using GALDELIO.Core.ToolLibrary;
  using GALDELIO.Core.UI.Common;
  using GALDELIO.Core.UI.Common.CoreResources.Forms;
  using GALDELIO.Core.UI.Common.Panels;
  using GALDELIO.Core.Utility;
  using GALDELIO.Core.Utility.CoreEvents.Args;
  using GALDELIO.Core.Utility.EventArgs;
  using GALDELIO.Pritalio.Machines.Common;
  using GALDELIO.Pritalio.Machines.Machine;
  using GALDELIO.Pritalio.Machines.ToolControlling;

  public partial class OperationToolMagazin : OperationController, IParameterizable
  {
    #region Events

    #region Events.CartridgeHolderPositionChanged

    /// <summary>
    /// a tool was replaced in a cartridge holder of the magazine
    /// </summary>
    /// <param name="theSender">src of the event</param>
    /// <param name="theArgs">id of the replaced tool position</param>
    private void onReplaceToolInHolder(object theSender, IdAndBoolEventArgs theArgs)
    {
      // Each guard below returns silently, without a message, so a missing controller, tool
      // controller or unavailable magazine makes the handler ignore the event.
      PritalioController pritalio = UILogicController.InstanceRP.MachineControllerPritalio.Pritalio;
      // tC is taken only when pritalio is non-null, so the null checks below hold for each level
      // of the chain before ToolMagazin is read.
      ToolController tC = (pritalio != null) ? pritalio.ToolController : null;
      if (pritalio == null)
      {
        return;
      }

      if (pritalio.ToolController == null)
      {
        return;
      }

      if (tC == null)
      {
        return;
      }

      if (tC.ToolMagazin == null)
      {
        return;
      }

      if (!tC.ToolMagazin.IsAvailable)
      {
        return;
      }

      // The pick runs first, because the || operands are evaluated left to right, so
      // ActiveCartridgeHolder is read after it. A negative pick result or a negative holder logs
      // the translated error and ends the handler.
      if ((this.pickToolFromMagazine(theArgs.Id, this.myMagazine) < 0) || (tC.ActiveCartridgeHolder < 0))
      {
        string errMsgboxText = TranslationController.tr("PickToolFromMagazin_Failed", "GALDELIO.Pritalio.UI.FormToolMagazin");
        this.FaultAndMessageLogging(MSG_TYPE.MSG_ERROR, errMsgboxText);
        return;
      }

      // Read after the pick, so it reflects the controller state that pickToolFromMagazine left
      // behind. The cast assumes the active instance is a ToolInstance.
      ToolInstance validToolInstance = (ToolInstance)tC.ActiveToolInstance;
      if (validToolInstance == null)
      {
        return;
      }

      if (validToolInstance.ToolClass == null)
      {
        return;
      }

      // Instances whose class type converts to 180 end the handler here, before the laser test.
      if ((int)validToolInstance.ToolClass.ClassType == 180)
      {
        return;
      }

      // Only laser tools start the check-area definition, and only in this case is the view
      // refreshed; for other tools the view is left unchanged.
      if (validToolInstance.ToolClass.ToolType.IsLaserTool())
      {
        this.startDefineCheckArea();
        this.updateView();
      }
    }

    #endregion
    #endregion

    #region Operation Services

    /// <summary>
    /// OperationController.commit
    /// </summary>
    protected override void commitOperation()
    {
      // The commit clears the magazine position sensor through the tool controller; if any link of
      // the chain is null, the commit does nothing.
      MachineLogicController mLC = (MachineLogicController)UILogicController.InstanceRP.MachineControllerPritalio;
      if (mLC != null)
      {
        if (mLC.Pritalio != null)
        {
          if (mLC.Pritalio.ToolController != null)
          {
            mLC.Pritalio.ToolController.ClearMagazinPositionSensor();
          }
        }
      }
    }

    #endregion

    #region Operation Methods

    /// <summary>
    /// class property 
    /// list of all (drilling and milling) machine Tools
    /// </summary>
    private IList<ToolInstance> allMachineTools
    {
      // Every read rebuilds the list and has side effects: it may create and save tool instances,
      // and it overwrites CurrentToolTask on each returned instance.
      get
      {
        ToolDataHandler toolDataHandler = ((Core.UI.UILogicController)UILogicController.InstanceRP).ToolLibrary.ToolDataHandler;
        List<ToolInstance> availableMachineTools = new List<ToolInstance>();

        List<Core.Client.IContracts.Enumerations.Type.ToolType> converterList = new List<Core.Client.IContracts.Enumerations.Type.ToolType>();
        ToolClassFilter machineToolsFilter;
        // Walks every ToolType enum value and keeps those that are drilling or milling. The laser
        // test comes first, so a type that is laser and also drilling or milling is still left
        // out.
        foreach (Core.Client.IContracts.Enumerations.Type.ToolType iter in Enum.GetValues(typeof(Core.Client.IContracts.Enumerations.Type.ToolType)))
        {
          if (iter.IsLaserTool())
          {
            continue;
          }

          if (iter.IsDrillingTool() == false && iter.IsMillingTool() == false)
          {
            continue;
          }

          converterList.Add(iter);
        }

        machineToolsFilter = new ToolClassFilter();
        machineToolsFilter.ToolTypeList = converterList;
        IEnumerable<ToolClass> toolClasses = (IEnumerable<ToolClass>)toolDataHandler.GetFilteredToolClasses(machineToolsFilter);

        // The material may be null; then the material match below is skipped and the first
        // machine-valid task is taken.
        Material materialToFind = toolDataHandler.FindMaterial(((MachineSettings)UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.PritalioSettings).Material.Material_InsertedType);

        // One filter keyed on the spindle motor type is reused for all classes. Its class list is
        // cleared and refilled per class, so each query covers only the current class.
        ToolTaskFilter taskFilter1 = new ToolTaskFilter(UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.SpindleMotorType);
        foreach (ToolClass TC in toolClasses)
        {
          // The pocket class is skipped by comparing ClassID with the enum member's name as a
          // string.
          if (TC.ClassID == Core.Client.IContracts.Enumerations.Type.ToolClassType.CTypePocket.ToString())
          {
            continue;
          }

          List<ToolInstance> listTI = toolDataHandler.FindToolInstancesByClass(TC);
          if (!ReferenceEquals(null, listTI))
          {
            // An instance is created only when none exists and the machine has no magazine. Save
            // runs only after a successful create. If either step fails, an error box names the
            // class and nothing is added, so this class contributes no tools.
            if ((listTI.Count <= 0) && (this.HasMagazin == false))
            {
              ToolInstance magSlotToolInst = null;
              if ((this.createNewTool(TC, out magSlotToolInst) == ControllerResult.Success) && toolDataHandler.Save())
              {// created successful in memory AND saved persistent
                listTI.Add(magSlotToolInst);
              }
              else
              {
                CProMessageBox.ShowErrorOn(
                  this.myFormToolMagazin,
                  TranslationController.tr(this.Name, this),
                  TranslationController.format("CreateNoTools_InMemoryOrPersistent_MagSlotClass(s):{0}", this, TC.Name));
              }
            }

            taskFilter1.ToolClassList.Clear();
            taskFilter1.ToolClassList.Add(TC);
            IEnumerable<ToolTask> launchers = toolDataHandler.GetFilteredToolTasks(taskFilter1);
            List<ToolTask> matchingLaunchers = new List<ToolTask>();
            // Keeps the tasks the tool controller accepts for this machine, in the order the data
            // handler returned them.
            foreach (ToolTask launcher1 in launchers)
            { // by MachineTypes
              if (UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.ToolController.IsToolTaskValidForMachine(launcher1))
              {
                matchingLaunchers.Add(launcher1);
              }
            }

            // Example: if the accepted tasks are A (another material) and B (the inserted
            // material), B is chosen. If neither matches, A is chosen as the first accepted task.
            // With no accepted task, the result stays null.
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

            // All instances of a class get the same task.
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
    /// class property 
    /// list of all (laser) machine Tools
    /// sets the matching MachineType toolTasks to all-Tools
    /// </summary>
    private IList<ToolInstance> allMachineLaserTools
    {
      // Follows the same steps as allMachineTools, but the type filter holds only the machine's
      // laser type and no class is skipped.
      get
      {
        ToolDataHandler toolDataHandler = ((Core.UI.UILogicController)UILogicController.InstanceRP).ToolLibrary.ToolDataHandler;
        List<ToolInstance> availableMachineTools = new List<ToolInstance>();

        List<Core.Client.IContracts.Enumerations.Type.ToolType> converterList = new List<Core.Client.IContracts.Enumerations.Type.ToolType>();
        ToolClassFilter machineToolsFilter = new ToolClassFilter();
        converterList.Add(UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.PritalioLaser.LaserType);
        machineToolsFilter.ToolTypeList = converterList;
        IEnumerable<ToolClass> toolClasses = (IEnumerable<ToolClass>)toolDataHandler.GetFilteredToolClasses(machineToolsFilter);

        Material materialToFind = toolDataHandler.FindMaterial(((MachineSettings)UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.PritalioSettings).Material.Material_InsertedType);

        ToolTaskFilter taskFilter1 = new ToolTaskFilter(UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.SpindleMotorType);
        foreach (ToolClass TC in toolClasses)
        {
          List<ToolInstance> listTI = toolDataHandler.FindToolInstancesByClass(TC);
          if (!ReferenceEquals(null, listTI))
          {
            // As above, a missing instance is created only on machines without a magazine, and it
            // is added to the list only if both the create and the save succeed.
            if ((listTI.Count <= 0) && (this.HasMagazin == false))
            {
              ToolInstance magSlotLaserInst = null;
              if ((this.createNewTool(TC, out magSlotLaserInst) == ControllerResult.Success) && toolDataHandler.Save())
              {// created successful in memory AND saved persistent
                listTI.Add(magSlotLaserInst);
              }
              else
              {
                CProMessageBox.ShowErrorOn(
                  this.myFormToolMagazin,
                  TranslationController.tr(this.Name, this),
                  TranslationController.format("CreateNoTools_InMemoryOrPersistent_MagSlotClass(s):{0}", this, TC.Name));
              }
            }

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
    /// HasValidToolTask indicates that a tool has a valid machining tooltask for the machine
    /// </summary>
    /// <param name="theToolInstance">toolInstance</param>
    /// <returns>num result</returns>
    public static bool HasValidToolTask(ToolInstance theToolInstance)
    {
      // The instance is dereferenced before any check, so it must not be null; every failed
      // precondition returns false.
      bool ret = false;

      if (!theToolInstance.IsValid)
      {
        return ret;
      }

      MachineLogicController mLC = (MachineLogicController)UILogicController.InstanceRP.MachineControllerPritalio;
      if ((mLC == null) || !mLC.IsInitialized)
      {
        return ret;
      }

      if ((mLC.Pritalio == null) || (mLC.Pritalio.ToolController == null))
      {
        return ret;
      }

      Core.UI.UILogicController uiLogic = (Core.UI.UILogicController)UILogicController.InstanceRP;
      if ((uiLogic.ToolLibrary == null) || (uiLogic.ToolLibrary.ToolDataHandler == null))
      {
        return ret;
      }

      ToolDataHandler toolDataHandler = uiLogic.ToolLibrary.ToolDataHandler;
      Material materialToFind = toolDataHandler.FindMaterial(((MachineSettings)mLC.Pritalio.PritalioSettings).Material.Material_InsertedType);
      IEnumerable<ToolTask> toolTasks;
      List<ToolTask> validTasks = new List<ToolTask>();

      // Unlike the list properties, a valid material narrows the query itself, so a tool whose
      // tasks exist only for other materials yields false here. Without a valid material, tasks
      // for any material pass.
      ToolTaskFilter filter = new ToolTaskFilter((ToolClass)theToolInstance.ToolClass);
      filter.Merge(new ToolTaskFilter(mLC.Pritalio.SpindleMotorType));
      if (Material.IsValid(materialToFind))
      {
        filter.Merge(new ToolTaskFilter(materialToFind));
      }

      toolTasks = toolDataHandler.GetFilteredToolTasks(filter);
      using (IEnumerator<ToolTask> etor = toolTasks.GetEnumerator())
      {
        while (etor.MoveNext())
        {
          ToolTask kvp = etor.Current;
          if (mLC.Pritalio.ToolController.IsToolTaskValidForMachine(kvp))
          {
            validTasks.Add(kvp);
          }
        }
      }

      // True when at least one filtered task is accepted by the tool controller for this machine.
      ret = System.Linq.Enumerable.Count<ToolTask>(validTasks) > 0;

      return ret;
    } //HasValidToolTask

    #endregion
  }
}
