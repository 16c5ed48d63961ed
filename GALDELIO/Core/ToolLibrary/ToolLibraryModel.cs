namespace GALDELIO.Core.ToolLibrary
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Linq;
	using GALDELIO.Core.Client.IContracts.Enumerations.Type;
	using GALDELIO.Core.Client.IContracts.Enumerations.Mode;
	using GALDELIO.Core.ToolLibrary.Enumerations;

    /// <summary>
    /// This class will provide all methodes and the access to "read or write" data from the business model.
    /// </summary>
	public class ToolLibraryModel
	{
		//
		//---------------------------------------------
		//      private data
		//---------------------------------------------
		// 
		private List<ToolClass> myTools;
		private List<ToolClass> myCatalogTools;

        private List<ToolTask> myToolTasks;
        private List<ToolTask> myCatalogToolTasks;
		
		private List<ToolInstance> myToolInstances;
		
		private List<Material> myMaterials;
		private List<Material> myCatalogMaterials;

        private GALDELIOToolLibrary myToolLibrary;
        private Version myModelVersion;

		//
		//---------------------------------------------
		//      public properties
		//---------------------------------------------
		// 
        public GALDELIOToolLibrary ToolLibrary
        {
            get { return myToolLibrary; }
            set { myToolLibrary = value; }
        }

        /// <summary>
        /// Store the current version of the model version
        /// </summary>
        public Version ModelVersion
        {
            get { return myModelVersion; }
            set { myModelVersion = value; }
        }
		/// <summary>
        /// Default Model constructor
        /// initialize all members
		/// </summary>
		/// <param name="theCatalogTools">the reference of all tools from the reference catalog</param>
        /// <param name="theCatalogToolTasks">the reference of all tooltasks from the reference catalog</param>
        /// <param name="theCatalogMaterials">the reference of all materials from the reference catalog</param>
        /// <param name="theCatalogVersion">the version of the reference catalog</param>
        public ToolLibraryModel(List<ToolClass> theCatalogTools, List<ToolTask> theCatalogToolTasks, List<Material> theCatalogMaterials, Version theCatalogVersion)
		{
            // Working lists start empty; the catalog lists are kept by reference, so later changes
            // to them by the caller show up here.
            myTools = new List<ToolClass>();
			myCatalogTools = theCatalogTools;

            myToolTasks = new List<ToolTask>();
			myCatalogToolTasks = theCatalogToolTasks;

			myToolInstances = new List<ToolInstance>();
			
			myMaterials= new List<Material>();
			myCatalogMaterials= theCatalogMaterials;

            // The model version starts as the catalog version.
            ModelVersion = theCatalogVersion;
		}
		
		//---------------------------------------------
		//      Accessor specific to the Tools
		//---------------------------------------------
		// 
		public List<ToolClass> Tools
		{
			get { return myTools; }
			set { myTools = value; }
		}

		public List<ToolInstance> ToolInstances
		{
			get { return myToolInstances; }
			set { myToolInstances = value; }
		}

		/// <summary>
		/// Gets all tools from this database.
		/// </summary>
		/// <returns>A list of all tools from this database.</returns>
		public IEnumerable<ToolClass> GetAllTools()
		{
			List<ToolClass> tempToolList= new List<ToolClass>();
			
			foreach(ToolClass myTool in myTools)
			{
				ToolClass tempTool= new ToolClass();
				// Copies are returned so callers cannot change the stored tools through the
				// result.
				tempTool.Copy(myTool);
				tempToolList.Add(tempTool);
			}
			return tempToolList;
		}
		/// <summary>
		/// Gets all tools form the reference catalog 
		/// </summary>
        /// <returns>A list of all tools form the reference catalog</returns>
		public IEnumerable<ToolClass> GetCatalogTools()
		{
			List<ToolClass> tempToolList= new List<ToolClass>();
			
			foreach(ToolClass myTool in myCatalogTools)
			{
				ToolClass tempTool= new ToolClass();
				tempTool.Copy(myTool);
				tempToolList.Add(tempTool);
			}
			return tempToolList;
		}
		
		/// <summary>
		/// Gets all available tools.
		/// </summary>
		/// <returns>A list of all availavile tools from this database.</returns>
		public IEnumerable<ToolClass> GetAvailableTools()
		{
			List<ToolClass> tempToolList= new List<ToolClass>();
			
			foreach(ToolClass myTool in myTools)
			{
				if(myTool.Available)
				{
					ToolClass tempTool= new ToolClass();
					tempTool.Copy(myTool);
					tempToolList.Add(tempTool);
				}
			}
			return tempToolList;
		}
		
		/// <summary>
		/// Gets all available tool instances.
		/// </summary>
		/// <returns>A list of all availavile tool instances from this database.</returns>
		public IEnumerable<ToolInstance> GetAvailableToolInstances()
		{
			List<ToolInstance> tempToolList= new List<ToolInstance>();
			
			foreach(ToolInstance myToolInstance in myToolInstances)
			{
				// Unlike the tool getters, this returns the stored instances themselves, and
				// includes every instance regardless of state.
				tempToolList.Add(myToolInstance);
			}
			return tempToolList;
		}
		
		/// <summary>
		/// Finds the tool with the specified tool class ID in the tool library.
		/// </summary>
		/// <param name="theClassID"></param>
		/// <returns>
		/// The tool that matches the tool ID. Otherwise null.
		/// </returns>
		public ToolClass FindTool( String theClassID )
		{
			ToolClass aFoundTool= null;
            if (string.IsNullOrEmpty(theClassID) == false)
            {
                foreach (ToolClass aTool in Tools)
                {
                    if (aTool.ClassID == theClassID)
                    {
                        aFoundTool = aTool;
                        break;
                    }
                }
            }
            
			return aFoundTool;
		}
		
		/// <summary>
		/// Finds the tool with the specified tool name in the tool library.
		/// </summary>
		/// <param name="theToolName"></param>
		/// <returns>
		/// The tool that matches the tool name. Otherwise null.
		/// </returns>
		public ToolClass FindToolByName( String theToolName )
		{
			ToolClass aFoundTool= null;
            if (string.IsNullOrEmpty(theToolName) == false)
            {
                foreach (ToolClass aTool in Tools)
                {
                    if (aTool.Name == theToolName)
                    {
                        aFoundTool = aTool;
                        // Working tools are searched before the catalog, so a working tool hides a
                        // catalog tool with the same name; the catalog entry is returned by
                        // reference, not copied.
                        break;
                    }
                }
                if (aFoundTool == null)
                {
                    foreach (ToolClass aTool in myCatalogTools)
                    {
                        if (aTool.Name == theToolName)
                        {
                            aFoundTool = aTool;
                            break;
                        }
                    }
                }
            }
			return aFoundTool;
		}
		
		/// <summary>
		/// Finds the default tool with the specified tool class ID in the catalog.
		/// </summary>
		/// <param name="theClassID"></param>
		/// <returns>
		/// The tool that matches the tool ID. Otherwise null.
		/// </returns>
		public ToolClass FindDefaultTool( String theClassID )
		{
			ToolClass aFoundTool= null;
            if (string.IsNullOrEmpty(theClassID) == false)
            {
                foreach (ToolClass aTool in myCatalogTools)
                {
                    if (aTool.ClassID == theClassID)
                    {
                        aFoundTool = aTool;
                        break;
                    }
                }
            }
			return aFoundTool;
		}
		
		/// <summary>
		/// Add and returns the tool with the specified tool class ID from the reference tool library.
		/// </summary>
		/// <param name="theClassID"></param>
		/// <returns>
		/// The tool that matches the tool ID. Otherwise null.
		/// </returns>
		public ToolClass AddToolFromCatalog( String theClassID )
		{
			ToolClass aFoundTool= null;
			
			// A tool already in the working set is not added again, and the call then returns
			// null.
			if(string.IsNullOrEmpty(theClassID) == false && FindTool(theClassID) == null)
			{
                foreach (ToolClass aTool in myCatalogTools)
                {
                    if (aTool.ClassID == theClassID)
                    {
                        ToolClass aToolClassToAdd = new ToolClass();
                        aToolClassToAdd.Copy(aTool);
                        // The copy is marked available even when the catalog entry is not.
                        aToolClassToAdd.Available = true;
                        Tools.Add(aToolClassToAdd);
                        // The list is kept sorted after a catalog addition; AddNewTool appends
                        // without sorting.
                        Tools.Sort();
                        aFoundTool = aToolClassToAdd;
                        break;
                    }
                }
			}
			return aFoundTool;
		}
		
		/// <summary>
		/// Adds a new tool to the tool library.
		/// </summary>
		/// <param name="theToolName">The tool name.</param>
		/// <returns>
		/// The tool that was added to this database.
		/// </returns>
		public ToolClass AddNewTool( String theToolName )
		{
			ToolClass theAddedTool= null;
            if (Tools != null && string.IsNullOrEmpty(theToolName) == false)
            {
                // The name must be unique across the working tools and the catalog, since
                // FindToolByName searches both.
                if (FindToolByName(theToolName) == null)
                {
                    ToolClass aTool = createDefaultTool(theToolName);
                    Tools.Add(aTool);
                    // The caller gets a copy; the stored tool is changed only through
                    // UpdateToolParameters.
                    theAddedTool = new ToolClass(aTool);
                }
            }
			return theAddedTool;
		}
		
		/// <summary>
		/// Updates a existing tool in the tool library.
		/// </summary>
		/// <param name="theToolToUpdate">The tool that should be update.</param>
		/// <returns>
		/// bool: true if the tool was successfully update.
		/// </returns>
		public bool UpdateToolParameters( ToolClass theToolToUpdate)
		{
			bool _isUpdated =false;
            if (Tools != null)
            {
                foreach (ToolClass tool in Tools)
                {
                    // The stored tool is matched by ToolClass.IsEqual and then overwritten with
                    // every value from the argument.
                    if (tool.IsEqual(theToolToUpdate))
                    {
                        tool.Copy(theToolToUpdate);
                        _isUpdated = true;
                        break;
                    }
                }
            }
			return _isUpdated;
		}
		
		/// <summary>
		/// Create a tool with the specified tool name.
		/// </summary>
		/// <param name="theToolName"></param>
		/// <returns>
		/// The new tool with default values.
		/// </returns>
		private ToolClass createDefaultTool( String theToolName)
		{
			ToolClass aNewValidTool= new ToolClass();
			aNewValidTool.Name= theToolName; 
			// New custom tools start as twist type with zero sizes, red colour and an empty icon,
			// and are available at once.
			aNewValidTool.Type= ToolType.Twist;
			aNewValidTool.ShapeAngle= ToolShapeType.NotDefined;
			// The ID is taken before the tool is added, so it does not count its own ID.
			aNewValidTool.ClassID= generateNewClassID();
			aNewValidTool.Available= true;
            aNewValidTool.DefaultParameterSet.Diameter = 0;
            aNewValidTool.ToolLength = 0;
            aNewValidTool.DiameterMax = 0;
            aNewValidTool.DiameterMin = 0;
            aNewValidTool.DiameterStep = 0;
            aNewValidTool.FluteLength = 0;
            aNewValidTool.ThresholdLifeCycle_AdjustmentIncrease = 0;
            aNewValidTool.AdjustmentIncrease_Step = 0;
            aNewValidTool.IconID = "";
            aNewValidTool.Description = "";
            aNewValidTool.Color = Color.Red;
            aNewValidTool.Custom = true;
            
			return aNewValidTool;
		}
		
		/// <summary>
		/// Adds a new tool task to the tool library.
		/// </summary>
        /// <param name="theToolClass">The tool class to add.</param>
        /// <param name="theTaskName">The task name.</param>
		/// <returns>
		/// The task that was added to this database.
		/// </returns>
		public ToolTask AddNewLaserToolTask(ToolClass theToolClass, String theTaskName )
		{
			ToolTask theAddedToolTask= null;
			// Tasks can only be added while at least one material is available; the new task uses
			// the first available material.
			IEnumerable<Material> aAvailableMaterials = GetAvailableMaterials();

			if(ToolTasks!= null)
			{
				if (string.IsNullOrEmpty(theTaskName))
				{
					return theAddedToolTask;
				}

				// The tool class must already be in the working tools, not only in the catalog.
				if (ToolClass.IsValid(theToolClass) && aAvailableMaterials.Count() > 0 &&
				    FindTool(theToolClass.ClassID) != null) 
				{
					ToolTask aToolTask= createDefaultToolTask(theToolClass);

					aToolTask.Name= theTaskName;
                    aToolTask.Material = aAvailableMaterials.First();

                    // An equal task already in the list makes the call return null, and nothing is
                    // added.
                    foreach (ToolTask aTask in ToolTasks)
                    {
                        if (aTask.IsEqual(aToolTask))
                        {
                            return null;
                        }
                    }
                    ToolTasks.Add(aToolTask);
                    theAddedToolTask = new ToolTask(aToolTask);
				}
			}
			
			return theAddedToolTask;
		}
		
		/// <summary>
		/// Create a tool task with default values for the specified tool class.
		/// </summary>
		/// <param name="theToolClass"></param>
		/// <returns>
		/// The new tool task.
		/// </returns>
		private ToolTask createDefaultToolTask(ToolClass theToolClass)
		{
			ToolTask aToolTask = new ToolTask();

			aToolTask.Enabled = true;
			aToolTask.FeedSpeed = 0; 
			aToolTask.HeadDownTime = 0; 
			aToolTask.MaxLifeCycle = 0; 
			aToolTask.RotationSpeed = 0; 
			aToolTask.WorkingMode = WorkingMode.Everywhere; 
			aToolTask.ZSpeed = 0; 
			aToolTask.ZPenetrationOffset = 0; 
			aToolTask.MaxPenetrationDepth = 0; 
			aToolTask.SpindleType = SpindleType.Axial; 
			aToolTask.MinTemperature = 0; 
			aToolTask.MaxTemperature = 0; 
			aToolTask.DispenseTime = 0; 
			aToolTask.Pressure = 0; 
			aToolTask.AirPressure = false; 
            aToolTask.Power = 0;
            aToolTask.Frequency = 0;
            aToolTask.TimeToStabilize = 0;
            aToolTask.FocusHeight = 0;
            aToolTask.CurrentAmperage = 0;
            aToolTask.PulseWidth = 0;
            aToolTask.JumpSpeed = 0;
            aToolTask.JumpDelay = 0;
            aToolTask.MarkSpeed = 0;
            aToolTask.MarkDelay = 0;

            aToolTask.PolygonDelay = 0;
            aToolTask.LaserOffDelay = 0;
            aToolTask.LaserOnDelay = 0;

            aToolTask.Outwart = false;
            aToolTask.InnerDiam = 0;
            
            aToolTask.FileName = "";
            aToolTask.DiamFactor = 0;
            aToolTask.NoOfTurns = 0;
            aToolTask.Wobble = false;
            aToolTask.WobbleAmp = 0;
            aToolTask.WobbleFreq = 0;
            aToolTask.AmplitudeDistance = 0;
            aToolTask.Delay = 0;
            aToolTask.Repeat = 0;
            aToolTask.DrillType = DrillType.Step;
            aToolTask.StartMoves = true;
            aToolTask.StartMovesLen = 0;
            aToolTask.StartMoveType = ScannerMoveType.Line;
            aToolTask.EndMoves = true;
            aToolTask.EndMovesLen = 0;
            aToolTask.EndMoveType = ScannerMoveType.Line;

            aToolTask.PolygonMoves = true;
            aToolTask.PolygonStartMovesLen = 0;
            aToolTask.PolygonStartMoveType = ScannerMoveType.Line;
            aToolTask.PolygonEndMovesLen = 0;
            aToolTask.PolygonEndMoveType = ScannerMoveType.Line;
            aToolTask.PolygonMinAngleEnable = false;
            aToolTask.PolygonMinAngle = 0;
            aToolTask.ToolClass = theToolClass;


			return aToolTask;
		}
		
		/// <summary>
		/// Generates a new class ID, one above the highest numeric class ID in use.
		/// </summary>
		/// <returns>
		/// The new class ID.
		/// </returns>
		private String generateNewClassID()
		{
			// IDs that do not parse as integers are skipped, so they neither block nor raise the
			// result; with no numeric ID at all the first new ID is "1". Example: IDs "3", "12"
			// and "T5" give "13".
			int index= 0;
			int indexMax= 0;
			
			// The search covers the working tools and the catalog tools not yet used, so a new ID
			// never collides with a catalog ID that could be added later.
			foreach(ToolClass aTool in GetFilteredToolClasses(new ToolClassFilter(FilterOption.NotDefined, FilterOption.NotDefined)))
			{
				try
				{
					int indexClassID= int.Parse( aTool.ClassID );
					indexMax= Math.Max( indexMax, indexClassID );
				}	
				catch(Exception)
				{
					//do nothing
				}
			}
			index = indexMax + 1;

			return index.ToString();
		}
		
		/// <summary>
		/// Returns the tool classe information for the specific filter.
		/// </summary>
		/// <param name="theFilter">A entety describes the selection of all tools from the tool libray.</param>
		/// <returns>
		/// A list of tool level information.
		/// </returns>
		public IEnumerable<ToolClass> GetFilteredToolClasses( ToolClassFilter theFilter )
		{
			// Working tools come first, then the catalog tools whose ClassID is not in the working
			// list, so each ClassID appears once and the working version wins.
			List<ToolClass> aFilteredList= filteredToolClasses (theFilter, Tools);

            if (myCatalogTools != null)
            {
                // ToolClassIDComparer is assumed to compare by ClassID, which is what lets Except
                // drop catalog entries already copied into the working set.
                IEnumerable<ToolClass> aNotUsedCatalogList = myCatalogTools.Except(Tools, new ToolClassIDComparer());
                aFilteredList.AddRange(filteredToolClasses(theFilter, aNotUsedCatalogList));
            }
			return aFilteredList;
		}
		
		/// <summary>
		/// Returns the tool class information for the specific filter.
		/// </summary>
		/// <param name="theFilter">A entety describes the selection of all tools from the the specific tool library.</param>
        /// <param name="theTargetList">A specific tool library</param>
		/// <returns>
		/// A list of tool level information.
		/// </returns>
		private List<ToolClass> filteredToolClasses( ToolClassFilter theFilter,IEnumerable<ToolClass> theTargetList)
		{
			List<ToolClass> theToolClassesList = new List<ToolClass>();
			
			if (  theTargetList != null )
			{
				foreach (ToolClass aTool in theTargetList)
				{
					if (aTool != null)
					{
						bool isSelect = true;
					
						// An empty type list selects everything, the same as no list; the
						// remaining criteria then narrow the result with AND.
						if (theFilter.ToolTypeList != null)
						{
							isSelect = theFilter.ToolTypeList.Count() == 0 || theFilter.ToolTypeList.Contains(aTool.Type);
						}
						if (isSelect && theFilter.IsAvailable != FilterOption.NotDefined)
						{
							if(theFilter.IsAvailable == FilterOption.True)
							{
								isSelect= aTool.Available;
							}
							else
							{
								isSelect= aTool.Available == false;
							}
						}
						if (isSelect && theFilter.IsCustom != FilterOption.NotDefined)
						{
							if(theFilter.IsCustom == FilterOption.True)
							{
								isSelect= aTool.Custom;
							}
							else
							{
								isSelect= aTool.Custom == false;
							}
						}
						if (isSelect == true)
						{
							// add selected item to the result list
							ToolClass aNewTool= new ToolClass();
							aNewTool.Copy(aTool);
							// The list holds the original objects, not the copy made above, so
							// callers can change library entries through the result.
							theToolClassesList.Add(aTool);
						}
					}
				}
			}
			return theToolClassesList;
		}
		
		//---------------------------------------------
		//      Accessor specific to the Tool Tasks
		//---------------------------------------------
		//
		public List<ToolTask> ToolTasks
		{
			get { return myToolTasks; }
			set { myToolTasks = value; }
		}
		
		/// <summary>
		/// Find the task that matches the selection parameters.
		/// </summary>
		/// <param name="theClassID">ID of the tool class.</param>
		/// <param name="theMaterialGUID">GUID of the material.</param>
	    /// <param name="theSpindleType">Selected spindle type.</param>
		/// <returns>
		/// If any tool task matches the parameters,the matching tool task is returned, otherwise null.
		/// </returns>
		public ToolTask FindTask( String theClassID, String theMaterialGUID, SpindleType theSpindleType )
		{
			// Only the working tasks are searched; use FindDefaultTask for the catalog.
			return findTask (theClassID, theMaterialGUID, theSpindleType, ToolTasks);
		}
		
		/// <summary>
		/// Find the task that matches the selection parameters in the default catalog.
		/// </summary>
		/// <param name="theClassID">ID of the tool class.</param>
		/// <param name="theMaterialGUID">GUID of the material.</param>
	    /// <param name="theSpindleType">Selected spindle type.</param>
		/// <returns>
		/// If any tool task matches the parameters,the matching tool task is returned, otherwise null.
		/// </returns>
		public ToolTask FindDefaultTask( String theClassID, String theMaterialGUID, SpindleType theSpindleType )
		{
			return findTask (theClassID, theMaterialGUID, theSpindleType, myCatalogToolTasks);
		}
		
		/// <summary>
		/// Find all tool tasks that used the material.
		/// </summary>
		/// <param name="theMaterial">The specific material.</param>
		public List<ToolTask> FindTasksByMaterial( Material theMaterial )
		{
			List<ToolTask> theMatchTasksList = new List<ToolTask>();
			
			foreach (ToolTask aTask in ToolTasks)
			{
				// Working tasks come first; catalog tasks are added only when no working task
				// already matches under PritalioTaskComparer, so a working override hides its
				// catalog default.
				if (aTask.Material.IsEqual(theMaterial))
				{
					// Results are copies, so CopyToolTasks can change them and add them without
					// touching the source tasks.
					ToolTask aCopyTask = new ToolTask(aTask);
					theMatchTasksList.Add(aCopyTask);
				}
			}
			
			PritalioTaskComparer comparer = new PritalioTaskComparer();
			foreach (ToolTask aTask in myCatalogToolTasks)
			{
				if (aTask.Material.IsEqual(theMaterial) && !theMatchTasksList.Contains(aTask, comparer))
				{
					ToolTask aCopyTask = new ToolTask(aTask);
					theMatchTasksList.Add(aCopyTask);
				}

			}
			return theMatchTasksList;
		}
		
		/// <summary>
		/// Returns the tool task level information for the specific filter.
		/// </summary>
		/// <param name="theFilter">A entety describes the selection of the tool tasks.</param>
		/// <returns>
		/// A list of tool level information.
		/// </returns>
		public IEnumerable<ToolTask> GetFilteredToolTasks( ToolTaskFilter theFilter )
		{
			return getFilteredToolTasks (theFilter, ToolTasks);
		}
		
		/// <summary>
		/// Returns the tool task level information for the specific filter from the catalog.
		/// </summary>
		/// <param name="theFilter">A entety describes the selection of the tool tasks.</param>
		/// <returns>
		/// A list of tool level information.
		/// </returns>
		public IEnumerable<ToolTask> GetDefaultFilteredToolTasks( ToolTaskFilter theFilter )
		{
			return getFilteredToolTasks (theFilter, myCatalogToolTasks);
		}
		
		/// <summary>
		/// Returns the tool task level information for the specific filter.
		/// </summary>
		/// <param name="theFilter">A entety describes the selection of the tool tasks.</param>
        /// <param name="aToolTaskList">A specific tooltask list</param>
		/// <returns>
		/// A list of tool level information.
		/// </returns>
		private IEnumerable<ToolTask> getFilteredToolTasks( ToolTaskFilter theFilter, IEnumerable<ToolTask> aToolTaskList)
		{
			List<ToolTask> FilteredToolTasksList = new List<ToolTask>();

			// A null filter returns an empty list rather than every task.
			if ( aToolTaskList != null && theFilter !=null )
			{
					
				ToolClassIDComparer aToolCompare= new ToolClassIDComparer();
				MaterialIDComparer aMatCompare= new MaterialIDComparer();
				ParameterSetComparer aParSetCompare= new ParameterSetComparer();
				
				foreach (ToolTask aTask in aToolTaskList)
				{
					if (aTask != null)
					{
						bool isSelect= true;
						
						// Tool class filter
						if (theFilter.ToolClassList != null)
						{
							// An empty or null list in any criterion selects everything; the
							// criteria combine with AND.
							isSelect= theFilter.ToolClassList.Count() == 0 ||
								theFilter.ToolClassList.Contains(aTask.ToolClass, aToolCompare);
						}
				
						// spindle type filter
						if (isSelect && theFilter.SpindleTypeList != null)
						{
							isSelect= theFilter.SpindleTypeList.Count() == 0 ||
								theFilter.SpindleTypeList.Contains(aTask.SpindleType);
						}
				
						// material filter
						if (isSelect && theFilter.MaterialList != null)	
						{						
							isSelect= theFilter.MaterialList.Count() == 0 ||
								theFilter.MaterialList.Contains(aTask.Material, aMatCompare);
						}
				
						// parameter set filter
						if (isSelect && theFilter.ParameterSetList != null)	
						{						
							isSelect= theFilter.ParameterSetList.Count() == 0 ||
								theFilter.ParameterSetList.Contains(aTask.CurrentParameterSet, aParSetCompare);
						}
					
						if (isSelect && theFilter.IsAvailable != FilterOption.NotDefined)
						{
							if(theFilter.IsAvailable == FilterOption.True)
							{
								// Available means both the tool class and the material are
								// available; not available needs both unavailable, so a task with
								// only one of them disabled matches neither option.
								isSelect= aTask.ToolClass.Available && aTask.Material.Available;
							}
							else
							{
								isSelect= aTask.ToolClass.Available == false && aTask.Material.Available == false;
							}
						}
						if (isSelect && theFilter.IsEnabled != FilterOption.NotDefined)
						{
							if(theFilter.IsEnabled == FilterOption.True)
							{
								isSelect= aTask.Enabled;
							}
							else
							{
								isSelect= aTask.Enabled == false;
							}
						}
						if (isSelect == true)
						{
							// add selected item to the result list
							ToolTask aNewTask= new  ToolTask(aTask);
							FilteredToolTasksList.Add(aNewTask);
						}
					}
				}
			}
			return FilteredToolTasksList;
		}
		
		/// <summary>
		/// Copy the content of all toolTasks level from one source material to another target material
		/// </summary>
		/// <param name="theSourceMaterial">The source material.</param>
		/// <param name="theTargetMaterial">The target material.</param>
		public bool CopyToolTasks( Material theSourceMaterial, Material theTargetMaterial )
		{
            // Both lists already merge the working and catalog tasks for each material.
            List<ToolTask> lsToolTaskFromSourceMaterial = FindTasksByMaterial(theSourceMaterial);
            List<ToolTask> lsToolTaskFromTargetMaterial = FindTasksByMaterial(theTargetMaterial);
            foreach (ToolTask aToolTaskFromSrcMatItem in lsToolTaskFromSourceMaterial)
            {
                // A target task is replaced only when it matches the source on tool class, spindle
                // type and current parameter set; at most one target is removed per source task.
                foreach (ToolTask aToolTaskFromTrgMatItem in lsToolTaskFromTargetMaterial)
                {
                    if (aToolTaskFromSrcMatItem.ToolClass.IsEqual(aToolTaskFromTrgMatItem.ToolClass) == false)
                    {
                        continue;
                    }
                    if (aToolTaskFromSrcMatItem.SpindleType != aToolTaskFromTrgMatItem.SpindleType)
                    {
                        continue;
                    }
                    if (aToolTaskFromSrcMatItem.CurrentParameterSet.IsEqual(aToolTaskFromTrgMatItem.CurrentParameterSet) == false)
                    {
                        continue;
                    }
                    // Remove the matching target from the working tasks so the copied source task
                    // does not sit next to it as a duplicate.
                    removeToolTask(aToolTaskFromTrgMatItem);
                    break;
                }
                // The copied task takes the target material's name and starts disabled, so the
                // user must enable it on purpose.
                aToolTaskFromSrcMatItem.Material = theTargetMaterial;
                aToolTaskFromSrcMatItem.Name = theTargetMaterial.Name;
                aToolTaskFromSrcMatItem.Enabled = false;
                ToolTasks.Add(aToolTaskFromSrcMatItem);
            }
			return true;
		}
		
		/// <summary>
		/// remove specific tool task from list
		/// </summary>
		/// <param name="theToolTask">tool task to be removed</param>
		private void removeToolTask(ToolTask theToolTask)
		{
            if (theToolTask != null)
            {
                // Every working task equal to the given one is removed, not just the first.
                ToolTasks.RemoveAll((ToolTask aToolTask) => aToolTask.IsEqual(theToolTask));
            }
		}
		
		/// <summary>
		/// Find the task that matches the selection parameters.
		/// </summary>
        /// <param name="theClassID">ID of the tool class.</param>
        /// <param name="theMaterialGUID">GUID of the material.</param>
        /// <param name="theSpindleType">Selected spindle type.</param>
        /// <param name="theList">A specific tool task list</param>
		/// <returns>
		/// If any tool task matches the parameters,the matching tool task is returned, otherwise null.
		/// </returns>
		private ToolTask findTask( String theClassID, String theMaterialGUID, SpindleType theSpindleType, IEnumerable<ToolTask> theList )
		{
			ToolTask theFoundTask= null;
			// The search is skipped only when both IDs are null or empty; with just one of them
			// given, a task still has to match on all three fields, including the empty one.
			if ( string.IsNullOrEmpty (theClassID) == false || string.IsNullOrEmpty (theMaterialGUID) == false )
			{
				if ( theList != null )
				{
					foreach (ToolTask aTask in theList)
					{
						// Assumes every task in the list has a non-null tool class and material.
						if (aTask.ToolClass.ClassID == theClassID &&
	                        aTask.Material.GUID == theMaterialGUID &&
	                        aTask.SpindleType == theSpindleType)
						{
							theFoundTask= aTask;
							break;
						}
					}
				}
			}
			return theFoundTask;
		}
		
		
		//---------------------------------------------
		//      Accessor specific to the Materials
		//---------------------------------------------
		//
		public List<Material> Materials
		{
			get { return myMaterials; }
			set { myMaterials = value; }
		}
		
		//
        // Summary:
        //     Get all avaible materail from the tool library
        // Returns:
        //     IEnumerable<Material> : a list of available materail
		public IEnumerable<Material> GetAvailableMaterials()
		{
			List<Material> availableMaterials= new List<Material>();

			foreach(Material aMaterial in Materials)
			{
				if(aMaterial.Available)
				{
					Material material= new Material();
					material.Copy(aMaterial);
					availableMaterials.Add(material);
				}
			}
			return availableMaterials;
		}

		/// <summary>
		/// Find the material.
		/// </summary>
		/// <param name="theGUID">The material guid.</param>
        /// <param name="IsSearchOnlyAvailable">If only search available material.</param>
		/// <returns>
		/// If any material matches the parameter, the matching material is returned, otherwise null.
		/// </returns>
        public Material FindMaterial(string theGUID, bool IsSearchOnlyAvailable)
        {
            Material theFoundMaterial = null;

            if (string.IsNullOrEmpty(theGUID) == false && Materials != null)
            {
                foreach (Material aItem in Materials)
                {
                    if (aItem.GUID == theGUID)
                    {
                        // A disabled material with a matching GUID is skipped and the search goes
                        // on, so a later available duplicate could still be found.
                        if (IsSearchOnlyAvailable && aItem.Available == false)
                        {
                            continue;
                        }
                        theFoundMaterial = new Material();
                        theFoundMaterial.Copy(aItem);
                        break;
                    }
                }
            }

            return theFoundMaterial;
        }
		
		/// <summary>
		/// Find the material in the reference material catalog.
		/// </summary>
		/// <param name="theGUID">The material guid.</param>
		/// <returns>
		/// If any material matches the parameter, the matching material is returned, otherwise null.		
		/// </returns>
		public Material FindDefaultMaterial(String theGUID)
		{
			Material theFoundMaterial= null;
			if(myCatalogMaterials != null)
			{
                if (string.IsNullOrEmpty(theGUID))
                {
                    theFoundMaterial = null;
                }
                else
                {
                    foreach (Material aItem in myCatalogMaterials)
                    {
                        if (aItem.GUID == theGUID)
                        {
                            theFoundMaterial = new Material();
                            theFoundMaterial.Copy(aItem);
                            break;
                        }
                    }
                }
			}
			return theFoundMaterial;
		}

		public Material FindDefaultMaterial( StandardMaterials theStdMaterial)
		{
			Material theFoundMaterial= null;
			if(myCatalogMaterials != null)
			{
                foreach (Material aItem in myCatalogMaterials)
                {
                    if (aItem.IsStandard(theStdMaterial))
                    {
                        theFoundMaterial = new Material();
                        theFoundMaterial.Copy(aItem);
                        break;
                    }
                }
			}
			return theFoundMaterial;
		}
		
		/// <summary>
        /// Returns the materail inforamtion for the selection of all material.
        /// </summary>
        /// <param name="theIsAvailable">Selects available or not available materials.</param>
		/// <returns>
        /// A list of materail information.
        /// </returns>
        public IEnumerable<Material> GetAllMaterials(bool theIsAvailable)
        {
			List<Material> theFilterMaterial = new List<Material>();
			
			foreach(Material aMaterial in Materials)
			{
				// Available materials come only from the working list; the not-available view also
				// lists catalog materials whose GUID is not in the working list.
				if(theIsAvailable == aMaterial.Available)
				{
					Material aMat= new Material();
					aMat.Copy(aMaterial);
					theFilterMaterial.Add(aMat);
				}
			}
			if (theIsAvailable == false)
			{
			foreach(Material aMaterial in myCatalogMaterials)
			{
				if(theIsAvailable == aMaterial.Available)
				{
					bool isNotSearched= true;
					foreach(Material material in Materials)
					{
						if (material.GUID == aMaterial.GUID)
						{
							isNotSearched = false;
							break;
						}
					}
					if (isNotSearched)
					{
						Material aMat= new Material();
						aMat.Copy(aMaterial);
						theFilterMaterial.Add(aMat);
					}
				}
			}
			}
           return theFilterMaterial;
        }
		
		/// <summary>
		/// Returns the materail information for the specific filter.
		/// </summary>
		/// <param name="theFilter">A entety describes the selection of the materail.</param>
		/// <returns>
		/// A list of materail information.
		/// </returns>
		public IEnumerable<Material> GetFilteredMaterials( MaterialFilter theFilter )
		{
			// Same order as the tool filter: working materials first, then catalog materials whose
			// GUID is not yet in use.
			List<Material> aFilteredList= filteredMaterials (theFilter, Materials);
			
            if (myCatalogMaterials != null)
            {
                IEnumerable<Material> aNotUsedCatalogList = myCatalogMaterials.Except(Materials, new MaterialIDComparer());
                List<Material> myFilterMaterial = filteredMaterials(theFilter, aNotUsedCatalogList);
                aFilteredList.AddRange(myFilterMaterial);
            }

			return aFilteredList;
		}
		
		/// <summary>
		/// Returns the materail inforamtion for the specific filter.
		/// </summary>
		/// <param name="theFilter">A entety describes the selection of the materail.</param>
		/// <param name="theTargetList">A specific tool library</param>
		/// <returns>
		/// A list of materail information.
		/// </returns>
		private List<Material> filteredMaterials( MaterialFilter theFilter, IEnumerable<Material> theTargetList)
		{
			List<Material> theFilterMaterial = new List<Material>();

			if ( theTargetList != null )
			{
				foreach (Material aItem in theTargetList)
				{
					// Entries that fail Material.IsValid are dropped whatever the filter says.
					if (Material.IsValid(aItem))
					{
						bool isSelect = true;
						
						if (isSelect && theFilter.IsAvailable != FilterOption.NotDefined)
						{
							if(theFilter.IsAvailable == FilterOption.True)
							{
								isSelect= aItem.Available;
							}
							else
							{
								isSelect= aItem.Available == false;
							}
						}
						if (isSelect && theFilter.IsCustom != FilterOption.NotDefined)
						{
							if(theFilter.IsCustom == FilterOption.True)
							{
								isSelect= aItem.Custom;
							}
							else
							{
								isSelect= aItem.Custom == false;
							}
						}
						if (isSelect == true)
						{
							// add selected item to the result list
							Material aNewMaterial= new Material();
							aNewMaterial.Copy(aItem);
							// As with tools, the original material is returned, not the copy.
							theFilterMaterial.Add(aItem);
						}
					}
				}
			}
			return theFilterMaterial;
		}
		
		/// <summary>
		/// Returns the materail inforamtion for the selection of Custom and Available material
		/// </summary>
		/// <param name="isCustom">sets if the filter, only display custom should be used.</param>
		/// <param name="isAvailable">sets if the filter, only display available should be used.</param>
		/// <returns>
		/// An enumerable list of the matching materials.
		/// </returns>
		public IEnumerable<Material> GetFilteredMaterials( bool isCustom, bool isAvailable)
		{
			List<Material> theFilterMaterial = new List<Material>();
			
			foreach(Material aMaterial in Materials)
			{
				if(isCustom == aMaterial.Custom &&
				   isAvailable == aMaterial.Available)
				{
					Material material= new Material();
					material.Copy(aMaterial);
					theFilterMaterial.Add(material);
				}
			}
			
			return theFilterMaterial;
		}
		
		/// <summary>
		/// Adds a new material to the tool library.
		/// </summary>
		/// <param name="theMaterialName">The material name.</param>
		/// <returns>
		/// The material that was added to this database.
		/// </returns>
		public Material AddNewMaterial(String theMaterialName)
		{
			Material addedMaterial= null;

			if ( Materials == null || string.IsNullOrEmpty(theMaterialName))
			{
                return addedMaterial;
			}
			
			// Names are compared with ordinal case-sensitive Equals over the working materials
			// only; catalog names can be reused.
			foreach(Material material in Materials)
			{
				if (material.Name.Equals(theMaterialName))
				{
					return null;
				}
			}
			
			addedMaterial = createMaterial(theMaterialName);
        
			return addedMaterial;
		}
		
		/// <summary>
		/// Change availability of specified material
		/// </summary>
		/// <param name="theMaterialGUID">The material GUID of which material to make available or unavailable.</param>
        /// <param name="IsAvailable">unavailable or available.</param>
		/// <returns>
		/// The bool value if the target material available status has changed.
		/// </returns>
		public bool ChangeMaterialStatus(String theMaterialGUID, bool IsAvailable)
        {
            bool isChanged = false;

            if (string.IsNullOrEmpty(theMaterialGUID))
            {
                return isChanged;
            }

            if (Materials != null)
            {
                foreach (Material material in Materials)
                {
                    if (material.GUID.Equals(theMaterialGUID))
                    {
                        material.Available = IsAvailable;
                        isChanged = true;
                        break;
                    }
                }
            }
			// A catalog material is copied into the working list only when it is being made
			// available; disabling a material that is not there changes nothing.
			if(isChanged == false && IsAvailable && myCatalogMaterials != null)
			{
				foreach (Material material in myCatalogMaterials)
                {
                    if (material.GUID.Equals(theMaterialGUID))
                    {
                        Material aNewMaterial = new Material();
                        aNewMaterial.Copy(material);
                        aNewMaterial.Available = true;
                        Materials.Add(aNewMaterial);
                        isChanged = true;
                        break;
                    }
                }
			}
			
			return isChanged;
		}
		
		/// <summary>
		/// Add specified catalog material to the available material list
		/// </summary>
		/// <param name="theGUID">The material GUID of specified material to add to Materials list.</param>
		/// <returns>
		/// The target material which was added.
		/// </returns>
        public Material AddCatalogMaterialToMyMaterial(string theGUID)
        {
            Material targetMaterial = null;

            if (string.IsNullOrEmpty(theGUID))
            {
                targetMaterial = null;
            }
            else
            {
                if (myCatalogMaterials != null)
                {
                    foreach (Material material in myCatalogMaterials)
                    {
                        if (material.GUID.Equals(theGUID))
                        {
                            bool isfind = true;

                            // A catalog material already in the working list is not added twice,
                            // and the call then returns null.
                            foreach (Material material1 in Materials)
                            {
                                if (material.GUID.Equals(material1.GUID))
                                {
                                    isfind = false;
                                    break;
                                }
                            }
                            if (isfind)
                            {
                                targetMaterial = new Material();
                                targetMaterial.Copy(material);
                                Materials.Add(targetMaterial);
                            }

                            break;
                        }
                    }
                }
            }

            return targetMaterial;
        }
		
		/// <summary>
		/// Create a material with the specified material name.
		/// </summary>
		/// <param name="theMaterialName"></param>
		/// <returns>
		/// Created new material entity
		/// </returns>
		private Material createMaterial(String theMaterialName)
		{
			Material material = new Material();
			material.Name= theMaterialName;
            // Custom materials get a fresh GUID, so they cannot match any catalog entry by GUID.
            material.GUID = Guid.NewGuid().ToString();
			material.Available = true;
			material.Custom = true;
			
			Materials.Add(material);
	        return material;
		}

		/// <summary>
		///  Execute integrated check of consistency on the tool library data.
		/// </summary>
		/// <returns>
		/// True if the ToollibraryDataSet has been adjustedor did not need to be adjusted successfully, otherwise false.
		/// </returns>
		public bool CheckAndFixConsistency()
		{
			// Both checks always run: the instance check runs even when the tool check fails,
			// because it also repairs instances.
			bool _isChecked= CheckAndFixTools();
			
			if (CheckAndFixToolInstances() == false)
			{
				_isChecked= false;
			}
			
			return _isChecked;
		}
		
		//
		/// <summary>
		///  Execute check of data integrity on the tool catalog data.
		/// </summary>
		/// <returns>
		/// True if the ToollibraryDataSet has been adjusted successfully, otherwise false.
		/// </returns>
		public bool CheckAndFixToolCatalog()
		{
			// Passing true makes task repair look only in the catalog lists.
			return checkAndFixConsistency (ref myCatalogTools, ref myCatalogMaterials, ref myCatalogToolTasks, true);
		}
		
		/// <summary>
		///  Execute check of data integrity on the working tool data.
		/// </summary>
		/// <returns>
		/// True if the ToollibraryDataSet has been adjusted successfully, otherwise false.
		/// </returns>
		public bool CheckAndFixTools()
		{
			// FindTool and FindMaterial inside the check search Tools and Materials, the same
			// lists passed here, so the working and the reference variant each stay on their own
			// data.
			return checkAndFixConsistency (ref myTools, ref myMaterials, ref myToolTasks, false);
		}
		
		/// <summary>
		///  Execute check of data integrity on the actual tools data.
		/// </summary>
		/// <returns>
		/// True if the ToollibraryDataSet has been adjusted successfully, otherwise false.
		/// </returns>
		public bool CheckAndFixToolInstances()
		{
			return checkAndFixConsistency (ref myToolInstances);
		}
		
		//
		/// <summary>
		///  Execute check of data integrity on the specified tool data.
		/// </summary>
		/// <param name="theTools"></param>
		/// <param name="theMaterials"></param>
		/// <param name="theTasks"></param>
		/// <param name="IsReferenceModel"></param>
		/// <returns>
		/// True if the ToollibraryDataSet has been adjusted successfully, otherwise false.
		/// </returns>
		private bool checkAndFixConsistency(ref List<ToolClass> theTools, 
		                                    ref List<Material> theMaterials, 
		                                    ref List<ToolTask> theTasks, 
		                                    bool IsReferenceModel)
		{
			// Result stays true only while every tool, material and task passes its checks; once
			// false, later && terms are not evaluated, so IsValid is skipped for the remaining
			// tools and materials.
			bool _isChecked = true;
			
			List<string> theCheckedToolClassList = new List<string>();
			// check ToolClass
			foreach (ToolClass aTool in theTools) 
			{
				_isChecked = _isChecked && ToolClass.IsValid(aTool);
				
				theCheckedToolClassList.Add(aTool.ClassID);
			}
			
			List<string> theCheckedMaterialsList = new List<string>();
			foreach (Material aMaterial in theMaterials) 
			{
				_isChecked = _isChecked && Material.IsValid(aMaterial);
				
				theCheckedMaterialsList.Add(aMaterial.GUID);
			}
			
			// check ToolTask
			foreach (ToolTask aToolTask in theTasks) 
			{
				// Repair runs only for tasks that fail ToolTask.IsValid: the task's tool class and
				// material are overwritten in place with the matching entry from the working lists
				// or the catalog.
				if (ToolTask.IsValid(aToolTask) == false)
				{
					// fix
					if(aToolTask.ToolClass != null)
					{
						ToolClass theTool= null;
						// The catalog is repaired only from catalog data; the working model looks
						// in its own lists first.
						if(IsReferenceModel)
						{
							theTool= FindDefaultTool(aToolTask.ToolClass.ClassID);
						}
						else
						{
							theTool= FindTool(aToolTask.ToolClass.ClassID);
							// A missing working tool is taken from the catalog only for disabled
							// tasks, so an enabled task is never silently bound to a catalog tool
							// that is not in the working set.
							if(theTool == null && aToolTask.Enabled == false)
							{
								theTool= FindDefaultTool(aToolTask.ToolClass.ClassID);
							}
						}
						if(theTool != null)
						{
							aToolTask.ToolClass.Copy(theTool);
						}
					}
					
					if(aToolTask.Material != null)
					{
						Material theMaterial= null;
						if(IsReferenceModel)
						{
							theMaterial= FindDefaultMaterial(aToolTask.Material.GUID);
						}
						else
						{
							theMaterial= FindMaterial(aToolTask.Material.GUID, false);
							// Materials fall back to the catalog whatever the task's enabled
							// state, unlike tools above; FindMaterial is called with false so
							// disabled materials still count.
							if(theMaterial== null)
							{
								theMaterial= FindDefaultMaterial(aToolTask.Material.GUID);
							}
						}
						if(theMaterial != null)
						{
							aToolTask.Material.Copy(theMaterial);
						}
					}
				}
				
				// Validity is checked again after the repair, so a task that could be fixed does
				// not fail the whole check.
				_isChecked = _isChecked && ToolTask.IsValid(aToolTask);
				
				// Cross-references are required only for available tasks; the tool class must be
				// present only when the task is also enabled, the material whenever the task is
				// available.
				if (aToolTask.Available)
				{
					if (_isChecked && aToolTask.Enabled)
					{
						// This assignment can turn a false result back to true only if it was
						// already true, because of the _isChecked guard.
						_isChecked= theCheckedToolClassList.Contains(aToolTask.ToolClass.ClassID);
					}
					if (_isChecked)
					{
						_isChecked= theCheckedMaterialsList.Contains(aToolTask.Material.GUID);
					}
				}
			}
			
			return _isChecked;
		}
		
		
		/// <summary>
		///  Execute check of data integrity on the specified tool data.
		/// </summary>
		/// <param name="theToolInstances"></param>
		/// <returns>
		/// True if the ToollibraryDataSet has been adjusted successfully, otherwise false.
		/// </returns>
		private bool checkAndFixConsistency(ref List<ToolInstance> theToolInstances)
		{
			// A tool instance whose tool class is missing from the working tools has its tool
			// class cleared but does not by itself fail the check; only a missing current task
			// does, apart from ToolInstance.IsValid.
			bool _isChecked = true;
			
			foreach (ToolInstance aToolInstance in theToolInstances) 
			{
				if(aToolInstance.ToolClass != null)
				{
					ToolClass aToolClass= FindTool(aToolInstance.ToolClass.ClassID);
					if(aToolClass != null)
					{
						// The instance keeps its own ToolClass object and takes on the working
						// tool's values, so references held elsewhere see the refreshed data.
						aToolInstance.ToolClass.Copy(aToolClass);
					}
					else
					{
						// fix
						aToolInstance.ToolClass = null;
					}
				}
				
				if(aToolInstance.CurrentToolTask != null)
				{
					// The current task is looked up by tool class ID, material GUID and spindle
					// type only, in the working task list.
					ToolTask aToolTask= FindTask(aToolInstance.CurrentToolTask.ToolClass.ClassID,
					                             aToolInstance.CurrentToolTask.Material.GUID,
					                             aToolInstance.CurrentToolTask.SpindleType);
					if(aToolTask != null)
					{
						aToolInstance.CurrentToolTask.Copy(aToolTask);
					}
					else
					{
						aToolInstance.CurrentToolTask = null;
						_isChecked = false;
					}
				}
				
				_isChecked = _isChecked && ToolInstance.IsValid(aToolInstance);
			}
			
			return _isChecked;
		}

        /// <summary>
        ///  enable a specific tool and related tool tasks in the tool library
        /// </summary>
        /// <param name="theClassId">the class ID of the tool to enable</param>
        /// <returns>
        /// True if the ToollibraryDataSet has been adjusted successfully, otherwise false.
        /// </returns>
        public bool EnableTool(String theClassId)
        {
            bool ret= false;

            if(string.IsNullOrEmpty(theClassId))
            {
                return ret;
            }

            ToolClass theToolClass= null;
            foreach (ToolClass item in Tools)
            {
                if (item.ClassID == theClassId)
                {
                    item.Available = true;
                    theToolClass= item;
                    ret= true;
                    break;
                }
            }
            if (ret == false && myCatalogTools != null)
            {
                // must copy from catalog
                foreach (ToolClass item in myCatalogTools)
                {
                    if (item.ClassID == theClassId)
                    {
                        ToolClass aNewToolClass = new ToolClass();
                        aNewToolClass.Copy(item);
                        aNewToolClass.Available = true;
                        Tools.Add(aNewToolClass);
                        // The tasks below are matched against the catalog entry, not the new copy;
                        // this works only while IsEqual does not depend on the Available flag that
                        // was just set on the copy.
                        theToolClass = item;
                        ret = true;
                        break;
                    }
                }
            }

            if (theToolClass != null)
            {
                // Tasks hold their own tool class objects, so their availability flag must be set
                // too.
                foreach (ToolTask item in ToolTasks)
                {
                    if (item.ToolClass.IsEqual(theToolClass))
                    {
                        item.ToolClass.Available = true;
                    }
                }
            }
            
            return ret;
        }
        /// <summary>
        /// enable a specific material in the status of avalible
        /// </summary>
        /// <param name="theMaterial">the material</param>
        /// <returns>True if the material status has changed, otherwise false.</returns>
        public bool EnableMaterial(Material theMaterial)
        {
            bool ret = false;

            if(Material.IsValid(theMaterial) == false)
            {
                return ret;
            }

            foreach (Material aMaterialItem in Materials)
            {
                if (aMaterialItem.IsEqual(theMaterial))
                {
                    aMaterialItem.Available = true;
                    // The argument's flag is set as well so the caller's object reflects the new
                    // state.
                    theMaterial.Available = true;
                    ret = true;
                    break;
                }
            }

            //if not in the material list from database, copy from catalog to list with available flag
            if (ret == false && myCatalogMaterials != null)
            {
                foreach (Material aMaterialItem in myCatalogMaterials)
                {
                    // find targit item in catalog
                    if (aMaterialItem.Equals(theMaterial))
                    {
                        Material targetMaterialItem = new Material();
                        targetMaterialItem.Copy(aMaterialItem);
                        targetMaterialItem.Available = true;
                        Materials.Add(targetMaterialItem);
                        theMaterial.Available = true;
                        ret = true;
                        break;
                    }
                }
            }
            
            // Tasks keep their own material objects, so their availability is updated separately.
            foreach (ToolTask item in ToolTasks)
            {
                if (item.Material.IsEqual(theMaterial))
                {
                    item.Material.Available = true;
                }
            }

            return ret;
        }
		
		/// <summary>
        ///  delete a specific material in the list
        /// </summary>
        /// <param name="theMaterial">material to delete</param>
        /// <returns>
        /// True if the ToollibraryDataSet has been adjusted successfully, otherwise false.
        /// </returns>
        public bool DeleteMaterial(Material theMaterial)
        {
            bool ret = false;

            if(Material.IsValid(theMaterial) == false)
            {
                return ret;
            }

            foreach (Material aMaterial in Materials)
            {
                if (aMaterial.IsEqual(theMaterial))
                {
                    Materials.Remove(aMaterial);
                    ret = true;
                    break;
                }
            }
			
			// remove dependents
			List<ToolTask> theTasks= new List<ToolTask>();
            // Dependent tasks are removed even when the material was not in the working list; that
            // case also returns true.
            foreach (ToolTask theTask in ToolTasks)
            {
                if (theTask.Material.IsEqual(theMaterial))
                {
                    theTasks.Add(theTask);
                    ret = true;
                }
            }
            // Removal is done after the loop because removing from a List<T> while enumerating it
            // throws.
            theTasks.ForEach((ToolTask aTaskToDelete) => ToolTasks.Remove(aTaskToDelete));

            return ret;
		}
        /// <summary>
        /// Rename material
        /// </summary>
        /// <param name="theMaterial">the material for rename</param>
        /// <param name="isForceRenameTasks">rename the dependent tool tasks as well</param>
        /// <returns>true if the target material was rename, otherwise false.</returns>
        public bool RenameMaterial(Material theMaterial, bool isForceRenameTasks)
        {
        	bool ret = false;

            // Only custom materials can be renamed; catalog-based ones are left unchanged.
            if(Material.IsValid(theMaterial) && theMaterial.Custom)
            {
            	foreach (Material aMaterial in Materials)
            	{
            		if (aMaterial.IsEqual(theMaterial))
            		{
            			aMaterial.Name = theMaterial.Name;
            			ret = true;
            			break;
            		}
            	}

                // make sure rename all dependents
                foreach (ToolTask item in ToolTasks)
                {
                    if (item.Material.IsEqual(theMaterial) == false)
                    {
                        continue;
                    }
                    // Dependent tasks get the caller's object as their material, so later changes
                    // to that object show up in those tasks; isForceRenameTasks is not read, and
                    // tasks are always renamed.
                    item.Material = theMaterial;
                    item.Name = theMaterial.Name;
                    ret = true;
                }
            }
            return ret;
        }
        /// <summary>
        /// Disable material
        /// </summary>
        /// <param name="theMaterial">The material which will be disable</param>
        /// <returns>True if disable material successfully, otherwise false.</returns>
        public bool DisableMaterial(Material theMaterial)
        {
            bool ret = false;

            if(Material.IsValid(theMaterial) == false)
            {
                return ret;
            }

            foreach (Material aItem in Materials)
            {
            	if(aItem.IsEqual(theMaterial))
            	{
            		aItem.Available = false;
            		theMaterial.Available = false;
            		ret = true;
            		break;
            	}
            }

            // dependent tooltask
            foreach (ToolTask aToolTask in ToolTasks)
            {
                if (aToolTask.Material.IsEqual(theMaterial))
                {
					aToolTask.Material.Available = false;
					ret = true;
                }
            }
            return ret;
        }
		
		/// <summary>
        ///  delete a specific tool in the list
        /// </summary>
        /// <param name="theTool">tool to delete</param>
        /// <returns>true if the tool was removed, otherwise false.</returns>
        public bool DeleteTool(ToolClass theTool)
        {
            bool ret = false;

            if (ToolClass.IsValid(theTool) == false)
            {
                return ret;
            }

            foreach (ToolClass aToolClass in Tools)
            {
                if (aToolClass.IsEqual(theTool))
                {
                    Tools.Remove(aToolClass);
                    ret= true;
                    break;
                }
            }

            // remove dependents
            List<ToolTask> theToolTasksToRemove= new List<ToolTask>();
            foreach (ToolTask theTask in ToolTasks)
            {
                //most more (materials x 2)
                if (theTask.ToolClass.IsEqual(theTool))
                {
                    theToolTasksToRemove.Add(theTask);
                    ret = true;
                }
            }
            // Tasks and tool instances using the tool are removed after each scan, since changing
            // a list during foreach throws.
            theToolTasksToRemove.ForEach((ToolTask aTaskToDelete) => ToolTasks.Remove(aTaskToDelete));

			List<ToolInstance> toolInsToRemove = new List<ToolInstance>();
            foreach (ToolInstance aToolInstance in ToolInstances)
            {
                // most only one
                if (aToolInstance.ToolClass != null && aToolInstance.ToolClass.IsEqual(theTool))
                {
                	toolInsToRemove.Add(aToolInstance);
                    ret = true;
                }
            }
            toolInsToRemove.ForEach((ToolInstance aToolToDelete) => ToolInstances.Remove(aToolToDelete));

            return ret;
        }
		
		/// <summary>
        /// disable a specific tool in the list
        /// </summary>
        /// <param name="theTool"></param>
        /// <returns>True if the target tool was disabled, otherwise false.</returns>
        public bool DisableTool(ToolClass theTool)
        {
            bool ret = false;

            if (ToolClass.IsValid(theTool) == false)
            {
                return ret;
            }

            // Disabling keeps the tool and its tasks; only the availability flags change, and
            // ClearDisableData removes them later.
            foreach (ToolClass aToolClass in Tools)
            {
                // most only one
                if (aToolClass.IsEqual(theTool))
                {
                    aToolClass.Available = false;
                    ret = true;
                    break;
                }
            }
            
            // disable dependents
            foreach (ToolTask theTask in ToolTasks)
            {
                //most more (materials x 2)
                if (theTask.ToolClass.IsEqual(theTool))
                {
                    theTask.ToolClass.Available = false;
                    ret = true;
                }
            }

            return ret;
        }
		
        /// <summary>
        /// enable a specific tool task; if it is not in the tool tasks, it is copied from the catalog
        /// and linked to the matching tool class and available material
        /// </summary>
        /// <param name="theToolTask">Tool task to enable.</param>
        /// <returns>
        ///  True if the target tool task was enabled, otherwise false.
        /// </returns>
        public bool EnableToolTask(ToolTask theToolTask)
        {
            bool ret = false;

            if (ToolTask.IsValid(theToolTask) == false)
            {
                return ret;
            }

			foreach (ToolTask item in ToolTasks)
			{
				if (item.IsEqual(theToolTask))
				{
					item.Enabled = true;
					ret = true;
					break;
				}
			}

            //if not available in ToolTasks try CatalogToolTasks
            if ( (false == ret) && (myCatalogToolTasks != null))
            {
                foreach (ToolTask catalogtem in myCatalogToolTasks)
                {
                    if (true == catalogtem.IsEqual(theToolTask))
                    {
                        ToolTask addition = new ToolTask(catalogtem);
                        addition.Enabled = true;

                        // A catalog task is linked to working objects where they exist: only an
                        // available working material, and any working tool; otherwise it keeps the
                        // catalog copies.
                        Material copiedMaterial = FindMaterial(addition.Material.GUID, true);
                        if (null != copiedMaterial)
                        {
                            addition.Material = copiedMaterial;
                        }

                        ToolClass copiedTool = FindTool(addition.ToolClass.ClassID);
                        if (null != copiedTool)
                        {
                            addition.ToolClass = copiedTool;
                        }

                        ToolTasks.Add(addition);
                        ret = true;
                        break;
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// delete specific tool task
        /// </summary>
        /// <param name="theToolTask">Tool task to delete.</param>
        /// <returns>True if the tool task has been deleted, otherwise false.</returns>
        public bool DeleteToolTask(ToolTask theToolTask)
        {
            bool isDeleted = false;

            if (ToolTask.IsValid(theToolTask))
            {
            	foreach (ToolTask item in ToolTasks)
            	{
                    if (item.IsEqual(theToolTask))
                    {
                        ToolTasks.Remove(item);
                        isDeleted = true;
                        break;
                    }
            	}
            }
            
            return isDeleted;
        }
		
		/// <summary>
        /// disable a specific tool task
        /// </summary>
        /// <param name="theToolTask">the tool task which will be diabled</param>
        /// <returns>True if disable tool task successfully, otherwise false.</returns>
        public bool DisableToolTask(ToolTask theToolTask)
        {
            bool isDisable = false;

            if (ToolTask.IsValid(theToolTask) == false)
            {
                return isDisable;
            }

            foreach (ToolTask item in ToolTasks)
            {
                if (item.IsEqual(theToolTask))
                {
                    item.Enabled = false;
                    isDisable = true;
                    break;
                }
            }
            
            //filter out which is not in use
            ToolTaskFilter filter = new ToolTaskFilter(theToolTask.ToolClass);
            filter.IsAvailable = FilterOption.NotDefined;
            filter.IsEnabled = FilterOption.True;
            
            if (GetFilteredToolTasks(filter).Count() == 0)
            {
                // not use any more
                DisableTool(theToolTask.ToolClass);
            }
            return isDisable;
        }
		/// <summary>
        /// clear all tools, materials and dependent tool tasks and tool instances that are not available
        /// </summary>
        public void ClearDisableData()
        {
			List<ToolClass> aToolClassesToRemove= new List<ToolClass>();
			foreach (ToolClass aTool in Tools)
			{
				if (aTool.Available == false)
				{
					aToolClassesToRemove.Add(aTool);
				}
			}
			// Items are collected first and removed afterwards because a List<T> cannot be changed
			// while it is being enumerated.
			foreach (ToolClass aTool in aToolClassesToRemove)
			{
				Tools.Remove(aTool);
			}
			
			List<Material> aMaterialsToRemove= new List<Material>();
			foreach (Material aMaterial in Materials)
			{
				if(aMaterial.Available == false)
				{
					aMaterialsToRemove.Add(aMaterial);
				}
			}
			foreach (Material aMaterial in aMaterialsToRemove)
			{
				Materials.Remove(aMaterial);
			}
			
			// Tasks are removed when their tool or material was just removed, so none is left
			// pointing at deleted data; instances depend only on tools.
			ToolTasks.RemoveAll((ToolTask aToolTask) =>
			{
				foreach (ToolClass aTool in aToolClassesToRemove)
				{
					if (aToolTask.ToolClass.IsEqual(aTool))
					{
						return true;
					}
				}
				foreach (Material aMaterial in aMaterialsToRemove)
				{
					if (aToolTask.Material.IsEqual(aMaterial))
					{
						return true;
					}
				}
				return false;
			});
			
			ToolInstances.RemoveAll((ToolInstance aToolInstance) =>
			{
				foreach (ToolClass aTool in aToolClassesToRemove)
				{
					if (aToolInstance.ToolClass != null && aToolInstance.ToolClass.IsEqual(aTool))
					{
						return true;
					}
				}
				return false;
			});
        }
	}
}
