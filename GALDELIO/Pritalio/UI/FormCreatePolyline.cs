namespace GALDELIO.Pritalio.UI
{
  using System;
  using System.Collections.Generic;
  using System.Windows.Forms;
  using GALDELIO.Core.Utility;
  using GALDELIO.Core.UI.Common;
  using GALDELIO.Core.UI.Common.CoreResources;
  using GALDELIO.Core.UI.Common.CoreResources.Controls;
  using GALDELIO.Core.OCC.Common;

  /// <summary>
  /// This class implements UI for <see cref="NativeCreatePolylineCmd" /> command.
  /// </summary>
  public class FormCreatePolyline : FormCreateGeomBase
  {
    private Point2D myNextPoint;
    private Point2D myMiddlePoint;
    private IList<CurveElement> myElements;
    private CurveElement myCurrentElement;
    private GeomElementPointType myPointIndex;
    private bool myPointIsClicking;
    
    protected CProButton mySetPointBtn;
    protected CProButton myRemoveBtn;
    private System.ComponentModel.IContainer components;
    private TableLayoutPanel tableLayoutPanel2;

    /// <summary>
    /// Constructor of the form.
    /// </summary>
    public FormCreatePolyline()
    {
      InitializeComponent();

      myElements = new List<CurveElement>();

      myCurrentElement = new CurveElement();
      // TypeValueChanged keeps the radio buttons in step with the element type when the type is
      // set from outside the form.
      myCurrentElement.TypeValueChanged += onCurrentElementTypeChanged;
      myCurrentElement.CenterPointModified += onCenterPointModified;

      //we want to update CurveElement, every time user changes relevant data
      myGeomControl.myIsArc.CheckedChanged += onTypeValueChanged;
      myGeomControl.CurveWidthTypeChanged += onWidthValueChanged;
      myGeomControl.myCurveApertures.SelectedIndexChanged += onWidthValueChanged;
      myGeomControl.myNumericCurveWidth.ValueChanged += onWidthValueChanged;
      
      // Width changes are reported through LineWidthChanged whatever width control fires.
      IsApertureDefined = true;
      myMiddlePoint = new Point2D();
      // Stays Undefined until InitDefault sets FirstPoint.
      myPointIndex = GeomElementPointType.Undefined; 
    }

    /// <summary>
    /// This method sets start values to form controls.
    /// </summary>
    public override void InitDefault()
    {
      //avoid events
      uninstallArcOptionsHandlers();

      base.InitDefault();
      NextXCoord = 0.0;
      NextYCoord = 0.0;

      // myNextPoint is null until PointIndex is first assigned, which happens below.
      if (myNextPoint != null)
      {
        myNextPoint.Modified -= onNextPointModified;
        myNextPoint.Clear();
      }

      myElements.Clear();
      myCurrentElement.Clear();
      myMiddlePoint.Clear();
      
      // Must follow the clears, so that the first point is rebuilt from the cleared current
      // element.
      PointIndex = GeomElementPointType.FirstPoint;
      // Runs after PointIndex has linked the end point, so it writes the current element's end.
      myCurrentElement.EndPoint.SetCoords(NextXCoord, NextYCoord);

      // Arc handlers are detached around these resets, so listeners see no arc change during
      // initialization.
      myGeomControl.myArcDirection.SelectedIndex = 0;
      myGeomControl.myArcAngle.UserValue = 0.0;
      myGeomControl.myArcRadius.UserValue = 0.0;
      myGeomControl.myIsSegment.Checked = true;

      installArcOptionsHandlers();
    }

    /// <summary>
    /// Install controls handlers for arc options.
    /// </summary>
    private void installArcOptionsHandlers()
    {
      myGeomControl.myArcDirection.SelectedIndexChanged += onArcValueChanged;
      myGeomControl.myArcAngle.ValueChanged += onAngleValueChanged;
      myGeomControl.myArcRadius.ValueChanged += onArcValueChanged;
    }

    /// <summary>
    /// Uninstall controls handlers for arc options.
    /// </summary>
    private void uninstallArcOptionsHandlers()
    {
      myGeomControl.myArcDirection.SelectedIndexChanged -= onArcValueChanged;
      myGeomControl.myArcAngle.ValueChanged -= onAngleValueChanged;
      myGeomControl.myArcRadius.ValueChanged -= onArcValueChanged;
    }

    /// <summary>
    /// Sets is point clicking.
    /// </summary>
    public bool PointIsClicking
    {
      set
      {
        myPointIsClicking = value;
      }
    }

    /// <summary>
    /// This property allows to access Angle value of arc.
    /// </summary>
    public double Angle
    {
      get
      {
        return myGeomControl.myArcAngle.Value;
      }

      set
      {
        myGeomControl.myArcAngle.Value = value;
      }
    }

    /// <summary>
    /// This property allows to access Radius value of arc.
    /// </summary>
    public double Radius
    {
      get
      {
        return myGeomControl.myArcRadius.Value;
      }

      set
      {
        // Negative radii are ignored and the control keeps its previous value.
        if (value >= 0.0)
        {
          myGeomControl.myArcRadius.Value = value;
        }
      }
    }

    /// <summary>
    /// This property allows to access direction of arc.
    /// </summary>
    public GeomArcDirection Direction
    {
      get
      {
        // Falls back to Clockwise when no item is selected.
        var aWay = GeomArcDirection.Clockwise;
        var anArcWay = myGeomControl.myArcDirection.SelectedItem as CProTranslatedItem<GeomArcDirection>;
        if (anArcWay != null)
        {
          aWay = anArcWay.Value;
        }

        return aWay;
      }

      set
      {
        // Every item is cast, so the list is expected to hold only
        // CProTranslatedItem<GeomArcDirection> entries. With no matching value the selection stays
        // as it is.
        foreach (var anItem in myGeomControl.myArcDirection.Items)
        {
          var anArcWay = (CProTranslatedItem<GeomArcDirection>)anItem;
          if (anArcWay.Value == value)
          {
            myGeomControl.myArcDirection.SelectedItem = anArcWay;
            break;
          }
        }
      }
    }
        
    /// <summary>
    /// Get/Set NextX
    /// </summary>
    protected double NextXCoord
    {
      get
      {
        return myGeomControl.myNextX.Value;
      }
      
      set
      {
        // The handler is detached so programmatic writes do not re-enter onNextCoordsModified.
        // Double.Equals treats NaN as equal to NaN, so NaN leaves the control unchanged. In
        // relative mode the anchor is subtracted: anchor X 10 and value 15 shows 5.
        myGeomControl.myNextX.ValueChanged -= onNextCoordsModified;

        if (!value.Equals(System.Double.NaN))
        {
          //Relative mode for next point
          if (!IsAbsolute)
          {
            value -= AnchorPoint.X;
          }
          
          myGeomControl.myNextX.Value = value;
        }

        myGeomControl.myNextX.ValueChanged += onNextCoordsModified;
        
      }
    }

    /// <summary>
    /// Get/Set NextY
    /// </summary>
    protected double NextYCoord
    {
      get
      {
        return myGeomControl.myNextY.Value;
      }

      set
      {
        // Same rules as NextXCoord, applied to Y.
        myGeomControl.myNextY.ValueChanged -= onNextCoordsModified;

        if (!value.Equals(System.Double.NaN))
        {
          //Relative mode for next point      
          if (!IsAbsolute)
          {
            value -= AnchorPoint.Y;
          }

          myGeomControl.myNextY.Value = value;
        }

        myGeomControl.myNextY.ValueChanged += onNextCoordsModified;
      }
    }
    
    /// <summary>
    /// This property returns next point.
    /// </summary>
    public Point2D NextPoint
    {
      get
      {
        return myNextPoint;
      }
    }
    
    /// <summary>
    /// This property returns middle point of arc.
    /// </summary>
    public Point2D UpperPoint
    {
      get
      {
        return myMiddlePoint;
      }
    }
    
    /// <summary>
    /// This property returns current element.
    /// </summary>
    public CurveElement CurrentElement
    {
      get
      {
        return myCurrentElement;
      }
    }
    
    /// <summary>
    /// This method sets or return state of point.
    /// </summary>
    public GeomElementPointType PointIndex
    {
      get
      {
        return myPointIndex;
      }
      
      // When the current element has no point for the requested index, a new point is created and
      // shared. The first element starts at myStartPoint, and later ones start at the new point.
      // MiddlePoint never replaces the end point. An existing point is reused, and the handler is
      // attached only if none is attached yet.
      set 
      {   
        Point2D aPoint = null;
        if (value == GeomElementPointType.FirstPoint)
        {
          aPoint = myCurrentElement.StartPoint;
        }
        else if (value == GeomElementPointType.EndPoint) 
        {
          aPoint = myCurrentElement.EndPoint;
        }

        if (aPoint == null)
        {
          myNextPoint = new Point2D();
          myNextPoint.Modified += onNextPointModified;
          if (value == GeomElementPointType.FirstPoint)
          {
            if (myElements.Count == 0)
            {
              myCurrentElement.StartPoint = myStartPoint;
            }
            else
            {
              myCurrentElement.StartPoint = myNextPoint;
            }
          }

          if (value != GeomElementPointType.MiddlePoint)
          {
            myCurrentElement.EndPoint = myNextPoint;
          }
        }
        else
        {
          if(aPoint.Modified == null)
          {
            aPoint.Modified += onNextPointModified;
          }

          myNextPoint = aPoint;
        }
           
       
        myPointIndex = value;
      } 
    }
    
    /// <summary>
    /// This method adds current element to <see cref="Elements" />.
    /// </summary>
    /// <returns>Flag whether element is present.</returns>
    public bool AddElement()
    {
      if (myCurrentElement.IsDefined())
      {
        // The finished element's end point becomes the next element's start, so consecutive
        // elements stay joined.
        Point2D aStartPoint = myCurrentElement.EndPoint;
        GeomElementType anOldElementType = myCurrentElement.Type;
        myElements.Add(myCurrentElement);

        myCurrentElement = new CurveElement();
        myCurrentElement.TypeValueChanged += onCurrentElementTypeChanged;

        //if we have changed type event was thrown before new current element was created with no apertures
        //if we have new element with same type as previous element we will not have throw this event again
        if(anOldElementType != myCurrentElement.Type)
        {
          onCurrentElementTypeChanged(this, new EventArgs());
          uninstallArcOptionsHandlers();
          myGeomControl.myArcDirection.SelectedIndex = 0;
          myGeomControl.myArcAngle.UserValue = 0.0;
          myGeomControl.myArcRadius.UserValue = 0.0;
          installArcOptionsHandlers();
        }

        // The center handler is attached only after the type sync above, so resetting the arc
        // controls cannot reach the new element through it.
        myCurrentElement.CenterPointModified += onCenterPointModified;
        myCurrentElement.StartPoint = aStartPoint;
        // Every element after the first is edited through its end point.
        PointIndex = GeomElementPointType.EndPoint;
        return true;
      }

      return false;
    }

    /// <summary>
    /// Set Current element to latest defined.
    /// Remove latest element from <see cref="myElements" />.
    /// </summary>
    /// <returns>The flag.</returns>
    public bool RemoveElement()
    {
      if (myElements.Count > 0)
      {
        GeomElementType anOldElementType = myCurrentElement.Type;
        // The last stored element becomes the current one again, so undo lets it be edited, and
        // the current unsaved element is dropped.
        myCurrentElement = myElements[myElements.Count - 1];
        if (anOldElementType != myCurrentElement.Type)
        {
          onCurrentElementTypeChanged(this, new EventArgs());
        }

        myElements.RemoveAt(myElements.Count - 1);

        if (IsAbsolute)
        {
          myNextPoint.SetCoords(myCurrentElement.EndPoint.X, myCurrentElement.EndPoint.Y);
        }
        else
        {
            //avoid double modifications of another points
            myNextPoint.Modified -= onNextPointModified;
            myNextPoint.SetCoords(AnchorPoint.X, AnchorPoint.Y);
            myNextPoint.Modified += onNextPointModified;

            // Shifts the control values by the start of the restored element relative to the
            // anchor.
            NextXCoord = AnchorPoint.X + myNextPoint.X - myCurrentElement.StartPoint.X;
            NextYCoord = AnchorPoint.Y + myNextPoint.Y - myCurrentElement.StartPoint.Y;
            StartX = AnchorPoint.X + myStartPoint.X - myCurrentElement.StartPoint.X;
            StartY = AnchorPoint.Y + myStartPoint.Y - myCurrentElement.StartPoint.Y;
        }

        return true;
      }

      // Reached only when the list is empty. Undo then resets the whole form and still reports
      // false.
      if (myElements.Count == 0)
      {
        InitDefault();
      }

      return false;
    }

    /// <summary>
    /// This property allows to access list of elements.
    /// </summary>
    public IList<CurveElement> Elements
    {
      get
      {
        return myElements;
      }
    }

    /// <summary>
    /// Handles type value change.
    /// </summary>
    private void onTypeValueChanged(object sender, EventArgs theArgs)
    {
      var isArc = myGeomControl.myIsArc.Checked;

      // Detached so that setting the type from the radio button does not echo back to the radio
      // buttons.
      myCurrentElement.TypeValueChanged -= onCurrentElementTypeChanged;
      myCurrentElement.Type = (isArc) ? GeomElementType.Arc : GeomElementType.Segment;
      myCurrentElement.TypeValueChanged += onCurrentElementTypeChanged;

      // The type change is reported like a coordinate change so the drawing command rebuilds the
      // preview.
      raiseCoordsModified(sender, theArgs);
    }

    /// <summary>
    /// Handles change of state from current curve element.
    /// Updates radio buttons and it's handlers to sent info that type is changed to outer world
    /// </summary>
    private void onCurrentElementTypeChanged(object sender, EventArgs theArgs)
    {
      switch (myCurrentElement.Type)
      {
        case GeomElementType.Arc:
          myGeomControl.myIsArc.Checked = true;
          break;

        case GeomElementType.Segment:
          myGeomControl.myIsSegment.Checked = true;
          break;
        default:
          break;
      }
    }

    /// <summary>
    /// This method handles modification start point.
    /// Type of line potentially required to changed, so this handle deal with this issue
    /// This method handles behavior if user has been choosen absolute mode.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="theArgs">The <see cref="EventArgs" /> instance containing the event data.</param>
    protected override void onStartCoordsModified(object sender, EventArgs theArgs)
    {
      // Detached so that moving the start point does not feed back into the next-point controls.
      // It is reattached before notifying listeners.
      myNextPoint.Modified -= onNextPointModified;

      //Selected modifitable point Start Point
      if (IsAbsolute)
      {
        myStartPoint.SetCoords(StartX, StartY);
        if (myElements.Count > 0)
        {
          // Once elements exist, the polyline start belongs to the first stored element, not the
          // current one.
          moveArcElement(myElements[0], myStartPoint, true);
          myElements[0].StartPoint.SetCoords(StartX, StartY);
        }
        else
        {
          moveArcElement(myCurrentElement, myStartPoint, true);
          myCurrentElement.StartPoint.SetCoords(StartX, StartY);
          onCenterPointModified(sender, theArgs);
        }
      }
      else
      {
        if (myStartPoint.IsValid())
        {
          if (myElements.Count == 0)
          {
            // With no stored elements in relative mode, the base handler updates the start point.
            onStartPointModified(sender, theArgs);
          }
          else
          {
            moveArcElement(myElements[0], myStartPoint, true);
            // In relative mode the control holds an offset, so the anchor is added back for model
            // coordinates.
            myElements[0].StartPoint.SetCoords(StartX + AnchorPoint.X, StartY + AnchorPoint.Y);
          }
        }
      }

      myNextPoint.Modified += onNextPointModified;
      raiseCoordsModified(myStartPoint, theArgs);
    }
       

    /// <summary>
    /// This method handles user modification of next point.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="theArgs">The <see cref="EventArgs" /> instance containing the event data.</param>
    private void onNextCoordsModified(object sender, EventArgs theArgs)
    {
      setNextPoint();

      if (myCurrentElement.EndPoint.IsValid())
      {
        //avoid change to NextPoint
        myNextPoint.Modified -= onNextPointModified;
        // The arc is moved before its end point is overwritten, so listeners still see the old
        // geometry together with the new target point.
        moveArcElement(myCurrentElement, myNextPoint, false);
        myCurrentElement.EndPoint.SetCoords(myNextPoint.X, myNextPoint.Y);
        onCenterPointModified(sender, theArgs);
        myNextPoint.Modified += onNextPointModified;
      }

      raiseCoordsModified(myNextPoint, theArgs);
    }

    /// <summary>
    /// If user has created arc after moving start position arc should be moved too. This class is used in sending to outer world info that arc is moved.
    /// </summary>
    public class MoveArcArgs : EventArgs
    {
      private CurveElement myCurveElement;
      private Point2D myNewPoint;
      private bool myIsFirstPoint;

      /// <summary>
      /// Constructor for MoveArcArgs. Only one instance per event is disired, so constructor avoid definition of empty MoveArcArgs.
      /// </summary>
      public MoveArcArgs(CurveElement theElement, Point2D theNewPoint, bool theIsFirstPoint)
      {
        myCurveElement = theElement;
        myNewPoint = theNewPoint;
        myIsFirstPoint = theIsFirstPoint;
      }

      /// <summary>
      /// Get Method for curve element.
      /// </summary>
      public CurveElement CurveElement
      {
        get
        {
          return myCurveElement;
        }
      }

      /// <summary>
      /// Get Method for new position for arc.
      /// </summary>
      public Point2D NewPoint
      {
        get
        {
          return myNewPoint;
        }
      }

      /// <summary>
      /// Gives info whether the first point of arc is moved.
      /// </summary>
      public bool IsFirstPoint
      {
        get
        {
          return myIsFirstPoint;
        }
      }
    }
     
    public event EventHandler<MoveArcArgs> RequestForArcMovement;

    /// <summary>
    /// If arc is waiting to be used, arc should be moved when user has changed start point position.
    /// When user change position of Arc
    /// This method send to getter class arc is it's have been changed.
    /// </summary>
    private void moveArcElement(CurveElement theElement, Point2D theNewPoint, bool theFirstPoint)
    {
      // Only arcs are reported. Segments need no recalculation when an end moves.
      if (theElement != null && theElement.Type == GeomElementType.Arc)
      {
        if (RequestForArcMovement != null)
        {
          RequestForArcMovement(this, new MoveArcArgs(theElement, theNewPoint, theFirstPoint));
        }
      }
    }

    /// <summary>
    /// This method handles NextPoint change.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="theArgs">The <see cref="EventArgs" /> instance containing the event data.</param>
    private void onNextPointModified(object sender, EventArgs theArgs)
    {
      //GUI coords
      if (PointIndex == GeomElementPointType.EndPoint)
      {
        if (NextXCoord != myNextPoint.X)
        {
          NextXCoord = myNextPoint.X;
        }

        if (NextYCoord != myNextPoint.Y)
        {
          NextYCoord = myNextPoint.Y;
        }
      }

      //model coords
      if (PointIndex == GeomElementPointType.MiddlePoint)
      {
        myMiddlePoint.SetCoords(myNextPoint.X, myNextPoint.Y);
      }

      raiseCoordsModified(sender, theArgs);

      // Deferred with BeginInvoke so that the start controls are refreshed on the UI thread only
      // after the current handler chain has finished.
      if (!IsAbsolute && myPointIsClicking)
      {
        //Call the method on the GUI thread
        this.BeginInvoke(new MethodInvoker(copyNextPointToControlsMethod));
      }
    }

    /// <summary>
    /// This method handles mode changed.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="theArgs">The <see cref="EventArgs" /> instance containing the event data.</param>
    protected override void onModeValueChanged(object sender, EventArgs theArgs)
    {
      if (myStartPoint.IsValid())
      {
        base.onModeValueChanged(sender, theArgs);

        //fix X & Y properties in gui
        double aStartX = StartX;
        double aStartY = StartY;
        // Switching to absolute adds the anchor back: anchor (10, 5) with relative X 3 gives 13.
        // In relative mode the values are rewritten unchanged, because the coordinate setters
        // subtract the anchor themselves.
        if (IsAbsolute)
        {
          aStartX = StartX + AnchorPoint.X;
          aStartY = StartY + AnchorPoint.Y;
        }

        StartX = aStartX;
        StartY = aStartY;
      }

      // myNextPoint is already set here, because InitDefault assigns PointIndex.
      if (myNextPoint.IsValid())
      {
        //fix X & Y properties in gui
        double aX = NextXCoord;
        double anY = NextYCoord;
        if (IsAbsolute)
        {
          aX = NextXCoord + AnchorPoint.X;
          anY = NextYCoord + AnchorPoint.Y;
        }

        NextXCoord = aX;
        NextYCoord = anY;
      }
    }

    /// <summary>
    /// Handles modification of the center point of current element.
    /// </summary>
    private void onCenterPointModified(object sender, EventArgs theArgs)
    {
      //If next point has been modified we must update all radio buttons and panel with new values.
      uninstallArcOptionsHandlers();
      // Arc values are copied only when the element has angles. The arc handlers are detached
      // meanwhile, so writing Radius, Direction and Angle does not raise ArcValueChanged or
      // AngleValueChanged back to the command.
      if (myCurrentElement.Angles != null)
      {
        Radius = myCurrentElement.Radius;
        var isCCW = myCurrentElement.IsCCWDirection;
        Direction = (isCCW) ? GeomArcDirection.CounterClockwise : GeomArcDirection.Clockwise;
        int anWayValue = (isCCW) ? 1 : -1;

        Angle = calculateAngleValue(myCurrentElement.Angles.X, myCurrentElement.Angles.Y, isCCW);
        if (PointIndex == GeomElementPointType.MiddlePoint)
        {
          // The midpoint lies half the sweep from the start angle, signed by direction. Start 0
          // with sweep π gives π/2 for CCW and -π/2 for CW.
          double aCurrentAngle = myCurrentElement.Angles.X + Angle / 2.0 * anWayValue;
          myMiddlePoint = myCurrentElement.GetArcPointByAngle(aCurrentAngle);
        }
      }

      installArcOptionsHandlers();
    }
    
    /// <summary>
    /// This method calculates angle value of Arc based on the start and end angles and direction.
    /// It is created due to lack of support of negative arc run via OCC.
    /// </summary>
    private double calculateAngleValue(double theStartAngle, double theEndAngle, bool theIsCCW)
    {
      // Gives a positive sweep for either direction. Start 0.5, end 2.0: CCW gives 1.5, CW gives
      // 2π - 1.5 ≈ 4.78. Start 2.0, end 0.5: CCW gives 2π - 1.5, CW gives 1.5. Equal angles give
      // 2π for CCW and 0 for CW.
      double anAngleValue = theEndAngle - theStartAngle;
      if (theStartAngle < theEndAngle)
      {
        if (!theIsCCW)
        {
          anAngleValue = (2 * Math.PI) - anAngleValue;
        }
      }
      else
      {
        if(theIsCCW)
        {
          anAngleValue = (2 * Math.PI) + anAngleValue; 
        }
        else
        {
          anAngleValue = -1.0 * anAngleValue;
        }
      }

      return anAngleValue;
    }

    /// <summary>
    /// This event handler notify about useful modifications of form controls.
    /// </summary>
    public event EventHandler ArcValueChanged;

    /// <summary>
    /// This method handles change of any options of arc.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="theArgs">Event arguments.</param>
    private void onArcValueChanged(object sender, EventArgs theArgs)
    {
      if (ArcValueChanged != null)
      {
        ArcValueChanged(sender, theArgs);
      }
    }

    /// <summary>
    /// This event handler notify about Angle modifications of form controls.
    /// </summary>
    public event EventHandler AngleValueChanged;

    /// <summary>
    /// This method handles change of Angle > "Value" controle.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="theArgs">Event arguments.</param>
    private void onAngleValueChanged(object sender, EventArgs theArgs)
    {   
      //notify baseCommand about user input
      if (AngleValueChanged != null)
      {
        AngleValueChanged(sender, theArgs);
      }

      // Deferred so that listeners of AngleValueChanged can recompute the end point first. The
      // controls then show the resulting end point.
      this.BeginInvoke(new System.Windows.Forms.MethodInvoker(delegate()
                                                              {
                                                                  if (myCurrentElement.EndPoint != null)
                                                                  {
                                                                      NextXCoord = myCurrentElement.EndPoint.X;
                                                                      NextYCoord = myCurrentElement.EndPoint.Y;
                                                                  }
                                                              }
                       ));   
    }

    /// <summary>
    /// This event handler notify about useful modifications of pushed reference button form controls.
    /// </summary>
    public event EventHandler RemovePointClicked;

    /// <summary>
    /// This method handles click on remove point button.
    /// </summary>
    private void onRemovePointClicked(object sender, EventArgs theArgs)
    {
      if (RemovePointClicked != null)
      {
        RemovePointClicked(sender, theArgs);
      }
    }
    
    /// <summary>
    /// This event handler notify about useful modifications of pushed pattern button form controls.
    /// </summary>
    public event EventHandler SetPointClicked;

    /// <summary>
    /// This method handles click on set point button.
    /// </summary>
    private void onSetPointClicked(object sender, EventArgs theArgs)
    {
      if (SetPointClicked != null)
      {
        SetPointClicked(sender, theArgs);
      }
    }

    /// <summary>
    /// This method sets next point relative to anchor point.
    /// </summary>
    private void setNextPoint()
    {
      // Detached so that setting model coordinates does not rewrite the controls that were just
      // read.
      myNextPoint.Modified -= onNextPointModified;
      if (IsAbsolute)
      {
        myNextPoint.SetCoords(NextXCoord, NextYCoord);
      }
      else
      {
        // Controls hold offsets in relative mode. X 3 with anchor X 10 gives model X 13.
        myNextPoint.SetCoords(NextXCoord + AnchorPoint.X, NextYCoord + AnchorPoint.Y);
      }
      myNextPoint.Modified += onNextPointModified;
    }
    #region Arguments and Events

    //Line Width changed
    public event EventHandler LineWidthChanged;

    protected void onWidthValueChanged(object sender, EventArgs theArgs)
    {
      if (LineWidthChanged != null)
      {
        LineWidthChanged(sender, EventArgs.Empty);
      }
    }
    #endregion

    /// <summary>
    /// Cleanup method.
    /// </summary>
    /// <param name="disposing">The flag.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Initialize method.
    /// </summary>
    private void InitializeComponent()
    {
        this.mySetPointBtn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
        this.myRemoveBtn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
        this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
        this.myMainPanel.SuspendLayout();
        this.myUserBtnPanel.SuspendLayout();
        this.tableLayoutPanel2.SuspendLayout();
        this.SuspendLayout();
        // 
        // mySetPointBtn
        // 
        this.mySetPointBtn.BackColor = System.Drawing.Color.Transparent;
        this.mySetPointBtn.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
        this.mySetPointBtn.FillColor = System.Drawing.Color.White;
        this.mySetPointBtn.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
        this.mySetPointBtn.ForeColor = System.Drawing.Color.Black;
        this.mySetPointBtn.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
        this.mySetPointBtn.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
        this.mySetPointBtn.Location = new System.Drawing.Point(0, 0);
        this.mySetPointBtn.Margin = new System.Windows.Forms.Padding(12, 20, 12, 5);
        this.mySetPointBtn.Name = "mySetPointBtn";
        this.mySetPointBtn.Padding = new System.Windows.Forms.Padding(1);
        this.mySetPointBtn.PrimaryButton = false;
        this.mySetPointBtn.Size = new System.Drawing.Size(160, 29);
        this.mySetPointBtn.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Width160;
        this.mySetPointBtn.TabIndex = 0;
        this.mySetPointBtn.Text = "BTN_SET";
        this.mySetPointBtn.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
        this.mySetPointBtn.UseVisualStyleBackColor = false;
        this.mySetPointBtn.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.VectorBasic;
        this.mySetPointBtn.Click += new System.EventHandler(this.onSetPointClicked);
        // 
        // myRemoveBtn
        // 
        this.myRemoveBtn.BackColor = System.Drawing.Color.Transparent;
        this.myRemoveBtn.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
        this.myRemoveBtn.FillColor = System.Drawing.Color.White;
        this.myRemoveBtn.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
        this.myRemoveBtn.ForeColor = System.Drawing.Color.Black;
        this.myRemoveBtn.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
        this.myRemoveBtn.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
        this.myRemoveBtn.Location = new System.Drawing.Point(0, 0);
        this.myRemoveBtn.Margin = new System.Windows.Forms.Padding(12, 5, 12, 5);
        this.myRemoveBtn.Name = "myRemoveBtn";
        this.myRemoveBtn.Padding = new System.Windows.Forms.Padding(1);
        this.myRemoveBtn.PrimaryButton = false;
        this.myRemoveBtn.Size = new System.Drawing.Size(160, 29);
        this.myRemoveBtn.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Width160;
        this.myRemoveBtn.TabIndex = 0;
        this.myRemoveBtn.Text = "BTN_REMOVE_LAST";
        this.myRemoveBtn.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
        this.myRemoveBtn.UseVisualStyleBackColor = false;
        this.myRemoveBtn.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.VectorBasic;
        this.myRemoveBtn.Click += new System.EventHandler(this.onRemovePointClicked);
        // 
        // myGeomControl
        // 
        this.myGeomControl.LayoutParameters = ((GALDELIO.Core.UI.Common.GeomLayoutParametes)((((GALDELIO.Core.UI.Common.GeomLayoutParametes.LayerSelector | GALDELIO.Core.UI.Common.GeomLayoutParametes.CoordinatSystem) 
            | GALDELIO.Core.UI.Common.GeomLayoutParametes.StartPointInput) 
            | GALDELIO.Core.UI.Common.GeomLayoutParametes.ElementType) 
            | GALDELIO.Core.UI.Common.GeomLayoutParametes.CurveWidthInput));
        this.myGeomControl.Size = new System.Drawing.Size(481, 115);
        // 
        // myMainPanel
        // 
        this.myMainPanel.Size = new System.Drawing.Size(480, 269);
        // 
        // myUserBtnPanel
        // 
        this.myUserBtnPanel.Controls.Add(this.tableLayoutPanel2);
        this.myUserBtnPanel.Location = new System.Drawing.Point(480, 78);
        this.myUserBtnPanel.Size = new System.Drawing.Size(184, 133);
        // 
        // myBaseMainPanel
        // 
        this.myBaseMainPanel.Size = new System.Drawing.Size(664, 295);
        // 
        // tableLayoutPanel2
        // 
        this.tableLayoutPanel2.AutoSize = true;
        this.tableLayoutPanel2.ColumnCount = 1;
        this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        this.tableLayoutPanel2.Controls.Add(this.myRemoveBtn, 0, 1);
        this.tableLayoutPanel2.Controls.Add(this.mySetPointBtn, 0, 0);
        this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
        this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
        this.tableLayoutPanel2.Name = "tableLayoutPanel2";
        this.tableLayoutPanel2.RowCount = 4;
        this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
        this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
        this.tableLayoutPanel2.Size = new System.Drawing.Size(184, 133);
        this.tableLayoutPanel2.TabIndex = 0;
        // 
        // FormCreatePolyline
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(670, 305);
        this.MaximumSize = new System.Drawing.Size(800, 305);
        this.Name = "FormCreatePolyline";
        this.myMainPanel.ResumeLayout(false);
        this.myMainPanel.PerformLayout();
        this.myUserBtnPanel.ResumeLayout(false);
        this.myUserBtnPanel.PerformLayout();
        this.tableLayoutPanel2.ResumeLayout(false);
        this.ResumeLayout(false);

    }

    /// <summary>
    /// Called in the GUI context.
    /// </summary>
    private void copyNextPointToControlsMethod()
    {
        // Rewriting the start coordinates makes the relative start controls follow the anchor
        // after a click.
        StartX = myStartPoint.X;
        StartY = myStartPoint.Y;
    }
    }
}
