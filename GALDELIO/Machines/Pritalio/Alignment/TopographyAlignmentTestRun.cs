/*
 * Exposes a topography alignment test run as an object for a property grid, where the bool
 * properties act as buttons: their setters run an action, and their getters return false. StartRun
 * resets itself to false after it runs. The usual order is to fill Points, by editing them or by
 * setting LoadPositions, and then set StartRun. That turns the points into fiducials, asks the
 * host algorithm for a triangulation, and stores the resulting builder as the dispenser head's
 * topography profile. Once a profile exists, calculateTestPoint evaluates it at TestPoint, and
 * ShowData or ConvertToFile build point data from it and show or save that data through
 * CAAManagerClient. The profile on the controller's head is the state that all these actions
 * share.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows;
using System.Windows.Forms.Design;
using GALDELIO.CAAManager;
using GALDELIO.CAAManager.Algorithms.DelaunayTriangulation;
using GALDELIO.Core.NamingServices;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.UI;
using GALDELIO.Machines.Pritalio.Machine;
using GALDELIO.Machines.Pritalio.StateControlling.Messages;
using GALDELIO.Machines.Pritalio.UI;
using GALDELIO.CAAManager.Algorithms.Base;


namespace GALDELIO.Machines.Pritalio.Alignment
{
  /// <summary>
  /// Test run of Topography Alignment algorithm.
  /// </summary>
  internal class TopographyAlignmentTestRun
  {
    TopographyAlignmentWithAutoFocus m_Host;
    PritalioController m_Pritalio;
    bool m_StartRun;
    /// <summary>
    /// Nominal XY positions used for triangulation, replaced wholesale by LoadPositions or by the
    /// Points setter; getTopographyData also uses them when the profile holds no Delaunay data.
    /// </summary>
    List<Point2D> m_Points;
    Point2D m_TestPoint;
    /// <summary>
    /// Last value computed by calculateTestPoint: -899999.0 when no profile existed, -999999.0 when
    /// the transform failed, otherwise the transformed z.
    /// </summary>
    double m_testPointResult;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="theAlgorithm">Topography alignment.</param>
    /// <param name="thePritalio">Pritalio machine.</param>
    public TopographyAlignmentTestRun(TopographyAlignmentWithAutoFocus theAlgorithm, PritalioController thePritalio)
    {
      m_Host = theAlgorithm;
      m_Pritalio = thePritalio;
      m_Points = new List<Point2D>();
      m_StartRun = false;
      m_TestPoint = new Point2D(100.0, 100.0);
      m_testPointResult = 0.0;
      m_Host.Parameters.ShowErrorMessages = true;
    }

    //*************************************************************************************
    #region Properties for the state and information visualization on the PropertyGrid.

    /// <summary>
    /// Property to start the test run.
    /// </summary>
    [System.ComponentModel.Category("(2) Actions")]
    public bool StartRun
    {
      get
      {
        return m_StartRun;
      }

      set
      {
        m_StartRun = value;
        if (value)
        {
          startTestRun();
          // The flag is cleared after the run, so the grid shows false again and setting it to
          // true a second time starts another run.
          m_StartRun = false;
        }
      }
    }

    /// <summary>
    /// Loading positions from Artwork Alignment Data
    /// </summary>
    [System.ComponentModel.Category("(2) Actions")]
    public bool LoadPositions
    {
      get
      {
        return false;
      }

      set
      {
        CAAManagerClient manager = new CAAManagerClient();
        var res = manager.LoadDataFromFile();
        // On any result other than OK, the previous points are kept unchanged.
        if (res == GALDELIO.Core.Client.IContracts.Enumerations.Result.OK)
        {
          // A fresh list replaces the old one rather than being appended to, so loading twice does
          // not duplicate points.
          m_Points = new List<Point2D>();
          foreach (GALDELIO.Core.Client.IContracts.ICAADataPoint point in manager.Data.DataPoints)
          {
            m_Points.Add(new Point2D(point.X_mm, point.Y_mm));
          }
        }
      }
    }
    
    /// <summary>
    /// Parameters of Artwork Alignment
    /// </summary>
    [System.ComponentModel.Editor(typeof(TypeEditorByProperties), typeof(UITypeEditor))]
    [System.ComponentModel.TypeConverterAttribute(typeof(System.ComponentModel.ExpandableObjectConverter))]
    [System.ComponentModel.Category("(1) Input")]
    public TopographyAlignmentParameters Parameters
    {
      get
      {
        // The parameters live on the host algorithm, so grid edits go straight into the object
        // that the triangulation uses.
        return m_Host.Parameters;
      }

      set
      {
        m_Host.Parameters = value;
      }
    }

    /// <summary>
    /// Points for triangulation
    /// </summary>
    [System.ComponentModel.Category("(1) Input")]
    public List<Point2D> Points
    {
      get
      {
        return m_Points;
      }

      set
      {
        m_Points = value;
      }
    }

    /// <summary>
    /// Test point
    /// </summary>
    [System.ComponentModel.Category("(4) Test")]
    public Point2D TestPoint
    {
      get
      {
        return m_TestPoint;
      }

      set
      {
        m_TestPoint = value;
      }
    }

    /// <summary>
    /// Get Test point
    /// </summary>
    [System.ComponentModel.Category("(4) Test")]
    public double testPointResult
    {
      get
      {
        return m_testPointResult;
      }
    }

    /// <summary>
    /// Property to calculate Test point
    /// </summary>
    [System.ComponentModel.Category("(4) Test")]
    public bool calculateTestPoint
    {
      get
      {
        return false;
      }

      set
      {
        // Without a profile the transform is not attempted, and -899999.0 is stored instead.
        if (!this.TopographyProfileDefined)
        {
          m_testPointResult = -899999.0;
          return;
        }

        double x = m_TestPoint.X;
        double y = m_TestPoint.Y;
        // x, y, z and zAbs are all passed by reference; only z is kept after a successful call.
        double z = m_testPointResult;
        double zAbs = 0.0;

        if (this.m_Pritalio.Head.GetTopographyProfile(HeadTypes.Dispenser).Transform(ref x, ref y, ref z, ref zAbs))
        {
          this.m_testPointResult = z;
        }
        else
        {
          // A failed transform stores -999999.0, which is distinct from the no-profile value.
          m_testPointResult = -999999.0;
        }
      }
    }

    /// <summary>
    /// Property to give back, if a topography profile is defined or not.
    /// </summary>
    [System.ComponentModel.Category("(3) State")]
    public bool TopographyProfileDefined
    {
      get
      {
        // The short-circuit order ensures the controller and Head are non-null before the profile
        // is looked up.
        return this.m_Pritalio != null && this.m_Pritalio.Head != null &&
        this.m_Pritalio.Head.GetTopographyProfile(HeadTypes.Dispenser) != null;
      }
      set
      {
        // Setting true does nothing; setting false clears an existing profile by storing null.
        if(!value && this.m_Pritalio != null && this.m_Pritalio.Head != null 
              && this.m_Pritalio.Head.GetTopographyProfile(HeadTypes.Dispenser) != null)
        {
          this.m_Pritalio.Head.SetTopographyProfile(HeadTypes.Dispenser, null);
        }
      }
    }

    /// <summary>
    /// Convert data to file
    /// </summary>
    [System.ComponentModel.Category("(2) Actions")]
    public bool ConvertToFile
    {
      get
      {
        return false;
      }

      set
      {
        if (TopographyProfileDefined)
        {
          // The data comes from the profile's Delaunay input if it has any, otherwise from
          // evaluating the profile at each point in m_Points.
          CAAManagerData data = getTopographyData();
          CAAManagerClient manager = new CAAManagerClient { Data = data };
          manager.SaveDataToFile();
        }
      }
    }

    /// <summary>
    /// Get Topography data
    /// </summary>
    CAAManagerData getTopographyData()
    {
      CAAManagerData data = new CAAManagerData();
      DelaunayAlgorithm committedData = null;
      // If several transformations are DelaunayAlgorithm instances, the last one in the sequence
      // is used.
      foreach (var transformation in this.m_Pritalio.Head.GetTopographyProfile(HeadTypes.Dispenser).Transformations)
      {
        if (transformation is DelaunayAlgorithm)
        {
          committedData = transformation as DelaunayAlgorithm;
        }
      }

      if (committedData == null)
      {
        foreach (var point in this.m_Points)
        {
          double xNominal = point.X;
          double yNominal = point.Y;
          double xRel = point.X;
          double yRel = point.Y;
          // After the call, the third reference argument holds the profile value, and the first
          // two hold whatever position Transform left there.
          bool result = this.m_Pritalio.Head.GetTopographyProfile(HeadTypes.Dispenser).Transform(ref xNominal, ref yNominal, ref xRel, ref yRel);
          if (result)
          {
            // The value is added to Y of the measured position and X is copied unchanged; for
            // example, nominal (10, 20) with value 0.3 gives a measured position of (10, 20.3) if
            // Transform leaves x and y as they were.
            CAADataPoint pointMeasure = new CAADataPoint(new Point2D(xNominal, yNominal), new Point2D(xNominal, yNominal + xRel));
            data.AddDataPoint(pointMeasure);
          }
          else
          {
            // A failed point is still added, with its measured position offset by -9999 in X and
            // -5 in Y, so every point in m_Points yields one entry.
            CAADataPoint pointMeasure = new CAADataPoint(new Point2D(xNominal, yNominal), new Point2D(xNominal - 9999.0, yNominal - 5.0));
            data.AddDataPoint(pointMeasure);
          }
        }
      }
      else
      {
        // The Delaunay input data replaces the data point collection as a whole.
        data.DataPoints = committedData.InputData;
      }


      return data;
    }

    /// <summary>
    /// Show data
    /// </summary>
    [System.ComponentModel.Category("(2) Actions")]
    public bool ShowData
    {
      get
      {
        return false;
      }

      set
      {
        if (TopographyProfileDefined)
        {
          CAAManagerData data = getTopographyData();
          CAAManagerClient manager = new CAAManagerClient { Data = data };
          manager.ShowDialog(GALDELIO.Core.Client.IContracts.Enumerations.ID.DialogID.Clientcontroller, GALDELIO.Core.Client.IContracts.Enumerations.State.DialogState.Alert3000);
        }
      }
    }

    #endregion

    //*************************************************************************************
    #region Methods.


    /// <summary>
    /// Starts the test run.
    /// </summary>
    void startTestRun()
    {
      List<FiducialDescription> pointToFind = new List<FiducialDescription>();
      foreach (Point2D point in m_Points)
      {
        // Each point becomes one fiducial, with 0.0 as the second constructor argument.
        FiducialDescription fiducial = new FiducialDescription(point, 0.0);
        pointToFind.Add(fiducial);
      }


      CAATransformationBuilder builder;
      // builder is set by the call and may be null even when res is OK, which is why both are
      // checked.
      var res = this.m_Host.CalculateTriangulation(pointToFind, out builder);

      if(res != GALDELIO.Core.Client.IContracts.Enumerations.Result.OK || builder == null)
      {
        // On failure the current profile is left as it was, and the result code and the builder's
        // null state are reported.
        UIHelper.ShowServiceMessageBox(this.m_Pritalio.ApplicationMainForm, "Error! Triangulation returned: " + res.ToString() + " Builder null : " + (builder == null).ToString(), "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
        return;
      }

      // Only a successful run stores the new builder, replacing any earlier dispenser profile.
      this.m_Pritalio.Head.SetTopographyProfile(HeadTypes.Dispenser, builder);
    }

    #endregion

  }
}
