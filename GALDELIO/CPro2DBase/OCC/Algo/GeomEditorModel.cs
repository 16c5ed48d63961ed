/*
 * Edits the curves of the document's objects. Each public edit method packs its hot point and any
 * values into a single editObject call with its own EditingAction and returns that call's result.
 * A native data model pointer is fetched from the document's model at construction and fetched
 * again whenever Document is replaced. splitCurve works on a native curve directly through
 * functions imported from the algorithm library, using Precision as the tolerance for deciding
 * whether the curve is closed.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Client;
using GALDELIO.Core.CAAManager;
using GALDELIO.Core.IContracts;
using System.Windows.Forms;

namespace GALDELIO.CPro2DBase.OCC.Algo
{
    public partial class GeomEditorModel : BaseModel
    {
        /// <summary>
        /// Default tolerance passed to isClosed in splitCurve. Changing it through Precision
        /// affects later closure tests only.
        /// </summary>
        double myPrecision = 1e-07;
        /// <summary>
        /// Stays IntPtr.Zero whenever there is no document or the document has no model.
        /// </summary>
        IntPtr myDataModel = IntPtr.Zero;

        public GeomEditorModel(OccDocument theDocument)
            : base(theDocument)
        {
            unsafe
            {
                if (theDocument != null)
                {
                    if (theDocument.Model() != null)
                    {
                        myDataModel = dataModel(theDocument.Model());
                    }
                }
            }
        }

        /// <summary>
        /// Set the new document
        /// </summary>
        public override OccDocument Document
        {
            set
            {
                base.Document = value;
                // The pointer is reset before the new value is checked, so a null document or
                // model never leaves a pointer from the previous document behind.
                myDataModel = System.IntPtr.Zero;

                unsafe
                {
                    if (value != null && value.Model() != null)
                    {
                        myDataModel = dataModel(value.Model());
                    }
                }
            }
        }

        /// <summary>
        /// Accuracy
        /// </summary>
        public double Precision
        {
            get
            {
                return myPrecision;
            }
            set
            {
                myPrecision = value;
            }
        }

        /// <summary>
        /// Moves a point
        /// </summary>
        public bool MoveObjectPoint(ObjectWithComponents theObject,
            HotPoint thePoint, double theDX, double theDY)
        {
            // The displacement goes to editObject as a two-element list in the order dX, dY. For
            // example, a move of 2 right and 3 down gives the list {2, -3}.
            IList<double> aDistance = null;

            aDistance = new List<double>();
            aDistance.Add(theDX);
            aDistance.Add(theDY);
            bool Result = editObject(theObject, EditingAction.MovePoint, thePoint, aDistance);

            return Result;
        }

        /// <summary>
        /// Moves an arc
        /// </summary>
        public bool MoveArcSegment(ObjectWithComponents theObject,
            HotPoint thePoint, double theDX, double theDY)
        {
            // Uses the same dX, dY list layout as MoveObjectPoint, with the MoveArc action
            // instead.
            IList<double> aDistance = null;

            aDistance = new List<double>();
            aDistance.Add(theDX);
            aDistance.Add(theDY);
            bool Result =
                editObject(theObject, EditingAction.MoveArc, thePoint, aDistance);

            return Result;
        }

        /// <summary>
        /// Make arc a line segment
        /// </summary>
        public bool MakeLineSegment(ObjectWithComponents theObject,
            HotPoint thePoint)
        {
            bool bResult =
                editObject(theObject, EditingAction.RemoveArc, thePoint, null);

            return bResult;
        }

        /// <summary>
        /// Appends or adds a point
        /// </summary>
        public bool AppendObjectElement(ObjectWithComponents theObject,
            HotPoint thePoint, IList<double> theValues)
        {
            // theValues is handed to editObject unchanged, so its layout is whatever the AddPoint
            // action expects.
            bool Result = editObject(theObject, EditingAction.AddPoint, thePoint, theValues);

            return Result;
        }

        /// <summary>
        /// Removes a point
        /// </summary>
        public bool RemoveObjectPoint(ObjectWithComponents theObject,
            HotPoint thePoint)
        {
            bool bResult = editObject(theObject, EditingAction.RemovePoint, thePoint, null);

            return bResult;
        }

        /// <summary>
        /// Splits a curve
        /// </summary>
        public bool CutCurveByPoint(ObjectWithComponents theObject, HotPoint thePoint,
            out int theNewObjectID)
        {
            IList<double> aResult = null;

            // -1 is kept when editObject adds nothing to the list.
            theNewObjectID = -1;
            aResult = new List<double>();
            bool bResult =
                editObject(theObject, EditingAction.SplitCurve, thePoint, aResult);
            // The list is created just above, so only the count test matters here. The new
            // object's ID is read from the last entry and truncated from double to int; for
            // example, {…, 57.0} gives 57.
            if (aResult != null && aResult.Count > 0)
            {
                theNewObjectID = (int)aResult[aResult.Count - 1];
            }

            return bResult;
        }

        /// <summary>
        /// Check curve
        /// </summary>
        public bool IsInvalidObject(ObjectWithComponents theObject)
        {
            // Returns editObject's result for CheckInvalid directly, so true means the check
            // reported the object as invalid.
            bool aCode = editObject(theObject, EditingAction.CheckInvalid, null, null);

            return aCode;
        }

        /// <summary>
        /// Corrects curve end points
        /// </summary>
        public void CorrectCurveEndingPoints(ObjectWithComponents theObject)
        {
            // The result of the CorrectEnds edit is discarded, so the caller cannot tell whether
            // any end point changed.
            editObject(theObject, EditingAction.CorrectEnds, null, null);
        }

        public bool DeleteCurve(ObjectWithComponents theObject)
        {
            bool bResult =
                editObject(theObject, EditingAction.RemoveCurve, null, null);

            return bResult;
        }

        public bool RemoveSmallSegment(ObjectWithComponents theObject, HotPoint thePoint)
        {
            bool bResult =
                editObject(theObject, EditingAction.RemoveSmall, thePoint, null);

            return bResult;
        }

        /// <summary>
        /// Splits a native curve at the element named by the hot point's ID. The result is true
        /// when the split is made: always when the curve is closed, and for an open curve only when
        /// splitCurveAtElement returns nonzero. theResult1 and theResult2 are passed to the native
        /// split only in the open case.
        /// </summary>
        bool splitCurve(IntPtr theCurve, HotPoint thePoint, IntPtr theResult1,
            IntPtr theResult2)
        {
            unsafe
            {
                bool aResult = false;
                IntPtr aElement = IntPtr.Zero;

                // A null curve, or a hot point ID that matches no element, skips everything and
                // gives false.
                if (curveIsNull(theCurve) == (uint)0)
                {
                    aElement = findElement(theCurve, thePoint.ID);
                    if (aElement != IntPtr.Zero)
                    {
                        // For a segment hot point, the split moves on to the next element when
                        // isIntermediateToElement, called with 0.5, returns nonzero.
                        if (thePoint.Type == HotPointType.Segment)
                        {
                            if (isIntermediateToElement(curve(theCurve), aElement,
                                0.5) != 0)
                            {
                                aElement = nextElement(aElement);
                            }
                        }
                        else if (thePoint.Type == HotPointType.Point)
                        {
                            // For a point hot point, SubID 1 makes the split use the next element
                            // rather than the one found by ID.
                            if (thePoint.SubID == 1)
                            {
                                aElement = nextElement(aElement);
                            }
                        }

                        // curve is closed?
                        if (isClosed(curve(theCurve), Precision) != 0)
                        {
                            // A closed curve is split in place and reported as successful; the
                            // native function returns nothing to check.
                            splitClosedCurveAtElement(curve(theCurve), aElement);
                            aResult = true;
                        }
                        else
                        {
                            // On an open curve, unsetIntersectionDone is called on the curve
                            // before it is split.
                            unsetIntersectionDone(curve(theCurve));

                            if (splitCurveAtElement(curve(theCurve), aElement,
                                theResult1, theResult2) != 0)
                            {
                                aResult = true;
                            }
                        }
                    }
                }

                return aResult;
            }
        }

        /// <summary>
        /// This entry comes from the core library; every other import in this class comes from the
        /// algorithm library. All of them use the Cdecl calling convention.
        /// </summary>
        [DllImport("CPro2DBase.OCC.Core.dll", CallingConvention =
            CallingConvention.Cdecl)]
        unsafe private static extern IntPtr dataModel(ModelNative* theModel);

        [DllImport("CPro2DBase.OCC.Algo.1.dll", CallingConvention =
            CallingConvention.Cdecl)]
        extern private static IntPtr curve(IntPtr theCurve);

        [DllImport("CPro2DBase.OCC.Algo.1.dll", CallingConvention =
            CallingConvention.Cdecl)]
        extern private static uint curveIsNull(IntPtr theCurve);

        [DllImport("CPro2DBase.OCC.Algo.1.dll", CallingConvention =
            CallingConvention.Cdecl)]
        extern private static IntPtr findElement(IntPtr p1, int theId);

        [DllImport("CPro2DBase.OCC.Algo.1.dll", CallingConvention =
            CallingConvention.Cdecl)]
        extern private static IntPtr nextElement(IntPtr p1);

        /// <summary>
        /// Nonzero means the curve is closed within the given tolerance; splitCurve passes
        /// Precision here.
        /// </summary>
        [DllImport("CPro2DBase.OCC.Algo.1.dll", CallingConvention =
            CallingConvention.Cdecl)]
        extern private static int isClosed(IntPtr p1, double theTolerance);

        [DllImport("CPro2DBase.OCC.Algo.1.dll", CallingConvention =
            CallingConvention.Cdecl)]
        extern private static void splitClosedCurveAtElement(IntPtr pTheCurve,
            IntPtr pTheElement);

        [DllImport("CPro2DBase.OCC.Algo.1.dll", CallingConvention =
            CallingConvention.Cdecl)]
        extern private static int splitCurveAtElement(IntPtr p1, IntPtr p2, IntPtr p3,
            IntPtr p4);

        [DllImport("CPro2DBase.OCC.Algo.1.dll", CallingConvention =
            CallingConvention.Cdecl)]
        extern private static void unsetIntersectionDone(IntPtr p1);
        [DllImport("CPro2DBase.OCC.Algo.1.dll", CallingConvention =
            CallingConvention.Cdecl)]
        extern private static uint isIntermediateToElement(IntPtr p1, IntPtr p2,
            double theTolerance);
    }
}
