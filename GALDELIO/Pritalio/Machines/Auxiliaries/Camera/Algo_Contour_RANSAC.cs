/*
 * Finds a circular fiducial in a grayscale image, including one that is partly hidden. It extracts
 * every contour, redraws each large enough contour alone on a blank canvas and passes that canvas
 * to an Algo_RANSAC instance for circle fitting. When a dilate filter is configured, the search
 * configuration's diameters are reduced before the search and increased by the same amount
 * afterwards, so the configuration is changed only while a call runs. Each circle RANSAC accepts
 * is kept as a FoundCircle, and the one whose radius is closest to half the nominal diameter wins.
 * The RANSAC processor is created on first use, then reused and refreshed with the current factors
 * and configuration on each call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Emgu.CV;
using Emgu.CV.CvEnum;
using Emgu.CV.Structure;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;
using FiducialSearchConfiguration = GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera.FiducialSearchConfiguration;
using Point2D = GALDELIO.Core.Utility.Point2D;
using Rectangle = System.Drawing.Rectangle;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.Camera
{
    /// <summary>
    ///     Implements the Contour RANSAC algorithm acording to the fiducial-algorithm-plan
    /// </summary>
    public class Algo_Contour_RANSAC
    {
        /// <summary>
        /// Only the mean of the X and Y factors is used. Multiplying by it turns a pixel count into
        /// configuration units, and dividing by it turns configuration units back into pixels.
        /// </summary>
        double m_CameraCalibFactorX;
        double m_CameraCalibFactorY;
        FiducialSearchConfiguration m_FiducialSearchConfig;

        /// <summary>
        /// Holds the circle of the last winning candidate. It is left unchanged by a call that
        /// finds nothing.
        /// </summary>
        CircleF m_AlgoCircle;
        Algo_RANSAC m_RANSAC;

        /// <summary>
        ///     constructor takes calibration factors
        /// </summary>
        public Algo_Contour_RANSAC(double theCalibX, double theCalibY, FiducialSearchConfiguration theFiducialConfig)
        {
            m_CameraCalibFactorX = theCalibX;
            m_CameraCalibFactorY = theCalibY;
 
            m_FiducialSearchConfig = theFiducialConfig;
        }


        /// <summary>
        /// These setters are write-only. The new values take effect on the next call, which also
        /// passes them on to the RANSAC processor.
        /// </summary>
        public double CameraCalibFactorX
        {
            set { m_CameraCalibFactorX = value; }
        }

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
        ///     Processes the given image for circular objects (also for partially hidden objects)
        /// </summary>
        /// <param name="theImage">
        ///     image to search the objects in
        /// </param>
        /// <returns>
        ///     always success, the result of the search is given back in the out parameters
        /// </returns>
        public Result ProcessContourRANSAC(Image<Gray, byte> theImage, out bool isFound, out Point2D theCenter,
            out double theRadius, out double theScore, double theMinScore)
        {
            // If no contour qualifies, the outputs keep these defaults. If contours qualify but
            // none is accepted, the outputs hold whatever the last RANSAC call wrote.
            double tmp = 0;
            isFound = false;
            theRadius = -1;
            theScore = -1;
            theCenter = new Point2D(-1, -1);


            if (m_FiducialSearchConfig.DilateFilter > 0)//if dilation was performed --> adapt search range 
            {
                // The dilation amount is converted to configuration units. For example, a
                // DilateFilter of 3 with factors 0.01 and 0.012 gives a mean of 0.011 and tmp =
                // 0.033, which is then subtracted from all three diameters.
                tmp = m_FiducialSearchConfig.DilateFilter * (float)((m_CameraCalibFactorX + m_CameraCalibFactorY) / 2);
                m_FiducialSearchConfig.FiducialCircleDiameter = m_FiducialSearchConfig.FiducialCircleDiameter - tmp;
                m_FiducialSearchConfig.MaxFiducialDiameter = m_FiducialSearchConfig.MaxFiducialDiameter - tmp;
                m_FiducialSearchConfig.MinFiducialDiameter = m_FiducialSearchConfig.MinFiducialDiameter - tmp;
            }

            var FoundCircles = new List<FoundCircle>();
            //create a RANSAC processor and process the image for ... inside it
            if (m_RANSAC == null)
            {
                m_RANSAC = new Algo_RANSAC(m_CameraCalibFactorX, m_CameraCalibFactorY, m_FiducialSearchConfig);
            }
            else
            {
                // The existing processor is reused, but it is given the current factors and the
                // already reduced configuration before any contour is processed.
                m_RANSAC.CameraCalibFactorX = m_CameraCalibFactorX;
                m_RANSAC.CameraCalibFactorY = m_CameraCalibFactorY;
                m_RANSAC.FiducialSearchConfig = m_FiducialSearchConfig;
            }
            // This blank canvas has the same size as the input and is reused for every contour.
            var image2 = new Image<Gray, byte>(theImage.Cols, theImage.Rows, new Gray(0));
            // This is the minimum radius in pixels, not the diameter. For example, a
            // MinFiducialDiameter of 1.0 with a mean factor of 0.01 gives 50 px. Using the radius
            // lets partial arcs of a hidden fiducial pass the size filter.
            double MinFiducialSize = (float)m_FiducialSearchConfig.MinFiducialDiameter/2 /
                                     (float)((m_CameraCalibFactorX + m_CameraCalibFactorY) / 2);
            // The storage owns the contour sequences and is disposed after the loop. CV_RETR_LIST
            // returns every contour with no nesting, and CV_CHAIN_APPROX_NONE keeps every boundary
            // point for RANSAC to fit.
            using (var storage = new MemStorage())
            
                for (var contours = theImage.FindContours(CHAIN_APPROX_METHOD.CV_CHAIN_APPROX_NONE,
                          RETR_TYPE.CV_RETR_LIST, storage); contours != null; contours = contours.HNext)
                {
                    Rectangle recSeq = contours.BoundingRectangle; 

                    // A contour is skipped when either side of its bounding box is smaller than
                    // the minimum radius.
                    if (recSeq.Width >= MinFiducialSize)
                    { 
                        if(contours.BoundingRectangle.Height >= MinFiducialSize)
                        { 
                            // image2 is cleared before each qualifying outline is drawn, so RANSAC
                            // sees only the current outline.
                            image2.SetValue(new Gray(0));
                            // The contour is drawn as a closed outline 2 px thick with value 254,
                            // so the canvas holds nothing but this one shape.
                            image2.DrawPolyline(contours.ToArray(), true, new Gray(254), 2);
                            // Each call overwrites all four outputs. The results that are kept are
                            // copied into a FoundCircle right away.
                            m_RANSAC.ProcessRANSAC(image2, out isFound, out theCenter, out theRadius, out theScore,
                                theMinScore);
                            if (isFound)
                            {
                                var fc = new FoundCircle(theCenter, theRadius, theScore);
                                fc.AlgoCircle = m_RANSAC.AlgoCircle;
                                if (m_FiducialSearchConfig.DilateFilter > 0)
                                {
                                    // The radius lost to dilation is added back, plus 2, to both
                                    // the reported radius and the drawn circle. For example, with
                                    // a DilateFilter of 3, a radius of 40 becomes 45.
                                    fc.Radius = fc.Radius + m_FiducialSearchConfig.DilateFilter + 2;
                                    fc.AlgoCircle = new CircleF(fc.AlgoCircle.Center, fc.AlgoCircle.Radius + m_FiducialSearchConfig.DilateFilter + 2);
                                    
                                }
                                FoundCircles.Add(fc);
                            }
                        }
                    }
                }




            if (FoundCircles.Count > 0)
            {
                //select the circular shape return it
                var BestCircle = FoundCircles.OrderBy(n => Math.Abs(n.Radius - m_FiducialSearchConfig.FiducialCircleDiameter / 2)).First();

                isFound = true;
                theCenter = BestCircle.Center;
                m_AlgoCircle = new CircleF(BestCircle.AlgoCircle.Center, BestCircle.AlgoCircle.Radius);
                theRadius = BestCircle.Radius;
                theScore = BestCircle.Score;
            }
            else
                isFound = false;  //no circles were found inside the image2

            // The same tmp formula is added back, so the configuration returns to its values from
            // before the call, up to floating-point rounding.
            if (m_FiducialSearchConfig.DilateFilter > 0)//if dilation was performed --> adapt search range 
            {
                tmp = m_FiducialSearchConfig.DilateFilter * (float)((m_CameraCalibFactorX + m_CameraCalibFactorY) / 2);
                m_FiducialSearchConfig.FiducialCircleDiameter = m_FiducialSearchConfig.FiducialCircleDiameter + tmp;
                m_FiducialSearchConfig.MaxFiducialDiameter = m_FiducialSearchConfig.MaxFiducialDiameter + tmp;
                m_FiducialSearchConfig.MinFiducialDiameter = m_FiducialSearchConfig.MinFiducialDiameter + tmp;
            }
            // Success is returned even when nothing is found, so callers must check isFound.
            return Result.Success;
        }


        /// <summary>
        /// Holds one candidate accepted by RANSAC: its reported center, radius and score, plus the
        /// circle RANSAC drew for it.
        /// </summary>
        internal class FoundCircle
        {
            Point2D m_center;
            double m_radius;
            double m_score;
            CircleF m_AlgoCircle;
            /// <summary>
            ///     constructor takes center, radius and score
            /// </summary>
            public FoundCircle(Point2D theCenter, double theRadius, double theScore)
            {
                m_center = theCenter;
                m_radius = theRadius;
                m_score = theScore;
            }


            public Point2D Center
            {
                set { m_center = value; }
                get { return m_center; }
            }

            public double Radius
            {
                set { m_radius = value; }
                get { return m_radius; }
            }

            public double Score
            {
                set { m_score = value; }
                get { return m_score; }
            }


            public CircleF AlgoCircle
            {
                set { m_AlgoCircle = value; }
                get { return m_AlgoCircle; }
            }
        }
    }
}
