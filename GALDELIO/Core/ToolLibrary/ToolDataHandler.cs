using System;
using System.Collections.Generic;
using System.Linq;

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Mode;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.ToolLibrary.Deprecated;
using GALDELIO.Core.ToolLibrary.Enumerations;
using GALDELIO.Core.ToolLibrary.Xml;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.ToolLibrary
{
    public class ToolDataHandler
    {
        #region Fields and Properties

        private ToolLibraryModel myDefaultToolLibraryModel;
        private ToolLibraryModel myToolLibraryModel;
        private Stack<ToolLibraryModel> myBackHistory;
        private Stack<ToolLibraryModel> myForwardHistory;
        private ToolLibraryModel myHistoryCache;
        private GALDELIOToolLibrary myGALDELIOToolLibrary;
        private PritalioToolsFilter myPritalioToolsFilter;

        protected ToolLibraryModel Model
        {
            get { return myToolLibraryModel; }
            set { myToolLibraryModel = value; }
        }

        #endregion

        #region Constructor / Destructor

        public ToolDataHandler(GALDELIOToolLibrary theGALDELIOToolLibrary)
        {
            myPritalioToolsFilter = new PritalioToolsFilter();
            // The filter starts on the SPINDEL spindle type with no material selected.
            myPritalioToolsFilter.SpindleType = SpindleType.SPINDEL;
            myPritalioToolsFilter.MaterialGUID = string.Empty;
            myGALDELIOToolLibrary = theGALDELIOToolLibrary;
            myDefaultToolLibraryModel = null;
            myToolLibraryModel = null;
            myBackHistory = new Stack<ToolLibraryModel>();
            myForwardHistory = new Stack<ToolLibraryModel>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets/Sets the PritalioToolsFilter used to get only the Tools for a specific application
        /// </summary>
        public PritalioToolsFilter PritalioToolsFilter
        {
            get { return myPritalioToolsFilter; }
            set { myPritalioToolsFilter = value; }
        }

        #endregion

        #region Convenience Methods

        /// <summary>
        /// Adds a new tool to the current model
        /// </summary>
        /// <returns>The new tool or null if no toolmodel exists</returns>
        public ToolClass AddNewToolByName(string theToolName)
        {
            if (Model == null)
            {
                return null;
            }
            return Model.AddNewTool(theToolName);
        }

        /// <summary>
        /// Updates a existing tool parameters
        /// </summary>
        /// <returns>True if the tool was updated</returns>
        public bool UpdateToolParameters(ToolClass theTool)
        {
            if (Model == null)
            {
                return false;
            }
            return Model.UpdateToolParameters(theTool);
        }

        /// <summary>
        /// Add tools by its class ID
        /// </summary>
        /// <param name="theClassIDList">List of tool class ids</param>
        /// <param name="isAddDefaultTasks">True to enable the default tasks of the tools</param>
        /// <param name="theAddedTools">List of Tools</param>
        public Result AddToolsByClassId(IEnumerable<string> theClassIDList, bool isAddDefaultTasks, out List<ToolClass> theAddedTools)
        {
            Result result = Result.Failed;
            theAddedTools = new List<ToolClass>();

            if (Model != null && theClassIDList != null)
            {
                // The result starts as Ok and becomes Failed if any single id fails. Successful
                // tools are still added and returned, so a partial failure is possible.
                result = Result.Ok;

                foreach (string classID in theClassIDList)
                {
                    ToolClass returnTool = null;

                    if (AddToolByClassId(classID, isAddDefaultTasks, out returnTool) == Result.Failed)
                    {
                        result = Result.Failed;
                    }
                    else
                    {
                        theAddedTools.Add(returnTool);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Adds standard tools to the data model. It returns the
        /// new tool objects that were added to the tool library.
        /// </summary>
        /// <param name="theStdTools">Standard tool ids</param>
        /// <param name="isAddDefaultTasks">True to enable the default tasks of the tools</param>
        /// <param name="theAddedTools">List of Tools</param>
        public Result AddStandardTools(IEnumerable<StandardTools> theStdTools, bool isAddDefaultTasks, out List<ToolClass> theAddedTools)
        {
            Result result = Result.Failed;
            theAddedTools = new List<ToolClass>();

            if (Model != null && theStdTools != null)
            {
                // Same rule as for class ids: one failing tool makes the overall result Failed,
                // but the others stay added.
                result = Result.Ok;

                foreach (StandardTools tool in theStdTools)
                {
                    ToolClass returnTool = null;

                    if (AddStandardTool(tool, isAddDefaultTasks, out returnTool) == Result.Failed)
                    {
                        result = Result.Failed;
                    }
                    else
                    {
                        theAddedTools.Add(returnTool);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Adds a standard tool to the data model. It returns the
        /// new tool object that was added to the tool library.
        /// </summary>
        /// <param name="theStdTool">Standard tool id</param>
        /// <param name="isAddDefaultTasks">True to enable the default tasks of the tool</param>
        /// <param name="theAddedTool">Tool Class</param>
        public Result AddStandardTool(StandardTools theStdTool, bool isAddDefaultTasks, out ToolClass theAddedTool)
        {
            Result result = Result.Failed;
            string classID;

            theAddedTool = null;

            if (Model == null)
            {
                result = Result.Failed;
            }
            else if (theStdTool == StandardTools.UNKNOWN)
            {
                result = Result.Failed;
            }
            else
            {
                classID = StandardToolIDs.ToolToClassID(theStdTool);

                result = AddToolByClassId(classID, isAddDefaultTasks, out theAddedTool);
            }

            return result;
        }

        /// <summary>
        /// Adds dispenser tools to the data model.
        /// </summary>
        /// <param name="theDispTools">Dispenser tool ids</param>
        /// <param name="isAddDefaultTasks">True to create tasks for all materials</param>
        /// <param name="theAddedTools">List of Tools</param>
        public Result AddDispenserTools(IEnumerable<DispenserTools> theDispTools, bool isAddDefaultTasks,
            out List<ToolClass> theAddedTools)
        {
            Result result = Result.Failed;
            theAddedTools = new List<ToolClass>();

            if (Model != null && theDispTools != null)
            {
                result = Result.Ok;

                foreach (DispenserTools dispTool in theDispTools)
                {
                    ToolClass returnTool = null;

                    // Each tool is added with its default tasks when isAddDefaultTasks is set. The
                    // objects built in the material loop below are never added to the model.
                    if (AddDispenserTool(dispTool, isAddDefaultTasks, out returnTool) == Result.Failed)
                    {
                        result = Result.Failed;
                    }
                    else
                    {
                        if (isAddDefaultTasks)
                        {
                            MaterialFilter filter = new MaterialFilter();
                            filter.IsAvailable = FilterOption.NotDefined;
                            filter.IsCustom = FilterOption.NotDefined;

                            foreach (Material material in GetFilteredMaterials(filter))
                            {
                                ToolTask taskTool = new ToolTask();
                                taskTool.ToolClass = returnTool;
                                taskTool.Material = material;
                            }
                        }

                        theAddedTools.Add(returnTool);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Adds a dispenser tool to the data model.
        /// </summary>
        /// <param name="theDispTool">Dispenser tool id</param>
        /// <param name="isAddDefaultTasks">True to create the missing tasks for all materials</param>
        /// <param name="theAddedTool">Tool Class</param>
        public Result AddDispenserTool(DispenserTools theDispTool, bool isAddDefaultTasks, out ToolClass theAddedTool)
        {
            Result result = Result.Failed;
            string classID;

            theAddedTool = null;

            if (Model == null)
            {
                result = Result.Failed;
            }
            else if (theDispTool == DispenserTools.UNKNOWN)
            {
                result = Result.Failed;
            }
            else
            {
                classID = DispenserToolIDs.ToolToClassID(theDispTool);

                result = AddToolByClassId(classID, false, out theAddedTool);

                if (isAddDefaultTasks && result == Result.Ok && theAddedTool != null)
                {
                    ToolTaskFilter filter;
                    MaterialFilter mFilter = new MaterialFilter();

                    mFilter.IsAvailable = FilterOption.NotDefined;
                    mFilter.IsCustom = FilterOption.NotDefined;

                    foreach (Material aMaterial in GetFilteredMaterials(mFilter))
                    {
                        filter = new ToolTaskFilter(theAddedTool, aMaterial);
                        filter.CombineWith(new ToolTaskFilter(SpindleType.SPINDEL));

                        // A SPINDEL task is added only where none exists for this tool and
                        // material, so calling again does not create duplicates.
                        if (GetFilteredToolTasks(filter).Count() == 0)
                        {
                            ToolTask aToolTask = new ToolTask();
                            aToolTask.SpindleType = SpindleType.SPINDEL;
                            aToolTask.ToolClass = theAddedTool;
                            aToolTask.Material = aMaterial;

                            Model.ToolTasks.Add(aToolTask);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Adds a tool to the data model by tool class id
        /// </summary>
        /// <remarks>This function is useful when a pcb is converted from another tool library that uses class ids</remarks>
        public Result AddToolByClassId(string theClassId, bool isAddDefaultTasks, out ToolClass theAddedTool)
        {
            Result result = Result.Failed;
            ToolTaskFilter filter;
            IEnumerable<ToolTask> toolTasks;

            theAddedTool = null;

            if (Model == null)
            {
                result = Result.Failed;
            }
            else if (string.IsNullOrEmpty(theClassId))
            {
                result = Result.Failed;
            }
            else if (Model.EnableTool(theClassId))
            {
                result = Result.Ok;
                theAddedTool = Model.FindTool(theClassId);

                if (isAddDefaultTasks)
                {
                    filter = new ToolTaskFilter(theAddedTool);
                    filter.IsAvailable = FilterOption.NotDefined;
                    filter.IsEnabled = FilterOption.NotDefined;

                    toolTasks = Model.GetDefaultFilteredToolTasks(filter);

                    foreach (ToolTask aToolTask in toolTasks)
                    {
                        // A task that cannot be enabled marks the whole call as Failed, even
                        // though the tool itself is already enabled.
                        if (Model.EnableToolTask(aToolTask) == false)
                        {
                            result = Result.Failed;
                        }
                    }
                }
            }

            return result;
        }

        public Material AddNewMaterial(string theMaterialName)
        {
            if (Model == null)
            {
                return null;
            }
            return Model.AddNewMaterial(theMaterialName);
        }

        /// <summary>
        /// Adds a tool to the data model by tool task
        /// </summary>
        public AddToolResult AddToolByTask(ToolTask theToolTask)
        {
            AddToolResult addToolResult = AddToolResult.Failed;
            ToolClass toolClass;
            Material material;
            ToolTask existingTask, newToolTask, taskFromCatalog;

            if (theToolTask == null || theToolTask.ToolClass == null || theToolTask.Material == null)
            {
                return addToolResult;
            }

            // Model is not null-checked here, unlike most other public methods, so it must be
            // loaded before this call.
            existingTask = Model.FindTask(theToolTask.ToolClass.ClassID, theToolTask.Material.GUID, theToolTask.SpindleType);

            if (existingTask != null)
            {
                // An enabled task that already exists is not added again. At most, its tool class
                // is made available, and the result is still Failed so the caller knows nothing
                // new was added.
                if (existingTask.Enabled)
                {
                    // the task exists already, only its tool class is made available
                    if (existingTask.ToolClass.Available == false)
                    {
                        Model.EnableTool(existingTask.ToolClass.ClassID);
                        existingTask.ToolClass.Available = true;
                    }

                    return AddToolResult.Failed;
                }

                // A disabled existing task is re-enabled in place. Its tool class has to be found
                // in the model or brought in from the catalogue; otherwise the task stays
                // disabled.
                toolClass = Model.FindTool(existingTask.ToolClass.ClassID);

                if (toolClass == null)
                {
                    toolClass = Model.AddToolFromCatalog(theToolTask.ToolClass.ClassID);
                }

                if (toolClass == null)
                {
                    return AddToolResult.Failed;
                }

                existingTask.Enabled = true;
                return AddToolResult.Added;
            }

            // add the material
            material = Model.FindMaterial(theToolTask.Material.GUID, true);

            if (material == null)
            {
                return AddToolResult.Failed;
            }

            // add the tool class
            toolClass = Model.FindTool(theToolTask.ToolClass.ClassID);

            if (toolClass != null)
            {
                Model.EnableTool(toolClass.ClassID);
                toolClass.Available = true;
            }
            else
            {
                toolClass = Model.AddToolFromCatalog(theToolTask.ToolClass.ClassID);
            }

            if (toolClass == null)
            {
                return AddToolResult.Failed;
            }

            // add the tool task from the catalog when a default task exists
            taskFromCatalog = Model.FindDefaultTask(theToolTask.ToolClass.ClassID, theToolTask.Material.GUID, theToolTask.SpindleType);

            // A catalogue default is copied so the catalogue entry is never changed. The caller's
            // task is mutated and used as a template only when no default exists, in which case
            // the result is Created instead of Added.
            if (taskFromCatalog != null)
            {
                newToolTask = new ToolTask(taskFromCatalog);
                newToolTask.Enabled = true;
                newToolTask.ToolClass = toolClass;
                newToolTask.Material = material;
                Model.ToolTasks.Add(newToolTask);

                addToolResult = AddToolResult.Added;
            }
            else
            {
                theToolTask.ToolClass = toolClass;
                theToolTask.Material = material;
                theToolTask.CurrentParameterSet.Copy(toolClass.DefaultParameterSet);
                theToolTask.Enabled = true;

                // A copy of the initialized template is stored, so the caller's object is not
                // itself a member of Model.ToolTasks.
                ToolValidatorController.Instance.InitializeDefaultTool(ref theToolTask);

                newToolTask = new ToolTask(theToolTask);
                Model.ToolTasks.Add(newToolTask);

                addToolResult = AddToolResult.Created;
            }

            return addToolResult;
        }

        /// <summary>
        /// Copies parameters of the source toolask to the target toolask
        /// </summary>
        /// <param name="theSourceToolTask">Source ToolTask</param>
        /// <param name="theTargetToolTask">Target ToolTask</param>
        /// <returns>AddToolResult</returns>
        public AddToolResult CopyToolTaskParameters(ToolTask theSourceToolTask, ToolTask theTargetToolTask)
        {
            AddToolResult result = AddToolResult.Failed;

            if (theSourceToolTask == null)
            {
                return result;
            }

            if (theSourceToolTask.ToolClass == null)
            {
                return result;
            }

            if (theSourceToolTask.Material == null)
            {
                return result;
            }

            if (theTargetToolTask == null)
            {
                return result;
            }

            if (theTargetToolTask.ToolClass == null)
            {
                return result;
            }

            // Parameters are copied onto the target task and then made the tool class default as
            // well. The method returns Added once the copy is done.
            theTargetToolTask.CopyParameters(theSourceToolTask);
            UpdateToolTask(theTargetToolTask);

            theTargetToolTask.ToolClass.DefaultParameterSet = new DefaultParameterSet(theTargetToolTask.CurrentParameterSet);
            UpdateToolParameters(theTargetToolTask.ToolClass);

            result = AddToolResult.Added;

            return result;
        }

        /// <summary>
        /// Adds a new laser tool task to the data model and returns it.
        /// </summary>
        /// <param name="theToolClass">Tools Class</param>
        /// <param name="theTaskName">Task name</param>
        public ToolTask AddNewLaserToolTask(ToolClass theToolClass, string theTaskName)
        {
            if (Model == null)
            {
                return null;
            }
            return Model.AddNewLaserToolTask(theToolClass, theTaskName);
        }

        /// <summary>
        /// Updates a existing tool with a new tool task (parameter set)
        /// </summary>
        public bool UpdateToolTask(ToolTask theToolTask)
        {
            bool result = false;

            if (ToolTask.IsValid(theToolTask))
            {
                foreach (ToolTask aTask in Model.ToolTasks)
                {
                    // check if a ToolTask was found
                    if (aTask.IsEqual(theToolTask))
                    {
                        aTask.Copy(theToolTask);
                        result = true;
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Updates a existing tool with its new name
        /// </summary>
        /// <param name="theToolTask">The task to rename</param>
        /// <param name="aNewName">The new name</param>
        /// <returns>False if the name is already used by an equal task</returns>
        public bool UpdateToolTaskName(ToolTask theToolTask, string aNewName)
        {
            bool result = false;
            ToolTask tempTask = null;

            if (ToolTask.IsValid(theToolTask) && !string.IsNullOrEmpty(aNewName))
            {
                foreach (ToolTask aTask in Model.ToolTasks)
                {
                    // The loop keeps scanning after the task is found, so a clash with the new
                    // name anywhere in the list, earlier or later, rejects the rename. Only tasks
                    // with the same tool, material and spindle count as a clash.
                    if (aTask.IsEqual(theToolTask))
                    {
                        tempTask = aTask;
                        result = true;
                    }

                    // check if the new name exists
                    if (aTask.ToolClass.IsEqual(theToolTask.ToolClass) &&
                        aTask.Material.IsEqual(theToolTask.Material) &&
                        aTask.SpindleType == theToolTask.SpindleType &&
                        aTask.Name == aNewName)
                    {
                        result = false;
                        break;
                    }
                }

                if (result)
                {
                    tempTask.Name = aNewName;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns a list of available tool classes
        /// </summary>
        public IEnumerable<ToolClass> GetAvailableToolClasses()
        {
            ToolClassFilter filter = new ToolClassFilter();
            filter.IsAvailable = FilterOption.True;
            filter.IsCustom = FilterOption.NotDefined;

            return Model.GetFilteredToolClasses(filter);
        }

        /// <summary>
        /// Returns a list of not-available tool classes
        /// </summary>
        public IEnumerable<ToolClass> GetNotAvailableToolClasses()
        {
            ToolClassFilter filter = new ToolClassFilter();
            filter.IsAvailable = FilterOption.False;
            filter.IsCustom = FilterOption.NotDefined;

            return Model.GetFilteredToolClasses(filter);
        }

        /// <summary>
        /// Returns a list of tool classes depending on the filter options theFilter
        /// </summary>
        public IEnumerable<ToolClass> GetFilteredToolClasses(ToolClassFilter theFilter)
        {
            IEnumerable<ToolClass> returnList = new List<ToolClass>();

            if (Model != null)
            {
                returnList = Model.GetFilteredToolClasses(theFilter);
            }

            return returnList;
        }

        /// <summary>
        /// Returns a list of catalog tool classes
        /// </summary>
        public IEnumerable<ToolClass> GetCatalogToolClasses()
        {
            IEnumerable<ToolClass> returnList = new List<ToolClass>();

            if (Model != null)
            {
                returnList = Model.GetCatalogTools();
            }

            return returnList;
        }

        /// <summary>
        /// Returns a list of materials depending on the filter options theFilter
        /// </summary>
        public IEnumerable<Material> GetFilteredMaterials(MaterialFilter theFilter)
        {
            IEnumerable<Material> returnList = new List<Material>();

            if (Model != null)
            {
                returnList = Model.GetFilteredMaterials(theFilter);
            }

            return returnList;
        }

        /// <summary>
        /// Returns a list of available materials
        /// </summary>
        public IEnumerable<Material> GetAvailableMaterials()
        {
            MaterialFilter filter = new MaterialFilter();
            filter.IsAvailable = FilterOption.True;
            filter.IsCustom = FilterOption.NotDefined;

            return GetFilteredMaterials(filter);
        }

        /// <summary>
        /// Returns a list of not-available materials
        /// </summary>
        public IEnumerable<Material> GetNotAvailableMaterials()
        {
            MaterialFilter filter = new MaterialFilter();
            filter.IsAvailable = FilterOption.False;
            filter.IsCustom = FilterOption.NotDefined;

            return GetFilteredMaterials(filter);
        }

        /// <summary>
        /// Finds the tool class by its id
        /// </summary>
        public ToolClass FindToolClass(string theToolClassId)
        {
            ToolClass result = null;
            ToolClassFilter filter;

            if (string.IsNullOrEmpty(theToolClassId))
            {
                return result;
            }
            else if (Model.Tools == null)
            {
                return result;
            }
            else
            {
                filter = new ToolClassFilter();
                filter.IsAvailable = FilterOption.True;
                filter.IsCustom = FilterOption.NotDefined;

                // Only available tools are searched, and a copy is returned, so changes to the
                // result do not reach the model.
                foreach (ToolClass toolClass in Model.GetFilteredToolClasses(filter))
                {
                    if (toolClass.ClassID == theToolClassId)
                    {
                        result = new ToolClass();
                        result.Copy(toolClass);
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Restores a specific toolask
        /// </summary>
        public bool RestoreToolTask(ToolTask theToolTask)
        {
            ToolTask tempToolTask = null;
            bool result = false;
            ToolTask targetToolTask;

            // The cached task is matched with IsEqual, so the snapshot entry of the same task is
            // used. This needs an open edit session; with a null cache the call throws.
            tempToolTask = myHistoryCache.ToolTasks.Find(aCheckedObj => aCheckedObj.IsEqual(theToolTask));

            if (tempToolTask == null)
            {
                return result;
            }

            if (Model.ToolTasks.Contains(theToolTask) == false)
            {
                return result;
            }

            targetToolTask = Model.ToolTasks[Model.ToolTasks.IndexOf(theToolTask)];

            targetToolTask.Copy(tempToolTask);
            // The restored parameters become the tool class default as well, and that default is
            // then written back through UpdateToolParameters.
            targetToolTask.ToolClass.DefaultParameterSet = new DefaultParameterSet(targetToolTask.CurrentParameterSet);

            UpdateToolParameters(targetToolTask.ToolClass);

            result = true;

            return result;
        }

        /// <summary>
        /// Returns a copy of a standard material
        /// </summary>
        public Material FindMaterial(StandardMaterials theMaterial)
        {
            return FindMaterial(GUIDAttribute.GetGUID(theMaterial));
        }

        /// <summary>
        /// Returns a copy of the material with the given GUID
        /// </summary>
        /// <param name="theMaterialGUID">Material GUID</param>
        public Material FindMaterial(string theMaterialGUID)
        {
            Material result = null;

            if (string.IsNullOrEmpty(theMaterialGUID))
            {
            }
            else if (Model.Materials == null)
            {
            }
            else
            {
                foreach (Material material in Model.Materials)
                {
                    if (material.GUID == theMaterialGUID)
                    {
                        result = new Material();
                        result.Copy(material);
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the tasks for the tool
        /// </summary>
        public List<ToolTask> FindTasks(ToolClass theToolClass)
        {
            List<ToolTask> toolTasks = new List<ToolTask>();
            ToolTask temp;

            // check param
            if (theToolClass == null)
            {
                return toolTasks;
            }

            if (Model == null)
            {
                return toolTasks;
            }

            if (Model.ToolTasks == null)
            {
                return toolTasks;
            }

            foreach (ToolTask toolTask in Model.ToolTasks)
            {
                // Equals is used here while other lookups use IsEqual. The returned tasks are
                // copies.
                if (theToolClass.Equals(toolTask.ToolClass))
                {
                    temp = new ToolTask(toolTask);
                    toolTasks.Add(temp);
                }
            }

            return toolTasks;
        }

        /// <summary>
        /// Returns a list of tools that are based on the same toolclass
        /// </summary>
        public List<ToolInstance> FindToolInstancesByClassId(string theToolClassId)
        {
            List<ToolInstance> tools = new List<ToolInstance>();
            ToolClass toolClass = FindToolClass(theToolClassId);

            if (ToolClass.IsValid(toolClass))
            {
                tools = FindToolInstancesByClass(toolClass);
            }

            return tools;
        }

        /// <summary>
        /// Returns a list of tools that are based on the same toolclass
        /// </summary>
        public List<ToolInstance> FindToolInstancesByClass(ToolClass theToolClass)
        {
            List<ToolInstance> tools = new List<ToolInstance>();
            ToolInstance newTool;

            // check param
            if (!ToolClass.IsValid(theToolClass))
            {
                return tools;
            }

            if (Model == null)
            {
                return tools;
            }

            if (Model.ToolInstances == null)
            {
                return tools;
            }

            foreach (ToolInstance tool in Model.ToolInstances)
            {
                if (theToolClass.IsEqual(tool.ToolClass))
                {
                    newTool = new ToolInstance();
                    newTool.Copy(tool);
                    tools.Add(newTool);
                }
            }

            // When a PCB, SMT nozzle or printing nozzle class has no instances, one is created and
            // added to the model as a side effect of this lookup.
            if (tools.Count == 0)
            {
                if (theToolClass.Type == ToolType.PCB ||
                    theToolClass.Type == ToolType.SMT_NOZZLE ||
                    theToolClass.Type == ToolType.PRINTING_NOZZLE)
                {
                    ToolInstance tempToolInstance = null;

                    if (CreateToolInstance(theToolClass, out tempToolInstance) == Result.Ok)
                    {
                        tools.Add(tempToolInstance);
                    }
                }
            }

            return tools;
        }

        /// <summary>
        /// Returns a list of tools that have the same shape angle as the toolclass
        /// </summary>
        public List<ToolInstance> FindToolInstancesByShapeAngle(ToolClass theToolClass)
        {
            List<ToolInstance> tools = new List<ToolInstance>();
            ToolInstance newTool;

            // check param
            if (!ToolClass.IsValid(theToolClass))
            {
                return tools;
            }

            if (Model == null)
            {
                return tools;
            }

            if (Model.ToolInstances == null)
            {
                return tools;
            }

            foreach (ToolInstance tool in Model.ToolInstances)
            {
                if (tool.ToolClass.ShapeAngle == theToolClass.ShapeAngle)
                {
                    newTool = new ToolInstance();
                    newTool.Copy(tool);
                    tools.Add(newTool);
                }
            }

            if (tools.Count == 0)
            {
                if (theToolClass.Type == ToolType.PCB ||
                    theToolClass.Type == ToolType.SMT_NOZZLE ||
                    theToolClass.Type == ToolType.PRINTING_NOZZLE)
                {
                    ToolInstance tempToolInstance = null;

                    if (CreateToolInstance(theToolClass, out tempToolInstance) == Result.Ok)
                    {
                        tools.Add(tempToolInstance);
                    }
                }
            }

            return tools;
        }

        /// <summary>
        /// Returns a list of tools with the given shape
        /// </summary>
        public List<ToolInstance> FindToolInstancesByShapeAngle(
            GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolShapeType theShape)
        {
            List<ToolInstance> tools = new List<ToolInstance>();
            ToolInstance newTool;

            if (Model.ToolInstances != null)
            {
                foreach (ToolInstance tool in Model.ToolInstances)
                {
                    if (tool.ToolClass.ShapeAngle == theShape)
                    {
                        newTool = new ToolInstance();
                        newTool.Copy(tool);
                        tools.Add(newTool);
                    }
                }
            }

            return tools;
        }

        /// <summary>
        /// Returns a tool with the specified GUID
        /// </summary>
        /// <param name="theGUID">Tool GUID</param>
        public ToolInstance FindToolInstancesByGUID(string theGUID)
        {
            ToolInstance result = null;

            if (string.IsNullOrEmpty(theGUID))
            {
            }
            else if (Model == null)
            {
            }
            else if (Model.ToolInstances != null)
            {
                foreach (ToolInstance tool in Model.ToolInstances)
                {
                    if (theGUID == tool.GUID)
                    {
                        result = new ToolInstance();
                        result.Copy(tool);
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns a list of available task depending on the filter options theFilter
        /// </summary>
        public IEnumerable<ToolTask> GetFilteredToolTasks(ToolTaskFilter theFilter)
        {
            IEnumerable<ToolTask> returnList = new List<ToolTask>();

            if (Model != null)
            {
                returnList = Model.GetFilteredToolTasks(theFilter);
            }

            return returnList;
        }

        /// <summary>
        /// Returns a list of default available task depending on the filter options theFilter
        /// </summary>
        public IEnumerable<ToolTask> GetDefaultFilteredToolTasks(ToolTaskFilter theFilter)
        {
            IEnumerable<ToolTask> returnList = new List<ToolTask>();

            if (Model != null)
            {
                returnList = Model.GetDefaultFilteredToolTasks(theFilter);
            }

            return returnList;
        }

        /// <summary>
        /// Copies tasks from one material to another one
        /// </summary>
        /// <param name="theSourceMaterial">The source material for the copy tasks</param>
        /// <param name="theTargetMaterial">The target material for the copy taks</param>
        /// <returns>Copying was succesful --> true</returns>
        public bool CopyToolTasks(Material theSourceMaterial, Material theTargetMaterial)
        {
            bool returnValue;

            if (Model == null)
            {
                returnValue = false;
            }
            else
            {
                returnValue = Model.CopyToolTasks(theSourceMaterial, theTargetMaterial);
            }

            return returnValue;
        }

        /// <summary>
        /// Adds a material to the tool library. This means that the material can be chosen.
        /// </summary>
        public bool AddMaterial(Material theMaterial)
        {
            bool returnValue;

            if (!Material.IsValid(theMaterial))
            {
                returnValue = false;
            }
            else
            {
                returnValue = Model.EnableMaterial(theMaterial);
            }

            return returnValue;
        }

        /// <summary>
        /// Adds a material to the tool library. This means that the material can be chosen.
        /// </summary>
        public bool AddMaterial(StandardMaterials theMaterial)
        {
            return AddMaterial(Model.FindDefaultMaterial(theMaterial));
        }

        /// <summary>
        /// Disables a material in the tool library. This means that the material cannot be chosen.
        /// </summary>
        public bool DisableMaterial(Material theMaterial)
        {
            bool returnValue;

            if (!Material.IsValid(theMaterial))
            {
                returnValue = false;
            }
            else
            {
                returnValue = Model.DisableMaterial(theMaterial);
            }

            return returnValue;
        }

        /// <summary>
        /// Removes a custom material from the library
        /// </summary>
        public bool RemoveMaterial(Material theMaterial)
        {
            bool returnValue;

            if (!Material.IsValid(theMaterial))
            {
                returnValue = false;
            }
            else
            {
                returnValue = Model.DeleteMaterial(theMaterial);
            }

            return returnValue;
        }

        /// <summary>
        /// Renames a custom material in the library
        /// </summary>
        public bool RenameMaterial(Material theMaterial, bool isForceRenameTasks)
        {
            bool returnValue;

            if (Material.IsValid(theMaterial))
            {
                returnValue = Model.RenameMaterial(theMaterial, isForceRenameTasks);
            }
            else
            {
                returnValue = false;
            }

            return returnValue;
        }

        /// <summary>
        /// Disables a tool in the tool library. This means that the tool cannot be chosen.
        /// </summary>
        public bool DisableTool(ToolClass theTool)
        {
            bool returnValue;

            if (!ToolClass.IsValid(theTool))
            {
                returnValue = false;
            }
            else
            {
                returnValue = Model.DisableTool(theTool);
            }

            return returnValue;
        }

        /// <summary>
        /// Removes a custom tool from the library
        /// </summary>
        public bool RemoveTool(ToolClass theTool)
        {
            bool returnValue;

            if (!ToolClass.IsValid(theTool))
            {
                returnValue = false;
            }
            else
            {
                returnValue = Model.DeleteTool(theTool);
            }

            return returnValue;
        }

        /// <summary>
        /// Disables a tool task in the tool library. This means that the task cannot be chosen.
        /// </summary>
        public bool DisableTask(ToolTask theToolTask)
        {
            bool returnValue;

            if (!ToolTask.IsValid(theToolTask))
            {
                returnValue = false;
            }
            else
            {
                returnValue = Model.DisableToolTask(theToolTask);
            }

            return returnValue;
        }

        /// <summary>
        /// Removes a custom tool task from the library
        /// </summary>
        public bool RemoveTask(ToolTask theToolTask)
        {
            bool returnValue;

            if (!ToolTask.IsValid(theToolTask))
            {
                returnValue = false;
            }
            else
            {
                returnValue = Model.DeleteToolTask(theToolTask);
            }

            return returnValue;
        }

        /// <summary>
        /// Clear all disable data
        /// </summary>
        public void ClearDisabledData()
        {
            Model.ClearDisableData();
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Loads the product catalog and creates the data model from it
        /// </summary>
        internal bool InitProductCatalog()
        {
            bool returnValue;

            returnValue = ToolXMLHandler.Instance.LoadCatalogData();

            // The model is rebuilt from the catalogue even when loading reports failure; only the
            // return value reflects that failure.
            Model = new ToolLibraryModel(ToolXMLHandler.Instance.CatalogModel.ToolClasses,
                ToolXMLHandler.Instance.CatalogModel.ToolTasks,
                ToolXMLHandler.Instance.CatalogModel.Materials,
                ToolXMLHandler.Instance.CatalogModel.ModelVersion);

            // A failing catalogue check makes the result false, but the model stays in place.
            if (Model.CheckAndFixToolCatalog() == false)
            {
                returnValue = false;
            }

            return returnValue;
        }

        /// <summary>
        /// Loads the tool library of the user into the data model
        /// </summary>
        internal bool InitDataModel()
        {
            string toolPath = myGALDELIOToolLibrary.ToolPath;
            Version oldModelVersion;
            bool isDataLoaded;
            List<ToolClass> fixedTools;
            List<ToolTask> obsoleteTasks;
            ToolTask defaultTask;
            bool tempIsEnabled;
            ToolTask tempTask;
            string message, caption;

            if (string.IsNullOrEmpty(toolPath))
            {
                return false;
            }

            oldModelVersion = new Version(0, 0, 0);
            isDataLoaded = false;

            // A library whose version reads as 0.0.0 is loaded through the old-format reader.
            // Every other version goes through the current loader.
            if (oldModelVersion.Equals(ToolXMLHandler.ToolLibraryVersion(toolPath)))
            {
                isDataLoaded = ToolXMLHandler.Instance.LoadOldData(toolPath);
            }
            else
            {
                isDataLoaded = ToolXMLHandler.Instance.LoadToolData(toolPath);
            }

            if (isDataLoaded == false)
            {
                return isDataLoaded;
            }

            // The loaded lists replace the catalogue lists inside the model that
            // InitProductCatalog created. InitProductCatalog must run first, or Model is null
            // here.
            Model.Materials = ToolXMLHandler.Instance.ToolModel.Materials;
            Model.ToolTasks = ToolXMLHandler.Instance.ToolModel.ToolTasks;
            Model.Tools = ToolXMLHandler.Instance.ToolModel.ToolClasses;

            // Tasks are removed before tool classes because the task predicate reads
            // ToolClass.ClassID of each task. Tools, tasks and instances with deprecated class ids
            // are removed on every load.
            Model.ToolTasks.RemoveAll(aToolTask =>
                StandardToolIDs.DeprecatedToolIds.Contains(aToolTask.ToolClass.ClassID));
            Model.Tools.RemoveAll(aTool =>
                StandardToolIDs.DeprecatedToolIds.Contains(aTool.ClassID));

            // A freshly loaded library starts with no undo or redo history and no open edit
            // session.
            myBackHistory.Clear();
            myForwardHistory.Clear();
            myHistoryCache = null;

            isDataLoaded = Model.CheckAndFixTools();

            // The upgrade runs only when the model version, which comes from the catalogue, is
            // newer than the version stored in the user's file. For example, a catalogue at 0.3.0
            // with a file at 0.2.0 upgrades; equal versions skip this whole block, including the
            // final Save.
            if (isDataLoaded && Model.ModelVersion.CompareTo(ToolXMLHandler.Instance.ToolModel.ModelVersion) > 0)
            {
                fixedTools = new List<ToolClass>();
                obsoleteTasks = new List<ToolTask>();

                foreach (ToolTask aToolTask in Model.ToolTasks)
                {
                    if (ToolTask.IsValid(aToolTask) &&
                        aToolTask.Material.Custom == false &&
                        aToolTask.ToolClass.Custom == false)
                    {
                        // A non-custom task of a non-custom tool and material gets its parameters
                        // refreshed from the matching catalogue default. When the catalogue no
                        // longer has that combination, the task is collected for removal.
                        defaultTask = Model.FindDefaultTask(aToolTask.ToolClass.ClassID, aToolTask.Material.GUID, aToolTask.SpindleType);

                        if (ToolTask.IsValid(defaultTask))
                        {
                            // Retaining the enabled-attribute
                            tempIsEnabled = aToolTask.Enabled;
                            ToolTask.PasteParameters(defaultTask, aToolTask);
                            aToolTask.Enabled = tempIsEnabled;
                        }

                        if (defaultTask == null)
                        {
                            obsoleteTasks.Add(aToolTask);
                        }
                    }

                    // Every tool that has a task is recorded, custom ones included, and they are
                    // later used to seed tasks for materials that are not yet available.
                    if (fixedTools.Contains(aToolTask.ToolClass) == false)
                    {
                        fixedTools.Add(aToolTask.ToolClass);
                    }
                }

                // Removal happens after the loop because removing from Model.ToolTasks while it is
                // being enumerated would throw.
                foreach (ToolTask aTask in obsoleteTasks)
                {
                    if (Model.ToolTasks.Contains(aTask))
                    {
                        Model.ToolTasks.Remove(aTask);
                    }
                }

                // Standard materials the user had not enabled are made available during the
                // upgrade. Each recorded tool then gets the catalogue tasks for that material on
                // every spindle type except SPINDEL, at most one per spindle type.
                foreach (Material notAvailableMaterial in GetNotAvailableMaterials())
                {
                    if (notAvailableMaterial.Custom)
                    {
                        continue;
                    }

                    AddMaterial(notAvailableMaterial);

                    foreach (ToolClass aTool in fixedTools)
                    {
                        // The same task object is reused for every spindle type. AddToolByTask may
                        // change its ToolClass and Material and keep it, or store a copy of it, in
                        // the model.
                        tempTask = new ToolTask();
                        tempTask.ToolClass = aTool;
                        tempTask.Material = notAvailableMaterial;

                        foreach (SpindleType aSpindleType in Enum.GetValues(typeof(SpindleType)))
                        {
                            if (aSpindleType == SpindleType.SPINDEL)
                            {
                                continue;
                            }

                            foreach (ToolTask aCatalogTask in ToolXMLHandler.Instance.CatalogModel.ToolTasks)
                            {
                                if (aCatalogTask.Material.GUID == notAvailableMaterial.GUID &&
                                    aCatalogTask.ToolClass.ClassID == aTool.ClassID &&
                                    aCatalogTask.SpindleType == aSpindleType)
                                {
                                    tempTask.SpindleType = aSpindleType;
                                    AddToolByTask(tempTask);
                                    break;
                                }
                            }
                        }
                    }
                }

                // For files newer than 0.2.0, one information box is shown as soon as any
                // catalogue tool is missing from the user's tools. The containment test uses the
                // list's equality check on ToolClass.
                if (ToolXMLHandler.Instance.ToolModel.ModelVersion > new Version(0, 2, 0))
                {
                    foreach (ToolClass aCatalogTool in ToolXMLHandler.Instance.CatalogModel.ToolClasses)
                    {
                        if (Model.Tools.Contains(aCatalogTool) == false)
                        {
                            message = TranslationController.tr(string.Empty, this);
                            caption = TranslationController.tr(string.Empty, this);
                            CProMessageBox.ShowInformation(message, caption);
                            break;
                        }
                    }
                }

                // The upgraded library is written straight away, so the next load finds the
                // current version and skips this block.
                Save();
            }

            // The first successful load is captured as the default model. Later loads keep that
            // snapshot, and CopyDefaultModel compares against it.
            if (isDataLoaded && myDefaultToolLibraryModel == null)
            {
                myDefaultToolLibraryModel = new ToolLibraryModel(null, null, null, null);
                copyToolLibraryModel(Model, myDefaultToolLibraryModel);
            }

            return isDataLoaded;
        }

        /// <summary>
        /// Copies the default-tools to the model
        /// </summary>
        internal void CopyDefaultModel()
        {
            string toolNameSuffix = "CToolLibrary::AddCustomTool() - Not acceptable toolname: ";
            bool isEqualModel;
            int index;

            if (myDefaultToolLibraryModel == null)
            {
                return;
            }

            if (Model == null)
            {
                return;
            }

            // Tools are compared by position and name. Any difference in count, order, equality or
            // name causes the default tools to be copied in again under a suffixed name.
            isEqualModel = myDefaultToolLibraryModel.Tools.Count == Model.Tools.Count;

            if (isEqualModel)
            {
                for (index = 0; index < Model.Tools.Count && isEqualModel; index++)
                {
                    isEqualModel = Model.Tools[index].IsEqual(myDefaultToolLibraryModel.Tools[index]) &&
                        Model.Tools[index].Name == myDefaultToolLibraryModel.Tools[index].Name;
                }
            }

            if (isEqualModel)
            {
                return;
            }

            foreach (ToolClass toolClass in myDefaultToolLibraryModel.GetAllTools())
            {
                ToolClass newToolClass;
                ToolTask newToolTask;
                string newToolName = toolClass.Name + toolNameSuffix;

                // The name lookup makes the copy run at most once per default tool name. A tool
                // whose suffixed name already exists is skipped completely.
                if (Model.FindToolByName(newToolName) == null)
                {
                    newToolClass = new ToolClass(toolClass);
                    // The new class id comes from a freshly added tool, and UpdateToolParameters
                    // then writes the copied parameters onto it. If Model rejects the name,
                    // AddNewToolByName returns null and this line throws.
                    newToolClass.ClassID = AddNewToolByName(newToolName).ClassID;
                    newToolClass.Name = newToolName;

                    UpdateToolParameters(newToolClass);

                    foreach (ToolTask toolTask in myDefaultToolLibraryModel.GetFilteredToolTasks(new ToolTaskFilter(toolClass)))
                    {
                        // Each default task is recreated as a laser task on the new tool, named
                        // after the tool, and then receives the default task's parameters.
                        newToolTask = AddNewLaserToolTask(newToolClass, newToolName);
                        ToolTask.PasteParameters(toolTask, newToolTask);

                        UpdateToolTask(newToolTask);
                    }
                }
            }
        }

        /// <summary>
        /// Imports the optional TOOLINSTANCE.XML
        /// </summary>
        internal bool InitToolInstances()
        {
            string toolInstancePath = myGALDELIOToolLibrary.ToolInstancePath;
            bool isTaskFixed;

            if (string.IsNullOrEmpty(toolInstancePath))
            {
                return false;
            }

            isTaskFixed = ToolXMLHandler.Instance.LoadToolInstanceData(toolInstancePath);

            if (isTaskFixed == false)
            {
                return isTaskFixed;
            }

            Model.ToolInstances = ToolXMLHandler.Instance.ToolInstanceModel.ToolInstances;

            // Instances with deprecated class ids are dropped before the check, the same way
            // InitDataModel drops deprecated tools and tasks.
            Model.ToolInstances.RemoveAll(aToolInstance =>
                StandardToolIDs.DeprecatedToolIds.Contains(aToolInstance.ToolClass.ClassID));

            isTaskFixed = Model.CheckAndFixToolInstances();

            return isTaskFixed;
        }

        /// <summary>
        /// Sorts the Tools of the Model by their standard tool order
        /// </summary>
        public void SortDataModel()
        {
            if (Model == null)
            {
                return;
            }

            int count = Model.Tools.Count;
            ToolClass temp;

            // This is a bubble sort by standard tool enum value. After each pass the largest
            // remaining value sits at index sorted, and equal keys keep their order. Ids that map
            // to the same enum value, such as custom tools if they map to UNKNOWN, keep their
            // relative order.
            for (int sorted = count - 1; sorted >= 0; sorted--)
            {
                for (int i = 1; i <= sorted; i++)
                {
                    if ((int)StandardToolIDs.ClassIDToTool(Model.Tools[i - 1].ClassID) <=
                        (int)StandardToolIDs.ClassIDToTool(Model.Tools[i].ClassID))
                    {
                        continue;
                    }

                    #region Swapping Tools

                    temp = Model.Tools[i - 1];
                    Model.Tools[i - 1] = Model.Tools[i];
                    Model.Tools[i] = temp;

                    #endregion
                }
            }
        }

        public int BackHistoryDepth
        {
            get { return myBackHistory.Count; }
        }

        public int ForwardHistoryDepth
        {
            get { return myForwardHistory.Count; }
        }

        /// <summary>
        /// Begins an edit session
        /// </summary>
        public void StartEditToolLibrary()
        {
            // create the cache
            myHistoryCache = new ToolLibraryModel(null, null, null, null);
            copyToolLibraryModel(Model, myHistoryCache);
        }

        /// <summary>
        /// Cancels the edit session
        /// </summary>
        public void AbortEditToolLibrary()
        {
            // fill back the current model with data from the cache
            if (myHistoryCache != null)
            {
                copyToolLibraryModel(myHistoryCache, Model);
            }
        }

        /// <summary>
        /// Stores a copy of the @myToolLibraryModel in the back history
        /// </summary>
        /// <remarks>To add an immediate change just call CommitEditToolLibrary + StartEditToolLibrary</remarks>
        public void CommitEditToolLibrary()
        {
            // Only a cache created by StartEditToolLibrary becomes an undo step. Committing
            // without a started session clears nothing from the stacks and adds no entry.
            if (myHistoryCache != null)
            {
                // store the cache in the history
                myBackHistory.Push(myHistoryCache);
                myForwardHistory.Clear();
            }

            // Clearing the cache ends the session. IsDataModelChanged, GetModifiedHatchToolTasks
            // and RestoreToolTask all depend on this cache, so they see no session until
            // StartEditToolLibrary runs again.
            myHistoryCache = null;
        }

        /// <summary>
        /// Redoes a change in @myToolLibraryModel that was previously undone
        /// </summary>
        public void RedoToolLibraryChanges()
        {
            // get the first forward history entry
            if (myForwardHistory.Count > 0)
            {
                // store the current model in the back history
                myHistoryCache = new ToolLibraryModel(null, null, null, null);
                copyToolLibraryModel(Model, myHistoryCache);
                myBackHistory.Push(myHistoryCache);

                // This mirrors undo: the current state goes onto the back stack first, then the
                // forward snapshot is copied into the existing Model instance. The forward stack
                // is only filled by undo, and it is cleared when a new edit is committed.
                copyToolLibraryModel(myForwardHistory.Pop(), Model);
                myHistoryCache = null;
            }
        }

        /// <summary>
        /// Fills back the last entry of the @myBackHistory in the @myToolLibraryModel
        /// </summary>
        public void UndoToolLibraryChanges()
        {
            // get the first back history entry
            if (myBackHistory.Count > 0)
            {
                // store the current model in the forward history
                myHistoryCache = new ToolLibraryModel(null, null, null, null);
                copyToolLibraryModel(Model, myHistoryCache);
                myForwardHistory.Push(myHistoryCache);

                // The current model is pushed onto the forward stack before the back entry is
                // copied in, so a later redo can return to exactly this state. The popped snapshot
                // is copied into the existing Model object rather than assigned, so references
                // held by callers stay valid.
                copyToolLibraryModel(myBackHistory.Pop(), Model);
                myHistoryCache = null;
            }
        }

        /// <summary>
        /// Copy function for the ToolLibraryModel - this function is required that the DataHandler hold allways the same reference
        /// </summary>
        private void copyToolLibraryModel(ToolLibraryModel theSource, ToolLibraryModel theTarget)
        {
            ToolClass toolClass;
            ToolTask toolTask;
            Material material;
            ToolInstance toolInstance;

            theTarget.Tools.Clear();
            foreach (ToolClass aToolClass in theSource.Tools)
            {
                toolClass = new ToolClass();
                toolClass.Copy(aToolClass);
                theTarget.Tools.Add(toolClass);
            }

            theTarget.ToolTasks.Clear();
            foreach (ToolTask aToolTask in theSource.ToolTasks)
            {
                toolTask = new ToolTask(aToolTask);
                theTarget.ToolTasks.Add(toolTask);
            }

            theTarget.Materials.Clear();
            foreach (Material aMaterial in theSource.Materials)
            {
                material = new Material();
                material.Copy(aMaterial);
                theTarget.Materials.Add(material);
            }

            theTarget.ToolInstances.Clear();
            foreach (ToolInstance aToolInstance in theSource.ToolInstances)
            {
                toolInstance = new ToolInstance();
                toolInstance.Copy(aToolInstance);
                theTarget.ToolInstances.Add(toolInstance);
            }

            // The version is assigned, not copied, so source and target share the same Version
            // value.
            theTarget.ModelVersion = theSource.ModelVersion;
        }

        /// <summary>
        /// Checks whether the @myToolLibraryModel differs from the state at the start of the edit session
        /// </summary>
        /// <returns>True if the @myToolLibraryModel was changed</returns>
        public bool IsDataModelChanged()
        {
            bool isToolLibraryModelChanged = false;
            int index;

            if (myHistoryCache == null)
            {
                return isToolLibraryModelChanged;
            }

            // The element-wise comparisons below pair items by index. A reordered list with equal
            // content therefore counts as changed, and the count check has to come first so the
            // indexing cannot run past the shorter list.
            isToolLibraryModelChanged = Model.Tools.Count != myHistoryCache.Tools.Count ||
                Model.ToolTasks.Count != myHistoryCache.ToolTasks.Count ||
                Model.Materials.Count != myHistoryCache.Materials.Count ||
                Model.ToolInstances.Count != myHistoryCache.ToolInstances.Count;

            for (index = 0; !isToolLibraryModelChanged && index < Model.Tools.Count; index++)
            {
                isToolLibraryModelChanged = !Model.Tools[index].IsEqualParameters(myHistoryCache.Tools[index]);
            }

            for (index = 0; !isToolLibraryModelChanged && index < Model.ToolTasks.Count; index++)
            {
                isToolLibraryModelChanged = !Model.ToolTasks[index].IsEqualParameters(myHistoryCache.ToolTasks[index]);
            }

            for (index = 0; !isToolLibraryModelChanged && index < Model.Materials.Count; index++)
            {
                isToolLibraryModelChanged = !Model.Materials[index].IsEqualParameters(myHistoryCache.Materials[index]);
            }

            for (index = 0; !isToolLibraryModelChanged && index < Model.ToolInstances.Count; index++)
            {
                isToolLibraryModelChanged = !Model.ToolInstances[index].IsEqualParameters(myHistoryCache.ToolInstances[index]);
            }

            return isToolLibraryModelChanged;
        }

        /// <summary>
        /// Saves the @myToolLibraryModel in the @myGALDELIOToolLibrary
        /// </summary>
        /// <returns>True if the @myToolLibraryModel was saved</returns>
        public bool Save()
        {
            string toolPath = myGALDELIOToolLibrary.ToolPath;

            if (string.IsNullOrEmpty(toolPath))
            {
                return false;
            }

            return ToolXMLHandler.Instance.Save();
        }

        /// <summary>
        /// Returns a list of modified hatch ToolTasks.
        /// </summary>
        public IList<ToolTask> GetModifiedHatchToolTasks()
        {
            IList<ToolTask> res = new List<ToolTask>();
            if (myHistoryCache != null)
            {
                // Tasks are matched by index, and the loop stops at the shorter list. Tasks added
                // or removed during the session are not reported, only position-wise differences
                // in the hatch parameters.
                for (int i = 0; i < Model.ToolTasks.Count && i < myHistoryCache.ToolTasks.Count; i++)
                {
                    bool hashedBefore = !Model.ToolTasks[i].IsEqualHatchParameters(myHistoryCache.ToolTasks[i]);
                    if (hashedBefore)
                    {
                        res.Add(Model.ToolTasks[i]);
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Updates a tool instance
        /// </summary>
        public Result UpdateToolInstance(ToolInstance theToolInstance, ToolInstanceParams theUpdateParams)
        {
            Result result = Result.Failed;

            if (!ToolInstance.IsValid(theToolInstance))
            {
            }
            else if (Model == null)
            {
            }
            else if (Model.ToolInstances != null)
            {
                foreach (ToolInstance tool in Model.ToolInstances)
                {
                    if (tool.IsEqual(theToolInstance))
                    {
                        if ((theUpdateParams & ToolInstanceParams.LifeCycle) != 0)
                        {
                            tool.LifeCycle = theToolInstance.LifeCycle;
                        }

                        if ((theUpdateParams & ToolInstanceParams.OffsetOnRamp) != 0)
                        {
                            tool.OffsetOnRamp = theToolInstance.OffsetOnRamp;
                        }

                        if ((theUpdateParams & ToolInstanceParams.Description) != 0)
                        {
                            tool.Description = theToolInstance.Description;
                        }

                        if ((theUpdateParams & ToolInstanceParams.MachineID) != 0)
                        {
                            tool.MachineID = theToolInstance.MachineID;
                        }

                        result = Result.Ok;
                        break;
                    }
                }

                if (result != Result.Ok && (theUpdateParams & ToolInstanceParams.Insert) != 0)
                {
                    Model.ToolInstances.Add(theToolInstance);
                    result = Result.Ok;
                }
            }

            return result;
        }

        /// <summary>
        /// Creates a tool instance of the tool class
        /// </summary>
        public Result CreateToolInstance(ToolClass theToolClass, out ToolInstance theToolInstance)
        {
            Result result = Result.Failed;
            ToolInstance returnTool;
            ToolClass toolClass;

            theToolInstance = null;

            if (ToolClass.IsValid(theToolClass))
            {
                // The class must be available in the model, but the instance refers to the passed
                // object rather than to the model's class. The caller gets a copy, not the stored
                // instance.
                toolClass = FindToolClass(theToolClass.ClassID);

                if (ToolClass.IsValid(toolClass))
                {
                    returnTool = new ToolInstance();
                    returnTool.CurrentToolTask = null;
                    returnTool.ToolClass = theToolClass;
                    returnTool.GUID = Guid.NewGuid().ToString();

                    Model.ToolInstances.Add(returnTool);

                    theToolInstance = new ToolInstance();
                    theToolInstance.Copy(returnTool);

                    result = Result.Ok;
                }
            }

            return result;
        }

        /// <summary>
        /// Creates the tool instances of a standard tool for a tool set.
        /// </summary>
        /// <param name="theStdTool">The standard tools' type.</param>
        /// <param name="theToolSet">The tool set.</param>
        /// <returns>The ok result if successfull.</returns>
        public Result CreateToolInstance(StandardTools theStdTool, PritalioToolSets theToolSet)
        {
            Result result = Result.Failed;

            if (theStdTool != StandardTools.UNKNOWN)
            {
                int quantity = 0;
                ToolClass toolClass = FindToolClass(StandardToolIDs.ToolToClassID(theStdTool));

                if (toolClass != null)
                {
                    switch (theToolSet)
                    {
                        case PritalioToolSets.GALDELIO_ToolSet:
                            quantity = ToolXMLHandler.Instance.CatalogModel.GALDELIOToolSet.GetQuantity(theStdTool);
                            break;

                        case PritalioToolSets.GALDELIO_RFToolSet:
                            quantity = ToolXMLHandler.Instance.CatalogModel.GALDELIOToolSetRF.GetQuantity(theStdTool);
                            break;
                    }

                    result = Result.Ok;

                    // A quantity of zero, or a tool set not handled in the switch, creates nothing
                    // and still returns Ok. The first failure stops further creation, but
                    // instances already added stay in the model.
                    for (int i = 0; i < quantity; i++)
                    {
                        ToolInstance tempInstance;

                        if (CreateToolInstance(toolClass, out tempInstance) == Result.Failed)
                        {
                            result = Result.Failed;
                            break;
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Deletes a tool instance
        /// </summary>
        public Result RemoveToolInstance(ToolInstance theToolInstance)
        {
            // The result is always Ok, even when the instance is invalid or not found. The loop
            // ends right after Remove, so the changed list is not enumerated again.
            Result result = Result.Ok;

            if (ToolInstance.IsValid(theToolInstance))
            {
                foreach (ToolInstance toolInstance in Model.ToolInstances)
                {
                    if (toolInstance.IsEqual(theToolInstance))
                    {
                        Model.ToolInstances.Remove(toolInstance);
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Adds a custom tool
        /// </summary>
        /// <param name="theBaseTool">Base tool class for the new tool</param>
        /// <param name="theName">Name of the new tool</param>
        /// <param name="theDiameter">Diameter for the new tool</param>
        /// <param name="theDescription">Description for the new tool</param>
        /// <returns>Created tool</returns>
        internal ToolClass AddCustomTool(ToolClass theBaseTool, string theName, double theDiameter, string theDescription)
        {
            ToolClass tool = null;
            ToolTaskFilter toolTaskFilter;

            if (ToolClass.IsValid(theBaseTool))
            {
                tool = new ToolClass(theBaseTool);
                tool.Name = theName;
                // The minimum and maximum diameter are pinned to the given diameter, and the new
                // GUID class id cannot collide with catalogue ids.
                tool.DefaultParameterSet.Diameter = theDiameter;
                tool.DiameterMin = theDiameter;
                tool.DiameterMax = theDiameter;
                tool.ParameterSets.Clear();
                tool.Custom = true;
                tool.ClassID = Guid.NewGuid().ToString();
                tool.Description = theDescription;

                if (ToolClass.IsValid(tool))
                {
                    Model.Tools.Add(tool);

                    toolTaskFilter = new ToolTaskFilter(theBaseTool);
                    toolTaskFilter.IsAvailable = FilterOption.NotDefined;
                    toolTaskFilter.IsEnabled = FilterOption.NotDefined;

                    // The base tool's tasks are moved onto the new tool and added disabled.
                    // Whether they are copies depends on what GetFilteredToolTasks returns.
                    foreach (ToolTask aTask in GetFilteredToolTasks(toolTaskFilter))
                    {
                        aTask.ToolClass = tool;
                        aTask.CurrentParameterSet.Diameter = tool.DefaultParameterSet.Diameter;
                        aTask.Enabled = false;

                        Model.ToolTasks.Add(aTask);
                    }
                }
            }

            return tool;
        }
        #endregion
    }
}
