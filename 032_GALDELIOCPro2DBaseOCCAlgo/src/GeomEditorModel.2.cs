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
    }
}
