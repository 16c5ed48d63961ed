namespace GALDELIO.Core.OCC.Common
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using GALDELIO.Core.Client.IContracts.Enumerations.Type;
    using GALDELIO.Core.IContracts;
    using GALDELIO.Core.OCC.UnmanagedCommon;
    using GALDELIO.Core.ToolLibrary;

    public partial class ToolModel
    {
        private const string KeyDiameter = "Diameter";
        private const string KeyClassID = "ClassID";
        private const string KeyToolType = "ToolType";

        /// <summary>
        /// The tool type of a kernel driving mode; the two share their values.
        /// </summary>
        static public ToolType DrivingModeToToolType(DataModel_DrivingMode theMode)
        {
            return (ToolType)theMode;
        }

        /// <summary>
        /// Adds a tool of the library to the document.
        /// </summary>
        /// <returns>ID of the new tool, InvalidID without a valid document.</returns>
        public int CreateTool(ToolClass theToolClass)
        {
            if (theToolClass == null || !checkModelValidity())
            {
                return InvalidID;
            }
            int id = Document.CreateObject(ObjectType.ToolObject, theToolClass.Name);
            NativeObject tool = Document.Native.GetObject(id);
            setValue(tool, KeyClassID, theToolClass.ClassID ?? string.Empty);
            setValue(tool, KeyDiameter, theToolClass.DefaultParameterSet == null ? 0.0 : theToolClass.DefaultParameterSet.Diameter);
            setValue(tool, KeyToolType, (int)theToolClass.Type);
            return id;
        }

        /// <summary>
        /// Finds the document's tool of a library class and diameter (within
        /// DiameterCompareTolerance); InvalidID when there is none.
        /// </summary>
        public int FindTool(string theClassID, double theDiameter)
        {
            if (checkModelValidity())
            {
                foreach (int id in Document.GetObjects(ObjectType.ToolObject))
                {
                    if (GetClassID(id) == theClassID && Math.Abs(GetToolDiameter(id) - theDiameter) <= DiameterCompareTolerance)
                    {
                        return id;
                    }
                }
            }
            return InvalidID;
        }

        public double GetToolDiameter(int theToolID)
        {
            NativeObject tool = getObject(theToolID, ObjectType.ToolObject);
            string value;
            return tool != null && tool.Values.TryGetValue(KeyDiameter, out value) ? double.Parse(value, CultureInfo.InvariantCulture) : 0.0;
        }

        /// <summary>
        /// Gets the library class of a tool; empty for an unknown tool.
        /// </summary>
        public string GetClassID(int theToolID)
        {
            NativeObject tool = getObject(theToolID, ObjectType.ToolObject);
            string value;
            return tool != null && tool.Values.TryGetValue(KeyClassID, out value) ? value : string.Empty;
        }

        public bool SetClassID(int theToolID, string theClassID)
        {
            NativeObject tool = getObject(theToolID, ObjectType.ToolObject);
            if (tool == null)
            {
                return false;
            }
            setValue(tool, KeyClassID, theClassID ?? string.Empty);
            return true;
        }

        public ToolType GetToolType(int theToolID)
        {
            return (ToolType)getValue(getObject(theToolID, ObjectType.ToolObject), KeyToolType, 0);
        }

        /// <summary>
        /// Gets whether a tool stands for no real tool of the library.
        /// </summary>
        public bool IsPureVirtualTool(int theToolID)
        {
            return !string.IsNullOrEmpty(PureVirtualToolLibraryID) && GetClassID(theToolID) == PureVirtualToolLibraryID;
        }

        /// <summary>
        /// Gets the toolpaths made with a tool.
        /// </summary>
        public IList<int> GetAssignedToolpaths(int theToolID)
        {
            return checkModelValidity() ? Document.Native.GetLinked(LinkTool, theToolID) : new List<int>();
        }

        public bool IsToolUsed(int theToolID)
        {
            return GetAssignedToolpaths(theToolID).Count > 0;
        }

        /// <summary>
        /// The tools of the document.
        /// </summary>
        public IList<ToolDescriptorObject> Tools()
        {
            List<ToolDescriptorObject> tools = new List<ToolDescriptorObject>();
            if (checkModelValidity())
            {
                foreach (int id in Document.GetObjects(ObjectType.ToolObject))
                {
                    tools.Add(new ToolDescriptorObject(id, Document.GetObjectName(id), GetToolDiameter(id), 0, GetClassID(id), GetToolType(id), GetIsShowOverlap()));
                }
            }
            return tools;
        }

        /// <summary>
        /// The library's tools, each with the document's tool of its class and diameter
        /// (InvalidID when the document has none).
        /// </summary>
        public IList<ToolDescriptorObject> Tools(IEnumerable<ToolClass> theLibraryTools)
        {
            List<ToolDescriptorObject> tools = new List<ToolDescriptorObject>();
            foreach (ToolClass toolClass in theLibraryTools)
            {
                double diameter = toolClass.DefaultParameterSet == null ? 0.0 : toolClass.DefaultParameterSet.Diameter;
                ToolDescriptorObject tool = new ToolDescriptorObject(FindTool(toolClass.ClassID, diameter), toolClass.Name, diameter, 0, toolClass.ClassID, toolClass.Type, GetIsShowOverlap());
                tool.LibraryTool = toolClass;
                tools.Add(tool);
            }
            return tools;
        }

        /// <summary>
        /// Gives a tool the name, diameter and type of a library class.
        /// </summary>
        /// <returns>false for an unknown tool or no class.</returns>
        public bool UpdateTool(int theToolID, ToolClass theToolClass, out bool theIsModified)
        {
            theIsModified = false;
            NativeObject tool = getObject(theToolID, ObjectType.ToolObject);
            if (tool == null || theToolClass == null)
            {
                return false;
            }
            double diameter = theToolClass.DefaultParameterSet == null ? 0.0 : theToolClass.DefaultParameterSet.Diameter;
            if (tool.Name != theToolClass.Name || GetToolDiameter(theToolID) != diameter || GetToolType(theToolID) != theToolClass.Type)
            {
                tool.Name = theToolClass.Name;
                setValue(tool, KeyDiameter, diameter);
                setValue(tool, KeyToolType, (int)theToolClass.Type);
                theIsModified = true;
            }
            return true;
        }

        /// <summary>
        /// Updates the document's tool of a library class, or adds one when asked to.
        /// </summary>
        /// <returns>ID of the tool, InvalidID when the document has none.</returns>
        public int UpdateTool(ToolClass theToolClass, bool theIsCreateIfNotFound)
        {
            if (theToolClass == null)
            {
                return InvalidID;
            }
            double diameter = theToolClass.DefaultParameterSet == null ? 0.0 : theToolClass.DefaultParameterSet.Diameter;
            int id = FindTool(theToolClass.ClassID, diameter);
            bool isModified;
            if (id != InvalidID)
            {
                UpdateTool(id, theToolClass, out isModified);
            }
            else if (theIsCreateIfNotFound)
            {
                id = CreateTool(theToolClass);
            }
            return id;
        }

        /// <summary>
        /// Sets the display colour of a tool; Color.Empty leaves it without one.
        /// </summary>
        public void SetColor(int theToolID, System.Drawing.Color theColor)
        {
            NativeObject tool = getObject(theToolID, ObjectType.ToolObject);
            if (tool != null)
            {
                setValue(tool, "Color", theColor.IsEmpty ? string.Empty : theColor.ToArgb().ToString(CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// Gets the toolpaths made with the document's tools of a library class.
        /// </summary>
        public IList<int> GetAssignedToolpaths(ToolClass theToolClass)
        {
            List<int> toolpaths = new List<int>();
            if (theToolClass != null && checkModelValidity())
            {
                foreach (int id in Document.GetObjects(ObjectType.ToolObject))
                {
                    if (GetClassID(id) == theToolClass.ClassID)
                    {
                        toolpaths.AddRange(GetAssignedToolpaths(id));
                    }
                }
            }
            return toolpaths;
        }
    }

    public partial class ToolDescriptorObject
    {
        public ToolType TypeOfTool { get; set; }
    }
}
