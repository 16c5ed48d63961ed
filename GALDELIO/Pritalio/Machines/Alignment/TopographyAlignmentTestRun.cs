/*
 * Drives a topography alignment test from a property editor, where several boolean properties act
 * as buttons: their setters start an action and their getters read false afterwards. A list of 2D
 * points, typed in or loaded from a file, is wrapped as fiducials and handed to the host algorithm
 * for triangulation. A successful result is installed on the controller's head as the colour
 * topography profile. Once a profile exists, a test point can be evaluated through it, and the
 * profile's data can be shown in a dialog or saved to a file.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.UI;

using GALDELIO.CPro2DBase.Machines;
using GALDELIO.CPro2DBase.Machines.Alignment;
using GALDELIO.CPro2DBase.Machines.Enumerations;

using GALDELIO.Pritalio.Machines.Auxiliaries;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.UI;

using GALDELIO.Core.CAAManager;
using GALDELIO.Core.CAAManager.Algorithms.DelaunayTriangulation;

namespace GALDELIO.Pritalio.Machines.Alignment
{
  /// <summary> In this class topography has been investigated. </summary>
  /// 
  internal partial class TopographyAlignmentTestRun
  {
    /// <summary>Holds the machine controller.</summary>
    private PritalioController     m_Pritalio;

    /// <summary>
    /// Host algorithm that computes the triangulation and also owns the parameters exposed by the
    /// Parameters property.
    /// </summary>
    private TopographyAlignmentWithAutoFocus m_Host;

    private bool                  m_StartRun;

    /// <summary>
    /// Positions fed to the triangulation; LoadPositions replaces this list, and getTopographyData
    /// reads it when the profile holds no Delaunay step.
    /// </summary>
    private List<Point2D>         m_Points;

    /// <summary>
    /// The test point starts at (100, 100); m_testPointResult holds the last value computed for it,
    /// or one of two negative sentinel values.
    /// </summary>
    private Point2D               m_TestPoint;
    private double                m_testPointResult;
    
    /// <summary>Initializes a new instance of the class.</summary>
    /// <param name="theAlgorithm"> The alignment algorithm. </param>
    /// <param name="thePritalio"> The machine controller. </param>
    /// 
    public TopographyAlignmentTestRun (TopographyAlignmentWithAutoFocus theAlgorithm,
                                       PritalioController thePritalio)
    {
      m_Pritalio = thePritalio;

      m_Host = theAlgorithm;

      // This reaches m_Host through the Parameters property, so the constructor needs a non-null
      // algorithm.
      Parameters.ShowErrorMessages = true;

      m_StartRun = false;
                                              
      m_Points = new List<Point2D>();

      m_TestPoint       = new Point2D(100, 100);
      m_testPointResult = 0.0;
    }

    #region Properties
    /// <summary> Gets or sets StartRun
    /// </summary>
    [Category ("(2) Actions")]
    public bool StartRun
    {
      get { return m_StartRun; }
      set
      {
        m_StartRun = value;

        // Setting true runs the test synchronously and then clears the flag, so the getter reads
        // false afterwards and the next true starts another run.
        if (value)
        {
          startTestRun ();

          m_StartRun = false;
        }
      }
    }

    /// <summary> Gets or sets loadPositions
    /// </summary>
    [Category ("(2) Actions")]
    public bool LoadPositions
    {
      get{ return false; } // no getter, set mark only
      set
      {
        CAAManagerClient myClient = new CAAManagerClient ();
        // The old points are kept unless the load reports ERROR_NONE.
        Result result = myClient.LoadDataFromFile ();

        if (result == Result.ERROR_NONE)
        {
          // A new list is assigned instead of clearing, so a list handed out earlier through
          // Points keeps its contents.
          m_Points = new List<Point2D> ();              // clear all old data

          foreach (var theDataPoint in myClient.Data.DataPoints)
          {
            m_Points.Add (new Point2D (theDataPoint.X_mm, theDataPoint.Y_mm));
          }
        }
      }
    }

    /// <summary> Gets parameters for the algorithm
    /// </summary>
    /// 
    [Editor (typeof (TypeEditorByProperties), typeof (UITypeEditor))]
    [TypeConverter (typeof (ExpandableObjectConverter))]
    [Category ("(1) Input")]
    public TopographyAlignmentParameters Parameters { get { return m_Host.Parameters; } set { m_Host.Parameters = value; } }

    /// <summary> Gets or sets Points
    /// </summary>
    /// 
    [Category ("(1) Input")]
    public List<Point2D> Points
    { 
      get { return m_Points; }
      set { m_Points = value; }
    }

    /// <summary> Gets or sets TestPoint
    /// </summary>
    /// 
    [Category ("(4) Test")]
    public Point2D TestPoint
    { 
      get { return m_TestPoint; }
      set { m_TestPoint = value; }
    }

    #region test result

    /// <summary> Gets testPointResult
    /// </summary>
    /// 
    [Category ("(4) Test")]
    public double testPointResult
    { 
      get { return m_testPointResult; }
    }

    /// <summary>
    /// Setting any value evaluates the test point through the colour topography profile and stores
    /// the outcome in testPointResult.
    /// </summary>
    [Category ("(4) Test")]
    public bool calculateTestPoint
    {
      get { return false; } // no getter, set mark only
      set
      {
        if (TopographyProfileDefined)
        {
          double theX_mm = m_TestPoint.X;
          double theY_mm = m_TestPoint.Y;
          // The previous result is passed in as the starting z value, and Transform may overwrite
          // all four values by reference.
          double theResult_mm = m_testPointResult;
          double theD_mm = 0.0;

          CAATransformationBuilder theTopoColor = m_Pritalio.Head.GetTopographyProfile (HeadTypes.eTopographyColor);
                  
          if (theTopoColor.Transform (ref theX_mm, ref theY_mm, ref theResult_mm, ref theD_mm))
          {
            m_testPointResult = theResult_mm;
          }
          else
          {
            // Transform failed for this point.
            m_testPointResult = -999999;
          }
    
          return;
        }
        
        // No profile is installed; this sentinel differs from the failed-transform value so the
        // two cases can be told apart.
        m_testPointResult = -899999;
      }
    }
    #endregion
    #endregion

    /// <summary>
    /// Reads true only when the controller, the head and the colour profile all exist; writing
    /// false removes the profile, and writing true does nothing.
    /// </summary>
    [Category ("(3) State")]
    public bool TopographyProfileDefined
    {
      get
      {
        return m_Pritalio != null && m_Pritalio.Head != null && m_Pritalio.Head.GetTopographyProfile (HeadTypes.eTopographyColor) != null;
      }
      set  // set to false to remove topography profile
      {
        if (!value)
        {
          if (m_Pritalio != null && m_Pritalio.Head != null && m_Pritalio.Head.GetTopographyProfile (HeadTypes.eTopographyColor) != null)
          {
            m_Pritalio.Head.SetTopographyProfile (HeadTypes.eTopographyColor, null);
          }
        }
      }
    }

    /// <summary> Gets ConvertToFile
    /// </summary>
    /// 
    [Category ("(2) Actions")]
    public bool ConvertToFile
    {
      get { return false; } // no getter, set mark only
      set
      {
        if (TopographyProfileDefined)
        {
          // Nothing is written when no profile is installed.
          CAAManagerData topoData = getTopographyData ();
          CAAManagerClient myClient = new CAAManagerClient ();

          myClient.Data = topoData;
          myClient.SaveDataToFile ();
        }
      }
    }

    /// <summary>
    /// Builds a data container from the installed colour profile. If the profile has a Delaunay
    /// step, that step's input data is returned. Otherwise each stored point is transformed and
    /// recorded as a pair of 2D points.
    /// </summary>
    private CAAManagerData getTopographyData ()
    {
      CAAManagerData topoData = new CAAManagerData ();      // container for data
      DelaunayAlgorithm myGraph = null;

      // When several Delaunay steps exist, the last one found is used.
      foreach (var theAlgo in m_Pritalio.Head.GetTopographyProfile (HeadTypes.eTopographyColor).Transformations)
      {
        if (theAlgo is DelaunayAlgorithm)
        {
          myGraph = theAlgo as DelaunayAlgorithm;
        }
      }

      if (myGraph != null)
      {
        // The explicit cast requires InputData to be usable as a sequence of ICAADataPoint.
        topoData.DataPoints = (IEnumerable<ICAADataPoint>) myGraph.InputData;

        return topoData;
      }
      else
      {
        // Example: point (10, 20) starts with z = 10 and d = 20; if Transform returns z = 0.5 and
        // leaves x and y unchanged, the stored pair is (10, 20) and (10, 20.5).
        foreach (var theDataPoint in m_Points)
        {
          double x_mm = theDataPoint.X;
          double y_mm = theDataPoint.Y;
          double myZ_mm = theDataPoint.X;
          double myD_mm = theDataPoint.Y;

          if (!m_Pritalio.Head.GetTopographyProfile (HeadTypes.eTopographyColor).Transform (ref x_mm, ref y_mm, ref myZ_mm, ref myD_mm))
          {
            // On a failed transform the pair is still added, with its second point shifted by
            // -9999 in x and -5 in y from the first, and the loop moves on.
            CAADataPoint dataPointTMP1 = new CAADataPoint (new Point2D (x_mm, y_mm), new Point2D (x_mm - 9999, y_mm - 5));
            topoData.AddDataPoint (dataPointTMP1);
            
            continue;
          }

          // The second point carries the transformed z as a y offset, and both points use the x
          // and y values returned by Transform.
          CAADataPoint newDataPoint = new CAADataPoint (new Point2D (x_mm, y_mm), new Point2D (x_mm, y_mm + myZ_mm));

          topoData.AddDataPoint (newDataPoint);
        }
        return topoData;
      }
    }

    /// <summary>show topograpgy data</summary>
    ///
    [Category ("(2) Actions")]
    public bool ShowData
    {
      // The getter always reads false; only the setter acts, opening a dialog with the profile
      // data when a profile is installed.
      get { return false; }
      set
      {
        if (TopographyProfileDefined)
        {
          CAAManagerData topoData = getTopographyData ();

          CAAManagerClient myClient = new CAAManagerClient ();

          myClient.Data = topoData;
          myClient.ShowDialog ();
        }
      }
    }
    
    
/////////////////////////////////////////
/////////////////////////////////////////
////                                 ////
////           Private Part          ////
////                                 ////
/////////////////////////////////////////
/////////////////////////////////////////
    
    private void startTestRun ()
    {
      // Returns silently when there is no host, leaving any installed profile unchanged.
      if (m_Host == null)
      {
        return;
      }

      List<FiducialDescription> myPoints = new List<FiducialDescription> ();

      foreach (var thePoint in m_Points)
      {
        // Each point becomes a fiducial with a second argument of 0.
        myPoints.Add (new FiducialDescription (thePoint, 0));
      }

      CAATransformationBuilder theAlgorithmTmp = null;

      // On success the new profile replaces any existing colour profile. On failure the old
      // profile stays, and a message box shows the result code and whether the algorithm came back
      // null.
      Result result = m_Host.CalculateTriangulation (myPoints, out theAlgorithmTmp);

      if (result == Result.ERROR_NONE && theAlgorithmTmp != null)
      {
        m_Pritalio.Head.SetTopographyProfile (HeadTypes.eTopographyColor, theAlgorithmTmp);
      }
      else
      {
        UIHelper.ShowServiceMessageBox (m_Pritalio.ApplicationMainForm,
                                        "Result = " + result + "\n" +
                                        "Algo = " + (theAlgorithmTmp == null), "CAA Warning", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
      }
    }
  }
}
