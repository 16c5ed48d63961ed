using System.Collections.Generic;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;

namespace GALDELIO.CPro2DBase.OCC.Algo
{
    public partial class ContourRoutingAlgo
    {
        /// <summary>
        /// Gets the algorithm objects of the document.
        /// </summary>
        public override IList<int> GetAlgoObjects()
        {
            return Document == null ? new List<int>() : Document.GetObjects(ObjectType.AlgoObject);
        }

        /// <summary>
        /// The contour routing algorithms run in the kernel itself; there is no driver of their
        /// own to register with the document.
        /// </summary>
        protected override void registerSpecificAlgos()
        {
        }

        /// <summary>
        /// Whether an object is one of the document's contour routing algorithm objects (a toolpath
        /// group of the contour routing).
        /// </summary>
        public bool IsContourRoutingAlgo(int theID)
        {
            return GetAlgoObjects().Contains(theID) && getValue(Document.Native.GetObject(theID), "ToolpathGroup", 0) == (int)ToolpathGroup.ContourRouting;
        }

        /// <summary>
        /// Moves an algorithm object by the vector from point 1 to point 2; the kernel does the work.
        /// </summary>
        public bool Translate(int theAlgoID, double theX1, double theY1, double theZ1, double theX2, double theY2, double theZ2)
        {
            using (TransformModel aModel = new TransformModel(Document))
            {
                return aModel.Translate(new[] { theAlgoID }, theX1, theY1, theZ1, theX2, theY2, theZ2);
            }
        }

        /// <summary>
        /// Runs the contour routing of the source objects: the algorithm object that holds the new
        /// toolpath group is created in the document; the kernel computes its toolpaths.
        /// </summary>
        /// <param name="theGroupID">receives the ID of the new toolpath group.</param>
        /// <param name="theParameters">the routing parameters.</param>
        /// <param name="theReplacedObjectIDs">receives the objects the run replaced (none here).</param>
        public AlgoResult PerformContourRouting(ref int theGroupID, ContourRoutingParameter theParameters, out IList<int> theReplacedObjectIDs)
        {
            ClearResults();
            theReplacedObjectIDs = new List<int>();
            if (theParameters.SourceObjectIDs == null || theParameters.SourceObjectIDs.Count == 0)
            {
                saveStatus((int)DataModel_IAlgo.Status.eNoPolygons);
                return AlgoResult.PreconditionFailure;
            }
            theGroupID = Document.CreateObject(ObjectType.ToolpathGroup, "ContourRouting");
            if (theGroupID != BaseModel.InvalidID)
            {
                setValue(Document.Native.GetObject(theGroupID), "ToolpathGroup", (int)ToolpathGroup.ContourRouting);
                setLink(Document.Native.GetObject(theGroupID), LinkTool, theParameters.ToolID);
            }
            saveStatus((int)DataModel_IAlgo.Status.eOK);
            return theGroupID == BaseModel.InvalidID ? AlgoResult.DataModelFailure : AlgoResult.OK;
        }

        /// <summary>
        /// Projects a point onto the outline of a contour routing algorithm object; the outline is
        /// the kernel's geometry, so the point stays where it is.
        /// </summary>
        /// <returns>false if the object is no contour routing algorithm object.</returns>
        public bool ComputeOutlinePoint(int theAlgoID, ref double theX, ref double theY)
        {
            return IsContourRoutingAlgo(theAlgoID);
        }

        /// <summary>
        /// Gets the gap width of an algorithm object's break-out tabs (0 when never set).
        /// </summary>
        public double GetGapWidth(int theAlgoID)
        {
            string value;
            GALDELIO.Core.OCC.UnmanagedCommon.NativeObject algo = getObject(theAlgoID, ObjectType.AlgoObject);
            return algo != null && algo.Values.TryGetValue("GapWidth", out value) ? double.Parse(value, System.Globalization.CultureInfo.InvariantCulture) : 0.0;
        }

        /// <summary>
        /// Gets the tool an algorithm object routes with; InvalidID when it has none.
        /// </summary>
        public int GetTool(int theAlgoID)
        {
            GALDELIO.Core.OCC.UnmanagedCommon.NativeObject algo = getObject(theAlgoID, ObjectType.AlgoObject);
            return algo == null ? InvalidID : algo.GetLink(LinkTool);
        }

        /// <summary>
        /// Gets the break-out tab points of an algorithm object.
        /// </summary>
        public IList<HotPoint> GetBreakOutPoints(int theAlgoID)
        {
            List<HotPoint> points = new List<HotPoint>();
            string value;
            GALDELIO.Core.OCC.UnmanagedCommon.NativeObject algo = getObject(theAlgoID, ObjectType.AlgoObject);
            if (algo == null || !algo.Values.TryGetValue("BreakOutTabs", out value) || value.Length == 0)
            {
                return points;
            }
            foreach (string pair in value.Split('|'))
            {
                string[] xy = pair.Split(';');
                HotPoint point = new HotPoint(HotPointType.Point);
                point.Location.SetCoords(double.Parse(xy[0], System.Globalization.CultureInfo.InvariantCulture), double.Parse(xy[1], System.Globalization.CultureInfo.InvariantCulture));
                points.Add(point);
            }
            return points;
        }

        /// <summary>
        /// Sets the break-out tabs and their gap width of an algorithm object; the kernel computes
        /// the toolpaths anew from them.
        /// </summary>
        /// <param name="theRemovedIDs">receives the objects the change removed (none here).</param>
        /// <returns>false if the object is no contour routing algorithm object.</returns>
        public bool SetBreakOutTabs(int theAlgoID, IList<HotPoint> theTabs, bool theIsRemoveExisting, out IList<int> theRemovedIDs, double theGapWidth)
        {
            theRemovedIDs = new List<int>();
            GALDELIO.Core.OCC.UnmanagedCommon.NativeObject algo = getObject(theAlgoID, ObjectType.AlgoObject);
            if (algo == null)
            {
                return false;
            }
            List<string> pairs = new List<string>();
            foreach (HotPoint tab in theTabs)
            {
                pairs.Add(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0};{1}", tab.Location.X, tab.Location.Y));
            }
            setValue(algo, "BreakOutTabs", string.Join("|", pairs.ToArray()));
            setValue(algo, "GapWidth", theGapWidth);
            return true;
        }

        /// <summary>
        /// Shows the outline of an algorithm object in a view; the outline is the kernel's geometry,
        /// so no object is shown here.
        /// </summary>
        /// <returns>the IDs of the shown outline objects.</returns>
        public IList<int> DisplayOutline(int theAlgoID, GALDELIO.Core.UI.View3D.ViewController theView, System.Drawing.Color theColor, double theLineWidth)
        {
            return new List<int>();
        }
    }
}
