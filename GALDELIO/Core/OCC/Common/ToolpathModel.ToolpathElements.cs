namespace GALDELIO.Core.OCC.Common
{
    using System;
    using System.Collections.Generic;
    using GALDELIO.Core.IContracts;
    using GALDELIO.Core.OCC.UnmanagedCommon;

    public partial class ToolpathModel
    {
        /// <summary>
        /// Creates a toolpath of elements made with a tool in a phase; the document keeps how many
        /// there are and the geometry of each given one (type, its four points, Z level).
        /// </summary>
        /// <returns>ID of the new toolpath, InvalidID when the phase or the tool is unknown.</returns>
        public int CreateToolpath(int thePhaseID, int theToolID, IList<Toolpath2DElement> theElements)
        {
            if (getObject(thePhaseID, ObjectType.PhaseObject) == null || getObject(theToolID, ObjectType.ToolObject) == null)
            {
                return InvalidID;
            }
            int id = Document.CreateObject(ObjectType.ToolpathObject, Document.GetObjectName(theToolID));
            NativeObject toolpath = Document.Native.GetObject(id);
            setLink(toolpath, LinkPhase, thePhaseID);
            setLink(toolpath, LinkTool, theToolID);
            setValue(toolpath, "Elements", theElements == null ? 0 : theElements.Count);
            string point(Utility.Point2D p) => p == null ? "NaN NaN" : FormattableString.Invariant($"{p.X:R} {p.Y:R}");
            for (int i = 0; theElements != null && i < theElements.Count; i++)
            {
                Toolpath2DElement e = theElements[i];
                if (e.FirstPoint != null)
                {
                    setValue(toolpath, "Element" + i, FormattableString.Invariant($"{(int)e.Type} {point(e.FirstPoint)} {point(e.SecondPoint)} {point(e.CenterPoint)} {point(e.Angle)} {e.ZLevel:R}"));
                }
            }
            return id;
        }

        /// <summary>
        /// Gets the tool a toolpath is made with; InvalidID when it has none.
        /// </summary>
        public int GetTool(int theToolpathID)
        {
            NativeObject toolpath = getObject(theToolpathID, ObjectType.ToolpathObject);
            return toolpath == null ? InvalidID : toolpath.GetLink(LinkTool);
        }

        /// <summary>
        /// Gets how many elements a toolpath (no curve and element index) or one of its
        /// components holds.
        /// </summary>
        public int GetElementsCount(ObjectWithComponents theComponent)
        {
            NativeObject toolpath = getObject(theComponent.ID, ObjectType.ToolpathObject);
            if (toolpath == null)
            {
                return 0;
            }
            return theComponent.CurveIndex < 0 && theComponent.ElementIndex < 0 ? getValue(toolpath, "Elements", 0) : 1;
        }

        /// <summary>
        /// Removes components from their toolpaths.
        /// </summary>
        /// <param name="theComponents">the components to remove.</param>
        /// <param name="theModified">receives the toolpaths that lost components.</param>
        /// <param name="theNotDeleted">receives the components that were not found.</param>
        /// <returns>true if and only if every component was removed.</returns>
        public bool DeleteToolpathElements(IList<ObjectWithComponents> theComponents, out IList<int> theModified, out IList<ObjectWithComponents> theNotDeleted)
        {
            theModified = new List<int>();
            theNotDeleted = new List<ObjectWithComponents>();
            foreach (ObjectWithComponents component in theComponents)
            {
                NativeObject toolpath = getObject(component.ID, ObjectType.ToolpathObject);
                int count = getValue(toolpath, "Elements", 0);
                if (count == 0)
                {
                    theNotDeleted.Add(component);
                    continue;
                }
                setValue(toolpath, "Elements", count - 1);
                if (!theModified.Contains(component.ID))
                {
                    theModified.Add(component.ID);
                }
            }
            return theNotDeleted.Count == 0;
        }

        /// <summary>
        /// Attaches a tool to toolpaths: each toolpath is made with the tool from then on and is
        /// selected afterwards. The elements' geometry is the kernel's, so no toolpath is split
        /// and none is created here.
        /// </summary>
        /// <returns>false when the tool or one of the toolpaths is unknown.</returns>
        public bool ToolAttachment(IList<ObjectWithComponents> theToolpaths, IList<int> theModified, IList<int> theCreated, IList<int> theSelection, int theToolID)
        {
            if (getObject(theToolID, ObjectType.ToolObject) == null)
            {
                return false;
            }
            foreach (ObjectWithComponents component in theToolpaths)
            {
                NativeObject toolpath = getObject(component.ID, ObjectType.ToolpathObject);
                if (toolpath == null)
                {
                    return false;
                }
                setLink(toolpath, LinkTool, theToolID);
                if (!theModified.Contains(component.ID))
                {
                    theModified.Add(component.ID);
                    theSelection.Add(component.ID);
                }
            }
            return true;
        }

        #region Tool usage of the technology dialog's report
        /// <summary>
        /// Gets how many points (drill hits) a toolpath holds: one per element.
        /// </summary>
        public int GetPointsNumber(int theToolpathID)
        {
            return getValue(getObject(theToolpathID, ObjectType.ToolpathObject), "Elements", 0);
        }

        /// <summary>
        /// Gets the milled length of a toolpath as the kernel recorded it (0 when it recorded none).
        /// </summary>
        public double GetLength(int theToolpathID)
        {
            NativeObject toolpath = getObject(theToolpathID, ObjectType.ToolpathObject);
            string value;
            return toolpath != null && toolpath.Values.TryGetValue("Length", out value) ? double.Parse(value, System.Globalization.CultureInfo.InvariantCulture) : 0.0;
        }
        #endregion
    }
}
