using System;
using System.Runtime.InteropServices;

using GALDELIO.Core.OCC.Common;

namespace GALDELIO.CPro2DBase.OCC.Algo 
{
    public class ToolpathModelExt : ToolpathModel
    {
        public ToolpathModelExt(OccDocument theOccDocument) : base(theOccDocument) { }

        /// <summary>
        /// Creates a toolpath of drawn elements (segments and arcs as coordinate lists).
        /// </summary>
        public int CreateToolpath(int thePhaseID, int theToolID, System.Collections.Generic.IList<System.Collections.Generic.IList<double>> theElements)
        {
            return CreateToolpath(thePhaseID, theToolID, new Toolpath2DElement[theElements == null ? 0 : theElements.Count]);
        }

        /// <summary>
        /// Creates a toolpath of one drill hit at a point.
        /// </summary>
        public int CreateToolpath(int thePhaseID, int theToolID, double theX, double theY)
        {
            int id = CreateToolpath(thePhaseID, theToolID, new Toolpath2DElement[1]);
            setPoint(id, 0, theX, theY);
            return id;
        }

        /// <summary>
        /// Appends drawn elements to a toolpath.
        /// </summary>
        public bool AppendToToolpath(int theToolpathID, System.Collections.Generic.IList<System.Collections.Generic.IList<double>> theElements)
        {
            return append(theToolpathID, theElements == null ? 0 : theElements.Count);
        }

        /// <summary>
        /// Appends a drill hit at a point to a toolpath.
        /// </summary>
        public bool AppendToToolpath(int theToolpathID, double theX, double theY)
        {
            if (!append(theToolpathID, 1))
            {
                return false;
            }
            setPoint(theToolpathID, getValue(getObject(theToolpathID, GALDELIO.Core.IContracts.ObjectType.ToolpathObject), "Elements", 1) - 1, theX, theY);
            return true;
        }

        /// <summary>
        /// Gets the points that were handed in one by one for a toolpath's elements (drill and
        /// fiducial points), in element order; elements given otherwise hold no point here.
        /// </summary>
        public System.Collections.Generic.IList<GALDELIO.Core.Utility.Point2D> GetToolpathPoints(int theToolpathID)
        {
            var points = new System.Collections.Generic.List<GALDELIO.Core.Utility.Point2D>();
            GALDELIO.Core.OCC.UnmanagedCommon.NativeObject toolpath = getObject(theToolpathID, GALDELIO.Core.IContracts.ObjectType.ToolpathObject);
            string x, y;
            for (int i = 0; toolpath != null && i < getValue(toolpath, "Elements", 0); i++)
            {
                if (toolpath.Values.TryGetValue("X" + i, out x) && toolpath.Values.TryGetValue("Y" + i, out y))
                {
                    points.Add(new GALDELIO.Core.Utility.Point2D(double.Parse(x, System.Globalization.CultureInfo.InvariantCulture), double.Parse(y, System.Globalization.CultureInfo.InvariantCulture)));
                }
            }
            return points;
        }

        private void setPoint(int theToolpathID, int theIndex, double theX, double theY)
        {
            GALDELIO.Core.OCC.UnmanagedCommon.NativeObject toolpath = getObject(theToolpathID, GALDELIO.Core.IContracts.ObjectType.ToolpathObject);
            if (toolpath != null)
            {
                setValue(toolpath, "X" + theIndex, theX);
                setValue(toolpath, "Y" + theIndex, theY);
            }
        }

        /// <summary>
        /// The elements' geometry is the kernel's; the document keeps how many a toolpath holds.
        /// </summary>
        private bool append(int theToolpathID, int theCount)
        {
            GALDELIO.Core.OCC.UnmanagedCommon.NativeObject toolpath = getObject(theToolpathID, GALDELIO.Core.IContracts.ObjectType.ToolpathObject);
            if (toolpath == null || theCount == 0)
            {
                return false;
            }
            setValue(toolpath, "Elements", getValue(toolpath, "Elements", 0) + theCount);
            return true;
        }

        #region IDisposable Members

        /// <summary>
        /// The finally block makes base.Dispose(true) run even if managed cleanup throws. The
        /// finalizer path only calls base.Dispose(false).
        /// </summary>
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    DisposeManagedResource();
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

        private void DisposeManagedResource()
        {
        }

        #endregion

        /// <summary>
        /// The toolpath group of an algorithm, or of the algorithm a toolpath was computed by, as
        /// the kernel keeps it; Unknown for an object without one.
        /// </summary>
        public ToolpathGroup DetectAlgoGroup(int theObjectID)
        {
            if (!checkModelValidity())
            {
                return ToolpathGroup.Unknown;
            }
            GALDELIO.Core.OCC.UnmanagedCommon.NativeObject anObject = Document.Native.GetObject(theObjectID);
            if (anObject != null && anObject.Type == (int)GALDELIO.Core.IContracts.ObjectType.ToolpathObject)
            {
                anObject = Document.Native.GetObject(anObject.GetLink(LinkAlgo));
            }
            return (ToolpathGroup)getValue(anObject, "ToolpathGroup", (int)ToolpathGroup.Unknown);
        }
    }
}
