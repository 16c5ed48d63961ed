using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.CAAManager
{
    /// <summary>
    /// The measured points of a CAA correction, as read from or written to its file.
    /// </summary>
    [ComVisible(false)]
    public class CAAManagerData : ICAAData
    {
        private List<ICAADataPoint> myDataPoints = new List<ICAADataPoint>();

        public CAAFileType CurrentFileType { get; set; }

        public IEnumerable<ICAADataPoint> DataPoints
        {
            get { return myDataPoints; }
            set { myDataPoints = value == null ? new List<ICAADataPoint>() : new List<ICAADataPoint>(value); }
        }

        public int DataPointsSize
        {
            get { return myDataPoints.Count; }
        }

        public int Count
        {
            get { return myDataPoints.Count; }
        }

        /// <summary>The point with the smallest original X and, among those, the smallest Y.</summary>
        public ICAADataPoint GetLowerLeftPoint()
        {
            return myDataPoints.OrderBy(aPoint => aPoint.X_mm).ThenBy(aPoint => aPoint.Y_mm).FirstOrDefault();
        }

        public bool SaveToCSVFile(CAAFileType theFileType, string theFileName)
        {
            return CAAFileReaderWriter.SaveDataToFile(this, theFileType, theFileName);
        }

        /// <summary>Adds the point with the next free id and number.</summary>
        public void AddDataPoint(ICAADataPoint theDataPoint)
        {
            theDataPoint.UniqueID = myDataPoints.Count == 0 ? 1 : myDataPoints.Max(aPoint => aPoint.UniqueID) + 1;
            theDataPoint.Number = myDataPoints.Count + 1;
            myDataPoints.Add(theDataPoint);
        }

        /// <summary>Adds the point with its own id; false if a point has that id already.</summary>
        public bool AddDataPointAndKeepId(ICAADataPoint theDataPoint)
        {
            ICAADataPoint anOther;
            if (GetDataPointById(theDataPoint.UniqueID, out anOther))
                return false;
            myDataPoints.Add(theDataPoint);
            return true;
        }

        public void Clear()
        {
            myDataPoints.Clear();
        }

        public void ComputeAngleAndLengthOfVectors()
        {
            foreach (ICAADataPoint aPoint in myDataPoints)
                aPoint.RecalcLengthAndAngle();
        }

        /// <summary>The point whose original coordinates lie closest; null without points.</summary>
        public ICAADataPoint GetClosestPoint(double theX_mm, double theY_mm)
        {
            ICAADataPoint aClosest = null;
            double aBest = double.MaxValue;
            foreach (ICAADataPoint aPoint in myDataPoints)
            {
                double aDistance = (aPoint.X_mm - theX_mm) * (aPoint.X_mm - theX_mm) + (aPoint.Y_mm - theY_mm) * (aPoint.Y_mm - theY_mm);
                if (aDistance < aBest)
                {
                    aBest = aDistance;
                    aClosest = aPoint;
                }
            }
            return aClosest;
        }

        public bool GetDataPointById(int theId, out ICAADataPoint theDataPoint)
        {
            theDataPoint = myDataPoints.FirstOrDefault(aPoint => aPoint.UniqueID == theId);
            return theDataPoint != null;
        }
    }
}
