/*
 * Holds a tool library as an XML-serializable list of Tool objects and combines it with the shared
 * catalogue reached through ToolDBHandler.Instance. GetAllTools and GetToolsFiltred hand out
 * copies made by Tool.Copy, either merged with catalogue tools or with tasks narrowed by the
 * PritalioToolsFilter. AddTool and AddTools look a class ID up in the catalogue, give that tool
 * one task per available material and per spindle type other than NONE, append it, and save
 * through the ToolDataHandler when one has been set. CheckConsistency and FixConsistency detect
 * and fill empty ClassID, UniqueID and Name values.
 */
namespace GALDELIO.Core.ToolLibrary.Deprecated
{
    using System;
    using System.Collections.Generic;
    using System.Xml;
    using System.Xml.Serialization;

    using Client.IContracts;
    using Client.IContracts.Enumerations;
    using Utility;
    using GALDELIO.Core.Utility;
    using System.ComponentModel;
    using GALDELIO.Core.Client.IContracts.Enumerations.Mode;
    using System.Linq;

    /// <summary>
    /// Serialized as a "ToolLib" root element without namespace, with each tool written as a
    /// repeated "Tool" element.
    /// </summary>
    [Serializable, XmlType(Namespace = "")]
    [XmlRoot("ToolLib", Namespace = "", IsNullable = false)]
    public class ToolLibraryData
    {

        /// <summary>
        /// Written as the StructureVersion attribute; the constructor sets the current resource
        /// value, and a loaded document replaces it with the stored one.
        /// </summary>
        [XmlAttribute("StructureVersion")]
        public string m_Version;

        private List<Tool> m_Tools;

        private String m_Name;

        /// <summary>
        /// Read by GetToolsFiltred; SpindleType.NONE or a null or empty MaterialGUID means that
        /// criterion does not filter.
        /// </summary>
        private PritalioToolsFilter m_PritalioToolsFilter;

        /// <summary>
        /// When null, AddTool and AddTools still change the list but do not save it.
        /// </summary>
        private ToolDataHandler m_ToolDataHandler;

        private GALDELIOToolLibrary m_ToolLibrary;
        public GALDELIOToolLibrary ToolLibrary
        {
            set { m_ToolLibrary = value; }
        }
        internal ToolDataHandler ToolDataHandler
        {
            set { m_ToolDataHandler = value; }
        }

        /// <summary>
        /// A new library starts with an empty tool list and a filter that lets every task through.
        /// </summary>
        public ToolLibraryData()
        {

            m_Version = Resources.Common_Version;

            Tools = new List<Tool>();

            m_PritalioToolsFilter = new PritalioToolsFilter();
            m_PritalioToolsFilter.SpindleType = SpindleType.NONE;
            m_PritalioToolsFilter.MaterialGUID = string.Empty;

        }

        [XmlElement("Tool")]
        public List<Tool> Tools
        {
            get { return m_Tools; }
            set { m_Tools = value; }
        }

        public IEnumerable<Tool> GetCatalogTools()
        {
            return ToolDBHandler.Instance.PritalioTools;
        }

        [Browsable(false)]
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        /// <summary>
        /// Returns the live list, so changes made by the caller change this library.
        /// </summary>
        public IEnumerable<Tool> GetTools()
        {
            return m_Tools;
        }

        /// <summary>
        /// Example: user tools A and B, catalogue B and C give copies of A and B, with empty task
        /// lists, followed by the catalogue's own C object.
        /// </summary>
        public IEnumerable<Tool> GetAllTools()
        {
                List<Tool> customerTools = new List<Tool>();
                foreach (Tool aTool in GetTools())
                {
                    Tool aCopy = new Tool();
                    aTool.Copy(aCopy);
                    customerTools.Add(aCopy);
                }

                foreach (Tool tool in customerTools)
                {
                    // Works on copies, so the tasks of the library's own tools are kept.
                    tool.TasksList.Clear();
                }

                var catalog = ToolDBHandler.Instance.PritalioTools;

                // Catalogue tools whose ID matches a user tool under ToolIDComparer are left out,
                // so the user's version wins. The result is lazy: the copied user list is
                // enumerated again and the catalogue read only when the caller enumerates it.
                var result = customerTools.Concat(catalog.Except(customerTools, new ToolIDComparer()));

                return result;                
         
        }

        /// <summary>
        /// Fails with false for a null argument or an empty source name; on success the destination
        /// holds new Tool objects, so later edits to either library do not share tools.
        /// </summary>
        public static bool CopyToolLibData(ToolLibraryData theDestination, ToolLibraryData theSource)
        {
            if (theDestination == null || theSource == null)
            {
                return(false);
            }

            if (theSource.Name == string.Empty)
            {
                return false;
            }

            theDestination.Name = theSource.Name;
            
            // destination lib
            if (theDestination.Tools == null)
            {
                // create new list
                theDestination.Tools = new List<Tool>();
            }
            else
            {
                // clear old list
                foreach (Tool aTool in theDestination.Tools)
                {
                    // Besides emptying the list, the old destination tools lose their tasks, which
                    // any other holder of those objects will see.
                    aTool.TasksList.Clear();
                }
                theDestination.Tools.Clear();
            }

            // add types
            foreach (Tool aSourceTool in theSource.Tools)
            {
                Tool aDestTool = new Tool();
                aSourceTool.Copy(aDestTool);
                theDestination.Tools.Add(aDestTool);
            }

            return true;
        }

        /// <summary>
        /// The casts are deferred, so a catalogue entry that is not a Material throws
        /// InvalidCastException only when the result is enumerated.
        /// </summary>
        public IEnumerable<Material> GetAvailableMaterials()
        {
            var domainMaterials = ToolXMLHandler.Instance.CatalogModel.Materials;

            var result = from IMaterial res in domainMaterials
                         select (Material)res;
            return result;

      }

      /// <summary>
      /// The deferred casts run when ToolDBHandler enumerates the sequence; its bool result maps to
      /// EC__NO_ERROR or TLE__GENERAL_ERROR.
      /// </summary>
      public Result SetAvailableMaterials(IEnumerable<IMaterial> theMaterials)
      {
        var result = from IMaterial res in theMaterials
                     select (Material) res;
        var value = ToolDBHandler.Instance.SetAvailableMaterials(result);

        if (value == true)
        {
          return Result.EC__NO_ERROR;
        }
        else
        {
          return Result.TLE__GENERAL_ERROR;
        }
      }

        public PritalioToolsFilter PritalioToolsFilter
        {
            get { return m_PritalioToolsFilter; }
            set { m_PritalioToolsFilter = value; }
        }

        /// <summary>
        /// Each tool is copied first, so filtering replaces only the copy's task list; both
        /// criteria combine as AND, e.g. a spindle type and material GUID keep only tasks matching
        /// both.
        /// </summary>
        public IEnumerable<Tool> GetToolsFiltred()
        {

            List<Tool> result = new List<Tool>();
            foreach (var aTool in m_Tools)
            {
                var clonedTool = new Tool();
                aTool.Copy(clonedTool);

                IEnumerable<ToolTask> filteredTasks = clonedTool.TasksList;

                if (m_PritalioToolsFilter.SpindleType != SpindleType.NONE)
                {
                    filteredTasks = from aTask in filteredTasks
                                where aTask.SpindleType == m_PritalioToolsFilter.SpindleType
                                select aTask;
                }

                if (m_PritalioToolsFilter.MaterialGUID != null && m_PritalioToolsFilter.MaterialGUID != string.Empty)
                {
                    filteredTasks = from aTask in filteredTasks
                                    where aTask.GUID == m_PritalioToolsFilter.MaterialGUID
                                    select aTask;
                }

                // Materializing here runs the deferred queries now, with the filter values current
                // at this call.
                clonedTool.TasksList = new List<ToolTask>(filteredTasks);
                result.Add(clonedTool);
            }

            return result;
        }

        /// <summary>
        /// The returned Result is the one from the last class ID tried; other failures do not stop
        /// the loop, but EC__NOT_INITIALIZED stops it and skips the save.
        /// </summary>
        public Result AddTools(IList<string> theClassIDs)
        {
            bool toolAdded = false;
            Result result = Result.EC__NO_ERROR;

            if ((theClassIDs == null) || (theClassIDs.Count < 1))
            {
                return result;
            }

            foreach (string classID in theClassIDs)
            {
                Tool aTool = null;
                result = addTool(classID, out aTool);

                // Example: IDs [A, B] with B already in the library append A, return
                // TLE__TOOL_ALREADY_EXISTS and still save.
                if ((result == Result.EC__NO_ERROR) && (aTool != null))
                {
                    m_Tools.Add(aTool);
                    toolAdded = true;
                }
                else if (result == Result.EC__NOT_INITIALIZED)
                {
                    break;
                }
            }

            // save
            if ((result != Result.EC__NOT_INITIALIZED) && (m_ToolDataHandler != null))
            {
                m_ToolDataHandler.Save();
            }

            return result;
        }

        /// <summary>
        /// Saves only when addTool succeeded and produced a tool.
        /// </summary>
        public Result AddTool(string theClassID)
        {
            Result result = Result.EC__NO_ERROR;

              Tool aTool = null;
              result = addTool(theClassID, out aTool);

             if (result == Result.EC__NO_ERROR)
             {
               if (aTool != null)
               {
                 m_Tools.Add(aTool);
                 if (m_ToolDataHandler != null)
                 {
                   m_ToolDataHandler.Save();
                 }
               }
             }

            return result;

        }

        /// <summary>
        /// Checks run in order: class ID already in this library, no handler instance, no catalogue
        /// list, class ID absent from catalogue; each gives its own Result and leaves theToolExist
        /// null.
        /// </summary>
        private Result addTool(string theClassID, out Tool theToolExist)
        {
            theToolExist = null; 
            if (Tools.Exists(delegate (Tool aTool) { return aTool.ClassID == theClassID; }))
            {
                return Result.TLE__TOOL_ALREADY_EXISTS; 
            }

            Tool aToolExist = null;

            if (ToolDBHandler.Instance == null)
            {
                return Result.EC__GENERAL_ERROR;
            }

            if (ToolDBHandler.Instance.PritalioTools == null)
            {
                return Result.EC__NOT_INITIALIZED;
            }

            // The predicate records the first catalogue tool with the class ID, because Exists
            // only reports a bool.
            bool found = ToolDBHandler.Instance.PritalioTools.Exists(delegate (Tool aTool)
            {
                if (aTool.ClassID == theClassID)
                {
                    aToolExist = aTool;
                    return true;
                }
                return false;
            });

            if (!found || aToolExist == null)
            {
                return Result.TLE__GENERAL_ERROR;
            }

            // Tasks are added to the catalogue Tool object itself, and that same object is
            // appended to the library; e.g. two materials and three spindle types other than NONE
            // add six tasks.
            IEnumerable<Material> materials = this.GetAvailableMaterials();
            foreach (Material aMaterial in materials)
            {
              foreach (SpindleType aSpindleType in Enum.GetValues(typeof (SpindleType)))
              {
                if (aSpindleType != SpindleType.NONE)
                {
                  ToolTask theTask = new ToolTask(0);
                  theTask.Name = aMaterial.Name;
                  theTask.WorkingMode = WorkingMode.DrillingAndMilling;
                  theTask.GUID = aMaterial.GUID;
                  try
                  {
                    // Spindle type goes as its integer value in text; the handler fills theTask
                    // through the ref parameter.
                    ToolDBHandler.Instance.GetPritalioTaskParameter(ref theTask, aToolExist.ClassID, ((int) aSpindleType).ToString(), aMaterial.GUID, (int) WorkingMode.DrillingAndMilling);
                  }
                  catch (Exception)
                  {
                    // Tasks added before the exception stay on the catalogue tool, and the caller
                    // gets no tool.
                    return Result.TLE__GENERAL_ERROR;
                  }

                  aToolExist.TasksList.Add(theTask);
                }
              }
            }

            theToolExist = aToolExist;
            return Result.EC__NO_ERROR;
        }

        /// <summary>
        /// Stops at the first tool missing any of the three values; an empty library counts as
        /// consistent.
        /// </summary>
        public bool CheckConsistency()
        {
            bool result = true;
            foreach (Tool aTool in m_Tools)
            {
                if ((String.IsNullOrEmpty(aTool.ClassID) || String.IsNullOrEmpty(aTool.UniqueID) || String.IsNullOrEmpty(aTool.Name)))
                {
                    result = false;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Missing IDs get freshly generated GUID strings, and a missing name gets the resource
        /// default tool type name.
        /// </summary>
        public void FixConsistency()
        {
            foreach (Tool aTool in m_Tools)
            {
                if ((String.IsNullOrEmpty(aTool.UniqueID)))
                {
                    aTool.UniqueID = Guid.NewGuid().ToString();
                }
                if ((String.IsNullOrEmpty(aTool.ClassID)))
                {
                    aTool.ClassID = Guid.NewGuid().ToString();
                }
                if ((String.IsNullOrEmpty(aTool.Name)))
                {
                    aTool.Name = Resources.ToolEditDlg_StringMessageToolTypeName;
                }
            }

        }


    }
}
