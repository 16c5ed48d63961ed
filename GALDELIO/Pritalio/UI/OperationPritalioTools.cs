using System;
using System.Collections.Generic;
using System.Windows.Forms;

using GALDELIO.Core.Client.IContracts.Enumerations.Mode;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.CPro2DBase.OCC.Algo;


namespace GALDELIO.Pritalio.UI
{
    internal sealed class OperationPritalioTools : OperationTools
    {
		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="theToolLibrary"> the base tool library </param>
		/// <param name="theDefaultToolType"> the default tool type </param>
		/// <param name="theToolModel"> the base tool model </param>
		/// <param name="theUpdateViewType"> the view that is to update if needed </param>
		public OperationPritalioTools(
			GALDELIOToolLibrary					theToolLibrary,
			GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType			theDefaultToolType,
			ToolModel						theToolModel,
			GALDELIO.Core.IContracts.ViewType							theUpdateViewType
		)
			: base( theToolLibrary, theDefaultToolType, theToolModel, theUpdateViewType )
		{
		}
        /// <summary>
        /// returns a list of all tools that are applicable to the given material
        /// </summary>
        /// <param name="theMaterial">the material</param>
        /// <returns>a list applicable to given material</returns>
        public static IList<ToolClass> ApplicableTools(object theMaterial)
        {
            OperationPritalioTools aThis = GetInstance() as OperationPritalioTools;
            // Without a registered instance of this type, an empty list is returned instead of
            // failing.
            if (aThis == null)
            {
                return new List<ToolClass>();
            }
            // The material argument must be a Material or null; any other type throws an
            // InvalidCastException here.
            return aThis.GetApplicableTools((Material)theMaterial);
        }

        /// <summary>
        /// returns a list of all tools that are applicable to the given material
        /// </summary>
        /// <param name="theTools">a list of tool classes to check for current material</param>
        /// <param name="theMaterial">the current material</param>
        /// <returns>a dictionary containing the tool classes and a boolean value which indicates if the tool class has a task that is applicable for the given material</returns>
        public static Dictionary<ToolClass, bool> GetMapToolsToCurrentMaterial(IList<ToolClass> theTools, object theMaterial)
        {
            Dictionary<ToolClass, bool> aMap = new Dictionary<ToolClass, bool>();
            IList<ToolClass> aToolsForCurrentMaterial = ApplicableTools(theMaterial);
            // Adding a duplicate tool class from the input list throws an ArgumentException.
            foreach (ToolClass aToolClass in theTools)
            {
                bool bIsMatching = false;
                if (aToolsForCurrentMaterial.Contains(aToolClass))
                {
                    bIsMatching = true;
                }
                // Every input tool gets an entry; false means no task for this material and
                // spindle type.
                aMap.Add(aToolClass, bIsMatching);
            }
            return aMap;
        }

        /// <summary>
        /// Retrieves a list of tool classes, which have a task with the current material and the pritalios spindle type
        /// </summary>
        /// <returns>the matching list</returns>
        public IList<ToolClass> GetApplicableTools(Material theMaterial)
        {
            List<ToolClass> aApplicableToolList = new List<ToolClass>();
            if ((myToolLibrary != null) && (myToolLibrary.ToolDataHandler != null))
            {
                ToolTaskFilter aFilter = new ToolTaskFilter(theMaterial);
                // The result of the cast is null when the handler's list is not a List<ToolClass>.
                aFilter.ToolClassList = myToolLibrary.ToolDataHandler.GetAvailableToolClasses() as List<ToolClass>;
                IEnumerable<ToolTask> aTaskCollection = myToolLibrary.ToolDataHandler.GetFilteredToolTasks(aFilter);
                SpindleType aCurrentSpindleType = getCurrentSpindleType();
                foreach (ToolTask aTool in aTaskCollection)
                {
                    // A tool class can own several tasks for the same material; it is added once,
                    // and only when a task matches the machine's spindle type.
                    if ((!aApplicableToolList.Contains(aTool.ToolClass)) &&
                        (aTool.SpindleType.Equals(aCurrentSpindleType)))
                    {
                        aApplicableToolList.Add(aTool.ToolClass);
                    }

                }

            }
            return aApplicableToolList;
        }

        /// <summary>
        /// Checks if the current tool changed. This information is used for the tool change notice 
        /// at the "startup" operation panel
        /// </summary>
        /// <returns>true if one or more tools switched</returns>
        public bool IsRecalculationNecessary()
        {
            bool returnValue = false;
            // With no tool or toolpath document, or no tool library, no check is possible and
            // false is returned.
            if ((myToolModel.Document != null) && (myToolpathModel.Document != null) && (myToolLibrary != null))
            {
                if (myToolLibrary.ToolDataHandler != null)
                {
                    Material aCurrentMaterial = getCurrentMaterial();
                    SpindleType aCurrentSpindleType = getCurrentSpindleType();
                    ToolTaskFilter aFilter = new ToolTaskFilter(aCurrentMaterial);
                    // The filter is narrowed to the machine's spindle type, so tasks for other
                    // spindles do not count as changes.
                    aFilter.SpindleTypeList.Add(aCurrentSpindleType);
                    HashSet<int> aToolSet = new HashSet<int>();
                    IList<int> aToolpathList = UILogicController.Document.GetObjects(ObjectType.Toolpath3DObject);
                    foreach (int aToolpathID in aToolpathList)
                    {
                        // Only 3D toolpaths are examined; toolpaths of any other kind never
                        // trigger a recalculation notice.
                        if (myToolpathModel.Is3D(aToolpathID))
                        {
                            int aToolID = myToolpathModel.GetTool(aToolpathID);
                            // -1 marks a toolpath without a tool. Each tool ID is checked once,
                            // even when several toolpaths share it.
                            if ((aToolID != -1) && !aToolSet.Contains(aToolID))
                            {
                                if (isToolChanged(aToolID, aFilter))
                                {
                                    returnValue = true;
                                    // One changed tool is enough for the warning, so the scan
                                    // stops at the first one.
                                    break;
                                }
                                // The ID is recorded only after its check finds no change, so a
                                // repeat of it in a later toolpath is skipped.
                                aToolSet.Add(aToolID);
                            }
                        }
                    }
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Handler method for Document changed event. It warns the user if tools used
        /// by the new document have changed
        /// </summary>
        /// <param name="theSender">the panel</param>
        /// <param name="theArgs">the event args</param>
        protected override void OnDocumentSet(object theSender, DocumentEventArgs theArgs)
        {
            base.OnDocumentSet(theSender, theArgs);
            // The base handler runs first, so the check sees the newly set document.
            if (IsRecalculationNecessary())
            {
                string aMessage = TranslationController.tr("The new document contains tools, which are no longer in use.\nPlease review the toolpaths in the startup tab and recalculate them if necessary.", this);
                string aTitle = TranslationController.tr("Changing tools detected!", this);
                CProMessageBox.ShowDialogOn(UILogicController.MainFrame, aMessage, aTitle, TranslationController.tr("OK"), MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Retrieves the current material out of the operation material properties tab
        /// </summary>
        /// <returns>the according material object</returns>
        private Material getCurrentMaterial()
        {
            Material aMaterial = null;
            // The material stays null when the project material cannot be retrieved.
            OperationMaterialProperties.GetProjectMaterial(out aMaterial);
            return aMaterial;
        }

        /// <summary>
        /// Returns the current mode/spindle type
        /// </summary>
        /// <returns>spindle type (mode)</returns>
        private SpindleType getCurrentSpindleType()
        {
            return GALDELIOToolLibrary.PritalioSpindleType;
        }

        /// <summary>
        /// Check tool change, needed for Virtual standard tools
        /// </summary>
        private bool isToolChanged(int theToolID, ToolTaskFilter theFilter)
        {
            bool isChanged = false;
            string aCurrentToolClassID;
            ToolClass aCurrentToolClass;
            Milling25DTool currentToolModel;

            aCurrentToolClassID = myToolModel.GetClassID(theToolID);
            if ((aCurrentToolClassID == ToolModel.PureVirtualToolLibraryID) &&
                myVirtualStandardTools.ContainsKey(theToolID))
            {
                aCurrentToolClassID = myVirtualStandardTools[theToolID];
            }
            aCurrentToolClass = myToolLibrary.ToolDataHandler.FindToolClass(aCurrentToolClassID);
            if (aCurrentToolClass != null)
            {
                // The filter passed in is reused for every tool, so its class list is reset to
                // hold only the current class before each query.
                theFilter.ToolClassList.Clear();
                theFilter.ToolClassList.Add(aCurrentToolClass);
                currentToolModel = new Milling25DTool();
                foreach (ToolTask aToolTask in myToolLibrary.ToolDataHandler.GetFilteredToolTasks(theFilter))
                {
                    // Only the Z step and penetration depth from each matching task are copied
                    // into the model, because these are the values compared with the stored tool.
                    currentToolModel.ZStep = aToolTask.ZPenetrationOffset;
                    currentToolModel.DepthPenetration = aToolTask.MaxPenetrationDepth;
                    if ((myToolModel as ToolModelExt).IsPenetrationOffsetChanged(theToolID, currentToolModel))
                    {
                        isChanged = true;
                        // One differing task is enough to report a change, so the remaining tasks
                        // are skipped.
                        break;
                    }
                }
            }
            return isChanged;
        }
    }
}
