using GALDELIO.CPro2DBase.UI;
using GALDELIO.Core.Client;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.MotionIO;
using GALDELIO.Core.ParameterServer;
using GALDELIO.Core.Utility;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.View3D;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Diagnostics.Eventing;


namespace GALDELIO.Pritalio.UI
{
  /// <summary>
  /// The main application UI controller definition.
  /// </summary>
  /// <remarks>
  /// This object is a singleton.
  /// </remarks>
  public sealed partial class UILogicController
    : GALDELIO.CPro2DBase.UI.UILogicController
  {
    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="UILogicController"/> class.
    /// </summary>
    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    public UILogicController()
      : base()
    {
      // Members with default definitions.
      this.myToolRampID = -1;
      // Every primitive ID starts at -1, so a marker primitive that has not been created can be
      // told apart from a real ID; the ID lists start empty instead.
      this.myMirrorAxisPrsID = -1;
      this.myRefHole2ndID = -1;
      // Default port for the status info server; it can be changed through StatusServerPort only
      // before Init runs, because Init builds the server from this value once.
      this.myStatusServerPort = 4710;
      this.myServiceAreaPrsID = -1;
      this.myToolsPrsID = new List<int>();
      this.myToolsPrsFilledID = new List<int>();
      this.myTopographyFiducials = new List<int>();
      this.myRefHole1stID = -1;
      this.myToolRampBlockID = -1;
    }

    #endregion

    #region Template names

    /// <summary>
    /// Specifies the template for single sided processing. Bottom side
    /// </summary>
    public const string Template_SingleSided = "SingleSided_Bottom.cbf";

    /// <summary>
    /// Specifies the template for single sided processing. Top side
    /// </summary>
    public const string Template_SingleSided_Top = "SingleSided_Top.cbf";

    /// <summary>
    /// Specifies the template for double sided processing. (Prototyping)
    /// </summary>
    public const string Template_DoubleSided_NoTHP = "DoubleSided_NoTHP.cbf";

    /// <summary>
    /// Specifies the template for double sided processing and GALDELIO ProConduct.
    /// </summary>
    public const string Template_SoubleSided_ProConduct = "DoubleSided_ProConduct.cbf";

    /// <summary>
    /// Specifies the template for double sided processing and GalvanicTHP.
    /// </summary>
    public const string Template_DoubleSided_GalvanicTHP = "DoubleSided_GalvanicTHP.cbf";

    /// <summary>
    /// Specifies the template for double sided processing and EasyContac.
    /// </summary>
    public const string Template_DoubleSided_EasyContac = "DoubleSided_EasyContac.cbf";

    /// <summary>
    /// Specifies the template for 4Layer processing and ProConduct.
    /// Multipress Stud
    /// </summary>
    public const string Template_4Layer_ProConduct = "4Layer_ProConduct_MultiPress.cbf";

    /// <summary>
    /// Specifies the template for 4Layer processing and GalvanicTHP.
    /// Mulitpress Stud
    /// </summary>
    public const string Template_4Layer_GalvanicTHP = "4Layer_GalvanicTHP_MultiPress.cbf";

    /// <summary>
    /// Specifies the template for 4Layer processing and GalvanicTHP.
    /// Mulitpres SLOT
    /// </summary>
    public const string Template_4Layer_GalvanicTHP_PressS = "4Layer_GalvanicTHP_MultiPressS.cbf";

    /// <summary>
    /// Template for 4-layer GalvanicTHP, MultiPress slot, with a double core.
    /// </summary>
    public const string Template_4Layer_GalvanicTHP_PressS_DoubleCore = "4Layer_GalvanicTHP_MultiPressS_DoubleCore.cbf";

    /// <summary>
    /// Specifies the template for 4Layer processing and ProConduct.
    /// Multipres SLOT
    /// </summary>
    public const string Template_4Layer_ProConduct_MultiPressS = "4Layer_ProConduct_MultiPressS.cbf";
    /// <summary>
    /// Template for 4-layer ProConduct, MultiPress slot, with a double core.
    /// </summary>
    public const string Template_4Layer_ProConduct_MultiPressS_DoubleCore = "4Layer_ProConduct_MultiPressS_DoubleCore.cbf";

    /// <summary>
    /// Specifies the template for 6Layer processing and GalvanicTHP.
    /// </summary>
    public const string Template_6Layer = "6Layer_GalvanicTHP_MultiPress.cbf";

    /// <summary>
    /// Template for 6-layer GalvanicTHP, MultiPress slot, with a single core.
    /// </summary>
    public const string Template_6Layer_MultiPressS_Single = "6Layer_GalvanicTHP_MultiPressS_SingleCore.cbf";

    /// <summary>
    /// Specifies the template for 6Layer processing and GalvanicTHP.    
    /// </summary>
    public const string Template_6Layer_MultiPressS = "6Layer_GalvanicTHP_MultiPressS.cbf";
    /// <summary>
    /// Template for 6-layer GalvanicTHP, MultiPress slot, with a triple core.
    /// </summary>
    public const string Template_6Layer_MultiPressS_Triple = "6Layer_GalvanicTHP_MultiPressS_TripleCore.cbf";

    /// <summary>
    /// Specifies the template from processing 8Layer and GalvanicTHP.
    /// Mulitpres studs
    /// </summary>
    public const string Template_8Layer = "8Layer_GalvanicTHP_MultiPress.cbf";

    /// <summary>
    /// Specifies the template from processing 8Layer and GalvanicTHP.
    /// Mulitpress slot
    /// </summary>
    public const string Template_8Layer_MultiPressS = "8Layer_GalvanicTHP_MultiPressS.cbf";

    /// <summary>
    /// Specifies the Process template for "2.5D" processing. Bottom side
    /// </summary>
    public const string Template_Process_25DBottom = "25D_Bottom.cbf";
    /// <summary>
    /// Specifies the Process template for "2.5D" processing. Top side
    /// </summary>
    public const string Template_Process_25DTop = "25D_Top.cbf";
    /// <summary>
    /// Specifies the Process template for "2.5D" processing. Double side
    /// </summary>
    public const string Template_Process_25DDouble = "25D_Double.cbf";
    /// <summary>
    /// Specifies the stencil (solder paste mask) template
    /// </summary>
    public const string Template_Stencil_266_380 = "Stencil QR 266x380.cbf";
    /// <summary>
    /// Specifies the stencil (solder paste mask) template (short version)
    /// </summary>
    public const string Template_Stencil_266_380_Short = "Stencil QR 266x380 short.cbf";

    /// <summary>
    /// E44 versions of the MultiPress slot multilayer templates; each file name carries the E44
    /// prefix.
    /// </summary>
    public const string Template_4Layer_GalvanicTHP_PressS_E44 = "E44_4Layer_GalvanicTHP_MultiPressS.cbf";
    public const string Template_4Layer_ProConduct_MultiPressS_E44 = "E44_4Layer_ProConduct_MultiPressS.cbf";
    public const string Template_6Layer_MultiPressS_E44 = "E44_6Layer_GalvanicTHP_MultiPressS.cbf";
    public const string Template_8Layer_MultiPressS_E44 = "E44_8Layer_GalvanicTHP_MultiPressS.cbf";

    /// <summary>
    /// Templates for combined ProtoLaser and PritaLio processing. Their file names follow a
    /// different naming style from the ones above and must match the files exactly.
    /// </summary>
    public const string Template_PMPL_DoubleSided_NoTHP = "ProtoLaser - PritaLio - DoubleSided - NoTHP.cbf";
    public const string Template_PMPL_DoubleSided_ProConduct = "ProtoLaser - PritaLio - DoubleSided - ProConduct.cbf";
    public const string Template_PMPL_4Layer_ProConduct_MultiPressS = "ProtoLaser - PritaLio - 4Layer - ProConduct - MultiPressS.cbf";
    /// <summary>
    /// This name says GalvanicTHP with blind and buried vias, even though the constant is named
    /// ProConduct.
    /// </summary>
    public const string Template_PMPL_4Layer_ProConduct_MultiPressS_Blind = "PL_PM_4Layer_GalvanicTHP_MultiPressS_Blind-Buried vias.cbf";
    public const string Template_PMPL_4Layer_ProConduct = "ProtoLaser - PritaLio - 4Layer - ProConduct - MultiPress.cbf";

    /// <summary>
    /// Template for ProtoWeld processing.
    /// </summary>
    public const string Template_ProtoWeld = "ProtoWeld.cbf";

    #endregion

    #region Public properties

    /// <summary>
    /// Gets the singleton instance of this class.
    /// </summary>
    public static UILogicController InstanceRP
    {
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      get
      {
        // Gives null if the singleton held by the base is not of this derived type.
        return UILogicController.Instance as UILogicController;
      }
    }

    /// <summary>
    /// Gets the machine controller associated with this controller.
    /// </summary>
    public MachineLogicController MachineControllerPritalio
    {
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      get
      {
        // The hard cast throws InvalidCastException if the base was given a machine controller of
        // another type.
        return (MachineLogicController)this.myMachineController;
      }
    }

    /// <summary>
    /// Gets the machining displayer object.
    /// </summary>
    public MachineViewDisplayer MachiningDisplay
    {
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      get
      {
        return this.myMachiningDisplayCtrl;
      }
    }

    /// <summary>
    /// Gets the startup dialog pages container.
    /// </summary>
    public MachineFirstStartup MachineStartup
    {
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      get
      {
        return this.myMachineStartup;
      }
    }

    /// <summary>
    /// Gets the processing tools control.
    /// </summary>
    public MachineProcessTools ProcessTools
    {
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      get
      {
        return this.myProcessTools;
      }
    }

    /// <summary>
    /// Gets the machine processing controller.
    /// </summary>
    public MachineProcessingController MachineProcessing
    {
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      get
      {
        return this.myMachineProcessingCtrl;
      }
    }

    /// <summary>
    /// Gets the system configuration for displaying the tool library of this machine.
    /// </summary>
    public override SystemConfigurationType SystemConfigurationToolLibrary
    {
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      get
      {
        // The tool library of this machine is always shown with the Pritalio system configuration.
        return GALDELIO.Core.Client.IContracts.Enumerations.Type.SystemConfigurationType.SystemConfigPritalio;
      }
    }

    /// <summary>
    /// The status info server instance.
    /// </summary>
    public StatusInfoServer StatusServer
    {
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      get
      {
        return this.myStatusServer;
      }
    }

    /// <summary>
    /// The port to use to connect to the status info server.
    /// </summary>
    public int StatusServerPort
    {
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      get
      {
        return this.myStatusServerPort;
      }
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      set
      {
        this.myStatusServerPort = value;
      }
    }

    /// <summary>
    /// Gets or sets the profiler.
    /// </summary>
    /// <value>The profiler.</value>
    internal Stopwatch Profiler
    {
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      get
      {
        return this.myProfiler;
      }
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      set
      {
        this.myProfiler = value;
      }
    }

    #endregion

    #region Factory methods

    /// <summary>
    /// Creates the operation stack used by this controller.
    /// </summary>
    /// <returns>The new operation stack.</returns>
    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    protected override GALDELIO.Core.UI.OperationStack createOperationStack()
    {
      // Gives the Pritalio operation stack in place of the base class one.
      return new OperationStack();
    }

    /// <summary>
    /// Creates the popup controller used by this controller.
    /// </summary>
    /// <param name="theTracker">The operation tracking object.</param>
    /// <returns>The new popup controller.</returns>
    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    protected override GALDELIO.Core.UI.Common.PopupController createPopupController(GALDELIO.Core.UI.Common.OperationTracker theTracker)
    {
      // Gives the Pritalio popup controller, linked to the given tracker.
      return new PopupController(theTracker);
    }

    #endregion

    #region IUIHandler methods

    /// <summary>
    /// Initializes the UI handler with given main frame and operation tracker.
    /// </summary>
    /// <param name="theMainFrame">The main frame object.</param>
    /// <param name="theOperationTracker">The operation tracking object.</param>
    /// <returns>True once the initialization is done.</returns>
    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    public override bool Init(GALDELIO.Core.UI.FormMainFrame theMainFrame, GALDELIO.Core.UI.Common.OperationTracker theOperationTracker)
    {
      // local data
      OperationSettings lFileOpOptions;

      // The base initialisation runs first, since the steps below use the main frame, the tracker
      // and the controllers that it stores.
      base.Init(theMainFrame, theOperationTracker);

      // The splash dialog must stop being top-most before the display and video controls are
      // created, or it would cover windows and dialogs opened during their set-up.
      Splash.SplashDialog_SetTopMost(false);

      //create main frame ctrls.
      ((FormMainFrame)this.myMainFrame).CreateMachiningDisplayCtrl().Initialize();

      // The command states are set from whether the machine is operating at this moment, so Tool
      // library, Processing and Abort are right from the first frame and do not wait for the next
      // state change.
      this.IsMachineOperating = this.MachineControllerPritalio.IsMachineOperating;

      // Faults reported by the fault monitor are passed to the machine controller. The handler is
      // added here and is not removed again in this class.
      this.myFaultMonitorCtrl.FaultInfo += this.MachineControllerPritalio.OnNewFaultInfo;

      ((FormMainFrame)this.myMainFrame).CreateVideoViewerCtrl().Initialize();

      // set point 3 picking by default for polygon editor
      if (this.myToolpathSelectionController != null)
      {
        // Point 3 picking is switched on only when the static flag allows it. If the flag is off
        // the current selection mode stays as it is, and picking is locked below.
        if (ToolpathSelectionController.IsPoint3PickingEnabled)
        {
          this.myToolpathSelectionController.PointSelectionMode = GALDELIO.Core.UI.View3D.ToolpathSelectionMode.SelectionOfDocumentPoint3;
        }
        // The lock always follows the same flag, so picking is unlocked exactly when point 3
        // picking is enabled.
        this.myToolpathSelectionController.IsPickingLocked = !ToolpathSelectionController.IsPoint3PickingEnabled;
      }

      // The server is built on each call to Init from the port value at that moment, so later
      // changes to StatusServerPort do not affect a running server.
      this.myStatusServer = new StatusInfoServer(this.myStatusServerPort);

      // The options operation is read and applied at once. The "as" cast gives null if the stored object
      // has another type, and then Apply throws a NullReferenceException.
      lFileOpOptions = this.myOperationStack.GetOperation((int)GALDELIO.Core.UI.OperationID.Options) as OperationSettings;
      lFileOpOptions.Apply();

      // The first document is made once the options are applied: their Apply takes back the preferences
      // not yet stored, which would drop what the document's load stores (the recent files).
      CallCreateDefaultDocument(this);

      return true;
    }

    /// <summary>
    /// Create a new document and make it the active document.
    /// </summary>
    /// <remarks>
    /// The document should contain all settings that are required by the machine
    /// to accept the job.
    /// If settings are not default values they should be adjusted immediately
    /// afterwards.
    /// </remarks>
    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    protected override void CreateDefaultDocument()
    {
      // The result of this call is thrown away; only the fact that the alignment operation is fetched
      // before the default document is built has any effect.
      this.myOperationStack.GetOperation((int)OperationID.Alignment);
      // The base creates the document (or defers it to the frame's Shown) before auto-connect is requested,
      // so the connection starts after the first document.
      base.CreateDefaultDocument();
      ((FormMainFrame)this.myMainFrame).RequestAutoConnect(new EventHandler(this.startConnection));
    }



    /// <summary>
    /// Starts the connection to the machine.
    /// </summary>
    /// <param name="theSender">Sender object.</param>
    /// <param name="theArgs">Even arguments object.</param>
    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    private void startConnection(object theSender, EventArgs theArgs)
    {
      // A connection needs an active document, so one is created if there is none yet.
      if (this.myDocument == null)
      {
        base.CreateDefaultDocument();
      }

      // If the machine is already connected, a second connect command is never sent.
      if (this.MachineControllerPritalio.IsMachineConnected)
      {
        return;
      }

      // Any preference value above zero turns auto-connect off; a value of zero or below lets the
      // connection go ahead.
      if (this.myPrefController.GetIntegerValue(null, PreferencesController.Key_NoAutoConnect) > 0)
      {
        return;
      }

      this.myOperationStack.StartOperation(MachineLogicController.ControlCommand_Connect);
      // The view is refreshed through the singleton instance, so it shows the connection state
      // after the connect command has run.
      MachineLogicController.RefreshView(this.myMachiningDisplayCtrl);
    }

    #endregion

    #region Internal interface

    /// <summary>
    /// Sets the operating mode availability setting.
    /// </summary>
    public bool IsMachineOperating
    {
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      set
      {
        // Without a tool library, all three commands stay disabled whatever the operating state
        // is.
        if (UILogicController.IsToolLibraryAvailable(this.myMachineController))
        {
          // While the machine operates, Tool library and Processing are off and Abort is on. When
          // it is idle, this is the other way round.
          this.myOperationTracker.SetOperation(!value, MachineLogicController.ControlCommand_ToolLibrary);
          this.myOperationTracker.SetOperation(!value, MachineLogicController.ControlCommand_Processing);
          this.myOperationTracker.SetOperation(value, MachineLogicController.ControlCommand_Abort);
        }
        else
        {
          this.myOperationTracker.SetOperation(false, MachineLogicController.ControlCommand_ToolLibrary);
          this.myOperationTracker.SetOperation(false, MachineLogicController.ControlCommand_Processing);
          this.myOperationTracker.SetOperation(false, MachineLogicController.ControlCommand_Abort);
        }
      }
    }

    /// <summary>
    /// Whether the tool library commands can be offered for the given machine controller: a
    /// controller exists and the tool library is loaded.
    /// </summary>
    public static bool IsToolLibraryAvailable(GALDELIO.CPro2DBase.UI.MachineLogicController theController)
    {
      return theController != null && Instance != null && Instance.ToolLibrary != null;
    }

    #endregion

    #region Private members

    /// <summary>
    /// The machining display object.
    /// </summary>
    private MachineViewDisplayer myMachiningDisplayCtrl;

    /// <summary>
    /// The startup dialog pages container.
    /// </summary>
    private MachineFirstStartup myMachineStartup;

    /// <summary>
    /// The processing tools control object.
    /// </summary>
    private MachineProcessTools myProcessTools;

    /// <summary>
    /// The machine processing controller.
    /// </summary>
    private MachineProcessingController myMachineProcessingCtrl;

    /// <summary>
    /// The Status Info Server instance.
    /// </summary>
    private GALDELIO.Core.ParameterServer.StatusInfoServer myStatusServer;

    /// <summary>
    /// The port the status info server will use.
    /// </summary>
    private int myStatusServerPort;

    /// <summary>
    /// If not null, actions performed on this object will be profiled using the Stopwatch class.
    /// </summary>
    private Stopwatch myProfiler;

    /// <summary>
    /// The underlying primitive ID of the Serice area marker RRef
    /// </summary>
    private int myServiceAreaPrsID;

    /// <summary>
    /// The underlying primitive ID of the mirror axis marker RRef
    /// </summary>
    private int myMirrorAxisPrsID;

    /// <summary>
    /// The underlying primitive ID of the first reference hole marker RRef
    /// </summary>
    private int myRefHole1stID;

    /// <summary>
    /// The underlying primitive ID of the second reference hole marker RRef.
    /// </summary>
    private int myRefHole2ndID;

    /// <summary>
    /// The underlying primitive ID of the tool ramp RRef.
    /// </summary>
    private int myToolRampID;

    /// <summary>
    /// The underlying primitive ID of the tool ramp block RRef.
    /// </summary>
    private int myToolRampBlockID;

    /// <summary>
    /// The underlying primitives ID's of the Tool Holders markers RRefs
    /// </summary>
    private List<int> myToolsPrsID;
    /// <summary>
    /// Primitive IDs of the filled tool holder markers, kept apart from the plain holder markers.
    /// </summary>
    private List<int> myToolsPrsFilledID;

    /// <summary>
    /// The underlying ID's of the topography measurement markers
    /// </summary>
    private List<int> myTopographyFiducials;

    /// <summary>
    /// The guaranteed reachable processing position of the tools corresponding to the tool holders
    /// </summary>
    private IList<GALDELIO.Core.Utility.Point2D> myToolPos;
    /// <summary>
    /// Tool info from xml node
    /// </summary>
    private IList<System.Windows.Forms.ToolTip> myToolInfo;

    #endregion
  }
}
