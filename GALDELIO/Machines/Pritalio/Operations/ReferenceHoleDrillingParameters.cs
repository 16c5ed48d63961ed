/*
 * Holds the settings for drilling the reference holes, laid out for a property grid by Category,
 * ReadOnly and Browsable attributes. The numbered category names make the Tool group come before
 * the Positions group. Changing the holder number drops the cached Tool, so a tool looked up for
 * the old holder is not reused. The constructor sets the defaults, and the Tool starts out empty
 * until something assigns it.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;

using GALDELIO.Core;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.Utility;
using GALDELIO.Machines.Pritalio.Common;

namespace GALDELIO.Machines.Pritalio.Operations
{
   /// <summary>
   /// Class for reference hole drilling configuration.
   /// </summary>
   public class ReferenceHoleDrillingParameters
   {
      #region Private members

      private int m_HolderWithRefHoleDrillingTool;
      private PritalioToolType m_CurrentLoadedToolType;
      private double m_OffsetToHome_mm;
      private double m_OrthogonalOffset_mm;
      private Point2D m_HomePosition_mm;
      private double m_DistanceOfReferenceHoles_mm;
      /// <summary>
      /// Cached tool instance. It becomes null whenever HolderWithRefHoleDrillingTool is set, even
      /// to the same value.
      /// </summary>
      private ToolInstance m_Tool;

      #endregion Private members

      [Category("(1) Tool")]
      public int HolderWithRefHoleDrillingTool
      {
         get { return m_HolderWithRefHoleDrillingTool; }
         set
         {
            m_HolderWithRefHoleDrillingTool = value;
            // Clearing the tool keeps it from pointing to the previous holder's tool until it is
            // assigned again.
            m_Tool = null;
         }
      }

      /// <summary>
      /// Shown in the grid but not editable there; code can still set it.
      /// </summary>
      [Category("(1) Tool")]
      [ReadOnly(true)]
      public PritalioToolType CurrentLoadedToolType
      {
         get { return m_CurrentLoadedToolType; }
         set { m_CurrentLoadedToolType = value; }
      }

      [Category("(2) Positions")]
      public double OffsetToHome_mm
      {
         get { return m_OffsetToHome_mm; }
         set { m_OffsetToHome_mm = value; }
      }

      /// <summary>
      /// Browsable(false) hides this from the grid entirely, so ReadOnly has no visible effect
      /// there.
      /// </summary>
      [Category("(2) Positions")]
      [ReadOnly(true)]
      [Browsable(false)]
      public double OrthogonalOffset_mm
      {
         get { return m_OrthogonalOffset_mm; }
         set { m_OrthogonalOffset_mm = value; }
      }

      /// <summary>
      /// Home position of the machine where the device has to 
      /// be turned to the right in order to get to the first drilling hole.
      /// </summary>
      [Category("(2) Positions")]
      [ReadOnly(true)]
      public Point2D HomePosition_mm
      {
         get { return m_HomePosition_mm; }
         set { m_HomePosition_mm = value; }
      }

      /// <summary>
      /// Reference holes are drilled with a certain distance
      /// </summary>
      [Category("(2) Positions")]
      public double DistanceOfReferenceHoles_mm
      {
         get { return m_DistanceOfReferenceHoles_mm; }
         set { m_DistanceOfReferenceHoles_mm = value; }
      }

      /// <summary>
      /// Hidden from the grid, so it can only be set from code.
      /// </summary>
      [Browsable(false)]
      public ToolInstance Tool
      {
         get { return m_Tool; }
         set { m_Tool = value; }
      }

      /// <summary>
      /// The defaults give holder 15, a 295 mm hole distance, a (-1, -1) home position and zero
      /// offsets, with no tool resolved yet.
      /// </summary>
      public ReferenceHoleDrillingParameters()
      {
         m_HolderWithRefHoleDrillingTool = 15;
         m_CurrentLoadedToolType = PritalioToolType.UNKNOWN;
         m_OffsetToHome_mm = 0;
         m_HomePosition_mm = new Point2D(-1, -1);         
         m_DistanceOfReferenceHoles_mm = 295;
         m_Tool = null;
         m_OrthogonalOffset_mm = 0;  
      }
   }
}
