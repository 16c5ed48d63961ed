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
        /// The geometry type of an object. The geometry is the kernel's; the stand-in kernel holds
        /// none, so every object reads as Undefined.
        /// </summary>
        public GeomObjectType GetObjectType(int theObjectID)
        {
            return GeomObjectType.Undefined;
        }
    }
}
