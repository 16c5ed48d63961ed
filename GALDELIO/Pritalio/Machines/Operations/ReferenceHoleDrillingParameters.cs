/*
 * Holds the settings for a reference-hole drilling operation as plain properties, with Category
 * names prefixed "(1)" and "(2)" so a property grid sorts tool settings ahead of positions. The
 * only link between members is that writing the holder number drops the stored ToolInstance, so
 * Tool reads null until a new one is assigned.
 */
using System;

using System.ComponentModel;
using System.ComponentModel.Design;

using GALDELIO.Core.Utility;
using GALDELIO.Core.ToolLibrary;

using GALDELIO.CPro2DBase.Machines;

using GALDELIO.Core.Device;
using Infrastructure;
using DeviceError;

using GALDELIO.Core.Client;

using System.Windows.Forms;

using GALDELIO.Core.UI.Common.CoreResources;
using System.Drawing.Design;

namespace GALDELIO.Pritalio.Machines.Operations
  {
  public class ReferenceHoleDrillingParameters
    {
    #region private members

    private Int32 m_HolderWithRefHoleDrillingTool;

    private PritalioToolType m_CurrentLoadedToolType;
    private Double m_OffsetToHome_mm;

    private Double m_OrthogonalOffset_mm;

    private Point2D m_HomePosition_mm;

    private Double m_DistanceOfReferenceHoles_mm;

    /// <summary>
    /// Never shown in a property grid because of Browsable(false) on Tool; filled only by code
    /// through that property.
    /// </summary>
    private ToolInstance m_Tool;

    #endregion

    #region properties

    [Category("(1) Tool")]
    public Int32 HolderWithRefHoleDrillingTool
      {
      get { return m_HolderWithRefHoleDrillingTool; }
      set
        {
        m_HolderWithRefHoleDrillingTool = value;
        // Runs even when the new holder equals the old one, so any write here requires Tool to be
        // set again.
        m_Tool = null;
        }
      }

    /// <summary>
    /// ReadOnly only blocks editing in a property grid; code can still change the value through the
    /// setter.
    /// </summary>
    [Category("(1) Tool")]
    [ReadOnly( true )]
    public PritalioToolType CurrentLoadedToolType
      {
      get { return m_CurrentLoadedToolType; }
      set { m_CurrentLoadedToolType = value; }
      }

    [Category("(2) Positions")]
    public Double OffsetToHome_mm
      {
      get { return m_OffsetToHome_mm; }
      set { m_OffsetToHome_mm = value; }
      }

    /// <summary>
    /// Hidden from the grid, so it keeps the constructor's 0 unless code assigns it.
    /// </summary>
    [ReadOnly( true )]
    [Category("(2) Positions")]
    [Browsable( false )]
    public Double OrthogonalOffset_mm
      {
      get { return m_OrthogonalOffset_mm; }
      set { m_OrthogonalOffset_mm = value; }
      }
    [ReadOnly( true )]
    [Category( "(2) Positions" )]
    public Point2D HomePosition_mm
      {
      get { return m_HomePosition_mm; }
      set { m_HomePosition_mm = value; }
      }
    [Category("(2) Positions")]
    public Double DistanceOfReferenceHoles_mm
      {
      get { return m_DistanceOfReferenceHoles_mm; }
      set { m_DistanceOfReferenceHoles_mm = value; }
      }

    [Browsable(false)]
    public ToolInstance Tool
      {
      get { return m_Tool; }
      set { m_Tool = value; }
      }
    #endregion

    /// <summary>
    /// Starts with holder 15, a 295 mm hole distance, zero offsets, an UNKNOWN tool type, no tool,
    /// and a home position of (-1, -1).
    /// </summary>
    public ReferenceHoleDrillingParameters()
      {
      m_HolderWithRefHoleDrillingTool = 15;
      m_OffsetToHome_mm = 0.0;
      m_OrthogonalOffset_mm = 0.0;
      m_HomePosition_mm = new Point2D( -1, -1 );
      m_DistanceOfReferenceHoles_mm = 295;
      m_CurrentLoadedToolType = PritalioToolType.UNKNOWN;
      m_Tool = null;
      }

    }
  }
