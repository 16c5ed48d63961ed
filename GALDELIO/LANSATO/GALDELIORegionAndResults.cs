/*
 * Holds one search result (index, angle, score, scale, search time, point) together with a GDI+
 * Region outline and a highlight flag, and copies such results deeply. CopyOverlayRegions empties
 * the destination list and fills it with new objects, each filled by CopyOverlayRegion. That
 * method copies the numeric fields and point, then gives the destination its own new Region built
 * from the source's, so the copies share no Region instance. The highlight flag is not copied and
 * stays false on the new objects.
 */
using System.Drawing;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices.WindowsRuntime;

namespace LANSATO
{
  public class GALDELIORegionAndResults
  {
      public int m_nResultIndex;
      public double m_fAngle;
      public double m_fScore;
      public double m_fScale;
      public uint m_nSearchTime;
      public System.Drawing.PointF m_Point;
      public System.Drawing.Region  m_pRegion;
      public bool m_bHighlighted;
 
      #region Constructor

      /// <summary>
      /// Stores pRegion by reference, so the caller and this object hold the same Region; the
      /// search time starts at 0.
      /// </summary>
      public GALDELIORegionAndResults(
          int nResultIndex,
          double fAngle,
          double fScore,
          double fScale,
          System.Drawing.PointF point,
          System.Drawing.Region  pRegion
          )
      {
          m_nResultIndex = nResultIndex;
          m_fAngle = fAngle;
          m_fScore = fScore;
          m_fScale = fScale;
          m_nSearchTime = 0;
          m_Point = point;
          m_pRegion = pRegion;
          m_bHighlighted = false;
      }

      public GALDELIORegionAndResults()
      {
          m_nResultIndex = 0;
          m_fAngle = 0;
          m_fScore = 0;
          // Scale defaults to 1 rather than 0, and there is no region until one is assigned.
          m_fScale = 1;
          m_nSearchTime = 0;
          m_Point = System.Drawing.PointF.Empty;
          m_pRegion = null;
          m_bHighlighted = false;
      }


      #endregion

      #region Static Helper Functions
      public static void CopyOverlayRegion(GALDELIORegionAndResults src,
                                           GALDELIORegionAndResults dst)
      {
          if ((src == null) || (dst == null))
          {
              return;
          }

          dst.m_nResultIndex = src.m_nResultIndex;
          dst.m_fAngle = src.m_fAngle;
          dst.m_fScore = src.m_fScore;
          dst.m_fScale = src.m_fScale;
          dst.m_nSearchTime = src.m_nSearchTime;
          dst.m_Point = src.m_Point;

          // The destination owns its region, so the old one is disposed to release its GDI+ handle
          // before being replaced.
          if (dst.m_pRegion != null)
          {
              dst.m_pRegion.Dispose();
              dst.m_pRegion = null;
          }

          // A new Region() covers an infinite area, so MakeEmpty is needed first; otherwise the
          // Union would stay infinite. If the source region is null, the result is an empty
          // region, not null.
          dst.m_pRegion = new System.Drawing.Region();
          dst.m_pRegion.MakeEmpty();

          if (src.m_pRegion != null)
          {
              dst.m_pRegion.Union(src.m_pRegion);
          }

      }

      public static void CopyOverlayRegions(List<GALDELIORegionAndResults> src,
                                            List<GALDELIORegionAndResults> dst)
      {
          if ((src == null) || (dst == null))
          {
              return;
          }

          // If either list is null, nothing changes; otherwise any earlier entries in dst are
          // removed before the copies are added.
          dst.Clear();

          GALDELIORegionAndResults pSrc = null;
          GALDELIORegionAndResults pDst = null;
          foreach(var pair in src)
          {
              pSrc = pair;
              pDst = new GALDELIORegionAndResults();
              CopyOverlayRegion(pSrc, pDst);
              dst.Add(pDst);
          }
      }

      #endregion Static Helper Funcitons
  }
}
