/*
 * Collects tool data from the machine's tool controller, which every member reaches through
 * GetMachineLogicController(). A private helper gathers the tool classes the machine supports that
 * fit the active operation's tool task, along with their instances. Static members read the
 * magazine at index 1 to count a tool's slots or add up cut cycles, and another writes a tool UID
 * into a magazine slot or a chuck. When a needed object is missing, each member jumps to a Failed
 * label and returns a fallback value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.ParameterServer;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Core.MotionIO;
using GALDELIO.Pritalio.Machines.ToolControlling;

namespace GALDELIO.Pritalio.UI
{
    public class OperationToolMagazin : OperationController, IParameterizable
    {
        /// <summary>
        /// Returns false when the machine controller, tool controller or tool library is null. Both
        /// out lists are created before any check, so callers always get lists, empty on failure.
        /// </summary>
        private bool getAvailableTools(out List<ToolClass> theToolClasses,
                out List<ToolInstance> theToolInstances)
        {
            ToolDataHandler lib = null;
            Material lMaterialFilter = null;
            List<ToolType> lListOfTools = null;

            theToolClasses = new List<ToolClass>();
            theToolInstances = new List<ToolInstance>();

            //filter the tool classes according to the machine type 
            
            if(null == GetMachineLogicController())
                goto Failed;

            lListOfTools = new List<ToolType>();

            // Takes every ToolType value except Undefined that the machine reports as supported,
            // and uses these as the class filter.
            foreach(ToolType ltool in Enum.GetValues(typeof(ToolType)))
            {
                if (ToolType.Undefined == ltool)
                    continue;

                if (GetMachineLogicController().IsToolTypeSupported(ltool) == false)
                    continue;

                lListOfTools.Add(ltool);
            }

            ToolClassFilter filter = new ToolClassFilter();
            filter.ToolTypeList = lListOfTools;

            if(null == GetMachineLogicController().MachineControllerSupport.ToolCtrl)
                goto Failed;
            
            lib = GetMachineLogicController().MachineControllerSupport.ToolCtrl.ToolDataLibrary;
            
            if(null == lib)
                goto Failed;
            
            
            IEnumerable<ToolClass> classes = lib.GetFilteredToolClasses(filter);
            
            //filter tool classes according to the selected material and tasks
            ToolTaskFilter taskFilter = new ToolTaskFilter(new List<ToolTask>() { GetMachineLogicController().GetToolTaskForActiveOperation() });

            foreach (ToolClass tClass in classes)
            {
                taskFilter.ToolClassList.Clear();
                taskFilter.ToolClassList.Add(tClass);
                IEnumerable<ToolTask> taskList = lib.GetFilteredToolTasks(taskFilter);
                List<ToolTask> tasks = new List<ToolTask>();

                foreach (ToolTask task in taskList)
                {
                    // Compares identifiers case-insensitively through ToLower, keeping only tasks
                    // equal to the active operation's task.
                    if (task.Identifier.ToLower() != GetMachineLogicController().GetToolTaskForActiveOperation().Identifier.ToLower())
                        continue;
                    tasks.Add(task);
                }

                ToolTask toolTask = null;
                if (lMaterialFilter != null)
                {

                    foreach (ToolTask ltask in tasks)
                    {
                        // When several tasks carry the material, the last one in the list wins.
                        if ((ltask.MaterialsList != null) && (ltask.MaterialsList.Count > 0) && (ltask.MaterialsList.Contains(lMaterialFilter)))
                            toolTask = ltask;
                    }
                }
               
                // A class is kept when a task matched the material filter or when no filter is
                // set. Otherwise the class and its instances are skipped.
                if ((null != toolTask) || (lMaterialFilter == null))
                    theToolClasses.Add(tClass);
                else
                    continue;

                List<ToolInstance> instances = lib.FindToolInstancesByClass(tClass);
                if ((null != instances) && (instances.Count > 0))
                {
                    foreach (ToolInstance tInst in instances)
                    {
                        // Each instance of the class gets the chosen task, which stays null
                        // whenever no material filter is set.
                        tInst.TaskToUse = toolTask;
                    }
                    theToolInstances.AddRange(instances);
                }
            }
            return (true);

            Failed:
            return (false);
        }
        /// <summary>
        /// True only when a tool controller exists and has at least two magazines, matching the
        /// guard the magazine readers below use before indexing Magazines[1].
        /// </summary>
        public static bool HasMagazin
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                if(null == GetMachineLogicController().MachineControllerSupport.ToolCtrl)
                    goto Failed;
            
                if(GetMachineLogicController().MachineControllerSupport.ToolCtrl.Magazines.Count < 2)
                    goto Failed;

                return (true);
            
            Failed:
                return (false);
            }
        }
        /// <summary>
        /// Counts the slots of magazine 1 whose clamp holder's UsedToolID equals the tool's UID.
        /// Without a tool controller or a second magazine it returns 1 rather than 0.
        /// </summary>
        public static int GetCountOfToolsInMagazine(ToolDescriptorObject theTool)
        {
            if(null == GetMachineLogicController().MachineControllerSupport.ToolCtrl)
                goto Failed;
            
            if(GetMachineLogicController().MachineControllerSupport.ToolCtrl.Magazines.Count < 2)
                goto Failed;
            
            int countOfTool = 0;
            ToolHolderMagazine lToolMagazin = (ToolHolderMagazine)GetMachineLogicController().MachineControllerSupport.ToolCtrl.Magazines[1];
            // Slots are read with indices 1 through Count inclusive.
            for(int i=1;i<= lToolMagazin.Count;i++)
            {
                if((lToolMagazin[i].ToolClampHolder.UsedToolID) == theTool.UID)
                    countOfTool = countOfTool + 1;
            }
            return countOfTool;
            
            Failed:
            return 1;
        }
        
        
        /// <summary>
        /// Adds ActualCut from the first slot up to and including the first slot holding the tool.
        /// For example, cuts 3, 5, 2 with the tool in slot 2 give 8. If the tool is in no slot, all
        /// slots are summed. Returns 0 without a second magazine.
        /// </summary>
        public static double GetActualCycleOfToolsInMagazine(ToolDescriptorObject theTool)
        {
            if(null == GetMachineLogicController().MachineControllerSupport.ToolCtrl)
                goto Failed;
            
            if(GetMachineLogicController().MachineControllerSupport.ToolCtrl.Magazines.Count < 2)
                goto Failed;
            
            double lSumCycles = 0;
            ToolHolderMagazine lToolMagazin = (ToolHolderMagazine)GetMachineLogicController().MachineControllerSupport.ToolCtrl.Magazines[1];
            for(int i=1;i <= lToolMagazin.Count;i++)
            {
                lSumCycles = lSumCycles+lToolMagazin[i].ToolClampHolder.ActualCut;
                if((lToolMagazin[i].ToolClampHolder.UsedToolID) == theTool.UID)
                    break;				
            }
            return lSumCycles;
            
            Failed:
            return 0;
        }
        
        /// <summary>
        /// With two or more magazines, the spot indexes ToolMagazines[1] and is rejected when it is
        /// at least Count. Otherwise spot 0 means the chuck's Tool and spot n means
        /// ToolChucks[n-1], rejected when n exceeds Count. For example, spot 2 writes
        /// ToolChucks[1].
        /// </summary>
        public static bool UpdateToolInstance(ToolInstance theTool, ToolController theToolCtrl,int theSpotToUse)
        {
            bool lResult = false;
            if(null == theToolCtrl)
                goto Failed;
            if(theToolCtrl.ToolMagazines.Count >= 2)
            {
                if(theSpotToUse >= theToolCtrl.ToolMagazines[1].Count)
                    goto Failed;
                theToolCtrl.ToolMagazines[1][theSpotToUse].UsedToolID = theTool.UID;
                lResult = true;
                goto Succeeded;
            }
            
            if(null == theToolCtrl.ToolChucks)
                goto Failed;
            if(theSpotToUse == 0)
            {
                
                theToolCtrl.ToolChucks.Tool.UsedToolID = theTool.UID;
            }
            else
            {
                if(theSpotToUse > theToolCtrl.ToolChucks.Count)
                    goto Failed;
                theToolCtrl.ToolChucks[theSpotToUse -1].UsedToolID = theTool.UID;
            }			
            lResult = true;
            // The magazine branch jumps here so it bypasses the chuck handling.
            Succeeded:
            return (lResult);
            Failed:
            return (false);			
        }
    }
}
