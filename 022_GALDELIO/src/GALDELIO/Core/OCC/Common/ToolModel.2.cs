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
    }

    public partial class ToolDescriptorObject
    {
        public ToolType TypeOfTool { get; set; }
    }
}
