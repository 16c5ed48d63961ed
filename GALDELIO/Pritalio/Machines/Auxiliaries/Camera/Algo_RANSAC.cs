#region Using Directives

using System;
using System.Collections.Generic;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using GALDELIO.Core.Client.IContracts.Enumerations;
using Emgu.CV.Structure;
using Emgu.CV;
using GALDELIO.Core.Utility;
using System.Drawing;

#endregion

namespace GALDELIO.Pritalio.Machines.Auxiliaries.Camera
{
    public class Algo_RANSAC
    {
        #region member variables

        /// <summary>
        /// Horizontal calib factor.
        /// </summary>
        private double m_CameraCalibFactorX;

        /// <summary>
        /// Vertical calib factor.
        /// </summary>
        private double m_CameraCalibFactorY;

        /// <summary>
        /// Fiducial search configuration.
        /// </summary>
        private FiducialSearchConfiguration m_FiducialSearchConfig;

        private CircleF m_AlgoCircle;

        #endregion

        #region constructor

        /// <summary>
        /// Constuctor.
        /// </summary>
        /// <param name="theCalibX">horizontal calib factor.</param>
        /// <param name="theCalibY">vertical calib factor.</param>
        /// <param name="theFiducialConfig">fiducial search configuration.</param>
        public Algo_RANSAC(double theCalibX, double theCalibY, FiducialSearchConfiguration theFiducialConfig)
        {
            m_CameraCalibFactorX = theCalibX;
            m_CameraCalibFactorY = theCalibY;
            m_FiducialSearchConfig = theFiducialConfig;
        }
        #endregion

        #region public properties / methods

        /// <summary>
        /// Set Property.
        /// </summary>
        public double CameraCalibFactorX
        {
            set { m_CameraCalibFactorX = value; }
        }

        /// <summary>
        /// Set Property.
        /// </summary>
        public double CameraCalibFactorY
        {
            set { m_CameraCalibFactorY = value; }
        }

        public FiducialSearchConfiguration FiducialSearchConfig
        {
            get { return m_FiducialSearchConfig; }
            set { m_FiducialSearchConfig = value; }
        }

        public CircleF AlgoCircle
        {
            get { return m_AlgoCircle; }
        }

        /// <summary>
        /// To find fiducial by RANSAC algorithm.
        /// </summary>
        /// <param name="theImage">input image.</param>
        /// <param name="isFound">returns whether fiducial found or not.</param> 
        /// <param name="theCenter">returns found fiducial center.</param>
        /// <param name="theRadius">returns found fiducial radius.</param>
        /// <param name="theScore">returns found fiducial point match score.</param>
        /// <param name="theMinScore">minimum expected score value.</param>
        /// <returns>success or fail.</returns>
        public Result ProcessRANSAC(Image<Gray, Byte> theImage, out bool isFound, out Point2D theCenter, out double theRadius, out double theScore, double theMinScore)
        {
            isFound = false;
            theCenter = new Point2D(-1, -1);
            theRadius = -1;
            theScore = -1;

            try
            {

                List<PointF> points = getPointPositions(theImage);
                PointF center = new PointF();
                float radius = 0;
                float score = 0;
                // Converts the configured diameter into a pixel radius using the mean of both
                // calibration factors, e.g. diameter 1.0 with factors 0.01 and 0.03 gives 1.0 / 2
                // / 0.02 = 25 px.
                float minFidRadius = (float)m_FiducialSearchConfig.MinFiducialDiameter / 2 / (float)((m_CameraCalibFactorX + m_CameraCalibFactorY) / 2);
                float maxFidRadius = (float)m_FiducialSearchConfig.MaxFiducialDiameter / 2 / (float)((m_CameraCalibFactorX + m_CameraCalibFactorY) / 2);

                int maxCountIterations;
                maxCountIterations = points.Count;
                // One iteration per candidate pixel by default; the configured cap is only
                // honoured when it exceeds 500, so smaller settings are ignored and the pixel
                // count stays the limit.
                if ((m_FiducialSearchConfig.MaxNumberIterations > 500) && (maxCountIterations > m_FiducialSearchConfig.MaxNumberIterations))
                {
                    maxCountIterations = m_FiducialSearchConfig.MaxNumberIterations;
                }

                Random rand = new Random();
                for (int i = 0; i < maxCountIterations; i++)
                {
                    // Throws DivideByZeroException when no pixel in the search area is set; that
                    // exception then propagates to the caller.
                    int j = rand.Next() % points.Count;
                    int k = rand.Next() % points.Count;
                    int l = rand.Next() % points.Count;

                    // A repeated index gives a degenerate triple with no unique circle, so the
                    // iteration is spent without a candidate.
                    if ((j == k) || (j == l) || (l == k))
                    {
                        continue;
                    }

                    //Select three random points
                    PointF p1 = points[j];
                    PointF p2 = points[k];
                    PointF p3 = points[l];

                    //Get the circle from p1, p2, p3
                    PointF p_center = new PointF();
                    float p_radius = 0;

                    getCircle(p1, p2, p3, out p_center, out p_radius);

                    // The bounds are exclusive here, but inclusive in the checks below, so a
                    // radius exactly at a limit is never accepted; a NaN radius (collinear
                    // points) fails both comparisons and is rejected explicitly.
                    if ((p_radius >= maxFidRadius) || (p_radius <= minFidRadius) || float.IsNaN(p_radius))
                        continue;

                    List<PointF> inlierSet = new List<PointF>();

                    //Verify the circle here
                    float p_score = verifyCircle(theImage, p_center, p_radius, inlierSet);
                    // Using ">=" lets a later candidate with an equal score replace an earlier
                    // one, so among ties the last is kept.
                    if ((p_score >= score) && (p_radius >= minFidRadius) && (p_radius <= maxFidRadius))
                    {
                        score = p_score;
                        radius = p_radius;
                        center = p_center;
                    }
                }

                // Result.OK is returned whether or not a circle is found; the caller must check
                // isFound, and the out values stay at -1 on a miss.
                if ((score >= (float)theMinScore) && (radius >= minFidRadius) && (radius <= maxFidRadius))
                {
                    isFound = true;
                    theRadius = radius;
                    theCenter = new Point2D(center.X, center.Y);
                    theScore = score;

                    // AlgoCircle is only updated on success, so after a miss it still holds the
                    // previous run's circle.
                    m_AlgoCircle = new CircleF(center, radius);
                }

                return Result.OK;
            }
            catch (Exception ex)
            {
                // Rethrowing this way resets the exception's stack trace to this method.
                throw ex;
            }
        }

        /// <summary>
        /// Check if the circle fits the image points.
        /// </summary>
        /// <param name="theInputImage">input image.</param>
        /// <param name="theCenter">circle center.</param>
        /// <param name="theRadius">circle radius.</param>
        /// <param name="theInlierSet">points around circle.</param>
        /// <returns></returns>
        private float verifyCircle(Image<Gray, Byte> theInputImage, PointF theCenter, float theRadius, List<PointF> theInlierSet)
        {
            #region verify circle fits data model
            /***
             * In order to measure how well the found circle fits the data, we could select a set
             * of points around the circle and see how many of them map on dataset points. This
             * is highly accurate, but also highly processing intensive for high resolution images.
             * As such, we choose to sample the circle at certain intervals to determine if the circle
             * is a good fit or not. NOTE: This reduces the overall accuracy of the system below in circles detected
             * in low resolution images.
             * ***/
            int total = 0;
            int inliers = 0;
            float theta = 0;

            float v1 = 0;
            float v2 = 0;

            // Samples about 126 points around the circumference at 0.05 rad steps; the score is
            // the fraction of them landing on a set pixel.
            for (theta = 0; theta < (2 * Math.PI); theta += 0.05f)
            {
                total++;
                v1 = (float)(theRadius * Math.Cos(theta) + theCenter.X);
                v2 = (float)(theRadius * Math.Sin(theta) + theCenter.Y);

                // Samples outside the image still count in the total, so circles that cross the
                // image edge score lower.
                if (((v1 >= theInputImage.Cols) || (v1 < 0)))
                    continue;

                if (((v2 >= theInputImage.Rows) || (v2 < 0)))
                    continue;

                // Coordinates are truncated to whole pixels, and any non-zero grey value counts as
                // a hit.
                if (theInputImage.Data[(int)v2, (int)v1, 0] > 0)
                {
                    inliers++;
                    theInlierSet.Add(new PointF(v1, v2));
                }
            }
            #endregion

            return (float)inliers / (float)total;
        }

        /// <summary>
        /// find the circle from three points.
        /// </summary>
        /// <param name="p1">input parameter.</param>
        /// <param name="p2">input parameter.</param>
        /// <param name="p3">input parameter.</param>
        /// <param name="theCenter">returns center coordinates.</param>
        /// <param name="theRadius">returns radius.</param>
        private void getCircle(PointF p1, PointF p2, PointF p3, out PointF theCenter, out float theRadius)
        {
            float x1, x2, x3, y1, y2, y3;
            #region get circle radius from three poiints
            /***
             * Each circle is at the point where all the planes of three spheres cut each other, this can
             * be simplified to find a point that has equidistances from all three points, or find the
             * values of Xo and Yo that makes equation 1 and 2 equal.
             * We can find Xo and Yo by matrix multiplication, we need to find the inverse of Matrix B
             * and multiply that with Matrix A to get the values of Xo and Yo.
             * ***/
            x1 = p1.X;
            y1 = p1.Y;
            x2 = p2.X;
            y2 = p2.Y;
            x3 = p3.X;
            y3 = p3.Y;

            theCenter = new PointF();
            theCenter.X = (x1 * x1 + y1 * y1) * (y2 - y3) + (x2 * x2 + y2 * y2) * (y3 - y1) + (x3 * x3 + y3 * y3) * (y1 - y2);
            theCenter.Y = (x1 * x1 + y1 * y1) * (x3 - x2) + (x2 * x2 + y2 * y2) * (x1 - x3) + (x3 * x3 + y3 * y3) * (x2 - x1);
            // The shared divisor is twice the signed triangle area; collinear points make it zero,
            // giving an infinite or NaN centre that the radius window then rejects.
            theCenter.X /= 2 * (x1 * (y2 - y3) - y1 * (x2 - x3) + x2 * y3 - x3 * y2);
            theCenter.Y /= 2 * (x1 * (y2 - y3) - y1 * (x2 - x3) + x2 * y3 - x3 * y2);

            // The radius is the distance to p1; the other two points are equidistant by
            // construction.
            theRadius = (float)Math.Sqrt((theCenter.X - x1) * (theCenter.X - x1) + (theCenter.Y - y1) * (theCenter.Y - y1));
            #endregion
        }

        /// <summary>
        /// finds the point positions of the image.
        /// </summary>
        /// <param name="theImage">input image.</param>
        /// <returns></returns>
        private List<PointF> getPointPositions(Image<Gray, Byte> theImage)
        {
            List<PointF> ret = new List<PointF>();
            int rows = theImage.Rows;
            int cols = theImage.Cols;
            int minRow = 0;
            int minCol = 0;

            if (m_FiducialSearchConfig.SearchROI != null)
            {
                // The ROI is in machine units around the image centre: X grows rightwards, while Y
                // grows upwards, so YMax maps to the top row and YMin to the bottom.
                if ((int)(cols / 2 + m_FiducialSearchConfig.SearchROI.XMin / m_CameraCalibFactorX) > 0)
                    minCol = (int)(cols / 2 + m_FiducialSearchConfig.SearchROI.XMin / m_CameraCalibFactorX);
                if ((int)(rows / 2 - m_FiducialSearchConfig.SearchROI.YMax / m_CameraCalibFactorY) > 0)
                    minRow = (int)(rows / 2 - m_FiducialSearchConfig.SearchROI.YMax / m_CameraCalibFactorY);
                // Each bound is only narrowed when it lies inside the image, so an ROI larger than
                // the frame falls back to the full image.
                if ((int)(cols / 2 + m_FiducialSearchConfig.SearchROI.XMax / m_CameraCalibFactorX) < cols)
                    cols = (int)(cols / 2 + m_FiducialSearchConfig.SearchROI.XMax / m_CameraCalibFactorX);
                if ((int)(rows / 2 - m_FiducialSearchConfig.SearchROI.YMin / m_CameraCalibFactorY) < rows)
                    rows = (int)(rows / 2 - m_FiducialSearchConfig.SearchROI.YMin / m_CameraCalibFactorY);
            }



            for (int i = minRow; i < rows; i++)
            {
                for (int j = minCol; j < cols; j++)
                {
                    if (theImage.Data[i, j, 0] > 0)
                    {
                        // Points are stored as (column, row), matching the x/y order used by
                        // verifyCircle.
                        ret.Add(new PointF(j, i));
                    }
                }
            }

            return ret;
        }

        #endregion
    }
}
