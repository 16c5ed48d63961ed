using System.Collections.Generic;
using GALDELIO.Core.IContracts;

namespace GALDELIO.CPro2DBase.OCC.Algo
{
    public partial class GeomEditorModel
    {
        /// <summary>
        /// Edits the geometry of an object at a hot point. The geometry is the kernel's; the
        /// stand-in kernel holds none, so nothing is edited and the call reports false.
        /// </summary>
        private bool editObject(ObjectWithComponents theObject, EditingAction theAction, HotPoint thePoint, IList<double> theValues)
        {
            return false;
        }

        /// <summary>
        /// The geometry type of an object as the kernel keeps it; Undefined for an unknown object.
        /// </summary>
        public GeomObjectType GetObjectType(int theObjectID)
        {
            return (GeomObjectType)getValue(getObject(theObjectID, ObjectType.GeomObject), "GeomObjectType", (int)GeomObjectType.Undefined);
        }

        /// <summary>
        /// The geometry types among the selected objects; a type maps to true when more than one
        /// selected object has it.
        /// </summary>
        public IDictionary<GeomObjectType, bool> GetSelectedGeomObjects(ISelectionData theSelection)
        {
            return countTypes(theSelection, ObjectType.GeomObject, anID => GetObjectType(anID));
        }

        /// <summary>
        /// The kinds of the selected toolpaths; a kind maps to true when more than one selected
        /// toolpath has it.
        /// </summary>
        public IDictionary<ToolpathEntityType, bool> GetSelectedToolpaths(ISelectionData theSelection)
        {
            return countTypes(theSelection, ObjectType.ToolpathObject,
                anID => (ToolpathEntityType)getValue(getObject(anID, ObjectType.ToolpathObject), "ToolpathEntityType", (int)ToolpathEntityType.Undefined));
        }

        private static IDictionary<T, bool> countTypes<T>(ISelectionData theSelection, ObjectType theObjectType, System.Func<int, T> theTypeOf)
        {
            IDictionary<T, bool> aResult = new Dictionary<T, bool>();
            IDictionary<ObjectType, IList<int>> aSelected = theSelection == null ? null : theSelection.GetSelectedByType();
            if (aSelected != null && aSelected.ContainsKey(theObjectType))
                foreach (int anID in aSelected[theObjectType])
                {
                    T aType = theTypeOf(anID);
                    aResult[aType] = aResult.ContainsKey(aType);
                }
            return aResult;
        }

        /// <summary>
        /// Gets the hot points of an object: its vertices (the last one as End) and the middle of
        /// each segment, from the coordinates the document keeps.
        /// </summary>
        public System.Collections.Generic.IList<HotPoint> GetObjectHotPoints(ObjectWithComponents theObject)
        {
            System.Collections.Generic.List<HotPoint> points = new System.Collections.Generic.List<HotPoint>();
            double[] values = coordinates(theObject.ID);
            int count = values.Length / 2;
            for (int i = 0; i < count; i++)
            {
                HotPoint vertex = new HotPoint(i == count - 1 && count > 1 ? HotPointType.End : HotPointType.Point);
                vertex.Location = new GALDELIO.Core.Utility.Point2D(values[2 * i], values[2 * i + 1]);
                vertex.ID = i;
                vertex.SubID = i;
                vertex.IsEndPoint = i == 0 || i == count - 1;
                vertex.Data = theObject;
                points.Add(vertex);
                if (i + 1 < count)
                {
                    HotPoint middle = new HotPoint(HotPointType.Segment);
                    middle.Location = new GALDELIO.Core.Utility.Point2D((values[2 * i] + values[2 * i + 2]) / 2.0, (values[2 * i + 1] + values[2 * i + 3]) / 2.0);
                    middle.ID = i;
                    middle.SubID = 0;
                    middle.Angle = System.Math.Atan2(values[2 * i + 3] - values[2 * i + 1], values[2 * i + 2] - values[2 * i]) * 180.0 / System.Math.PI;
                    middle.Data = theObject;
                    points.Add(middle);
                }
            }
            return points;
        }

        /// <summary>
        /// Gets how many segments an object's path has (one less than its vertices).
        /// </summary>
        public int GetNumberOfElements(ObjectWithComponents theObject)
        {
            return System.Math.Max(0, coordinates(theObject.ID).Length / 2 - 1);
        }

        private double[] coordinates(int theObjectID)
        {
            string coords;
            GALDELIO.Core.OCC.UnmanagedCommon.NativeObject nativeObject = checkModelValidity() ? Document.Native.GetObject(theObjectID) : null;
            if (nativeObject == null || !nativeObject.Values.TryGetValue("Coords", out coords) || coords.Length == 0)
            {
                return new double[0];
            }
            string[] parts = coords.Split(';', ',');
            double[] values = new double[parts.Length];
            for (int i = 0; i < parts.Length; i++)
            {
                values[i] = double.Parse(parts[i], System.Globalization.CultureInfo.InvariantCulture);
            }
            return values;
        }
    }
}
