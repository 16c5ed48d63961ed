using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.CAAManager.Algorithms.ZeroStretch
{
    /// <summary>
    /// Correction table (calibration, laser offset grid) measured on a grid: the original
    /// coordinates of the points are the grid's nominal positions. Inside a grid cell the
    /// corrections of its four corners are interpolated bilinearly, so each measured point is met
    /// exactly. Four points (an alignment) make one cell of their own. Outside the grid nothing is
    /// corrected, unless the algorithm was created as extrapolating (then the nearest cell goes on).
    /// </summary>
    [ComVisible(false)]
    public class ZeroStretchAlgorithm : InterpolationAlgorithm
    {
        private const double GridTolerance_mm = 0.001;

        private string myFileWithData;
        private ICAAData myLastLoadedData;
        private bool myIsExtrapolating;
        private bool myIsSingleCell;
        private double[] myGridX;
        private double[] myGridY;
        private ICAADataPoint[,] myNodes;

        /// <summary>Path of the table; setting it loads the table.</summary>
        public string FileWithData
        {
            get { return myFileWithData; }
            set
            {
                myFileWithData = value;
                CAAManagerData aData = new CAAManagerData();
                LastLoadedData = CAAFileReaderWriter.LoadDataFromFile(value, ref aData) ? aData : null;
            }
        }

        /// <summary>The table the correction is made of; setting it makes the correction anew.</summary>
        public ICAAData LastLoadedData
        {
            get { return myLastLoadedData; }
            set
            {
                myLastLoadedData = value;
                createGrid();
            }
        }

        /// <summary>True when the table makes a correction.</summary>
        public bool IsCalibrated
        {
            get { return myNodes != null; }
        }

        public bool CreateAlgorithm(ICAAData thePoints, bool isExtrapolating)
        {
            myIsExtrapolating = isExtrapolating;
            LastLoadedData = thePoints;
            return IsCalibrated;
        }

        // Copies of the points, by their grid lines; a table that leaves a grid node out makes none.
        private void createGrid()
        {
            myNodes = null;
            myIsSingleCell = false;
            if (myLastLoadedData == null)
                return;
            List<ICAADataPoint> aPoints = myLastLoadedData.DataPoints.Select(aPoint => aPoint.DeepCopy()).ToList();
            if (aPoints.Count == 4)
            {
                myIsSingleCell = true;
                List<ICAADataPoint> aByY = aPoints.OrderBy(aPoint => aPoint.Y_mm).ToList();
                List<ICAADataPoint> aLower = aByY.Take(2).OrderBy(aPoint => aPoint.X_mm).ToList();
                List<ICAADataPoint> anUpper = aByY.Skip(2).OrderBy(aPoint => aPoint.X_mm).ToList();
                myNodes = new ICAADataPoint[,] { { aLower[0], anUpper[0] }, { aLower[1], anUpper[1] } };
                return;
            }
            myGridX = gridLines(aPoints.Select(aPoint => aPoint.X_mm));
            myGridY = gridLines(aPoints.Select(aPoint => aPoint.Y_mm));
            if (myGridX.Length < 2 || myGridY.Length < 2 || myGridX.Length * myGridY.Length != aPoints.Count)
                return;
            ICAADataPoint[,] aNodes = new ICAADataPoint[myGridX.Length, myGridY.Length];
            foreach (ICAADataPoint aPoint in aPoints)
                aNodes[nearest(myGridX, aPoint.X_mm), nearest(myGridY, aPoint.Y_mm)] = aPoint;
            if (aNodes.Cast<ICAADataPoint>().All(aNode => aNode != null))
                myNodes = aNodes;
        }

        private static double[] gridLines(IEnumerable<double> theValues)
        {
            List<double> aLines = new List<double>();
            foreach (double aValue in theValues.OrderBy(v => v))
                if (aLines.Count == 0 || aValue - aLines[aLines.Count - 1] > GridTolerance_mm)
                    aLines.Add(aValue);
            return aLines.ToArray();
        }

        private static int nearest(double[] theLines, double theValue)
        {
            int aBest = 0;
            for (int i = 1; i < theLines.Length; i++)
                if (Math.Abs(theLines[i] - theValue) < Math.Abs(theLines[aBest] - theValue))
                    aBest = i;
            return aBest;
        }

        // The cell whose lines enclose the value: index of its lower line; -1 outside the grid.
        private int cell(double[] theLines, double theValue)
        {
            int aLast = theLines.Length - 2;
            if (theValue < theLines[0] - GridTolerance_mm)
                return myIsExtrapolating ? 0 : -1;
            if (theValue > theLines[aLast + 1] + GridTolerance_mm)
                return myIsExtrapolating ? aLast : -1;
            int i = 0;
            while (i < aLast && theValue > theLines[i + 1])
                i++;
            return i;
        }

        protected override bool interpolate(double theX_mm, double theY_mm, out double theDeltaX_mm, out double theDeltaY_mm)
        {
            theDeltaX_mm = theDeltaY_mm = 0;
            if (myNodes == null)
                return false;
            int i = 0, j = 0;
            if (myIsSingleCell)
            {
                bool isOutside = theX_mm < myNodes.Cast<ICAADataPoint>().Min(aNode => aNode.X_mm) - GridTolerance_mm
                              || theX_mm > myNodes.Cast<ICAADataPoint>().Max(aNode => aNode.X_mm) + GridTolerance_mm
                              || theY_mm < myNodes.Cast<ICAADataPoint>().Min(aNode => aNode.Y_mm) - GridTolerance_mm
                              || theY_mm > myNodes.Cast<ICAADataPoint>().Max(aNode => aNode.Y_mm) + GridTolerance_mm;
                if (isOutside && !myIsExtrapolating)
                    return false;
            }
            else
            {
                i = cell(myGridX, theX_mm);
                j = cell(myGridY, theY_mm);
                if (i < 0 || j < 0)
                    return false;
            }
            ICAADataPoint[] aCorners = { myNodes[i, j], myNodes[i + 1, j], myNodes[i, j + 1], myNodes[i + 1, j + 1] };
            // delta = c0 + c1 x + c2 y + c3 x y through the four corners, for X and for Y.
            double[,] aSystem = new double[4, 6];
            for (int k = 0; k < 4; k++)
            {
                double x = aCorners[k].X_mm, y = aCorners[k].Y_mm;
                double[] aRow = { 1, x, y, x * y, aCorners[k].XNew_mm - x, aCorners[k].YNew_mm - y };
                for (int c = 0; c < 6; c++)
                    aSystem[k, c] = aRow[c];
            }
            for (int c = 0; c < 4; c++)
            {
                int aPivot = c;
                for (int r = c + 1; r < 4; r++)
                    if (Math.Abs(aSystem[r, c]) > Math.Abs(aSystem[aPivot, c]))
                        aPivot = r;
                if (Math.Abs(aSystem[aPivot, c]) < 1e-12)
                    return false;
                for (int k = 0; k < 6; k++)
                {
                    double aSwap = aSystem[c, k];
                    aSystem[c, k] = aSystem[aPivot, k];
                    aSystem[aPivot, k] = aSwap;
                }
                for (int r = 0; r < 4; r++)
                {
                    double aFactor = r == c ? 0 : aSystem[r, c] / aSystem[c, c];
                    for (int k = c; k < 6; k++)
                        aSystem[r, k] -= aFactor * aSystem[c, k];
                }
            }
            double[] aTerms = { 1, theX_mm, theY_mm, theX_mm * theY_mm };
            for (int k = 0; k < 4; k++)
            {
                theDeltaX_mm += aTerms[k] * aSystem[k, 4] / aSystem[k, k];
                theDeltaY_mm += aTerms[k] * aSystem[k, 5] / aSystem[k, k];
            }
            return true;
        }
    }
}
