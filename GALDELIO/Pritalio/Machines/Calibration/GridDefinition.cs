/*
 * Describes a rectangular grid of calibration points by its lower-left start point, its point
 * counts and spacing along X and Y, an approach direction and an origin choice. It also finds the
 * offset from any point to the nearest grid point. The Category attributes group the settable
 * properties under numbered headings for a property editor, and no setter checks its value.
 * DeepCopy passes the current fields back through the full constructor.
 */
using System.ComponentModel;

using GALDELIO.Core.Utility;

namespace GALDELIO.Pritalio.Machines.Calibration
{
   public partial class GridDefinition
   {
      private Point2D m_LowerLeftPoint;
      private int m_NumberOfPointsX;
      private int m_NumberOfPointsY;
      private double m_DistanceBetweenPointsX_mm;
      private double m_DistanceBetweenPointsY_mm;
      private Point2D m_DirectionToComeFrom_mm;
      private AdjustOrigin m_UseAdjustOrigin;

      [Category( "(1) Start Point" )]
      public Point2D LowerLeftPoint
      {
         get { return m_LowerLeftPoint; }
         set { m_LowerLeftPoint = value; }
      }

      [Category( "(2) Grid points" )]
      public int NumberOfPointsX
      {
         get { return m_NumberOfPointsX; }
         set { m_NumberOfPointsX = value; }
      }

      [Category( "(2) Grid points" )]
      public int NumberOfPointsY
      {
         get { return m_NumberOfPointsY; }
         set { m_NumberOfPointsY = value; }
      }

      [Category( "(2) Grid points" )]
      public double DistanceBetweenPointsX_mm
      {
         get { return m_DistanceBetweenPointsX_mm; }
         set { m_DistanceBetweenPointsX_mm = value; }
      }

      [Category( "(2) Grid points" )]
      public double DistanceBetweenPointsY_mm
      {
         get { return m_DistanceBetweenPointsY_mm; }
         set { m_DistanceBetweenPointsY_mm = value; }
      }

      [Category( "(3) Movements" )]
      public Point2D DirectionToComeFrom_mm
      {
         get { return m_DirectionToComeFrom_mm; }
         set { m_DirectionToComeFrom_mm = value; }
      }

      [Category( "(4) Calibration origin" )]
      [ReadOnly( false )]
      public AdjustOrigin UseAdjustOrigin
      {
         get { return m_UseAdjustOrigin; }
         set { m_UseAdjustOrigin = value; }
      }

      public enum AdjustOrigin
      {
         LowerLeft = 0,
         UpperRight = 1,
         MirroringAxis = 2
      }

      /// <summary>
      /// The defaults give a 2 by 2 grid with 15 mm spacing, anchored at (0, 0).
      /// </summary>
      public GridDefinition()
      {
         m_LowerLeftPoint = new Point2D( 0, 0 );
         m_NumberOfPointsX = 2;
         m_NumberOfPointsY = 2;
         m_DistanceBetweenPointsX_mm = 15;
         m_DistanceBetweenPointsY_mm = 15;
         m_DirectionToComeFrom_mm = new Point2D( 1, 1 );
         m_UseAdjustOrigin = AdjustOrigin.LowerLeft;
      }

      public GridDefinition( Point2D theLowerLeftPoint, int theNumberOfPointsX, int theNumberOfPointsY, double theDistanceBetweenPointsX_mm,
                             double theDistanceBetweenPointsY_mm, Point2D theDirectionToComeFrom_mm, AdjustOrigin theUseAdjustOrigin )
         : this()
      {
         // Calling this() first gives both Point2D fields an instance before CopyValuesTo receives
         // them by ref; the assignments that follow then overwrite the other defaults.
         theLowerLeftPoint.CopyValuesTo( ref m_LowerLeftPoint );
         m_NumberOfPointsX = theNumberOfPointsX;
         m_NumberOfPointsY = theNumberOfPointsY;
         m_DistanceBetweenPointsX_mm = theDistanceBetweenPointsX_mm;
         m_DistanceBetweenPointsY_mm = theDistanceBetweenPointsY_mm;
         theDirectionToComeFrom_mm.CopyValuesTo( ref m_DirectionToComeFrom_mm );
         m_UseAdjustOrigin = theUseAdjustOrigin;
      }

      internal GridDefinition DeepCopy()
      {
         GridDefinition myResult = new GridDefinition( m_LowerLeftPoint, m_NumberOfPointsX, m_NumberOfPointsY, m_DistanceBetweenPointsX_mm,
                                                       m_DistanceBetweenPointsY_mm, m_DirectionToComeFrom_mm, m_UseAdjustOrigin );
         return myResult;
      }

      /// <summary>
      /// Liefert die kürzeste Distanz eines Punktes zum Raster
      /// </summary>
      public Point2D DistanceTo( Point2D thePoint )
      {
         // This stays null only when either point count is zero or negative; the loops then never
         // run and the method returns (0, 0).
         Point2D myNearest = null;

         // Every grid point is visited, x in the outer loop and y in the inner one; because the
         // comparison is strict, a tie keeps the point found first, the one with the lower x, then
         // the lower y.
         for( int x = 0; x < m_NumberOfPointsX; x++ )
         {
            for( int y = 0; y < m_NumberOfPointsY; y++ )
            {
               // Grid point (x, y) is the lower-left point offset by x times the X spacing and y
               // times the Y spacing.
               Point2D myCurrent = m_LowerLeftPoint + new Point2D( m_DistanceBetweenPointsX_mm * x, m_DistanceBetweenPointsY_mm * y );

               if( myNearest == null || myCurrent.DistanceTo( thePoint ) < myNearest.DistanceTo( thePoint ) )
                  myNearest = myCurrent;
            }
         }

         // The result is the per-axis offset from the nearest grid point to thePoint, not a single
         // distance; with lower-left (0, 0), 2 by 2 points at 15 mm and thePoint (14, 3), the
         // nearest point is (15, 0) and the result is (-1, 3).
         if( myNearest != null )
            return new Point2D( thePoint.X - myNearest.X, thePoint.Y - myNearest.Y );
         else
            return new Point2D( 0, 0 );
      }
   }
}
