using System.Collections.Generic;
using System.Runtime.InteropServices;
using GALDELIO.Core.Utility;
using GALDELIO.Core.IContracts;

namespace GALDELIO.Core.OCC.Common
{
    /// <summary>
    /// This class provides functions to manage workplane objects.
    /// </summary>
    public partial class WorkPlaneModel : LayerModel
    {
        #region Constructor/Destructor

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="theDocument">Pointer to the internal document structure.</param>
        public WorkPlaneModel(OccDocument theDocument)
            : base(theDocument)
        {
        }

        private void cleanUp()
        {
        }

        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool theDisposing)
        {
            if (theDisposing)
            {
                try
                {
                    cleanUp();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Returns the ID of the workplane, that is attached to the specified object (object can be layer, object or text)
        /// </summary>
        /// <param name="theObjectID">ID of the object</param>
        /// <returns>>ID of the workplane attached to the object. -1 if none is attached</returns>
        public int GetWorkplaneOfObject(int theObjectID)
        {
            // This is a linear search over every workplane. The first match wins, and -1 is
            // returned when no workplane refers to the object.
            IList<int> allWorkplanes = Document.GetObjects(ObjectType.Workplane);
            foreach(int workplane in allWorkplanes)
            {
                if (GetObjectOfWorkplane(workplane) == theObjectID)
                    return workplane;
            }
            return -1;
        }

        #endregion
    }

}
