// Stand-in for the native overlay graphics and manual-measure objects of the imaging library
// (042 DortaLia and LPKFIPManualMeasureGDI hold them by raw pointer). The graphics keep the
// overlay settings (crosshair, circles, additional points, ROI frame, colours) and draw them over
// the displayed image: the crosshair through the image centre, each circle of its diameter in
// machine units (turned into pixels by the calibration's pixel size, taken as pixels when there
// is none) around the image centre moved by its offset, the points as small crosses, the ROI as a
// frame. The manual measurement keeps its mode and the last mouse position.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using JallaNex;

namespace ValmeVan
{
    public struct IP_DBLPOINT
    {
        public double fX, fY;
    }

    public class OverlaySettings
    {
        public bool bCrosshair, bDrawROI, bSettingROI;
        public List<double[]> aCircles = new List<double[]>();
        public List<IPDblPoint> aAddPoints = new List<IPDblPoint>();
        public Color clrROI = Color.Red, clrCircle = Color.Lime;
    }

    public struct CIPCommonGraphicsIF
    {
        internal IntPtr hSettings;

        public static unsafe CIPCommonGraphicsIF* Create()
        {
            CIPCommonGraphicsIF* p = (CIPCommonGraphicsIF*)Marshal.AllocHGlobal(sizeof(CIPCommonGraphicsIF));
            p->hSettings = GCHandle.ToIntPtr(GCHandle.Alloc(new OverlaySettings()));
            return p;
        }

        public static unsafe OverlaySettings Settings(CIPCommonGraphicsIF* p) { return (OverlaySettings)GCHandle.FromIntPtr(p->hSettings).Target; }

        /// <summary>Draws the overlays for an image of the size given, shown at the zoom and offset given.</summary>
        public static unsafe void Draw(CIPCommonGraphicsIF* p, Graphics g, int nImgW, int nImgH, double fZoom, Point offs, TCalibData calib, IROI roi)
        {
            OverlaySettings s = Settings(p);
            Func<double, float> px = f => (float)(offs.X + f * fZoom), py = f => (float)(offs.Y + f * fZoom);
            double cx = nImgW / 2.0, cy = nImgH / 2.0;
            double fPixX = calib.fFactorX != 0 ? calib.fFactorX : 1.0, fPixY = calib.fFactorY != 0 ? calib.fFactorY : 1.0;
            using (Pen pROI = new Pen(s.clrROI), pCircle = new Pen(s.clrCircle))
            {
                if (s.bCrosshair)
                {
                    g.DrawLine(pROI, px(0), py(cy), px(nImgW), py(cy));
                    g.DrawLine(pROI, px(cx), py(0), px(cx), py(nImgH));
                }
                foreach (double[] c in s.aCircles)
                {
                    double rx = c[0] / fPixX / 2, ry = c[0] / fPixY / 2, x = cx + c[1] / fPixX, y = cy + c[2] / fPixY;
                    g.DrawEllipse(pCircle, px(x - rx), py(y - ry), (float)(2 * rx * fZoom), (float)(2 * ry * fZoom));
                }
                foreach (IPDblPoint pt in s.aAddPoints)
                {
                    g.DrawLine(pCircle, px(pt.fX - 3), py(pt.fY), px(pt.fX + 3), py(pt.fY));
                    g.DrawLine(pCircle, px(pt.fX), py(pt.fY - 3), px(pt.fX), py(pt.fY + 3));
                }
                if (s.bDrawROI && roi != null)
                {
                    IPSize r = roi.ROI;
                    g.DrawRectangle(pROI, px(r.nOffsX), py(r.nOffsY), (float)(r.nROIWidth * fZoom), (float)(r.nROIHeight * fZoom));
                }
            }
        }
    }

    public struct CIPManualMeasureIF
    {
        public IIPManualMeasure.EManualMeasureMode eMode;
        public IP_DBLPOINT ptMachineUnit, ptPixel;

        public static unsafe CIPManualMeasureIF* Create()
        {
            CIPManualMeasureIF* p = (CIPManualMeasureIF*)Marshal.AllocHGlobal(sizeof(CIPManualMeasureIF));
            *p = new CIPManualMeasureIF();
            return p;
        }
    }
}
