/*
 * Answers tool questions for a machining job on a machine with an optional tool magazine: which
 * library tools the job's toolpaths use, how long each tool lasts on the current material and
 * spindle, how much life is left in the magazine or library, and which tool instance should be
 * used next. The material comes from an explicit override or a default chosen by machine type. It
 * feeds the tool task lookup that gives each tool's maximum life, and the remaining-life and check
 * methods scale their results by that value. Almost all data is read through the global UI
 * controller singleton. This object keeps only the material override, a per-tool length table that
 * each check call clears and refills, and the verification and selection state. Magazine spots are
 * indexed from 1 up to and including the magazine count.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;

using GALDELIO.Core.IContracts;

using GALDELIO.Core.Utility;

using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.ToolLibrary.Enumerations;
using GALDELIO.Core.OCC.Common;

using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.IContracts.Enumerations.Mode;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;

using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.UI.View3D;

using GALDELIO.CPro2DBase.UI;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Pritalio.Machines.ToolControlling;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.Auxiliaries;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.Machines.Common;
using GALDELIO.Core.UI.Common;

namespace GALDELIO.Pritalio.UI
{
   public class MachineProcessTools
   {
      #region Private definitions

      /// <summary>
      /// Keys of the dictionaries returned by the two check methods. Each key maps to the tool
      /// names that ended in that state.
      /// </summary>
      public enum ElementProcessStatus { AllIsOk, NotEnoughLifetime, NoToolInMagazine, NoToolInLibrary }
      /// <summary>
      /// Total process length per tool class for the most recent check call. Both check methods
      /// clear and refill it, so its contents only describe the last call. It is compared directly
      /// against the remaining life of each tool.
      /// </summary>
      private Dictionary<ToolClass, double> myTotalCycleOfTool = null;
      /// <summary>
      /// Explicit material override. While it holds a valid material, ActualMaterial returns it
      /// instead of a machine-type default.
      /// </summary>
      private Material myActualMaterial = null;
      #endregion

      #region Public properties

      public bool IgnoreToolLifeTime { get; set; }

      /// <summary>
      /// True only when the machine controller, the machine object and its tool controller are all
      /// present. GetToolInstancesOfToolpath checks this before it walks the magazine.
      /// </summary>
      private bool isToolControllerOK
      {
         get
         {
            if (UILogicController.InstanceRP.MachineController == null)
               return false;
            if (UILogicController.InstanceRP.MachineControllerPritalio.Pritalio == null)
               return false;
            if (UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.ToolController == null)
               return false;
            return true;
         }
      }
      #endregion

      /// <summary>
      /// The dictionary is created here because both check methods call Clear on it before filling
      /// it.
      /// </summary>
      public MachineProcessTools()
      {
         myTotalCycleOfTool = new Dictionary<ToolClass, double>();
      }

      #region Private functions
      /// <summary>
      /// True when the machine has a head and that head reports a laser head as available. With no
      /// machine controller or no head it returns false, and ActualMaterial moves on to the plain
      /// default.
      /// </summary>
      private bool needsLaserMaterialAsDefault()
      {
         PritalioController pritalio = null;

         if (UILogicController.InstanceRP.MachineControllerPritalio != null)
            pritalio = UILogicController.InstanceRP.MachineControllerPritalio.Pritalio;
         if (pritalio == null || pritalio.Head == null)
            return false;
         if (pritalio.Head.IsHeadAvailableForMachine(HeadTypes.Laser))
            return true;
         return false;
      }
      /// <summary>
      /// True for the VectorWeld and VectorCut machine types, which then default to the welding
      /// material. Without a head it returns false even for those types.
      /// </summary>
      private bool needsWeldingMaterialAsDefault()
      {
         PritalioController pritalio = null;

         if(UILogicController.InstanceRP.MachineControllerPritalio != null)
            pritalio = UILogicController.InstanceRP.MachineControllerPritalio.Pritalio;

         if (pritalio == null || pritalio.Head == null)
            return false;
         if (pritalio.MachineType == PritalioTypes.VectorWeld)
            return true;
         if (pritalio.MachineType == PritalioTypes.VectorCut)
            return true;
         return false;
      }
      /// <summary>
      /// Material named by the 3D settings, used as the default on machines with a laser head.
      /// </summary>
      private Material defaultLaserMaterial
      {
         get
         {
            Material material = UILogicController.InstanceRP.ToolLibrary.ToolDataHandler.FindMaterial(Common.Machines.Constants.NewSettings3D.config_3d_material_name);
            // When the configured material is not in the library, this falls back to the default
            // material.
            return (material == null) ? defaultMaterial : material;
         }
      }
      /// <summary>
      /// Material named by the welding settings, used as the default on welding and cutting
      /// machines. When the library lacks it, the general default applies instead.
      /// </summary>
      private Material defaultWeldingMaterial
      {
         get
         {
            Material material = UILogicController.InstanceRP.ToolLibrary.ToolDataHandler.FindMaterial(Common.Machines.Constants.NewSettings3D.config_weld_material_name);
            return (material == null) ? defaultMaterial : material;
         }
      }
      /// <summary>
      /// Tries PRESSPAN first and then FR4. If the library has neither, the result is null. Callers
      /// such as MaxLifeTimeOfTool then reject it through Material.IsValid.
      /// </summary>
      private Material defaultMaterial
      {
         get
         {
            // PRESSPAN is no material of the tool library (024 knows no GUID for it): the process
            // material is then FR4, as connecting sets it when none is set.
            return UILogicController.InstanceRP.ToolLibrary.ToolDataHandler.FindMaterial(StandardMaterials.PRESSPAN)
               ?? UILogicController.InstanceRP.ToolLibrary.ToolDataHandler.FindMaterial(StandardMaterials.FR4);
         }
      }
      #endregion

      #region Public functions

      /// <summary>
      /// The order matters because VectorCut machines can also carry a laser head. Checking welding
      /// first gives them the welding material rather than the laser material.
      /// </summary>
      public Material ActualMaterial
      {
         get
         {
            // An explicitly set valid material wins. Otherwise welding and cutting machines come
            // first, then machines with a laser head, then the default material (PRESSPAN, else FR4).
            if (Material.IsValid(myActualMaterial))
               return myActualMaterial;
            if (needsWeldingMaterialAsDefault())
               return defaultWeldingMaterial;
            if (needsLaserMaterialAsDefault())
               return defaultLaserMaterial;
            return defaultMaterial;
         }
         // Storing null or an invalid material does not block anything. The getter simply falls
         // back to the machine-type default again.
         set { myActualMaterial = value; }
      }
      /// <summary>
      /// Estimated number of tool pieces per tool of the whole job, in the order the tool
      /// dictionary enumerates its values. Passing null uses every toolpath of the phases returned
      /// by GetPhases(true).
      /// </summary>
      public IList<int> AmountOfTools
      {
         get
         {
            Dictionary<int, ToolDescriptorObject> toolList = GetProcessingToolsForToolpaths(null);
            IList<int> amountTable = new List<int>(toolList.Count);
            double processCycleOfTool, toolMaxLifetime, amountOfTools;

            foreach (ToolDescriptorObject tool in toolList.Values)
            {
               processCycleOfTool = UILogicController.InstanceRP.ProcessDatas.ProcessCycleOfTool(tool.ClassID, null);
               toolMaxLifetime = this.MaxLifeTimeOfTool(tool);

               // The added 0.5 together with away-from-zero rounding rounds the quotient up. For
               // example, a cycle of 2.3 with a life of 1.0 gives 2.8, which rounds to 3 pieces.
               amountOfTools = Math.Round(processCycleOfTool / toolMaxLifetime + 0.5, MidpointRounding.AwayFromZero);
               // When the life is unknown (-1), the quotient turns negative. A cycle of 2.0 gives
               // -2 + 0.5 = -1.5, which rounds to -2, so the entry is reported as -1.
               if(amountOfTools <= 0)
                  amountOfTools = -1;

               amountTable.Add((int)amountOfTools);
            }
            return amountTable;
         }
      }
      /// <summary>
      /// Liefert die maximalen Standtzeit des angegebenen Werkzeuges zurück.
      /// </summary>
      /// <param name="theTool"></param>
      /// <returns></returns>
      public double MaxLifeTimeOfTool(ToolDescriptorObject theTool)
      {
         // The tasks are filtered by ActualMaterial, spindle motor type, availability and enabled
         // state, and then by the machine's task check. The first remaining task's MaxLifeCycle is
         // the answer, or -1 if none remains.
         IList<ToolTask> allToolTasks = getToolTasksOfProcess(theTool);

         if (allToolTasks.Count > 0)
            return allToolTasks[0].MaxLifeCycle;
         return -1;
      }
      /// <summary>
      /// Liefert die maximalen Standtzeit des übergebenen Werkzeugs zurück.
      /// </summary>
      /// <param name="theTool"></param>
      /// <returns></returns>
      public double MaxLifeTimeOfTool(ToolClass theTool)
      {
         // The machine controller property is read before the null checks below, so those checks
         // only guard the library and the machine object itself.
         GALDELIOToolLibrary theToolLibrary = UILogicController.InstanceRP.ToolLibrary;
         PritalioController pritalioController = UILogicController.InstanceRP.MachineControllerPritalio.Pritalio;

         if (theToolLibrary == null)
            return -1;
         if (theToolLibrary.ToolDataHandler == null)
            return -1;
         if (pritalioController == null || !ToolClass.IsValid(theTool) || !Material.IsValid(ActualMaterial))
            return -1;

         // Same idea as the descriptor overload, but without the availability and enabled filters.
         // This overload can therefore find a life value for tasks that the other overload skips.
         ToolTaskFilter toolTaskFilter = new ToolTaskFilter(theTool, ActualMaterial);
         toolTaskFilter.CombineWith(new ToolTaskFilter(pritalioController.SpindleMotorType));

         IEnumerable <ToolTask> allToolTasksFiltered = theToolLibrary.ToolDataHandler.GetFilteredToolTasks(toolTaskFilter);

         List<ToolTask> allToolTasks = new List<ToolTask>();
         foreach (ToolTask task in allToolTasksFiltered)
         {
            // Tasks are only screened by the machine when a tool controller exists. Without one,
            // every filtered task counts.
            if (pritalioController.ToolController != null && !pritalioController.ToolController.IsToolTaskValidForMachine(task))
               continue;
            allToolTasks.Add(task);
         }
         if (allToolTasks.Count > 0)
            return allToolTasks.First().MaxLifeCycle;
         else
            return -1;
      }
      /// <summary>
      /// Liefert die komplette Restlaufzeit für ein best. Werkzeug im Magazin zurück. Sobald ein angefangenes Werkzeug vorhanden ist, so ist die Restlaufzeit ein Bruchteil der maximalen Laufzeit.
      /// </summary>
      /// <param name="theTool"></param>
      /// <returns></returns>
      public double RemainLifeTimeInMagazine(ToolClass theTool)
      {
         // Computed first so that an unknown life ends the method with -1 before the magazine is
         // read.
         double toolLifetime = MaxLifeTimeOfTool(theTool);

         if(toolLifetime < 0)
             return -1;

         PritalioController pritalioController = UILogicController.InstanceRP.MachineControllerPritalio.Pritalio;
         if(pritalioController == null || pritalioController.ToolController == null)
            return -1;

         ToolHolderMagazine toolMagazine = pritalioController.ToolController.ToolHolderMagazine;
         if(toolMagazine == null)
            return -1;

         // A magazine with one position or none is treated as having no magazine.
         if (toolMagazine.MaxToolPositions <= 1)
            return -1;

         // Starts at -1 so that "no matching spot" stays negative. The first matching spot lifts
         // it to 0, and each further match adds its unused fraction.
         double remainLifetime = -1.0;

         for (int i = 1; i <= toolMagazine.Count; i++)
         {
            if (theTool.ClassID != toolMagazine[i].ToolType_ClassId)
               continue;

            remainLifetime = Math.Max(0.0, remainLifetime);

            // Worn-out spots with a cycle of 1.0 or more add nothing. For example, spots at 0.25
            // and 1.0 with a life of 10 give (0.75 + 0) * 10 = 7.5.
            if (toolMagazine[i].PresentCycle < 1.0)
               remainLifetime += 1.0 - toolMagazine[i].PresentCycle;
         }
         // If no spot matched, this gives -toolLifetime, which is still negative.
         // CheckProcessStatus reads that as NoToolInMagazine.
         remainLifetime *= toolLifetime;
        
         return remainLifetime;
      }
      /// <summary>
      /// Liefert die komplette Restlaufzeit für ein best. Werkzeug im Werkzeugdispenser zurück.
      /// </summary>
      /// <param name="theTool"></param>
      /// <returns></returns>
      public double RemainLifeTimeInToolLibrary(ToolClass theTool)
      {
         // Library counterpart of RemainLifeTimeInMagazine, used by the checks when the machine
         // has no automatic tool exchange.
         double lifeOfTool = MaxLifeTimeOfTool(theTool);

         if(lifeOfTool < 0)
            return -1;

         double totalLifeOfTool = -1;

         GALDELIOToolLibrary toolLibrary = UILogicController.InstanceRP.ToolLibrary;

         foreach (ToolInstance tool in toolLibrary.ToolDataHandler.FindToolInstancesByClass(theTool))
         {
            // The first instance lifts the -1 start to 0 even when that instance is expired. So a
            // class whose instances are all expired yields 0, while a class with no instances
            // stays negative.
            totalLifeOfTool = Math.Max(0.0, totalLifeOfTool);
            if(tool.IsExpired)
               continue;
            // Remaining fractions add up across instances. For example, instances at 0.5 and 0.3
            // with a life of 100 give 0.8 * 100 = 80.
            totalLifeOfTool += tool.RemainLifeCycle;
         }
         totalLifeOfTool *= lifeOfTool;
         return totalLifeOfTool;
      }
      /// <summary>
      /// Liefert den enumerierwert zurück, wenn alle Werkzeuge, die für die übergebenen Toolpathe
      /// Notwendig sind im Magazin liegen.
      /// </summary>
      /// <param name="theToolpathIds">Die Ids der Toolpathe die benutzt werden sollen.</param>
      /// <returns></returns>
      public TripleState AreAllToolsInMagazine(IList<int> theToolpathIds)
      {
         // With no tool controller, or a magazine of at most one position, the check cannot fail
         // and returns Ok.
         PritalioController pritalio = UILogicController.InstanceRP.MachineControllerPritalio.Pritalio;
         if (pritalio == null || pritalio.ToolController == null)
            return TripleState.Ok;
         ToolHolderMagazine holderMagazine = pritalio.ToolController.ToolHolderMagazine;
         if (holderMagazine == null || holderMagazine.MaxToolPositions <= 1)
            return TripleState.Ok;

         int toolsInMagazine = 0;
         // Stops at the first tool missing from the magazine, so which tool triggers the result
         // depends on the dictionary's enumeration order.
         Dictionary<int, ToolDescriptorObject> toolsInProcess = GetProcessingToolsForToolpaths(theToolpathIds);
         foreach (ToolDescriptorObject tool in toolsInProcess.Values)
         {
            if (OperationToolMagazin.GetCountOfToolsInMagazine(tool) <= 0)
            {
               // RealyNotOk means the job needs more tools than the magazine has positions and
               // some tools are already loaded. For example, with 5 tools and 4 positions, if the
               // third tool is missing after two are found, the result is RealyNotOk. Missing the
               // very first tool gives NotOk.
               if(toolsInProcess.Count > holderMagazine.MaxToolPositions && toolsInMagazine > 0)
                  return TripleState.RealyNotOk;
               else
                  return TripleState.NotOk;
            }
            toolsInMagazine++;
         }
         return TripleState.Ok;
      }
      /// <summary>
      /// Überprüft, ob die Anzahl der Werkzeuge im Magazin mit der benötigten Standzeit Übereinstimmt.
      /// <param name="theToolpathIds">Die Toolpathe, welche gefertigt werden sollen.</param>
      /// </summary>
      public bool IsToolsLifetimeOK(IList<int> theToolpathIds)
      {
         // Every tool is checked, even after one fails, so each failing tool posts its own message
         // through IsToolLifeTimeOK.
         bool isToolLifetimRestOK = true;

         Dictionary<int, ToolDescriptorObject> theTools = this.GetProcessingToolsForToolpaths(theToolpathIds);
         foreach (ToolDescriptorObject tool in theTools.Values)
         {
            TripleState checkState = IsToolLifeTimeOK(tool, theToolpathIds);
            // NotOk and RealyNotOk (missing tool or unknown lifetime) both clear the flag.
            if (checkState == TripleState.NotOk || checkState == TripleState.RealyNotOk)
               isToolLifetimRestOK = false;
         }
         return isToolLifetimRestOK;
      }
      /// <summary>
      /// Überprüft, ob die Anzahl der Werkzeuge im Magazin mit der benötigten Standzeit Übereinstimmt.
      /// <param name="theTool">Welcher Leiterplattentyp gefertigt wird.</param>
      /// </summary>
      public TripleState IsToolLifeTimeOK(ToolDescriptorObject theTool, IList<int> theToolpathIds)
      {
         // Without a magazine, and for FSB and laser tools, no magazine life check applies, so the
         // result is Ok.
         if (!OperationToolMagazin.HasMagazin)
            return TripleState.Ok;

         if (theTool.LibraryTool.Type == ToolType.FSB_PCB || theTool.LibraryTool.Type.IsLaserTool())
            return TripleState.Ok;

         // A count of zero posts a warning and gives RealyNotOk. Only the exact value 0 takes this
         // path.
         int actualCountOfTools = OperationToolMagazin.GetCountOfToolsInMagazine(theTool);
         if (actualCountOfTools == 0)
         {
            string message = TranslationController.format("Werkzeug \"{0}\" ist nicht im Magazin!", typeof(MachineProcessTools), theTool.Name);
            GALDELIO.Core.UI.UILogicController.MessageController.AddMessage(MSG_TYPE.RPWarning, message);
            return TripleState.RealyNotOk;
         }
         // The needed cycle of this tool for the given toolpaths, in the same units as the maximum
         // life it is compared with below.
         double countOfNeededTools = UILogicController.InstanceRP.ProcessDatas.ProcessCycleOfTool(theTool.ClassID, theToolpathIds);
         double actualCycle = OperationToolMagazin.GetActualCycleOfToolsInMagazine(theTool);
         double toolMaxLiftime = MaxLifeTimeOfTool(theTool);
         if (toolMaxLiftime < 0)
         {
            string message = TranslationController.format("Von Werkzeug \"{0}\" ist die Standzeit unbekannt.", typeof(MachineProcessTools), theTool.Name);
            GALDELIO.Core.UI.UILogicController.MessageController.AddMessage(MSG_TYPE.RPError, message);
            return TripleState.RealyNotOk;
         }
         // Available life is the tool count times the maximum life, minus the already used cycle
         // times the maximum life. For example, 3 tools, a used cycle of 0.5 and a life of 100
         // give 300 - 50 = 250, so a need of 260 yields NotOk.
         if ((actualCountOfTools * toolMaxLiftime - actualCycle * toolMaxLiftime) < countOfNeededTools)
         {
            string message = TranslationController.format("Von Werkzeug \"{0}\" ist die Standzeit zu gering.", typeof(MachineProcessTools), theTool.Name);
            GALDELIO.Core.UI.UILogicController.MessageController.AddMessage(MSG_TYPE.RPError, message);
            return TripleState.NotOk;
         }
         return TripleState.Ok;
      }
      /// <summary>
      /// With no phases given, it uses the phases from GetPhases(true). The tool sets of all phases
      /// are merged by tool id, so a tool used in several phases appears once, holding the value
      /// from the last phase that had it.
      /// </summary>
      public Dictionary<int, ToolDescriptorObject> GetProcessingTools(IList<PhaseDescriptorObject> thePhases, PhaseDescriptorObject theStartPhase, ProcessTask theTask)
      {
         PhaseModel phaseModel = UILogicController.InstanceRP.ProcessDatas.PhaseModel;

         Dictionary<int, ToolDescriptorObject> toolsToProcess = new Dictionary<int, ToolDescriptorObject>();

         if (thePhases == null || thePhases.Count < 1)
            thePhases = phaseModel.GetPhases(true);
         foreach (PhaseDescriptorObject phase in thePhases)
         {
            IList<int> toolpathIDs = phaseModel.GetToolpaths(phase.ID);
            if (toolpathIDs != null && toolpathIDs.Count > 0)
            {
               Dictionary<int, ToolDescriptorObject> toolsOfToolpaths = GetProcessingToolsForToolpaths(toolpathIDs);
               foreach (KeyValuePair<int, ToolDescriptorObject> toolOfToolpath in toolsOfToolpaths)
               {
                  toolsToProcess[toolOfToolpath.Key] = toolOfToolpath.Value;
               }
            }
         }
         return toolsToProcess;
      }
      /// <summary>
      /// Liefert die im Prozess benutzen Werkzeuge für die übergebenen Toolpaths zurück
      /// </summary>
      /// <param name="theToolpathIds"></param>
      /// <returns></returns>
      public Dictionary<int, ToolDescriptorObject> GetProcessingToolsForToolpaths(IList<int> theToolpathIds)
      {
         // The result maps tool model ids to descriptors. It holds only library tools that the
         // given toolpaths use, plus any pure virtual tools.
         ToolModel toolModel = UILogicController.InstanceRP.ProcessDatas.ToolModel;
         PhaseModel phaseModel = UILogicController.InstanceRP.ProcessDatas.PhaseModel;
         ToolpathModel toolpathModel = UILogicController.InstanceRP.ProcessDatas.ToolpathModel;

         IList<ToolDescriptorObject> allTools = toolModel.Tools(OperationTools.LibraryTools);
         //all tools with the guid and its tool are needed
         Dictionary<int, ToolDescriptorObject> allToolsInModel = new Dictionary<int, ToolDescriptorObject>();
         foreach (ToolDescriptorObject tool in allTools)
         {
            if (tool.LibraryTool.Type != ToolType.FSB_PCB)//tool must not be a fsb
            {
               // The descriptor's Name is overwritten with the library tool's name. Every caller
               // that shows tool.Name later therefore sees the library name.
               tool.Name = tool.LibraryTool.Name;
               allToolsInModel[tool.ID] = tool;
            }
         }
         Dictionary<int, ToolDescriptorObject> processingTools = new Dictionary<int, ToolDescriptorObject>();

         // Null or empty input means the whole job: the toolpaths of every phase from
         // GetPhases(true), in phase order.
         if (theToolpathIds == null || theToolpathIds.Count < 1)
         {
            theToolpathIds = new List<int>();
            IList<PhaseDescriptorObject> thePhases = phaseModel.GetPhases(true);
            foreach (PhaseDescriptorObject phase in thePhases)
            {
               IList<int> toolpathIDs = phaseModel.GetToolpaths(phase.ID);
               foreach (int id in toolpathIDs)
               {
                  theToolpathIds.Add(id);
               }
            }
         }
         foreach (int toolpathId in theToolpathIds)
         {
            int toolId = toolpathModel.GetTool(toolpathId);
            // Toolpaths whose tool is not in the filtered set, such as FSB tools, non-library
            // tools or tool id -1, add nothing.
            if (allToolsInModel.ContainsKey(toolId))
            {
               processingTools[toolId] = allToolsInModel[toolId];
            }
         }
         OperationTools operationtools = OperationTools.GetInstance();
         // Pure virtual tools are added whatever toolpaths were asked for, and they replace any
         // entry with the same id.
         if (operationtools != null && operationtools.PureVirtualToolsExist())
         {
            foreach(ToolDescriptorObject tool in operationtools.PureVirtualTools())
            {
               processingTools[tool.ID] = tool;
            }
         }
         return processingTools;
      }
      /// <summary>
      /// Liefert das in diesem Prozess benutzte Werkzeug für den übergebenen Toolpath zurück.
      /// </summary>
      /// <param name="theToolpathID"></param>
      /// <returns></returns>
      public ToolDescriptorObject GetProcessingToolForToolpath(int theToolpathID)
      {
         // Wraps the single id in a list so that the shared lookup with its FSB and library
         // filtering applies to it.
         IList<int> theIDs = new List<int>();
         theIDs.Add(theToolpathID);
         Dictionary<int, ToolDescriptorObject> toolDescrList = GetProcessingToolsForToolpaths(theIDs);

         if (toolDescrList.Count <= 0)
            return null;

         // Returns whichever entry the dictionary enumerates first, or null when the toolpath's
         // tool was filtered out.
         foreach (ToolDescriptorObject descr in toolDescrList.Values)
         {
            return descr;
         }
         return null;
      }
      /// <summary>
      /// Lifert alle Werkzeuginstanzen zurück, die für einen Toolpath benutzt werden.
      /// </summary>
      /// <param name="theToolpathID"></param>
      /// <returns></returns>
      public IList<ToolInstance> GetToolInstancesOfToolpath(int theToolpathID)
      {
         IList<ToolInstance> toolList = new List<ToolInstance>();
         ToolDescriptorObject desrObj = GetProcessingToolForToolpath(theToolpathID);
         // Needs a tool for the toolpath, a complete controller chain and a magazine. Otherwise
         // the returned list is empty rather than null.
         if (desrObj != null && isToolControllerOK && OperationToolMagazin.HasMagazin)
         {
            PritalioController pritalioController = UILogicController.InstanceRP.MachineControllerPritalio.Pritalio;
            GALDELIOToolLibrary toolLibrary = UILogicController.InstanceRP.ToolLibrary;
            // Spots are 1-based, so the loop runs up to and including Count. Empty spots give null
            // and are skipped.
            for (int spotIndex = 1; spotIndex <= pritalioController.ToolController.ToolHolderMagazine.Count; spotIndex++)
            {
               ToolInstance toolInstance = OperationToolMagazin.GetIToolFromSpot(spotIndex, pritalioController, null, toolLibrary);
               if (toolInstance == null)
                  continue;

               //find tool instance of tool spot
               if (desrObj.ClassID == toolInstance.ToolClass.ClassID)
               {
                  toolList.Add(toolInstance);
               }
            }
         }
         return toolList;
      }
      /// <summary>
      /// Builds a class filter holding just the one tool type and copies the library's lazy result
      /// into a list.
      /// </summary>
      public IList<ToolClass> GetAllToolClasses(ToolType theType)
      {
         ToolClassFilter classFilter = new ToolClassFilter();
         classFilter.ToolTypeList = new List<ToolType>();
         classFilter.ToolTypeList.Add(theType);

         IEnumerable<ToolClass> classList = UILogicController.InstanceRP.ToolLibrary.ToolDataHandler.GetFilteredToolClasses(classFilter);
         return new List<ToolClass>(classList);
      }
      /// <summary>
      /// Collects the instances of every class of the type, in class order. Classes whose instance
      /// lookup returns null add nothing.
      /// </summary>
      public IList<ToolInstance> GetAllToolInstances(ToolType theType)
      {
         GALDELIOToolLibrary theLibrary = UILogicController.InstanceRP.ToolLibrary;
         List<ToolInstance> toolList = new List<ToolInstance>();
         foreach (ToolClass toolClass in GetAllToolClasses(theType))
         {
            List<ToolInstance> toolInstances = theLibrary.ToolDataHandler.FindToolInstancesByClass(toolClass);
            if (toolInstances != null)
            {
               toolList.AddRange(toolInstances);
            }
         }
         return toolList;
      }
      /// <summary>
      /// Liefert alle Werkzeuge eines best. Typs, deren Platz im Magazin liegt.
      /// Befindet sich eine Werkzeuginstanz in einem Magazinplatz, so wird nur dies auch zurückgeliefert.
      /// </summary>
      /// <param name="theType"></param>
      /// <returns></returns>
      public IList<ToolInstance> GetAllToolInstancesOfSpots(ToolType theType)
      {
         IList<ToolInstance> toolList = new List<ToolInstance>();
         IList<ToolInstance> allToolInstances = GetAllToolInstances(theType);
         foreach (ToolInstance instance in allToolInstances)
         {
            // GetSpotOfToolInstance returns 1 or more for a found spot and -1 otherwise, so this
            // keeps only instances that sit in the magazine.
            if (GetSpotOfToolInstance(instance) >= 0)
               toolList.Add(instance);
         }
         return toolList;
      }
      /// <summary>
      /// Finds the first 1-based spot whose instance has the same GUID as the given one, or -1. It
      /// reads the tool controller and magazine without null checks, so a magazine must exist.
      /// </summary>
      public int GetSpotOfToolInstance(ToolInstance theTool)
      {
         // Get the spots at the machine
         PritalioController pritalio = UILogicController.InstanceRP.MachineControllerPritalio.Pritalio;
         // Get the toollibrary
         GALDELIOToolLibrary lib = UILogicController.InstanceRP.ToolLibrary;

         for (int i = 1; i <= pritalio.ToolController.ToolHolderMagazine.Count; i++)
         {
            ToolInstance toolInstance = OperationToolMagazin.GetIToolFromSpot(i, pritalio, null, lib);
            // If we found the toolinstance
            if (toolInstance == null)
               continue;
            if (theTool.GUID == toolInstance.GUID)
               return i;
         }
         return -1;
      }
      /// <summary>
      /// Überprüft, ob die Werkzeuge für die übergebenen ToolpathIds im Magazin liegen.
      /// Diese Überprüfung liefert ein Dictionary von notwendigen Messages zurück.
      /// </summary>
      /// <param name="theToolpathIds"></param>
      /// <returns></returns>
      public Dictionary<ElementProcessStatus, List<string>> CheckProcessStatusOfToolpaths(IList<int> theToolpathIds)
      {
         // Groups tool names by check status for the given toolpaths. Null or empty input means
         // all toolpaths of all phases from GetPhases(true).
         Dictionary<ElementProcessStatus, List<string>> result = new Dictionary<ElementProcessStatus, List<string>>();
         ToolModel toolModel = UILogicController.InstanceRP.ProcessDatas.ToolModel;
         PhaseModel phaseModel = UILogicController.InstanceRP.ProcessDatas.PhaseModel;
         ToolpathModel toolpathModel = UILogicController.InstanceRP.ProcessDatas.ToolpathModel;

         if (theToolpathIds == null || theToolpathIds.Count == 0)
         {
            theToolpathIds = new List<int>();
            IList<PhaseDescriptorObject> theExecPhases = phaseModel.GetPhases(true);
            foreach (PhaseDescriptorObject thePhase in theExecPhases)
            {
               IList<int> toolpathIds = phaseModel.GetToolpaths(thePhase.ID);
               foreach (int toolpathId in toolpathIds)
               {
                  theToolpathIds.Add(toolpathId);
               }
            }
         }
         GALDELIOToolLibrary toolLibrary = UILogicController.InstanceRP.ToolLibrary;
         ToolDataHandler toolDataHandler = toolLibrary.ToolDataHandler;
         PritalioController pritalio = UILogicController.InstanceRP.MachineControllerPritalio.Pritalio;

         // Clearing here makes the table hold only this call's totals. A call to the element
         // variant would replace them.
         myTotalCycleOfTool.Clear();
         foreach (int toolpathID in theToolpathIds)
         {
            int toolID = toolpathModel.GetTool(toolpathID);
            // Toolpaths without a tool (id -1) produce no entry at all, not even NoToolInLibrary.
            if (toolID != -1)
            {
               string toolGUID = toolModel.GetClassID(toolID);
               ToolClass theTool = toolDataHandler.FindToolClass(toolGUID);
               if (ToolClass.IsValid(theTool))
               {
                  if (!myTotalCycleOfTool.ContainsKey(theTool))
                     myTotalCycleOfTool.Add(theTool, 0.0);
                  // Lengths of all toolpaths that use the same class add up. For example, two
                  // toolpaths of 4 and 5 give a total of 9 for that class.
                  myTotalCycleOfTool[theTool] = myTotalCycleOfTool[theTool] + UILogicController.InstanceRP.ProcessDatas.GetToolpathProcessLenght(toolpathID);
               }
               else
               {
                  // Unknown classes are reported by the model object's name. An empty name becomes
                  // the translated placeholder in updateCheckResult.
                  string toolName = toolModel.Document.GetObjectName(toolID);
                  updateCheckResult(result, ElementProcessStatus.NoToolInLibrary, toolName);
               }
            }
         }
         // Check for each significant tool
         foreach (ToolClass theTool in myTotalCycleOfTool.Keys)
         {
            double remainLifeTime = -1.0;
            // With automatic tool exchange, life is counted only in the magazine; otherwise it is
            // counted across all library instances.
            if (pritalio.HasAutoToolExchange)
               remainLifeTime = RemainLifeTimeInMagazine(theTool);
            else
               remainLifeTime = RemainLifeTimeInToolLibrary(theTool);
            // On VectorCut and VectorWeld machines the remaining life is fixed at 1.0. These tools
            // never count as missing, but a non-laser tool with a total above 1.0 still ends up
            // under NotEnoughLifetime.
            if (pritalio.MachineType == PritalioTypes.VectorCut || pritalio.MachineType == PritalioTypes.VectorWeld)
               remainLifeTime = 1.0;
            // Negative means no magazine spot or library instance, or unknown life. Each class
            // ends up under exactly one of the three statuses.
            if (remainLifeTime < 0)
            {
               updateCheckResult(result, ElementProcessStatus.NoToolInMagazine, theTool.Name);
            }
            else if (remainLifeTime < myTotalCycleOfTool[theTool] && !theTool.Type.IsLaserTool())
            {
               updateCheckResult(result, ElementProcessStatus.NotEnoughLifetime, theTool.Name);
            }
            else
            {
               updateCheckResult(result, ElementProcessStatus.AllIsOk, theTool.Name);
            }

         }
         return result;
      }
      /// <summary>
      /// Same check as CheckProcessStatusOfToolpaths, but only for the given elements of each
      /// toolpath. There is no fallback to the whole job and no fixed life for VectorCut or
      /// VectorWeld machines.
      /// </summary>
      public Dictionary<ElementProcessStatus, List<string>> CheckProcessStatusOfToolpathElements(IDictionary<int, IList<Toolpath2DElement>> theElements)
      {
         Dictionary<ElementProcessStatus, List<string>> result = new Dictionary<ElementProcessStatus, List<string>>();
         ToolModel toolModel = UILogicController.InstanceRP.ProcessDatas.ToolModel;
         PhaseModel phaseModel = UILogicController.InstanceRP.ProcessDatas.PhaseModel;
         ToolpathModel toolpathModel = UILogicController.InstanceRP.ProcessDatas.ToolpathModel;
         GALDELIOToolLibrary toolLibrary = UILogicController.InstanceRP.ToolLibrary;
         ToolDataHandler toolDataHandler = toolLibrary.ToolDataHandler;
         PritalioController pritalio = UILogicController.InstanceRP.MachineControllerPritalio.Pritalio;

         myTotalCycleOfTool.Clear();
         foreach (int toolpathID in theElements.Keys)
         {
            int toolID = toolpathModel.GetTool(toolpathID);
            if (toolID != -1)
            {
               string toolGUID = toolModel.GetClassID(toolID);
               ToolClass theTool = toolDataHandler.FindToolClass(toolGUID);
               if(ToolClass.IsValid(theTool))
               {
                  if(!myTotalCycleOfTool.ContainsKey(theTool))
                     myTotalCycleOfTool.Add(theTool, 0.0);
                  // Only the length of the listed elements of the toolpath counts, not the length
                  // of the whole toolpath.
                  myTotalCycleOfTool[theTool] = myTotalCycleOfTool[theTool] + UILogicController.InstanceRP.ProcessDatas.GetToolpathElementProcessLenght(theElements[toolpathID]);
               }
               else
               {
                  string toolName = toolModel.Document.GetObjectName(toolID);
                  updateCheckResult(result, ElementProcessStatus.NoToolInLibrary, toolName);
               }
            }
         }
         // Check for each significant tool
         foreach (ToolClass theTool in myTotalCycleOfTool.Keys)
         {
            double remainLifeTime = -1.0;
            if (pritalio.HasAutoToolExchange)
               remainLifeTime = RemainLifeTimeInMagazine(theTool);
            else
               remainLifeTime = RemainLifeTimeInToolLibrary(theTool);
            if (remainLifeTime < 0)
            {
               updateCheckResult(result, ElementProcessStatus.NoToolInMagazine, theTool.Name);
            }
            else if (remainLifeTime < myTotalCycleOfTool[theTool] && !theTool.Type.IsLaserTool())
            {
               updateCheckResult(result, ElementProcessStatus.NotEnoughLifetime, theTool.Name);
            }
            else
            {
               updateCheckResult(result, ElementProcessStatus.AllIsOk, theTool.Name);
            }

         }
         return result;
      }
      /// <summary>
      /// Creates the status list on first use and adds each name at most once per status. All
      /// unnamed tools share the single translated placeholder entry.
      /// </summary>
      private void updateCheckResult(Dictionary<ElementProcessStatus, List<string>> theResult, ElementProcessStatus theStatus, string theToolName)
      {
         if (!theResult.ContainsKey(theStatus))
            theResult.Add(theStatus, new List<string>());
         if (string.IsNullOrEmpty(theToolName))
            theToolName = TranslationController.tr("Unbekanntes Werkzeug");
         if (!theResult[theStatus].Contains(theToolName))
            theResult[theStatus].Add(theToolName);
      }

      /// <summary>
      /// Fügt das Werkzeug dem Entsprechenden Magazin hinzu.
      /// </summary>
      /// <param name="theTool"></param>
      /// <returns></returns>
      public bool InsertToolInMagazine(ToolClass theTool)
      {
         // Cover monitoring and the machine's active flag are switched off while the operator
         // handles the magazine, and restored to their saved values before returning.
         MachineLogicController machineController = UILogicController.InstanceRP.MachineControllerPritalio;
         bool autocheckState = machineController.CoverMonitoring;
         bool currentMachineState = machineController.IsMachineActive;
         machineController.CoverMonitoring = false;
         machineController.IsMachineActive = false;

         bool inserted = true;
         // A cycle of 1 asks for an instance fit for one more cycle. An invalid or expired
         // instance counts as missing, which starts the assignment loop.
         ToolInstance nextToolAtMagazin = GetNextToolInstance(theTool, 1);
         bool toolMissing = !ToolInstance.IsValid(nextToolAtMagazin) || nextToolAtMagazin.IsExpired;
         while (toolMissing)
         {
            string assignment = TranslationController.format("Werkzeug \"{0}\" im Magazin zuordnen", "GALDELIO.Pritalio.UI.MachineLogicController", theTool.Name);
            // Each round runs the magazine assignment and then syncs the tool controller with the
            // library, so that the re-check below sees the new assignment.
            OperationToolMagazin.ExecuteToolMagazineAssignment(assignment);
            machineController.Pritalio.ToolController.SyncWithToolLibrary();

            nextToolAtMagazin = GetNextToolInstance(theTool, 1);
            toolMissing = !ToolInstance.IsValid(nextToolAtMagazin) || nextToolAtMagazin.IsExpired;
            if (!toolMissing)
               break;

            string headline = TranslationController.tr("Werkzeug ins Magazin einlegen", this);
            string question = TranslationController.format("Bitte legen Sie ein {0} Werkzeug in das Magazin.", this, theTool.Name);

            // Retry repeats the assignment, while Cancel ends the loop with false. The loop only
            // exits with true once a valid, non-expired instance is found.
            DialogResult result = CProMessageBox.ShowDialog(headline, question, MessageBoxButtons.RetryCancel, MessageBoxIcon.Question);
            if (result == DialogResult.Cancel)
            {
               inserted = false;
               break;
            }
         }

         machineController.CoverMonitoring = autocheckState;
         machineController.IsMachineActive = currentMachineState;
         return inserted;
      }
      /// <summary>
      /// Liefert das Werkzeug zurück, bei dem zuerst ein Tausch bzw. das Nachschleifen im normalem Fall notwendig ist.
      /// </summary>
      /// <param name="theToolClass"></param>
      /// <returns></returns>
      public ToolInstance GetOldestSutableToolInstance(ToolClass theToolClass, double theCycleToDo)
      {
         // FSB and laser tools use the first library instance. Otherwise the magazine is searched
         // when there is one, and the library when there is not.
         if (theToolClass.Type == ToolType.FSB_PCB ||
             theToolClass.Type.IsLaserTool())
            return getOldestDispenserTool(theToolClass);
         if(OperationToolMagazin.HasMagazin)
            return getOldestToolInstanceInMagazin(theToolClass, theCycleToDo);
         return getOldestToolInstanceInLibrary(theToolClass);
      }
      /// <summary>
      /// Liefert das, am längsten im Magazin eingesetze Werkzeug zurück.
      /// </summary>
      /// <param name="theToolClass"></param>
      /// <returns></returns>
      private ToolInstance getOldestToolInstanceInMagazin(ToolClass theToolClass, double theCycleToDo)
      {
         PritalioController pritalioController = UILogicController.InstanceRP.MachineControllerPritalio.Pritalio;
         ToolDataHandler toolDataHandler = UILogicController.InstanceRP.ToolLibrary.ToolDataHandler;

         ToolInstance oldestToolInstance = null;
         // The loaded tool is the starting candidate when it belongs to this class, so it is
         // returned if no better spot is found.
         ToolInstance toolInstance = pritalioController.ToolController.CurrentlyLoadedTool;
         List<int> spotOfToolClass = null;
         bool isToolInMagazine;

         if (ToolInstance.IsValid(toolInstance) && toolInstance.ToolClass.IsEqual(theToolClass))
            oldestToolInstance = toolInstance;

         // Without a valid machine task for the class, the magazine is not searched and the loaded
         // tool, or null, is returned.
         ToolTask requiredTask = FindMachineToolTask(theToolClass);
         if (!ToolTask.IsValid(requiredTask))
            return oldestToolInstance;

         if (!OperationToolMagazin.HasMagazin)
            return oldestToolInstance;

         pritalioController.ToolController.GetToolHolderSpotsWithTool(theToolClass, out isToolInMagazine, out spotOfToolClass);
         if(spotOfToolClass == null)
            return oldestToolInstance;
         
         if (spotOfToolClass.Count <= 0)
            return oldestToolInstance;

         foreach(int spotNumber in spotOfToolClass)
         {
            toolInstance = toolDataHandler.FindToolInstancesByGUID((string)pritalioController.ToolController.ToolHolderMagazine[spotNumber].ToolInstance_GUID);
            if(!ToolInstance.IsValid(toolInstance))
               continue;
            // The first valid instance becomes the candidate even if it is expired. Later expired
            // instances never replace the candidate.
            if(oldestToolInstance == null)
            {
               oldestToolInstance = toolInstance; 
               continue;
            }
            if(toolInstance.IsExpired)
               continue;
            // Any non-expired instance replaces an expired candidate. Among non-expired ones, the
            // lower RemainLifeCycle wins. For example, a loaded tool at 0.4 and a spot at 0.2 give
            // the spot's instance.
            if(oldestToolInstance.IsExpired)
            {
               oldestToolInstance = toolInstance;
               continue;
            }
            if(toolInstance.RemainLifeCycle < oldestToolInstance.RemainLifeCycle)
            {
               oldestToolInstance = toolInstance; 
            }
         }
         return oldestToolInstance;
      }
      /// <summary>
      /// Liefert das, am längsten im Werkzeugdispenser eingesetze Werkzeug zurück.
      /// </summary>
      /// <param name="theToolClass"></param>
      /// <returns></returns>
      private ToolInstance getOldestToolInstanceInLibrary(ToolClass theToolClass)
      {
         ToolInstance oldestToolInstance = null;

         ToolDataHandler toolDataHandler = UILogicController.InstanceRP.ToolLibrary.ToolDataHandler;
         IList<ToolInstance> allToolInstances = toolDataHandler.FindToolInstancesByClass(theToolClass);


         if (allToolInstances != null)
         {
            if (allToolInstances.Count > 0)
            {
               foreach (ToolInstance toolInstance in allToolInstances)
               {
                  if(oldestToolInstance == null)
                  {
                     oldestToolInstance = toolInstance;
                     continue;
                  }
                  // Chooses the instance with the largest LifeCycle. On a tie the earlier instance
                  // stays, and expired instances are not excluded here.
                  if(oldestToolInstance.LifeCycle < toolInstance.LifeCycle)
                     oldestToolInstance = toolInstance;
               }
            }
         }
         return oldestToolInstance;
      }
      /// <summary>
      /// Liefert das angelegte Fsb-Tool zurück.
      /// </summary>
      /// <param name="theToolClass"></param>
      /// <returns></returns>
      private ToolInstance getOldestDispenserTool(ToolClass theToolClass)
      {
         ToolDataHandler toolDataHandler = UILogicController.InstanceRP.ToolLibrary.ToolDataHandler;
         IList<ToolInstance> allToolInstances = toolDataHandler.FindToolInstancesByClass(theToolClass);
         if (allToolInstances != null)
         {
            // Dispenser tools are not ranked: the first instance the library lists is the one
            // used.
            if (allToolInstances.Count > 0)
               return allToolInstances[0];
         }
         return null;
      }
      /// <summary>
      /// Entfernt die angegebene Werkzeuginstanz in der Datenbank.
      /// </summary>
      /// <param name="theToolClass"></param>
      public void DeleteOldestToolInstance(ToolClass theToolClass)
      {
         // Negative infinity as the cycle keeps any demand on remaining life from ruling out a
         // candidate. The library removes whatever instance the suitable-instance search picks.
         ToolInstance toolInstance = GetOldestSutableToolInstance(theToolClass, double.NegativeInfinity);
         if (toolInstance == null)
            return;
         ToolDataHandler toolDataHandler = UILogicController.InstanceRP.ToolLibrary.ToolDataHandler;
         toolDataHandler.RemoveToolInstance(toolInstance);
      }
      /// <summary>
      /// Legt eine Instanz an, falls noch keine vorhanden ist.
      /// Hiermit kann schon mal versucht werden, Werkzeuge ohne unnötige Nachfrage iniziell zu binden.
      /// </summary>
      /// <param name="theToolClass"></param>
      public void CreateToolInstanceIfNone(ToolClass theToolClass)
      {
         ToolDataHandler toolDataHandler = UILogicController.InstanceRP.ToolLibrary.ToolDataHandler;
         IList<ToolInstance> allToolInstances = toolDataHandler.FindToolInstancesByClass(theToolClass);
         // A null list and an empty list both mean the class has no instance yet. Any existing
         // instance stops creation.
         if (allToolInstances != null)
         {
            if (allToolInstances.Count > 0)
               return;
         }

         ToolInstance toolInstance;
         // The new instance is only stored when creation reports Ok; any other result leaves the
         // library unchanged without notice.
         if (toolDataHandler.CreateToolInstance(theToolClass, out toolInstance) == GALDELIO.Core.Client.IContracts.Enumerations.Result.Ok)
            toolDataHandler.UpdateToolInstance(toolInstance, ToolInstanceParams.Insert);
      }
      /// <summary>
      /// Liefert das Werkzeug zurück, welches als nächstes in der Produktion benutzt werden kann.
      /// </summary>
      /// <param name="theToolClass"></param>
      /// <returns></returns>
      public ToolInstance GetNextToolInstance(ToolClass theToolClass, double theCycleToDo)
      {
         // The returned instance gets the machine's task for its class set as its current task.
         // Without a valid task the method returns null, even when an instance exists.
         ToolInstance theNextTool = GetOldestSutableToolInstance(theToolClass, theCycleToDo);

         if (theNextTool == null)
            return null;

         ToolTask requiredTask = FindMachineToolTask(theToolClass);
         if (ToolTask.IsValid(requiredTask))
         {
            theNextTool.CurrentToolTask = requiredTask;
            return theNextTool;
         }
         return null;
      }
      public int CountOfAvailableTools(ToolClass theToolClass)
      {
         int toolInstanceCount = 0;

         PritalioController pritalioController = UILogicController.InstanceRP.MachineControllerPritalio.Pritalio;

         // Without a magazine, every valid, non-expired library instance of the class counts.
         if(!OperationToolMagazin.HasMagazin)
         {
            ToolDataHandler toolDataHandler = UILogicController.InstanceRP.ToolLibrary.ToolDataHandler;
            List<ToolInstance> allToolInstances = toolDataHandler.FindToolInstancesByClass(theToolClass);
            if(allToolInstances != null)
            {
               if(allToolInstances.Count > 0)
               {
                  foreach(ToolInstance instance in allToolInstances)
                  {
                     if(!ToolInstance.IsValid(instance))
                        continue;
                     if(!instance.IsExpired)
                        toolInstanceCount++;
                  }
               }
            }
            return toolInstanceCount;
         }

         ToolHolderMagazine toolMagazine =  pritalioController.ToolController.ToolHolderMagazine;
         int curSpot = 1;
         while(curSpot <= toolMagazine.Count)
         {
            // With a magazine, spots of the class count while their present cycle is below 1.0.
            // For example, spots at 0.3, 1.0 and 0.9 give 2.
            if (toolMagazine[curSpot].ToolType_ClassId == theToolClass.ClassID && toolMagazine[curSpot].PresentCycle < 1.0)
               toolInstanceCount++;
            curSpot++;  
         }

         return toolInstanceCount;
      }
      public ToolTask FindMachineToolTask(ToolClass theToolClass)
      {
         PritalioController pritalioController = UILogicController.InstanceRP.MachineControllerPritalio.Pritalio;
         ToolDataHandler toolDataHandler = UILogicController.InstanceRP.ToolLibrary.ToolDataHandler;

         // The material here is the one inserted in the machine settings, not ActualMaterial, so
         // this task can differ from the one that MaxLifeTimeOfTool uses.
         Material theMaterial = toolDataHandler.FindMaterial(pritalioController.PritalioSettings.Material.Material_InsertedType);
         ToolTaskFilter theTaskFilter = new ToolTaskFilter(theToolClass, theMaterial);
         // FSB tools skip the spindle motor filter, while every other type must match the
         // machine's spindle motor.
         if (theToolClass.Type != ToolType.FSB_PCB)
            theTaskFilter.CombineWith(new ToolTaskFilter(pritalioController.SpindleMotorType));
         theTaskFilter.IsAvailable = FilterOption.Enabled;
         theTaskFilter.IsEnabled = FilterOption.Enabled;
         
         IEnumerable<ToolTask> tasklist = toolDataHandler.GetFilteredToolTasks(theTaskFilter);
         // The first task the machine accepts is returned. When there is no tool controller, the
         // first filtered task is used.
         foreach (ToolTask task in tasklist)
         {
            if (pritalioController != null && pritalioController.ToolController != null)
            {
               if(!pritalioController.ToolController.IsToolTaskValidForMachine(task))
                  continue;
            }

            return task;
         }
         return null;
      }
      #region Private functions
      /// <summary>
      /// returns a list of toolTasks for the given tool and the machine settings
      /// </summary>
      /// <param name="theTool"></param>
      /// <returns></returns>
      private IList<ToolTask> getToolTasksOfProcess(ToolDescriptorObject theTool)
      {
         PritalioController pritalioController = UILogicController.InstanceRP.MachineControllerPritalio.Pritalio;
         IList<ToolTask> allToolTasks = new List<ToolTask>();
         // Without a material, machine or machine settings, the list is empty and
         // MaxLifeTimeOfTool returns -1.
         if(this.ActualMaterial != null && pritalioController != null && pritalioController.PritalioSettings != null)
         {
            GALDELIOToolLibrary theToolLibrary = UILogicController.InstanceRP.ToolLibrary;

            // The filter uses the descriptor's library tool with ActualMaterial and the spindle
            // motor, and keeps only tasks that are available and enabled.
            ToolTaskFilter toolTaskFilter = new ToolTaskFilter(theTool.LibraryTool, ActualMaterial);
            toolTaskFilter.CombineWith(new ToolTaskFilter(pritalioController.SpindleMotorType));
            toolTaskFilter.IsAvailable = FilterOption.Enabled;
            toolTaskFilter.IsEnabled = FilterOption.Enabled;

            IEnumerable<ToolTask> allTasks = theToolLibrary.ToolDataHandler.GetFilteredToolTasks(toolTaskFilter);
            foreach (ToolTask task in allTasks)
            {
               if (pritalioController.ToolController != null)
               {
                  if(!pritalioController.ToolController.IsToolTaskValidForMachine(task))
                      continue;
               }

               allToolTasks.Add(task);
            }
         }
         return allToolTasks;
      }
      #endregion
      #endregion

      #region tools check before processing
      /// <summary>Whether the tools of the job were checked since the process start.</summary>
      public bool AreToolsVerified { get; private set; }

      /// <summary>
      /// Sets the flag as given, so callers must clear it again themselves when a new check is
      /// needed.
      /// </summary>
      public void SetToolsVerified(bool theIsVerified)
      {
         AreToolsVerified = theIsVerified;
      }
      #endregion

      #region tool selected for the processing
      /// <summary>The tool that the processing has selected; null when none is.</summary>
      public ToolDescriptorObject SelectedTool { get; private set; }

      /// <summary>
      /// Stores the descriptor as it is. Passing null clears the selection.
      /// </summary>
      public void Select(ToolDescriptorObject theTool)
      {
         SelectedTool = theTool;
      }
      #endregion
   }
}
