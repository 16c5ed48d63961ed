/*
 * Wraps a native surface context so shapes, triangulations and curves can be shown in attached NIS
 * views and later removed by the integer ID each display call returns. The short overloads only
 * supply defaults (transparency 0, solid line, drawn on top) and forward to fuller overloads. The
 * pointer-based DisplaySurface overloads return -1 without displaying when their input check
 * fails. Disposal, explicit or from the finalizer, erases everything before deleting the context.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using GALDELIO.Core.UI.View3D.Interface;
using GALDELIO.Core.UI.View3D.Interface.UIInternal;
using GALDELIO.Core.OCC.Common;

namespace GALDELIO.Core.UI.View3D
{
    public partial class SurfaceDisplayer : IDisposable
    {
        /// <summary>
        /// Native context owned by this instance; it becomes null after disposal, and that null
        /// state keeps dispose from deleting it twice.
        /// </summary>
        private unsafe AISObject_SurfaceContext* myContext;

        public unsafe void AttachView(Handle_NIS_View* theView)
        {
            Module1.AttachView(myContext, theView);
        }

        public unsafe void DetachView(Handle_NIS_View* theView)
        {
            Module1.DetachView(myContext, theView);
        }

        /// <summary>
        /// The shape is displayed only when Module1.GetReferenceCount returns 0; otherwise nothing
        /// is drawn and -1 comes back as the ID.
        /// </summary>
        public unsafe Int32 DisplaySurface(TopoDS_Shape* theShape, Quantity_Color* theOuterColor, Quantity_Color* theInnerColor,
                                    Double theTransparency)
        {
            Int32 anID = -1;

            if (Module1.GetReferenceCount(theShape) == 0)
            {
                anID = Module1.DisplaySurface(myContext, theShape, theOuterColor, theInnerColor, theTransparency);
            }

            return anID;
        }

        public unsafe Int32 DisplaySurface(TopoDS_Shape* theShape, Quantity_Color* theOuterColor, Quantity_Color* theInnerColor)
        {
            Int32 anID = DisplaySurface(theShape, theOuterColor, theInnerColor, 0);
            return anID;
        }

        public unsafe Int32 DisplaySurface(Handle_Poly_Triangulation* theSurfaceCollector, Quantity_Color* theOuterColor, Quantity_Color* theInnerColor,
                            Double theTransparency)
        {
            Int32 anID = -1;

            // A null triangulation handle is skipped and yields -1, so callers can test the ID
            // before erasing.
            if (Module1.IsTransientNull((Handle_Standard_Transient*)theSurfaceCollector) == 0)
            {
                anID = Module1.DisplaySurface(myContext, theSurfaceCollector, theOuterColor, theInnerColor, theTransparency);
            }

            return anID;
        }

        public unsafe Int32 DisplaySurface(Handle_Poly_Triangulation* theSurfaceCollector, Quantity_Color* theOuterColor, Quantity_Color* theInnerColor)
        {
            Int32 anID = DisplaySurface(theSurfaceCollector, theOuterColor, theInnerColor, 0);
            return anID;
        }

        /// <summary>
        /// Like the other colour-based overloads, this forwards with transparency 0, which the
        /// fuller overload receives as its last argument.
        /// </summary>
        public Int32 DisplaySurface(LocalCS theCS, ShapeCollector theShapes, Color theOuterColor, Color theInnerColor)
        {
            Int32 anID = DisplaySurface(theCS, theShapes, theOuterColor, theInnerColor, 0);
            return anID;
        }

        public Int32 DisplaySurface(OccDocument theDoc, Int32 theParentID, ShapeCollector theShapes, Color theOuterColor, Color theInnerColor)
        {
            Int32 anID = DisplaySurface(theDoc, theParentID, theShapes, theOuterColor, theInnerColor, 0);
            return anID;
        }

        public Int32 DisplaySurface(ShapeCollector theShapes, Color theOuterColor, Color theInnerColor)
        {
            Int32 anID = DisplaySurface(theShapes, theOuterColor, theInnerColor, 0);
            return anID;
        }

        public Int32 DisplaySurface(OccDocument theDoc, Int32 theBRepObjectID, Color theOuterColor, Color theInnerColor)
        {
            Int32 anID = DisplaySurface(theDoc, theBRepObjectID, theOuterColor, theInnerColor, 0);
            return anID;
        }

        public Int32 DisplaySurface(PolyTriangulationCollector theSurfaceCollector, Int32 theID, Color theOuterColor, Color theInnerColor)
        {
            Int32 anID = DisplaySurface(theSurfaceCollector, theID, theOuterColor, theInnerColor, 0);
            return anID;
        }

         /// <summary>
         /// Defaults onTop to true.
         /// </summary>
         public unsafe Int32 DisplayCurve(TopoDS_Shape* theShape, Color theColor, Double theLineWidth, PolylineStyle theLineMode)
        {
            Int32 anID = DisplayCurve(theShape, theColor, theLineWidth, theLineMode, true);
            return anID;
        }

        public unsafe Int32 DisplayCurve(TopoDS_Shape* theShape, Color theColor, Double theLineWidth, [MarshalAs(UnmanagedType.U1)] Boolean onTop)
        {
            Int32 anID = DisplayCurve(theShape, theColor, theLineWidth, PolylineStyle.Solid, onTop);
            return anID;
        }

        /// <summary>
        /// Expands to solid style and drawn on top through the onTop overload.
        /// </summary>
        public unsafe Int32 DisplayCurve(TopoDS_Shape* theShape, Color theColor, Double theLineWidth)
        {
            Boolean onTop = true;
            Int32 anID = DisplayCurve(theShape, theColor, theLineWidth, onTop);
            return anID;
        }

        public Int32 DisplayCurve(ShapeCollector theShapeCollector, Color theColor, Double theLineWidth, PolylineStyle theLineMode)
        {
            Int32 anID = DisplayCurve(theShapeCollector, theColor, theLineWidth, theLineMode, true);
            return anID;
        }

        public Int32 DisplayCurve(ShapeCollector theShapeCollector, Color theColor, Double theLineWidth, [MarshalAs(UnmanagedType.U1)] Boolean onTop)
        {
            Int32 anID = DisplayCurve(theShapeCollector, theColor, theLineWidth, PolylineStyle.Solid, onTop);
            return anID;
        }

        public Int32 DisplayCurve(ShapeCollector theShapeCollector, Color theColor, Double theLineWidth)
        {
            Boolean onTop = true;
            Int32 anID = DisplayCurve(theShapeCollector, theColor, theLineWidth, PolylineStyle.Solid, onTop);
            return anID;
        }

        /// <summary>
        /// Defaults the line style to Solid.
        /// </summary>
        public Int32 DisplayCurve(OccDocument theDoc, Int32 theBRepObjectID, Color theColor, Double theLineWidth)
        {
            PolylineStyle aMode = PolylineStyle.Solid;
            Int32 anID = DisplayCurve(theDoc, theBRepObjectID, theColor, theLineWidth, aMode);
            return anID;
        }

        /// <summary>
        /// Removes one displayed object by the ID a display call returned; the trailing 1 is passed
        /// to the native call unchanged.
        /// </summary>
        public unsafe void Erase(Int32 theID)
        {
            Module1.Erase(myContext, theID, 1);
        }

        public unsafe void EraseAll()
        {
            Module1.EraseAll(myContext);
        }

        #region IDisposable

        /// <summary>
        /// The finalizer path releases only the native context and touches no managed objects.
        /// </summary>
        ~SurfaceDisplayer()
        {
            dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Erases every displayed object before the context is deleted. Setting the pointer to null
        /// makes repeated calls do nothing.
        /// </summary>
        private unsafe void dispose([MarshalAs(UnmanagedType.U1)] Boolean theIsExplicitDestruction)
        {
            if (myContext != null)
            {
                Module1.EraseAll(myContext);
                Module1.DeleteSurfaceContext(myContext, 1);
                myContext = null;
            }
        }

        /// <summary>
        /// Both branches end in the same native cleanup; the explicit path also suppresses
        /// finalization so the finalizer does not run it again.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] Boolean isDisposing)
        {
            if (isDisposing)
            {
                dispose(true);
                GC.SuppressFinalize(this);
            }
            else
            {
                dispose(false);
            }
        }

        #endregion

        /// <summary>
        /// Reads and writes the context's surface threshold directly; there is no local copy, so
        /// the native value is the only state.
        /// </summary>
        public unsafe Double Deflection
        {
            get
            {
                return (Module1.GetSurfaceThreshold(myContext));
            }
            set
            {
                Module1.SetSurfaceThreshold(myContext, value);

            }
        }
    }
}
