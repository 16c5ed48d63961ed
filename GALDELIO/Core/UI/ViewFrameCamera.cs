/*
 * Abstract dockable camera window with a picture box filling the area above a bottom status strip
 * that holds a status label, a "|" separator and a parameter-set label. Resizes of the picture box
 * are passed on to EvSizeChanged subscribers. Closing requests from the dock framework become
 * FormClosing calls whose handlers can cancel them. Text updates and Show move themselves onto the
 * UI thread first. After each status text change the separator is refreshed, so it shows only
 * while both side labels have text. Derived classes supply the light and measure-mode members.
 */
namespace GALDELIO.Core.UI
{
  using System.Windows.Forms;
  using System;
  using GALDELIO.Core.IContracts;
  using GALDELIO.Core.OCC.Common;
  using GALDELIO.Core.UI.Common.CoreResources;
  using GALDELIO.Core.Utility;
  using System.ComponentModel;
  using System.Drawing;
  using TD.SandDock;
  using Controls = GALDELIO.Core.UI.Common.CoreResources.Controls;

  public abstract class ViewFrameCamera : UserDockableWindow, ICameraView, ILocalizableForm
  {
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.StatusStrip statusStripBottom;
    private Controls.CProToolStripStatusLabel toolStripStatusLabelBottom;
    private System.Windows.Forms.PictureBox pictureBoxCamera;
    private Controls.CProToolStripStatusLabel toolStripStatusLabelCameraParameterSet;
    private Controls.CProToolStripStatusLabel toolStripStatusLabelLimit;
    /// <summary>
    /// Backing delegate for EvSizeChanged, built up by hand with Combine and Remove; it is null
    /// while nobody subscribes, so it is checked before raising.
    /// </summary>
    private EventHandler myOnSizeEvent;
    /// <summary>
    /// Backing delegate for FormClosing, kept apart from any closing event of the base control and
    /// raised only from onClosing.
    /// </summary>
    private FormClosingEventHandler myOnFormClosing;
    /// <summary>
    /// Starts empty so that LocalizeObject adopts the window's Text as the key on its first call.
    /// </summary>
    private string myLocKey = string.Empty;

    public abstract bool IsLightChangePossible { set; }

    public abstract CameraMeasureMode CurrentMeasureMode { get; set; }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }

      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.pictureBoxCamera = new System.Windows.Forms.PictureBox();
      this.statusStripBottom = new System.Windows.Forms.StatusStrip();
      this.toolStripStatusLabelBottom = new Controls.CProToolStripStatusLabel();
      this.toolStripStatusLabelLimit = new Controls.CProToolStripStatusLabel();
      this.toolStripStatusLabelCameraParameterSet = new Controls.CProToolStripStatusLabel();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCamera)).BeginInit();
      this.statusStripBottom.SuspendLayout();
      this.SuspendLayout();
      //
      // pictureBoxCamera
      //
      this.pictureBoxCamera.Location = new System.Drawing.Point(0, 00);
      this.pictureBoxCamera.Name = "pictureBoxCamera";
      this.pictureBoxCamera.Size = new System.Drawing.Size(336, 380);
      this.pictureBoxCamera.TabIndex = 4;
      this.pictureBoxCamera.TabStop = false;
      this.pictureBoxCamera.Dock = DockStyle.Fill;
      //
      // statusStripBottom
      //
      this.statusStripBottom.Location = new System.Drawing.Point(0, 380);
      this.statusStripBottom.Name = "statusStripBottom";
      this.statusStripBottom.Size = new System.Drawing.Size(336, 22);
      this.statusStripBottom.TabIndex = 3;
      this.statusStripBottom.Items.AddRange(new ToolStripItem[]
                                               {
                                                 this.toolStripStatusLabelBottom,
                                                 this.toolStripStatusLabelLimit,
                                                 this.toolStripStatusLabelCameraParameterSet
                                               });
      //
      // toolStripStatusLabelBottom
      //
      this.toolStripStatusLabelBottom.LocKey = "";
      this.toolStripStatusLabelBottom.Name = "toolStripStatusLabelBottom";
      this.toolStripStatusLabelBottom.Size = new System.Drawing.Size(44, 17);
      //
      // toolStripStatusLabelLimit
      //
      this.toolStripStatusLabelLimit.Name = "toolStripStatusLabelLimit";
      this.toolStripStatusLabelLimit.Size = new System.Drawing.Size(11, 17);
      this.toolStripStatusLabelLimit.Text = "|";
      //
      // toolStripStatusLabelCameraParameterSet
      //
      this.toolStripStatusLabelCameraParameterSet.LocKey = "";
      this.toolStripStatusLabelCameraParameterSet.Name =
        "toolStripStatusLabelCameraParameterSet";
      this.toolStripStatusLabelCameraParameterSet.Size = new System.Drawing.Size(57, 17);
      //
      // ViewFrameCamera
      //
      this.Size = new System.Drawing.Size(336, 402);
      this.Controls.Add(this.pictureBoxCamera);
      this.Controls.Add(this.statusStripBottom);
      this.LocKey = "";
      this.Name = "ViewFrameCamera";
      ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCamera)).EndInit();
      this.statusStripBottom.ResumeLayout(false);
      this.statusStripBottom.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

    /// <summary>
    /// The subscriptions below must follow InitializeComponent, because the picture box is created
    /// there.
    /// </summary>
    public ViewFrameCamera()
    {
      this.InitializeComponent();

      this.pictureBoxCamera.SizeChanged +=
        new EventHandler(this.pictureBoxCamera_SizeChanged);

      this.Closing +=
        new DockControlClosingEventHandler(this.onClosing);
      // Closing the window hides it instead of removing it.
      this.CloseAction = DockControlCloseAction.HideOnly;
      // Clearing both texts runs updateLimitLabel twice, which blanks the "|" the designer put in
      // the separator, so an empty window shows no stray separator.
      this.StatusMessage = string.Empty;
      // A fixed identifier given to every instance of every derived window.
      this.Guid = new System.Guid("C6E1C30A-90F0-4564-B21B-965B9BDB3959");
      this.CurrentCameraParameterSet = string.Empty;
    }

    public Control ImageControl
    {
      get
      {
        return this.pictureBoxCamera;
      }
    }

    public virtual event EventHandler EvSizeChanged
    {
      add { this.myOnSizeEvent = (EventHandler)Delegate.Combine(myOnSizeEvent, value); }
      remove { this.myOnSizeEvent = (EventHandler)Delegate.Remove(myOnSizeEvent, value); }
    }

    /// <summary>
    /// The picture box is passed on as sender, so subscribers receive the image control rather than
    /// the window.
    /// </summary>
    private void pictureBoxCamera_SizeChanged(object sender, EventArgs e)
    {
      if (this.myOnSizeEvent != null)
        this.myOnSizeEvent(sender, e);
    }

    public string StatusMessage
    {
      set
      {
        this.setToolStripStatusLabelText(this, this.toolStripStatusLabelBottom, value);
        this.updateLimitLabel();
      }
    }

    public event FormClosingEventHandler FormClosing
    {
      add { this.myOnFormClosing = (FormClosingEventHandler)Delegate.Combine(myOnFormClosing, value); }
      remove { this.myOnFormClosing = (FormClosingEventHandler)Delegate.Remove(myOnFormClosing, value); }
    }

    private void onClosing(object sender, DockControlClosingEventArgs theArgs)
    {
      if (this.myOnFormClosing != null)
      {
        // Cancel starts from the dock framework's value so that an earlier cancel survives, and
        // the handlers' result is copied back. The reason is reported as a user close in every
        // case.
        FormClosingEventArgs args = new FormClosingEventArgs(CloseReason.UserClosing, theArgs.Cancel);
        this.myOnFormClosing(this, args);
        theArgs.Cancel = args.Cancel;
      }
    }

    // Show Camera Application Window
    public event EventHandler EvFormShown;
    /// <summary>
    /// Off the UI thread this calls itself through Invoke and returns, so Open and EvFormShown run
    /// once, on the UI thread; the event is raised with null arguments.
    /// </summary>
    public void Show(IWin32Window theWindowOwner)
    {
      if (this.InvokeRequired)
      {
        Action<IWin32Window> act = this.Show;
        this.Invoke(act, theWindowOwner);
        return;
      }
      
      this.Open();

      if (this.EvFormShown != null)
          this.EvFormShown(this, null);

    }

    public string CurrentCameraParameterSet
    {
      set
      {
        this.setToolStripStatusLabelText(this, this.toolStripStatusLabelCameraParameterSet,
                                         value);
        this.updateLimitLabel();
      }
    }

    /// <summary>
    /// Example: with status "Ready" and an empty parameter set, the separator is blanked; once both
    /// labels hold text, it shows "|".
    /// </summary>
    private void updateLimitLabel()
    {
      if (this.InvokeRequired)
      {
        Action action = this.updateLimitLabel;
        this.Invoke(action);
        return;
      }

      if (string.IsNullOrEmpty(this.toolStripStatusLabelCameraParameterSet.Text) ||
          string.IsNullOrEmpty(this.toolStripStatusLabelBottom.Text))
      {
        this.setToolStripStatusLabelText(this, this.toolStripStatusLabelLimit, string.Empty);
        return;
      }

      this.setToolStripStatusLabelText(this, this.toolStripStatusLabelLimit, "|");
    }

    /// <summary>
    /// The control passed in decides whether to marshal; the label's text and its LocKey are then
    /// set together on that control's thread.
    /// </summary>
    private void setToolStripStatusLabelText(Control theControlToInvoke,
      Controls.CProToolStripStatusLabel theLabel, string theText)
    {
      if (theControlToInvoke.InvokeRequired)
      {
        Action<Control, Controls.CProToolStripStatusLabel, string> action = this.setToolStripStatusLabelText;
        theControlToInvoke.Invoke(action, new object[] { theControlToInvoke, theLabel, theText });
        return;
      }
      theLabel.Text = theText;
      theLabel.LocKey = string.Empty;
    }

    public void Destroy()
    {
    }

    public string LocKey
    {
      get
      {
        return this.myLocKey;
      }
      set
      {
        this.myLocKey = value;
      }
    }

    /// <summary>
    /// With no key yet, a non-empty Text other than the framework's type name becomes the key, e.g.
    /// "Camera". That key is then translated into Text, and the result reports whether a
    /// translation was found.
    /// </summary>
    public bool LocalizeObject()
    {
      if (this.LocKey == string.Empty)
      {
        if ((this.Text != string.Empty) && (this.Text != "TD.SandDock.DockControl"))
        {
          this.LocKey = this.Text;
        }
      }

      if (this.LocKey != string.Empty)
      {
        this.Text = TranslationController.tr(this.LocKey, this);
      }

      return GALDELIO.Core.Utility.TranslationController.IsTranslated(
        this.LocKey, this.Text);
    }

    //ICameraView-Implementation
    object ICameraView.Invoke(Delegate e)
    {
      // Lets callers that hold only the interface run work on this window's UI thread.
      return this.Invoke(e);
    }

    void ICameraView.Hide()
    {
      this.Hide();
    }

    bool ICameraView.IsDisposed
    {
      get { return this.IsDisposed; }
    }

    bool ICameraView.Visible
    {
      get { return this.Visible; }
    }

    /// <summary>Builds the camera window's controls; the derived window hands itself in from its constructor.</summary>
    protected static void InitializeCameraView(ViewFrameCamera theView)
    {
      theView.InitializeComponent();
    }

    #region Start-up
    /// <summary>The camera window starts hidden; it is opened when a camera is connected.</summary>
    public void Initialize()
    {
      this.Hide();
    }
    #endregion
  }
}
