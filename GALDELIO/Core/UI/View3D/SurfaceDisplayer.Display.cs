using System;
using System.Drawing;
using GALDELIO.Core.OCC.Common;

namespace GALDELIO.Core.UI.View3D
{
    public partial class SurfaceDisplayer
    {
        /// <summary>
        /// A displayer of surfaces and curves in a surface context of the display context.
        /// </summary>
        public unsafe SurfaceDisplayer(AISObject_DisplayContext* theContext)
        {
            myContext = Module1.CreateSurfaceContext(theContext);
        }

        public Int32 DisplaySurface(LocalCS theCS, ShapeCollector theShapes, Color theOuterColor, Color theInnerColor, Double theTransparency)
        {
            return displayShapes(theShapes, theOuterColor, theInnerColor, theTransparency);
        }

        public Int32 DisplaySurface(OccDocument theDoc, Int32 theParentID, ShapeCollector theShapes, Color theOuterColor, Color theInnerColor, Double theTransparency)
        {
            return displayShapes(theShapes, theOuterColor, theInnerColor, theTransparency);
        }

        public Int32 DisplaySurface(ShapeCollector theShapes, Color theOuterColor, Color theInnerColor, Double theTransparency)
        {
            return displayShapes(theShapes, theOuterColor, theInnerColor, theTransparency);
        }

        /// <summary>
        /// Displays the surface of a BRep object of a document; the document holds the shape in the
        /// kernel, so the kernel displays it.
        /// </summary>
        public unsafe Int32 DisplaySurface(OccDocument theDoc, Int32 theBRepObjectID, Color theOuterColor, Color theInnerColor, Double theTransparency)
        {
            Quantity_Color anOuter, anInner;
            Util.ToQuantityColor(&anOuter, theOuterColor);
            Util.ToQuantityColor(&anInner, theInnerColor);
            return theDoc == null ? -1 : Module1.DisplayObjectSurface(myContext, theDoc.Model(), theBRepObjectID, &anOuter, &anInner, theTransparency);
        }

        /// <summary>
        /// Displays triangulated surfaces under an ID; the collector has no triangulations of the
        /// kernel's, so nothing is displayed.
        /// </summary>
        public Int32 DisplaySurface(PolyTriangulationCollector theSurfaceCollector, Int32 theID, Color theOuterColor, Color theInnerColor, Double theTransparency)
        {
            return -1;
        }

        public unsafe Int32 DisplayCurve(TopoDS_Shape* theShape, Color theColor, Double theLineWidth, PolylineStyle theLineMode, Boolean onTop)
        {
            Quantity_Color aColor;
            Util.ToQuantityColor(&aColor, theColor);
            return Module1.DisplayCurve(myContext, theShape, &aColor, theLineWidth, (int)theLineMode, onTop ? 1u : 0u);
        }

        public unsafe Int32 DisplayCurve(ShapeCollector theShapeCollector, Color theColor, Double theLineWidth, PolylineStyle theLineMode, Boolean onTop)
        {
            Int32 anID = -1;
            if (theShapeCollector != null)
            {
                foreach (IntPtr aShape in theShapeCollector.Shapes)
                {
                    anID = DisplayCurve((TopoDS_Shape*)aShape, theColor, theLineWidth, theLineMode, onTop);
                }
            }
            return anID;
        }

        public unsafe Int32 DisplayCurve(OccDocument theDoc, Int32 theBRepObjectID, Color theColor, Double theLineWidth, PolylineStyle theLineMode)
        {
            Quantity_Color aColor;
            Util.ToQuantityColor(&aColor, theColor);
            return theDoc == null ? -1 : Module1.DisplayObjectCurve(myContext, theDoc.Model(), theBRepObjectID, &aColor, theLineWidth, (int)theLineMode);
        }

        /// <summary>
        /// Displays each shape of a collector; the ID of the last one displayed, -1 for none.
        /// </summary>
        private unsafe Int32 displayShapes(ShapeCollector theShapes, Color theOuterColor, Color theInnerColor, Double theTransparency)
        {
            Int32 anID = -1;
            if (theShapes != null)
            {
                Quantity_Color anOuter, anInner;
                Util.ToQuantityColor(&anOuter, theOuterColor);
                Util.ToQuantityColor(&anInner, theInnerColor);
                foreach (IntPtr aShape in theShapes.Shapes)
                {
                    anID = DisplaySurface((TopoDS_Shape*)aShape, &anOuter, &anInner, theTransparency);
                }
            }
            return anID;
        }
    }
}
