/*
 * A dialog base wraps one geometry-input control, exposes its values as properties and re-raises
 * its change notifications as the form's own events. The constructor builds the layout and then
 * subscribes one private handler to each of the control's twelve change events. Each handler
 * passes the matching public event to raiseEvent, which fires it with the form as sender. No
 * geometry is stored on the form: every property reads or writes the control directly. InitDefault
 * resets the inputs while a flag is set, so change notifications raised during the reset are
 * dropped instead of reaching subscribers.
 */
namespace GALDELIO.CPro2DBase.UI
{
  using System;
  using System.Windows.Forms;
  using System.Drawing;
  using GALDELIO.Core.Utility;
  using GALDELIO.Core.ToolLibrary;
  using GALDELIO.Core.UI.Common;

  /// <summary>
  /// Base class for data input of MaskRouteBase
  /// </summary>
  public class FormCreateGeomBase : OperationView
  {
    #region Variables
    /// <summary>
    /// Designer container released in Dispose; InitializeComponent does not assign it, so Dispose
    /// checks it for null.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    /// <summary>
    /// Created in InitializeComponent and holding every input value; protected so derived forms can
    /// reach the control directly.
    /// </summary>
    protected ControlCreateGeom myGeomControl;
    public event EventHandler PhaseChanged;
    public event EventHandler LayerChanged;
    public event EventHandler ToolChanged;
    public event EventHandler ApertureChanged;
    public event EventHandler StartPointModified;
    public event EventHandler EndPointModified;
    public event EventHandler CenterPointModified;
    public event EventHandler DiameterModified;
    public event EventHandler ElementTypeChanged;
    public event EventHandler ArcParameterChanged;
    public event EventHandler ArcAngleChanged;
    public event EventHandler PathParametersChanged;
    /// <summary>
    /// True only inside InitDefault; while it is set, raiseEvent discards every forwarded event.
    /// </summary>
    private bool myIgnore;
    #endregion


    #region CreateGeomBase Construct

    public FormCreateGeomBase() : base()
    {
      // Must come before the subscriptions below, because myGeomControl is only created inside
      // InitializeComponent and would still be null here otherwise.
      InitializeComponent();

      myCloseBtn.PrimaryButton = true;

      myGeomControl.PhaseChanged     += new EventHandler(onPhaseChanged);
      myGeomControl.LayerChanged     += new EventHandler(onLayerChanged);
      myGeomControl.ToolChanged      += new EventHandler(onToolChanged);
      myGeomControl.ApertureChanged  += new EventHandler(onApertureChanged);
      myGeomControl.StartPointModified += new EventHandler(onStartPointModified);
      myGeomControl.EndPointModified += new EventHandler(onEndPointModified);
      myGeomControl.CenterPointModified += new EventHandler(onCenterPointModified);
      myGeomControl.DiameterModified += new EventHandler(onDiameterModified);
      myGeomControl.ElementTypeChanged += new EventHandler(onElementTypeChanged);
      // The control's plural ArcParametersChanged is mapped to the form's singular
      // ArcParameterChanged event.
      myGeomControl.ArcParametersChanged += new EventHandler(onArcParametersChanged);
      myGeomControl.ArcAngleChanged += new EventHandler(onArcAngleChanged);
      myGeomControl.PathParametersChanged += new EventHandler(onPathParametersChanged);      

      myIgnore = false;
    }
    #endregion 

    /// <summary>
    /// Resets the points to a common origin and clears diameter and arc data, with aperture-based
    /// paths switched on. For example, with relative coordinates and an anchor of (5,3), the start,
    /// end and center all become (5,3); with absolute coordinates they become (0,0).
    /// </summary>
    public virtual void InitDefault()
    {
      Point2D thePoint;
      // Set before any reset so that change events the control raises for these assignments are
      // not passed on to subscribers.
      myIgnore = true;

      thePoint = new Point2D(0,0);
      // In relative mode the origin is the anchor point, whose values are copied into thePoint
      // through the ref parameter.
      if (!myGeomControl.IsAbsoluteCoords)
        myGeomControl.AnchorPoint.CopyValuesTo(ref thePoint);
      myGeomControl.StartPoint = thePoint;
      myGeomControl.EndPoint   = thePoint;
      myGeomControl.CenterPoint= thePoint;
      myGeomControl.Diameter = 0;
      myGeomControl.IsArcElement = false;
      myGeomControl.ArcDirection = GeomArcDirection.Clockwise;
      myGeomControl.ArcRadius = 0.0;
      myGeomControl.ArcAngle = 0.0;
      myGeomControl.IsPathWithAperture = true;
      // Cleared again so later user edits are forwarded normally.
      myIgnore = false;
    }

    /// <summary>
    /// This and the following Init/Add methods only hand the lists to the control, which fills its
    /// own selectors.
    /// </summary>
    public void InitPhases(BaseDescriptorObject[] thePhaseList)
    {
      myGeomControl.InitPhases(thePhaseList);
    }

    public void InitLayers(BaseDescriptorObject[] theLayerList)
    {
      myGeomControl.InitLayers(theLayerList);
    }
    
    public void AddLayer(BaseDescriptorObject theLayer)
    {
      myGeomControl.AddLayer(theLayer);
    }
    
    public void InitApertures(BaseDescriptorObject[] theObjectList)
    {
      myGeomControl.InitApertures(theObjectList);
    }

    public void InitTools(ToolClass[] theTools)
    {
      myGeomControl.InitTools(theTools);
    }
    
    #region Properties
    public int PhaseID
    {
      get { return myGeomControl.PhaseID; }
      set { myGeomControl.PhaseID = value;}
    }

    public int LayerID
    {
      get { return myGeomControl.LayerID; }
      set { myGeomControl.LayerID = value;}
    }

    public ToolClass Tool
    {
      get { return myGeomControl.Tool; }
      set { myGeomControl.Tool = value;}
    }

    public int ApertureID
    {
      get { return myGeomControl.ApertureID; }
      set { myGeomControl.ApertureID = value;}
    }

    /// <summary>
    /// Write-only; InitDefault reads the anchor back from the control when coordinates are
    /// relative.
    /// </summary>
    public Point2D AnchorPoint
    {
      set { myGeomControl.AnchorPoint = value;}
    }

    public Point2D StartPoint
    {
      get { return myGeomControl.StartPoint; }
      set { myGeomControl.StartPoint = value;}
    }

    public Point2D EndPoint
    {
      get { return myGeomControl.EndPoint; }
      set { myGeomControl.EndPoint = value;}
    }

    public Point2D CenterPoint
    {
      get { return myGeomControl.CenterPoint; }
      set { myGeomControl.CenterPoint = value;}
    }

    public double Diameter
    {
      get { return myGeomControl.Diameter; }
      set { myGeomControl.Diameter = value;}
    }

    /// <summary>
    /// Write-only switch passed straight to the control.
    /// </summary>
    public bool DiameterEnabled
    {
      set { myGeomControl.DiameterEnabled = value;}
    }

    public bool IsArcElement
    {
      get { return myGeomControl.IsArcElement; }
      set { myGeomControl.IsArcElement = value;}
    }

    public double ArcRadius
    {
      get { return myGeomControl.ArcRadius; }
      set { myGeomControl.ArcRadius = value;}
    }

    public double ArcAngle
    {
      get { return myGeomControl.ArcAngle; }
      set { myGeomControl.ArcAngle = value;}
    }

    public GeomArcDirection ArcDirection
    {
      get { return myGeomControl.ArcDirection; }
      set { myGeomControl.ArcDirection = value;}
    }

    public bool IsPathWithAperture
    {
      get { return myGeomControl.IsPathWithAperture; }
      set { myGeomControl.IsPathWithAperture = value;}
    }

    public int PathApertureID
    {
      get { return myGeomControl.PathApertureID; }
      set { myGeomControl.PathApertureID = value;}
    }

    /// <summary>
    /// Read-only; the width comes from the control and cannot be set through the form.
    /// </summary>
    public double PathWidth
    {
      get { return myGeomControl.PathWidth; }
    }

    /// <summary>
    /// Single gate for all forwarded events: returns early while myIgnore is set, and skips the
    /// call when no handler is attached. Subscribers receive the form as sender and
    /// EventArgs.Empty, never the control's original arguments.
    /// </summary>
    private void raiseEvent(EventHandler theEvent)
    {
      if (myIgnore)
        return;

      if (theEvent != null)
        theEvent(this, EventArgs.Empty);
    }
    #endregion

    #region Eventinterface
    /// <summary>
    /// Each handler below maps one control event to one form event of the same meaning and ignores
    /// the sender and arguments it receives.
    /// </summary>
    private void onPhaseChanged(System.Object sender, System.EventArgs e)
    {
      raiseEvent(this.PhaseChanged);
    }
    private void onLayerChanged(System.Object sender, System.EventArgs e)
    {
      raiseEvent(this.LayerChanged);
    }
    private void onToolChanged(System.Object sender, System.EventArgs e)
    {
      raiseEvent(this.ToolChanged);
    }
    private void onApertureChanged(System.Object sender, System.EventArgs e)
    {
      raiseEvent(this.ApertureChanged);
    }
    private void onStartPointModified(System.Object sender, System.EventArgs e)
    {
      raiseEvent(this.StartPointModified);
    }
    private void onEndPointModified(System.Object sender, System.EventArgs e)
    {
      raiseEvent(this.EndPointModified);
    }
    private void onCenterPointModified(System.Object sender, System.EventArgs e)
    {
      raiseEvent(this.CenterPointModified);
    }
    private void onDiameterModified(System.Object sender, System.EventArgs e)
    {
      raiseEvent(this.DiameterModified);
    }
    private void onElementTypeChanged(System.Object sender, System.EventArgs e)
    {
      raiseEvent(this.ElementTypeChanged);
    }
    private void onArcParametersChanged(System.Object sender, System.EventArgs e)
    {
      raiseEvent(this.ArcParameterChanged);
    }
    private void onArcAngleChanged(System.Object sender, System.EventArgs e)
    {
      raiseEvent(this.ArcAngleChanged);
    }
    private void onPathParametersChanged(System.Object sender, System.EventArgs e)
    {
      raiseEvent(this.PathParametersChanged);
    }

    #endregion //Event

    #region Dispose & InitializeComponent

    /// <summary>
    /// Clean up all used resources.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      // Managed components are released only on an explicit Dispose call, not from a finalizer,
      // and the base class is always given its chance to clean up.
      if( disposing )
      {
        if( components != null )
          components.Dispose();
      }
      base.Dispose( disposing );
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.myGeomControl = new ControlCreateGeom();
      System.Windows.Forms.TableLayoutPanel tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
      this.myMainPanel.SuspendLayout();
      tableLayoutPanel3.SuspendLayout();
      this.SuspendLayout();
      // 
      // myMainPanel
      // 
      this.myMainPanel.Controls.Add(tableLayoutPanel3);
      this.myMainPanel.Size = new System.Drawing.Size(499, 100);
      this.myMainPanel.TabIndex = 0;
      // 
      // myUserBtnPanel
      // 
      this.myUserBtnPanel.Location = new System.Drawing.Point(0, 100);
      this.myUserBtnPanel.Size = new System.Drawing.Size(65, 39);
      // 
      // myBaseMainPanel
      // 
      this.myBaseMainPanel.Size = new System.Drawing.Size(504, 165);
      // 
      // tableLayoutPanel3
      // 
      tableLayoutPanel3.AutoSize = true;
      tableLayoutPanel3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      tableLayoutPanel3.ColumnCount = 1;
      tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
      tableLayoutPanel3.Controls.Add(this.myGeomControl, 0, 0);
      tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
      tableLayoutPanel3.Location = new System.Drawing.Point(0, 0);
      tableLayoutPanel3.Name = "tableLayoutPanel3";
      tableLayoutPanel3.RowCount = 1;
      tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 190F));
      tableLayoutPanel3.Size = new System.Drawing.Size(499, 100);
      tableLayoutPanel3.TabIndex = 0;
      // 
      // myGeomControl
      // 
      this.myGeomControl.AutoSize = true;
      this.myGeomControl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.myGeomControl.BackColor = System.Drawing.Color.White;
      this.myGeomControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.myGeomControl.LayoutParameters = GALDELIO.CPro2DBase.UI.GeomLayoutParametes.LayerSelector | 
                              GALDELIO.CPro2DBase.UI.GeomLayoutParametes.CoordinatSystem |
                              GALDELIO.CPro2DBase.UI.GeomLayoutParametes.StartPointInput |
                              GALDELIO.CPro2DBase.UI.GeomLayoutParametes.EndPointInput;
      this.myGeomControl.Location = new System.Drawing.Point(3, 3);
      this.myGeomControl.Name = "myGeomControl";
      this.myGeomControl.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
      this.myGeomControl.Size = new System.Drawing.Size(493, 94);
      this.myGeomControl.TabIndex = 1;
      // 
      // FormCreateGeomBase
      // 
      this.AcceptButton = this.myApplyBtn;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.myCloseBtn;
      this.ClientSize = new System.Drawing.Size(510, 175);
      this.Name = "FormCreateGeomBase";
      this.Resizable = false;
      this.ShowDialogButtons = ResourceUtils.GetString("ButtonOk") + ";" + ResourceUtils.GetString("ButtonCancel");
      this.myMainPanel.ResumeLayout(false);
      this.myMainPanel.PerformLayout();
      tableLayoutPanel3.ResumeLayout(false);
      tableLayoutPanel3.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
    #endregion
  }
}
