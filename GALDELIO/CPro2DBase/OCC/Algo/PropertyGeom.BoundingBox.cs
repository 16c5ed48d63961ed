using System;
using System.Collections.Generic;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility;

namespace GALDELIO.CPro2DBase.OCC.Algo
{
    public partial class PropertyGeom
    {
        private IntPtr mypMeasurement;
        private EventHandler myPointModifiedHandler;
        private double myBndWidth;
        private double myBndHeight;
        private Dictionary<Point2D, int> myPoints;
        private int mySelectedCount;

        /// <summary>
        /// Gets the label of the kind of geometry (polygon, circle, ...) of the attached object.
        /// </summary>
        public string Type
        {
            get
            {
                GALDELIO.Core.OCC.UnmanagedCommon.NativeObject geom = myDocument == null || myDocument.Native == null ? null : myDocument.Native.GetObject(ID);
                string kind;
                return geom != null && geom.Values.TryGetValue("Type", out kind) ? TranslationController.tr(kind, this) : string.Empty;
            }
        }

        /// <summary>
        /// Measures the bounding box of the attached geometry into its width and height; both stay
        /// 0 when the kernel gives no box.
        /// </summary>
        private void computeBox()
        {
            double xMin, yMin, zMin, xMax, yMax, zMax;
            if (myDocument != null && new TransformModel(myDocument).GetBox(new[] { ID }, out xMin, out yMin, out zMin, out xMax, out yMax, out zMax))
            {
                myBndWidth = xMax - xMin;
                myBndHeight = yMax - yMin;
            }
        }

        /// <summary>
        /// A point of the geometry changed: the box is measured again and the views are told.
        /// </summary>
        private void onPointModified(object theSender, EventArgs theArgs)
        {
            computeBox();
            RaiseObjectModified(GALDELIO.Core.IContracts.ViewType.ViewGraphic);
        }
    }
}
