/*
 * Lets the user pick one element of a dispense toolpath in the machining view, then reports that
 * element's location and its tool's diameter. Start records each phase's selectable state, warns
 * when no phase has technology 32, 33 or 1, and then resumes. Resume makes only those phases
 * selectable, switches to whole-toolpath selection and selects the first such phase in the
 * positioning frame. Abort and commit both suspend, which builds a new result from the current
 * selection. Stop restores the recorded selectability, each phase's mirroring and the previous
 * selection mode.
 */
namespace GALDELIO.Pritalio.UI
{
  using System.Collections.Generic;
  using System.Linq;
  using System.Windows.Forms;
  using GALDELIO.CPro2DBase.OCC.Algo;
  using GALDELIO.Core.CAAManager;
  using GALDELIO.Core.IContracts;
  using GALDELIO.Core.OCC.Common;
  using GALDELIO.Core.UI;
  using GALDELIO.Core.UI.Common;
  using GALDELIO.Core.UI.View3D;
  using GALDELIO.Core.Utility;
  
  /// <summary>
  /// this class implements a common handling of a dispense toolpath
  /// </summary>
  internal partial class OperationDispenseToolpath : OperationController, IParameterizable
  {
		/// <summary>
		/// Replaced on every suspend; Result stays null until the first suspend.
		/// </summary>
		private OperationResult myOperationResult;
		/// <summary>
		/// Filled on each start from GetPhases(true) so that stop can put back each phase's
		/// selectable flag.
		/// </summary>
		private Dictionary<GALDELIO.Core.OCC.Common.PhaseDescriptorObject, bool> myBackupOfPhaseStates;
		private PhaseModel myPhaseModel;
		/// <summary>
		/// Captured on each resume and written back on stop.
		/// </summary>
		private ToolpathSelectionMode myPrevSelectionMode;
		/// <summary>
		/// Set through SetParameter; resume compares each dispense phase's mirroring with this
		/// phase.
		/// </summary>
		private GALDELIO.Core.OCC.Common.PhaseDescriptorObject myCurrentDispensePhase;

		public OperationDispenseToolpath () : base((int)OperationID.DispenseToolpath)
		{
			myBackupOfPhaseStates = new Dictionary<GALDELIO.Core.OCC.Common.PhaseDescriptorObject, bool>();
		}
    #region operation result
    public OperationResult Result
    {
      get
      {
        return myOperationResult;
      }
    }

    public partial class OperationResult
    {
			public Point2D ElementLocation;
			/// <summary>
			/// Starts at -1, which isValid treats as invalid; a diameter of 0 still counts as
			/// valid.
			/// </summary>
			public double Diameter;
      public bool isValid ()
      {
        return (Diameter >= 0);
      }

      public OperationResult ()
      {
        this.ElementLocation = new Point2D ();
        this.Diameter = -1;
      }
    }
    #endregion

    #region operation control
    /// <summary>
    /// standard opOperationStarted member
    /// </summary>
    protected override void startOperation ()
    {
      // backup the selectable state of all phases

      var theCurrentDocument = UILogicController.Document as OccDocument;
      // The model is kept across runs and only rebound to the current document.
      if (myPhaseModel == null)
      {
        myPhaseModel = new PhaseModel (theCurrentDocument);
      }
      else
      {
        myPhaseModel.Document = theCurrentDocument;
      }

      myBackupOfPhaseStates.Clear ();

      bool hasDispensePhases = false;
      foreach (PhaseDescriptorObject e in myPhaseModel.GetPhases (true))
      {
        bool isPhaseSelectable = myPhaseModel.GetIsSelectable (e.ID);
        myBackupOfPhaseStates.Add (e, isPhaseSelectable);
        // Becomes true once any phase has technology 32, 33 or 1; with none, only an error message
        // is shown and the operation still resumes.
        hasDispensePhases = hasDispensePhases || (e.Technology == 32) || (e.Technology == 33) || (e.Technology == 1);
      }

      if (!hasDispensePhases)
      {
        UILogicController.MessageController.AddMessage (MSG_TYPE.ERROR, TranslationController.tr ("NO_DISPENSE_PHASES", this));
      }

      resumeOperation ();
    }

    /// <summary>
    /// standard opOperationStopped member
    /// </summary>
    protected override void stopOperation ()
    {
      // Writes each descriptor's own mirroring back, undoing any SetIsMirrored(false) calls made
      // during resume.
      foreach (PhaseDescriptorObject p in myBackupOfPhaseStates.Keys)
      {
        myPhaseModel.SetIsSelectable (p.ID, myBackupOfPhaseStates[p]);
        myPhaseModel.SetIsMirrored (p.ID, p.IsMirrored);
      }

      UILogicController.InstanceRP.MachiningDisplay.MachiningView.ToolpathSelection = myPrevSelectionMode;
      UILogicController.InstanceRP.MachiningDisplay.UpdateProcessedPresentation ();
    }

    /// <summary>
    /// standard opOperationAborted member
    /// </summary>
    protected override void abortOperation ()
    {
      // Abort and commit both suspend, so Result reflects the selection at that moment in either
      // case.
      suspendOperation ();
    }

    /// <summary>
    /// standard opOperationCommitted member
    /// </summary>
    protected override void commitOperation ()
    {
      suspendOperation ();
    }
    #endregion

    #region internal switching between suspend / resume
    /// <summary>
    /// this method ist called when the frame holds the operation.
    /// </summary>
    protected override void resumeOperation ()
    {
      PhaseDescriptorObject theFirstDispensePhase = null;

      // enable only the dispense phases for selection
      foreach (PhaseDescriptorObject p in myBackupOfPhaseStates.Keys)
      {
        bool isDispensePhase = (p.Technology == 32) || (p.Technology == 33) || (p.Technology == 1);
        myPhaseModel.SetIsSelectable (p.ID, isDispensePhase);

        if (isDispensePhase)
        {
          // For example, with an unmirrored current phase, a mirrored dispense phase gets its
          // mirroring switched off.
          if (p.IsMirrored != myCurrentDispensePhase.IsMirrored)
          {
            myPhaseModel.SetIsMirrored (p.ID, false);
          }

          // The first dispense phase in the dictionary's key order becomes the phase selected in
          // the positioning frame.
          if (theFirstDispensePhase == null)
          {
            theFirstDispensePhase = p;
          }
        }
      }

      // change the selection mode to toolpath
      myPrevSelectionMode = UILogicController.InstanceRP.MachiningDisplay.MachiningView.ToolpathSelection;
      UILogicController.InstanceRP.MachiningDisplay.MachiningView.ToolpathSelection = ToolpathSelectionMode.WholeToolpath;

      FormMainFrame formMainframe = UILogicController.MainFrame as FormMainFrame;
      ViewFramePositioning m = formMainframe.PositioningViewFrame;

      // Nothing is selected if no dispense phase exists or the main frame has no positioning
      // frame.
      if (theFirstDispensePhase != null && m != null)
      {
        m.SetSelectedPhase (theFirstDispensePhase.ID);
      }

      UILogicController.InstanceRP.MachiningDisplay.UpdateProcessedPresentation ();
    }

    /// <summary>
    /// this method is called when the frame suspends the operation.
    /// </summary>
    protected override void suspendOperation ()
    {
      myOperationResult = new OperationResult ();

      MachViewController ctrl = UILogicController.InstanceRP.MachiningDisplay.MachiningView;
      // Each key is passed to GetTool below, and each value lists the selected elements under that
      // key.
      IDictionary<int, IList<Toolpath2DElement>> theSelectedElements = ctrl.GetSelectedElements (-1);

      // Only a single key is accepted; if its list holds several elements, only the first one is
      // used.
      if (theSelectedElements != null && theSelectedElements.Count == 1)
      {
        Toolpath2DElement t = theSelectedElements.Values.First ().First ();
        // Elements that have a second point report their center point; all others report their
        // first point.
        if (t.SecondPoint != null)
        {
          myOperationResult.ElementLocation = t.CenterPoint;
        }
        else
        {
          myOperationResult.ElementLocation = t.FirstPoint;
        }

        ToolpathModel theToolpathModel = new ToolpathModel (UILogicController.Document as OccDocument);
        int theToolId = theToolpathModel.GetTool (theSelectedElements.Keys.First ());

        // When GetTool returns -1, Diameter stays at -1, so the result is invalid.
        if (theToolId != -1)
        {
          ToolModel theToolModel = new ToolModel (UILogicController.Document as OccDocument);
          myOperationResult.Diameter = theToolModel.GetToolDiameter (theToolId);
        }
      }
    }
    #endregion

    #region methods of IParameterizable
    public void SetParameter (object theParameter)
    {
      // The cast throws if the parameter is not a PhaseDescriptorObject.
      myCurrentDispensePhase = (PhaseDescriptorObject)theParameter;
    }
    #endregion
  }
}
