/*
 * Shows a modal technology dialog and, on OK, computes up to five kinds of toolpaths in a fixed
 * order: insulation, contour routing, drills, fiducials, pockets. Each step runs in its own
 * transaction, and the results and needed tools are listed in a report form. The dialog instance
 * and the SettingsDialog persist across runs: the dialog's choices are written into the settings
 * when it closes and read back when it is attached. The four working operations come from the
 * operation stack by ID and are given the dialog's parameter panels. Closing the report with OK or
 * Yes assigns the drill tools picked in it, and this can repeat.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using GALDELIO.Core.Client;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;

using GALDELIO.CPro2DBase.UI;

using GALDELIO.Pritalio.Machines;

using BreakOutTabPosition = GALDELIO.CPro2DBase.OCC.Algo.BreakOutTabPosition;
using ToolpathGroup = GALDELIO.CPro2DBase.OCC.Algo.ToolpathGroup;

namespace GALDELIO.Pritalio.UI
{
  /// <summary>
  /// This class generates the Insulate Technology.
  /// </summary>
  public sealed partial class OperationTechDialog : OperationTransaction, IParameterizable, IObjectsModifier
  {
    /// <summary>
    /// Null until SetIForm attaches a form, and set back to null by onNewDocument. startOperation
    /// then builds a fresh FormTechDialog and hands its panels to the operations again.
    /// </summary>
    private IFormTechDialog myDialog = null;

    // The stored last values of the technology dialog and its operations.
    private SettingsDialog mySettings = new SettingsDialog();

    // Translation context of the static translation helpers (the same as this class's).
    private static readonly Type myNamespace = typeof(OperationTechDialog);

    
    /// <summary>
    /// Constructor of OperationTechDialog.
    /// </summary>
    public OperationTechDialog()
      : base((int)OperationID.TechDialog)
    {
      // Subscribing here ties the form to the document. A newly set document clears myDialog, so
      // the next run starts with a new form and fresh defaults rather than the previous document's
      // controls.
      UILogicController.Instance.DocumentSet += onNewDocument;
    }
    /// <summary>
    /// The explicit values matter because modes travel as plain ints. onRoutingTabPositionChanged
    /// stores (int)mode in ActiveCountourMethode, onContourMethodeChanged casts the event ID back,
    /// and setDefaultValues writes 4, which is RoutingSides.
    /// </summary>
    public enum ContourRoutingModes
    {
      RoutingFull = 0,
      RoutingVerticalSides = 1,
      RoutingHorizontalSides = 2,
      RoutingCorners = 3,
      RoutingSides = 4,
      RoutingFixedDistance = 5,
      Undefined = 6
    }

    /// <summary>
    /// Event IDs are cast straight to this enum in onInsulateMethodeChanged, so the numbering must
    /// match the IDs the form raises. Undefined, and any other value, get the fallback texts in
    /// translateInsulateInfo.
    /// </summary>
    public enum InsulateMode
    {
      Thin = 0,
      Normal = 1,
      Precise = 2,
      Full = 3,
      Undefined = 4
    }

    /// <summary>
    /// Predicate handed to commitOrAbort: given a phase's technology number, it decides whether
    /// that phase is default-sorted after a successful step.
    /// </summary>
    private delegate Boolean IsPerformDefaultSorting(int thePhaseTechnology);

    /// <summary>
    /// Title and info text pair built by translateInsulateInfo and passed to the form through
    /// SetInsulateInfos.
    /// </summary>
    public class InsulateTranslation
    {
      public string Title;
      public string Info;
    }

    /// <summary>
    /// Same shape as InsulateTranslation; built by translateContourInfo and shown through
    /// SetContourInfos.
    /// </summary>
    public class ContourTranslation
    {
      public string Title;
      public string Info;
    }

    /// <summary>
    /// The int value of each member is the key of the used-tools dictionary filled by getUsedTools
    /// and read by insertReqToolsMessage. NotDefined (0) collects the tool types getToolGroup does
    /// not map, and getToolGroupName gives it an empty name.
    /// </summary>
    private enum ToolGroup
    {
      NotDefined,
      DrillingTools,
      EndMillTools,
      EndMillLongTools,
      EndMillRFTools,
      ContourRouterTools,
      ConicalTools
    }

    /// <summary>
    /// ObjectsModified event handling
    /// </summary>
    public event EventHandler<GALDELIO.Core.IContracts.EventArgs.ObjectModifiedEventArgs> ObjectsModified;

    /// <summary>
    /// This event is fired when a new document is created.
    /// Clear myDialog.
    /// </summary>
    /// <param name="theSender">Sender of the event.</param>
    /// <param name="theArgs">Not used.</param>
    private void onNewDocument(object theSender, Core.Utility.EventArgs.DocumentEventArgs theArgs)
    {
      myDialog = null;
    }

    /// <summary>
    /// Sets the dialog form to this operation
    /// </summary>
    /// <param name="theDialog">The form to set</param>
    public void SetIForm(IFormTechDialog theDialog)
    {
      // A form that is replaced must lose this object's handlers first. Otherwise the old form
      // keeps calling into this operation, and attaching the same form again would run every
      // handler twice. Removing with a new delegate instance works because delegates compare equal
      // by target and method.
      if (myDialog != null)
      {
        myDialog.InsulateMethodeChanged -= new EventHandler<IdEventArgs>(onInsulateMethodeChanged);
        myDialog.ContourMethodeChanged -= new EventHandler<IdEventArgs>(onContourMethodeChanged);
        myDialog.TechDialogClosing -= new EventHandler<EventArgs>(onFormTechDialogClosing);
        myDialog.MaterialChanged -= new EventHandler<ObjectEventArgs>(onMaterialChanged);
        FormContourRoutingBase routingBase = myDialog.ContourRoutingBaseDialog;

        routingBase.RoutingTabPositionChanged -= new EventHandler<IdEventArgs>(onRoutingTabPositionChanged);

        myDialog.RfApplicationChanged -= new EventHandler<IdAndBoolEventArgs>(onRfApplicationChanged);
      }

      myDialog = theDialog;

      // The closing handler is what calls saveTechDialog, so every attached form writes its state
      // back into mySettings when it closes.
      myDialog.MaterialChanged += new EventHandler<ObjectEventArgs>(onMaterialChanged);
      myDialog.TechDialogClosing += new EventHandler<EventArgs>(onFormTechDialogClosing);

      myDialog.ContourRoutingBaseDialog.RoutingTabPositionChanged +=
        new EventHandler<IdEventArgs>(onRoutingTabPositionChanged);

      myDialog.RfApplicationChanged += new EventHandler<IdAndBoolEventArgs>(onRfApplicationChanged);
      myDialog.InsulateMethodeChanged += new EventHandler<IdEventArgs>(onInsulateMethodeChanged);
      myDialog.ContourMethodeChanged += new EventHandler<IdEventArgs>(onContourMethodeChanged);

      // Set values for all controls.
      setDefaultValues();

      // load the technology settings
      loadTechDialog();
    }

    /**
     * Converts a given break out tab position to the corresponding
     * contour mode value.
     *
     *  @param theTabPosition  The tab position.
     *  @return                Returns the suilable contour mode.
     */
    private OperationTechDialog.ContourRoutingModes tabPositionToRoutingMode(BreakOutTabPosition theTabPosition)
    {
      // Maps each known tab position to the mode of the same name; any other value falls back to
      // RoutingFull. Example: BreakOutTabPosition.Corners gives RoutingCorners, whose int value 3
      // then becomes the active contour method.
      switch (theTabPosition)
      {
        case BreakOutTabPosition.Corners:
          return OperationTechDialog.ContourRoutingModes.RoutingCorners;

        case BreakOutTabPosition.Sides:
          return OperationTechDialog.ContourRoutingModes.RoutingSides;

        case BreakOutTabPosition.VerticalSides:
          return OperationTechDialog.ContourRoutingModes.RoutingVerticalSides;

        case BreakOutTabPosition.Full:
          return OperationTechDialog.ContourRoutingModes.RoutingFull;

        case BreakOutTabPosition.FixedDistance:
          return OperationTechDialog.ContourRoutingModes.RoutingFixedDistance;

        case BreakOutTabPosition.HorizontalSides:
          return OperationTechDialog.ContourRoutingModes.RoutingHorizontalSides;

        default:
          return OperationTechDialog.ContourRoutingModes.RoutingFull;
      }
    }

    /// <summary>
    /// Ends the transaction that the caller opened just before running one step. On OK, each phase
    /// whose technology passes the predicate is default-sorted and its toolpaths are announced
    /// through ObjectsModified, all before the commit. On any other result the transaction is
    /// aborted instead.
    /// </summary>
    private void commitOrAbort(AlgoResult theResult, IsPerformDefaultSorting theIsPerformDefaultSorting, IList<int> theRemovedObjects)
    {
      if (theResult == AlgoResult.OK)
      {
        PhaseModel phaseModel = UILogicController.InstanceRP.ProcessDatas.PhaseModel;

        foreach (PhaseDescriptorObject technologyDescriptor in phaseModel.GetPhases(true))
        {
          if (theIsPerformDefaultSorting(technologyDescriptor.Technology))
          {
            // Sorting happens while the step's transaction is still open, so the new order is
            // committed together with the step's toolpaths. Phases the predicate rejects keep
            // their order.
            phaseModel.PerformDefaultSorting(technologyDescriptor.ID);

            ObjectsModified(this, new GALDELIO.Core.IContracts.EventArgs.ObjectModifiedEventArgs(ViewType.ALL, 
              GALDELIO.Core.IContracts.EventArgs.ObjectModifiedEventArgs.ViewUpdateType.Modify, 
              phaseModel.GetToolpaths(technologyDescriptor.ID)));
          }
        }

        commitTransaction();
      }
      else
      {
        abortTransaction();

        // Objects the step reported as removed are grouped by type and displayed again after the
        // abort. A null list, as assignDrillTools passes, skips this.
        if (theRemovedObjects != null)
        {
          Dictionary<int, ObjectType> removedObjectsByID;
          Dictionary<ObjectType, IList<int>> removedObjectIDsByType;

          GALDELIO.Core.Utility.ObjectsUtilities.SortObjectsByType(UILogicController.Document, theRemovedObjects, out removedObjectsByID, out removedObjectIDsByType);

          UILogicController.InstanceRP.DisplayObjects(theRemovedObjects, removedObjectsByID, removedObjectIDsByType);
        }
      }
    }

    /// <summary>
    /// This event is fired when active technology formdialog is closing.
    /// </summary>
    /// <param name="theSender">Sender of the event.</param>
    /// <param name="theArgs">Not used.</param>
    void onFormTechDialogClosing(object theSender, EventArgs theArgs)
    {
      saveTechDialog();
    }

    /// <summary>
    /// save all technology settings
    /// </summary>
    void saveTechDialog()
    {
      // The insulate, contour routing, drilling and pocket operations are fetched the same way
      // in loadTechDialog, startOperation and the event handlers, and each cast depends on the
      // operation stack returning that exact type.
      OperationInsulate operationInsulate = (OperationInsulate)
         UILogicController.OperationStack.GetOperation((int)OperationID.InsulateMillDrill);

      OperationContourRouting operationContourRouting = (OperationContourRouting)
         UILogicController.OperationStack.GetOperation((int)OperationID.ContourRouting);

      OperationDrilling operationDrilling = (OperationDrilling)
         UILogicController.OperationStack.GetOperation((int)OperationID.ComputeDrillToolpath);

      OperationPocketToolpath operationPocketToolpath =
          (OperationPocketToolpath)UILogicController.OperationStack.GetOperation((int)OperationID.ComputePocketToolpath);

      // Each save returns whether its stored values changed. Because |= does not short-circuit,
      // every later save still runs after one returns true, and the document is marked modified
      // only if at least one of them changed.
      bool settingChanged = false;

      // save converting common settings
      settingChanged |= saveSettings(mySettings);

      // save insulation settings
      settingChanged |= operationInsulate.saveSettings(mySettings);

      // save contour routing settings
      settingChanged |= operationContourRouting.saveSettings(mySettings);

      // save pockets settings
      settingChanged |= operationPocketToolpath.saveSettings(mySettings);

      // save drilling settings
      settingChanged |= operationDrilling.saveSettings(mySettings, ToolpathGroup.Fiducials);

      // Drills and fiducials share one OperationDrilling but keep separate settings per toolpath
      // group, so both groups are saved.
      settingChanged |= operationDrilling.saveSettings(mySettings, ToolpathGroup.Drills);

      if (settingChanged)
      {
        UILogicController.Document.SetModified(true);
      }
    }

    /// <summary>
    /// Load all technology settings.
    /// </summary>
    void loadTechDialog()
    {
      OperationInsulate operationInsulate = (OperationInsulate)
         UILogicController.OperationStack.GetOperation((int)OperationID.InsulateMillDrill);

      OperationContourRouting operationContourRouting = (OperationContourRouting)
         UILogicController.OperationStack.GetOperation((int)OperationID.ContourRouting);

      OperationDrilling operationDrilling = (OperationDrilling)
         UILogicController.OperationStack.GetOperation((int)OperationID.ComputeDrillToolpath);

      OperationPocketToolpath operationPocketToolpath =
          (OperationPocketToolpath)UILogicController.OperationStack.GetOperation((int)OperationID.ComputePocketToolpath);

      // This object's own values come first: copper thickness, active methods and process
      // switches. Each operation then loads its parameters, and the material is resolved last.
      loadSettings(mySettings);

      // load insulation settings
      operationInsulate.loadSettings(mySettings);

      // load contour routing settings
      operationContourRouting.loadSettings(mySettings);

      // load pocket settings
      operationPocketToolpath.loadSettings(mySettings);

      // load drilling settings
      operationDrilling.loadSettings(mySettings, ToolpathGroup.Fiducials);

      // As when saving, the Fiducials and Drills groups of the one drilling operation are loaded
      // separately.
      operationDrilling.loadSettings(mySettings, ToolpathGroup.Drills);

      // load material
      loadMaterial();
    }

    /// <summary>
    /// load material.
    /// </summary>
    void loadMaterial()
    {
      // The GUID finally used is the preference under key 2021 when it exists, otherwise the GUID
      // of the current ProcessTools material. guidToMaterial turns it into the form's selection,
      // which is null when no available material has that GUID.
      string guid = string.Empty;

      MachineLogicController machineLogicController =
        UILogicController.InstanceRP.MachineControllerPritalio;

      Pritalio.Machines.Machine.PritalioController pritalioController = machineLogicController.Pritalio;

      if (pritalioController != null)
      {
        guid = pritalioController.PritalioSettings.Material.Material_InsertedType;
      }

      PreferencesController preferencesController = UILogicController.PreferencesController;

      if (preferencesController.IsValueFound(null, 2021))
      {
        guid = preferencesController.GetStringValue(null, 2021);
      }
      else
      {
        guid = UILogicController.InstanceRP.ProcessTools.ActualMaterial.GUID;
      }

      myDialog.SelectedMaterial = guidToMaterial(guid);
    }

    /// <summary>
    /// save material.
    /// </summary>
    void saveMaterial(Material theCurrentMaterial)
    {
      // Only a non-null material that differs from the current one is applied. It becomes the
      // ProcessTools material, its GUID is stored under preference 2021 (the key loadMaterial
      // reads first), and the document is marked modified. Picking the same material again changes
      // nothing here.
      if (theCurrentMaterial != null && UILogicController.InstanceRP.ProcessTools.ActualMaterial.GUID != theCurrentMaterial.GUID)
      {
        UILogicController.InstanceRP.ProcessTools.ActualMaterial = theCurrentMaterial;

        UILogicController.PreferencesController.SetValue(null, 2021, theCurrentMaterial.GUID);

        UILogicController.Document.SetModified(true);
      }

      // Tool info is refreshed whether or not the material changed.
      UILogicController.InstanceRP.MachineControllerPritalio.UpdateToolInfo();
    }

    /// <summary>
    /// Shows the technology dialog and runs the selected processes.
    /// </summary>
    protected override void startOperation()
    {
      // Records whether this run attached a new form. That decides below whether panels are handed
      // over and defaults loaded, or only the values that change between runs are refreshed.
      bool isNewDialog = false;

      if (myDialog == null)
      {
        SetIForm(new FormTechDialog());

        isNewDialog = true;
      }

      // When AllowDeletingAbortStatus returns false, the run ends through Abort before anything is
      // shown. A form created just above is kept for the next run.
      if (UILogicController.InstanceRP.ProcessDatas.AllowDeletingAbortStatus() == false)
      {
        Abort();

        return;
      }

      OperationStack operationStack = (OperationStack)UILogicController.OperationStack;

      OperationInsulate operationInsulate = (OperationInsulate)operationStack.GetOperation((int)OperationID.InsulateMillDrill);

      OperationContourRouting operationContourRouting = (OperationContourRouting)operationStack.GetOperation((int)OperationID.ContourRouting);

      OperationDrilling operationDrilling = (OperationDrilling)operationStack.GetOperation((int)OperationID.ComputeDrillToolpath);

      OperationPocketToolpath operationPocketToolpath = (OperationPocketToolpath)operationStack.GetOperation((int)OperationID.ComputePocketToolpath);

      if (isNewDialog)
      {
        // The operations are given this form's parameter panels. Defaults and stored settings are
        // then applied again, because SetIForm applied them before the operations held these
        // panels.
        operationInsulate.InsulationParametersPanel = myDialog.InsulationBaseDialog;

        operationContourRouting.ContourRoutingParametersPanel = myDialog.ContourRoutingBaseDialog;

        operationDrilling.ParametersPanel[ToolpathGroup.Drills] = myDialog.ConvertDrillsBaseDialog;

        operationDrilling.ParametersPanel[ToolpathGroup.Fiducials] = myDialog.ConvertFiducialsBaseDialog;

        operationPocketToolpath.PocketsParametersPanel = myDialog.ConvertPocketsDialog;

        setDefaultValues();

        loadTechDialog();
      }
      else
      {
        // For a form that already exists, only the copper thickness from the settings, the
        // material and each operation's tool lists are reapplied, for both drilling groups. The
        // methods and switches left in the form stay as they are.
        loadSurfaceThickness(mySettings);

        loadMaterial();

        operationInsulate.UpdateTools(false, mySettings);

        operationContourRouting.UpdateTools(false);

        operationDrilling.UpdateTools(ToolpathGroup.Drills, false);

        operationDrilling.UpdateTools(ToolpathGroup.Fiducials, false);

        operationPocketToolpath.UpdateTools(false);
      }

      // Any result other than OK ends the operation with Commit and computes nothing.
      if (myDialog.ShowDialog(UILogicController.MainFrame) != DialogResult.OK)
      {
        Commit();

        return;
      }

      // The report is shown modeless and stays open after the run. It is marked busy and the wait
      // cursor is set, and DoEvents lets it paint before the long work starts.
      FormReport formReport = new FormReport();

      formReport.Icon = (myDialog as FormTechDialog).Icon;

      formReport.Show(UILogicController.MainFrame);

      formReport.FormShowsCalculationInProgress = true;

      Application.UseWaitCursor = true;

      Application.DoEvents();

      // Both placement flags are set for all five steps. IgnoreEchoSettings is cleared again after
      // the run, while CheckSpacingEcho is left set.
      GALDELIO.CPro2DBase.UI.UILogicController.Instance2DBase.PlacementController.CheckSpacingEcho = true;

      GALDELIO.CPro2DBase.UI.UILogicController.Instance2DBase.PlacementController.IgnoreEchoSettings = true;

      AlgoResult result;
      bool processOn;
      string methodName;
      IList<int> removedObjects;

      // One dictionary collects tool usage across all steps, keyed by ToolGroup value. The
      // required-tools list at the end therefore covers every step that succeeded.
      Dictionary<int, IList<ToolProps>> usedTools = new Dictionary<int, IList<ToolProps>>();

      // insulate
      operationInsulate.CopperThickness = myDialog.CopperThickness;

      processOn = myDialog.InsulateProcessOn;
      // Each step starts from AlgorithmFailure and keeps it unless the step actually runs.
      // insertInfo ignores the result of a step that was switched off.
      result = AlgoResult.AlgorithmFailure;
      methodName = TranslationController.format(Constants.FeatureTranslationKey + "17124", this,
        new object[] { myDialog.GetInsulateMethodName() });

      if (processOn)
      {
        // Each step opens its own transaction and commitOrAbort closes it. A failing step is
        // undone alone, while earlier successful steps stay committed.
        openTransaction();

        result = operationInsulate.RunInsulation(out removedObjects);

        commitOrAbort(result, new IsPerformDefaultSorting(isInsulateTechnology), removedObjects);
      }

      // The report entry is added whether or not the step ran. A step that was switched off gets
      // only its header and one fixed line.
      insertInfo(formReport, operationInsulate, TranslationController.tr(Constants.FeatureTranslationKey + "16828", this),
        processOn, result, methodName, ref usedTools, ToolpathGroup.Insulation);

      // Refreshing after every step lets the report show progress while later steps still run.
      formReport.Refresh();

      // contour routing
      processOn = myDialog.ContourProcessOn;
      result = AlgoResult.AlgorithmFailure;
      methodName = TranslationController.format(Constants.FeatureTranslationKey + "17122", this,
        new object[] { myDialog.GetContourMethodName() });

      if (processOn)
      {
        openTransaction();

        result = operationContourRouting.RunContourRouting(out removedObjects);

        commitOrAbort(result, new IsPerformDefaultSorting(isContourTechnology), removedObjects);
      }

      insertInfo(formReport, operationContourRouting, TranslationController.tr(Constants.FeatureTranslationKey + "17094", this),
        processOn, result, methodName, ref usedTools, ToolpathGroup.ContourRouting);

      formReport.Refresh();

      // convert drill holes
      processOn = myDialog.DrillProcessOn;
      result = AlgoResult.AlgorithmFailure;
      // Drilling gets no method line: with an empty name, insertInfo skips the title message. The
      // fiducial and pocket steps below reuse this empty value.
      methodName = string.Empty;

      if (processOn)
      {
        openTransaction();

        result = operationDrilling.RunDrilling(ToolpathGroup.Drills, out removedObjects);

        commitOrAbort(result, new IsPerformDefaultSorting(isDrillTechnology), removedObjects);
      }

      insertInfo(formReport, operationDrilling, TranslationController.tr(Constants.FeatureTranslationKey + "17028", this),
        processOn, result, methodName, ref usedTools, ToolpathGroup.Drills);

      formReport.Refresh();

      // convert fiducials
      processOn = myDialog.FiducialProcessOn;
      result = AlgoResult.AlgorithmFailure;

      if (processOn)
      {
        openTransaction();

        // Fiducials run through the same OperationDrilling as drills, only with the Fiducials
        // group and their own sorting predicate.
        result = operationDrilling.RunDrilling(ToolpathGroup.Fiducials, out removedObjects);

        commitOrAbort(result, new IsPerformDefaultSorting(isFiducialTechnology), removedObjects);
      }

      insertInfo(formReport, operationDrilling, TranslationController.tr(Constants.FeatureTranslationKey + "17066", this),
        processOn, result, methodName, ref usedTools, ToolpathGroup.Fiducials);

      formReport.Refresh();

      // convert pockets
      processOn = myDialog.PocketsProcessOn;
      result = AlgoResult.AlgorithmFailure;

      if (processOn)
      {
        openTransaction();

        result = operationPocketToolpath.RunConversion(out removedObjects);

        commitOrAbort(result, new IsPerformDefaultSorting(isPocketTechnology), removedObjects);
      }

      insertInfo(formReport, operationPocketToolpath, TranslationController.tr(Constants.FeatureTranslationKey + "17422", this),
        processOn, result, methodName, ref usedTools, ToolpathGroup.Pockets);

      formReport.Refresh();

      // The required-tools message is added only when some successful step produced toolpaths with
      // a tool assigned.
      if (usedTools.Count > 0)
      {
        insertReqToolsMessage(formReport, usedTools);
      }

      formReport.Refresh();

      // After all steps, the abort status is cleared, the wait cursor and busy state are removed,
      // and IgnoreEchoSettings is restored.
      UILogicController.InstanceRP.ProcessDatas.ClearAbortStaus();

      GALDELIO.CPro2DBase.UI.UILogicController.Instance2DBase.PlacementController.IgnoreEchoSettings = false;

      Application.UseWaitCursor = false;

      Cursor.Current = Cursors.Default;

      formReport.FormShowsCalculationInProgress = false;

      formReport.Refresh();

      // If the report is still open, the operation is ended later by onFormReportClosed, which
      // either commits or assigns drill tools. A report already closed during the run is committed
      // at once.
      if (formReport.Visible)
      {
        formReport.FormClosed += new FormClosedEventHandler(onFormReportClosed);
      }
      else
      {
        Commit();
      }

      // Tool synchronization runs only when an OperationTools instance exists.
      OperationTools operationTools = OperationTools.GetInstance();

      if (operationTools != null)
      {
        operationTools.SynchronizeTools();
      }

      PreferencesController preferencesController = UILogicController.PreferencesController;

      // The selected material and the RF flag go to preferences 2021 and 2034, the keys
      // loadMaterial and setDefaultValues read on the next run.
      preferencesController.SetValue(null, 2021, ((Material)myDialog.SelectedMaterial).GUID);

      preferencesController.SetValue(null, 2034, myDialog.IsRfApplication);
    }

    /// <summary>
    /// insert reqired tools to create the tool lists.
    /// </summary>
    /// <param name="theFormReport">The reference to the report form.</param>
    /// <param name="theUsedTools">list with tool id and used length or number of points.</param>
    void insertReqToolsMessage(FormReport theFormReport, Dictionary<int, IList<ToolProps>> theUsedTools)
    {
      // Adds one shared header message, unless the report already holds a message with the same
      // text. Then it adds one message per tool group: an indented group name followed by one
      // indented line per tool.
      if (theUsedTools.Count > 0)
      {
        FormReport.Message messageReqTools = new FormReport.Message(MSG_TYPE.MSG_INFO,
          TranslationController.tr(Constants.FeatureTranslationKey + "17472", this),
          new string[] { TranslationController.tr(Constants.FeatureTranslationKey + "17482", this) });

        List<FormReport.Message> aFormReportMessageList = new List<FormReport.Message>(theFormReport.Messages);

        List<FormReport.Message> afindMessageList = aFormReportMessageList.FindAll(delegate(FormReport.Message aMessageOfFormReport)
            {
              return aMessageOfFormReport.Text == messageReqTools.Text;
            });

        if (afindMessageList == null || afindMessageList.Count == 0)
        {
          theFormReport.AddMessage(messageReqTools);
        }

        foreach (KeyValuePair<int, IList<ToolProps>> usedTool in theUsedTools)
        {
          string headerLine = getToolGroupName(usedTool.Key);
          // One slot for the group name plus one per tool. Example: a group with two tools yields
          // three lines.
          string[] toolDatas = new string[usedTool.Value.Count + 1];

          int k = 0;
          toolDatas[k++] = FormReport.Message.Indent + headerLine;

          foreach (ToolProps aToolProp in usedTool.Value)
          {
            // Each line reads ToolNumber, a colon, the tool name and its usage text. ToolNumber is
            // the usage divided by the tool's maximum life, rounded up.
            toolDatas[k++] = FormReport.Message.Indent + aToolProp.ToolNumber +
                            ": " + aToolProp.ToolName + aToolProp.Description;
          }

          FormReport.Message message = new FormReport.Message(MSG_TYPE.MSG_INFO,
            TranslationController.tr(Constants.FeatureTranslationKey + "17478", this), toolDatas);

          theFormReport.AddMessage(message);
        }
      }
    }

    /// <summary>
    /// this method assigns tools for the drill operation
    /// </summary>
    /// <param name="theToolClassToolpathMap">map with tool classes to ToolpathIDs</param>
    /// <returns></returns>
    AlgoResult assignDrillTools(IDictionary<ToolClass, IList<int>> theToolClassToolpathMap)
    {
      // Refreshes the drill tool lists, then assigns each tool class to its toolpath IDs inside a
      // new transaction that commitOrAbort closes.
      OperationDrilling operDrill = (OperationDrilling)UILogicController.OperationStack.GetOperation((int)OperationID.ComputeDrillToolpath);

      operDrill.UpdateTools(ToolpathGroup.Drills, false);
      openTransaction();

      AlgoResult result = operDrill.AssignDrillTools(theToolClassToolpathMap);

      // This predicate selects the same technology numbers as isDrillTechnology.
      IsPerformDefaultSorting isPerformDefaultSorting = new IsPerformDefaultSorting(delegate(int theTech)
      {
        return theTech == 32 || theTech == 33 || theTech == 56;
      });

      // No removed objects are passed, so a failed assignment is only aborted and nothing is
      // displayed again.
      IList<int> removedObjects = null;

      commitOrAbort(result, isPerformDefaultSorting, removedObjects);

      return result;
    }



    /// <summary>
    /// Load the device specific settings.
    /// </summary>
    /// <param name="theSettings">The setting dialog.</param>
    bool loadSettings(SettingsDialog theSettings)
    {
      // copper thickness
      if (theSettings.IsValueFound(2025) && myDialog != null)
      {
        // The copper thickness under key 2025 is restored whenever it is stored, even if the rest
        // of the dialog state never was.
        myDialog.CopperThickness = theSettings.LoadSettingDouble(2025);
      }

      // saveSettings writes key 2035 on every save, so its presence means the methods and process
      // switches were stored; only then are they restored and true returned. A missing contour
      // method under 2037 leaves the current one in place.
      if (theSettings.IsValueFound(2035) && myDialog != null)
      {
        myDialog.ActiveInsulateMethode = theSettings.LoadSetting(2036);

        if (theSettings.IsValueFound(2037))
        {
          myDialog.ActiveCountourMethode = theSettings.LoadSetting(2037);
        }

        myDialog.InsulateProcessOn = theSettings.LoadSettingBool(2038);

        myDialog.ContourProcessOn = theSettings.LoadSettingBool(2039);

        myDialog.DrillProcessOn = theSettings.LoadSettingBool(2040);

        myDialog.FiducialProcessOn = theSettings.LoadSettingBool(2041);

        myDialog.PocketsProcessOn = theSettings.LoadSettingBool(2042);

        return true;
      }

      // False leaves the methods and switches as setDefaultValues set them.
      return false;
    }

    /// <summary>
    /// Load the copper thickness.
    /// </summary>
    /// <param name="theSettings">The setting dialog.</param>
    bool loadSurfaceThickness(SettingsDialog theSettings)
    {
      // Restores only the copper thickness, so reopening an existing form does not overwrite the
      // methods and switches left in it.
      if (theSettings.IsValueFound(2025) && myDialog != null)
      {
        myDialog.CopperThickness = theSettings.LoadSettingDouble(2025);

        return true;
      }

      return false;
    }

    /// <summary>
    /// save the device specif settings
    /// </summary>
    /// <param name="theSettings">the setting dialog</param>
    bool saveSettings(SettingsDialog theSettings)
    {
      // Key 2035 is written unconditionally and its return value is not counted, so saving alone
      // never marks the document modified.
      bool settingChanged = false;

      // mark the settings as stored
      theSettings.SaveSetting(2035, true);

      settingChanged |= theSettings.SaveSetting(2036, myDialog.ActiveInsulateMethode);

      settingChanged |= theSettings.SaveSetting(2037, myDialog.ActiveCountourMethode);

      settingChanged |= theSettings.SaveSetting(2038, myDialog.InsulateProcessOn);

      settingChanged |= theSettings.SaveSetting(2039, myDialog.ContourProcessOn);

      settingChanged |= theSettings.SaveSetting(2040, myDialog.DrillProcessOn);

      settingChanged |= theSettings.SaveSetting(2041, myDialog.FiducialProcessOn);

      settingChanged |= theSettings.SaveSetting(2042, myDialog.PocketsProcessOn);

      settingChanged |= theSettings.SaveSetting(2025, (double)myDialog.CopperThickness);

      // save material
      saveMaterial((Material)myDialog.SelectedMaterial);

      // The material is not part of the returned flag; saveMaterial marks the document modified
      // itself when it changes the material.
      return settingChanged;
    }

    /// <summary>
    /// set default values for all controls
    /// </summary>
    void setDefaultValues()
    {
      if (myDialog == null)
      {
        return;
      }

      OperationInsulate operationInsulate = (OperationInsulate)
        UILogicController.OperationStack.GetOperation((int)OperationID.InsulateMillDrill);

      // The RF flag is reset on the insulation operation here. It is set again at the end, from
      // preference 2034, once the form's flag is known.
      operationInsulate.IsRfApplication = false;

      // Starting values: insulation method 0, contour method 4 (RoutingSides), insulation and
      // contour routing switched on, and the three conversions off until a matching layer is found
      // below.
      myDialog.ActiveInsulateMethode = 0;

      myDialog.ActiveCountourMethode = 4;
      myDialog.InsulateProcessOn = true;
      myDialog.ContourProcessOn = true;
      myDialog.DrillProcessOn = false;
      myDialog.FiducialProcessOn = false;
      myDialog.PocketsProcessOn = false;

      GALDELIO.Core.OCC.Common.OccDocument occDocument = (UILogicController.Document as GALDELIO.Core.OCC.Common.OccDocument);

      // load the layer model
      GALDELIO.Core.OCC.Common.LayerModel layerModel = new GALDELIO.Core.OCC.Common.LayerModel(occDocument);

      int technology;

      // switch on the processes for which layers exist
      foreach (int layerID in UILogicController.Document.GetObjects(ObjectType.LAYER))
      {
        // A layer's technology turns on the step that handles it. TD_FIDUCIALS turns on the
        // fiducial step, TD_DRILLING the drill step, and TD_MILL25DTOP or TD_MILL25DBOTTOM the
        // pocket step. Other technologies change nothing.
        technology = layerModel.GetTechnology(layerID);

        if (technology == GALDELIO.Core.OCC.Common.LayerModel.TD_FIDUCIALS)
        {
          myDialog.FiducialProcessOn = true;
        }
        else if (technology == GALDELIO.Core.OCC.Common.LayerModel.TD_DRILLING)
        {
          myDialog.DrillProcessOn = true;
        }
        else if (technology == GALDELIO.Core.OCC.Common.LayerModel.TD_MILL25DTOP ||
          technology == GALDELIO.Core.OCC.Common.LayerModel.TD_MILL25DBOTTOM)
        {
          myDialog.PocketsProcessOn = true;
        }
      }

      // The buttons follow the switches as they stand after the layer scan. A conversion without a
      // matching layer stays off with its button disabled, while insulation and contour routing
      // are always enabled.
      myDialog.EnableInsulateProcessButton = myDialog.InsulateProcessOn;
      myDialog.EnableContourProcessButton = myDialog.ContourProcessOn;
      myDialog.EnableFiducialProcessButton = myDialog.FiducialProcessOn;
      myDialog.EnableDrillProcessButton = myDialog.DrillProcessOn;
      myDialog.EnablePocketsProcessButton = myDialog.PocketsProcessOn;

      ToolDataHandler toolDataHandler = UILogicController.InstanceRP.ToolLibrary.ToolDataHandler;

      // The form's material list is filled from the tool data handler. guidToMaterial fills it
      // again below.
      List<object> availableMaterials = new List<object>();

      foreach (Material aMaterial in toolDataHandler.GetAvailableMaterials())
      {
        availableMaterials.Add(aMaterial);
      }

      myDialog.AvailableMaterials = availableMaterials;

      string guid = string.Empty;

      MachineLogicController machineLogicController =
        UILogicController.InstanceRP.MachineControllerPritalio;

      Pritalio.Machines.Machine.PritalioController pritalioController = machineLogicController.Pritalio;

      if (pritalioController != null)
      {
        guid = pritalioController.PritalioSettings.Material.Material_InsertedType;
      }

      PreferencesController preferencesController = UILogicController.PreferencesController;

      // Same choice as loadMaterial: preference 2021 wins, otherwise the current ProcessTools
      // material's GUID.
      if (preferencesController.IsValueFound(null, 2021))
      {
        guid = preferencesController.GetStringValue(null, 2021);
      }
      else
      {
        guid = UILogicController.InstanceRP.ProcessTools.ActualMaterial.GUID;
      }

      // Without a stored preference 2034 the RF flag defaults to false. The result is copied to
      // the insulation operation so that form and operation agree.
      if (preferencesController.IsValueFound(null, 2034))
      {
        myDialog.IsRfApplication = preferencesController.GetBoolValue(null, 2034);
      }
      else
      {
        myDialog.IsRfApplication = false;
      }

      operationInsulate.IsRfApplication = myDialog.IsRfApplication;

      myDialog.SelectedMaterial = guidToMaterial(guid);
    }

    /// <summary>
    /// search for the material according to guid
    /// </summary>
    /// <param name="theGuid">guid of the material</param>
    /// <returns></returns>
    Material guidToMaterial(string theGuid)
    {
      // Refills the form's material list on every call, then searches it in order for the first
      // entry with the given GUID. An empty GUID or no match returns null.
      Material foundMaterial = null;

      ToolDataHandler toolDataHandler = UILogicController.InstanceRP.ToolLibrary.ToolDataHandler;

      // Load available materials once.
      List<object> availableMaterials = new List<object>();

      foreach (Material availableMaterial in toolDataHandler.GetAvailableMaterials())
      {
        availableMaterials.Add(availableMaterial);
      }

      myDialog.AvailableMaterials = availableMaterials;

      if (theGuid != string.Empty)
      {
        foreach (Material aMaterial in availableMaterials)
        {
          if (aMaterial.GUID == theGuid)
          {
            foundMaterial = aMaterial;

            break;
          }
        }
      }

      return foundMaterial;
    }

    /// <summary>
    /// Assigns the drill tools selected in the report and shows a new report
    /// with the result.
    /// </summary>
    /// <param name="theSender">The closed report form.</param>
    /// <param name="theArgs">Not used.</param>
    void onFormReportClosed(object theSender, FormClosedEventArgs theArgs)
    {
      // Only OK or Yes leads to tool assignment. Any other close ends the operation with Commit,
      // keeping the toolpaths already computed.
      FormReport formReport = (FormReport)theSender;

      if (formReport.DialogResult != DialogResult.OK && formReport.DialogResult != DialogResult.Yes)
      {
        Commit();

        return;
      }

      System.Windows.Forms.ComboBox aComboBox = null;

      // find the messages with a selected drill tool and filled objects
      List<FormReport.Message> findReportMessagesByComboBoxAndObjects =
        formReport.Messages.FindAll(delegate(FormReport.Message aMessage)
        {
          // A message qualifies only if its control is a combo box with a selected ToolClass whose
          // type OperationDrilling accepts, and it carries at least one object ID. Those IDs are
          // the toolpaths to assign.
          if (aMessage.Control == null || !(aMessage.Control is System.Windows.Forms.ComboBox))
          {
            return false;
          }

          aComboBox = (System.Windows.Forms.ComboBox)aMessage.Control;

          if (aComboBox.SelectedIndex == -1)
          {
            return false;
          }

          if (!(aComboBox.Items[aComboBox.SelectedIndex] is GALDELIO.Core.ToolLibrary.ToolClass))
          {
            return false;
          }

          if (!OperationDrilling.IsAcceptableToolType(
            ((GALDELIO.Core.ToolLibrary.ToolClass)aComboBox.Items[aComboBox.SelectedIndex]).Type))
          {
            return false;
          }

          if (aMessage.Objects == null)
          {
            return false;
          }

          return aMessage.Objects.Count > 0;
        });

      // With no qualifying selection, closing the report just ends the operation.
      if (findReportMessagesByComboBoxAndObjects == null || findReportMessagesByComboBoxAndObjects.Count <= 0)
      {
        Commit();

        return;
      }

      // The old report is hidden and replaced by a new one wired to this same handler, so tools
      // can be assigned again from it. The operation ends only when a report closes without OK or
      // Yes, or with nothing selected.
      formReport.Hide();

      formReport = new FormReport();

      formReport.Icon = (myDialog as FormTechDialog).Icon;

      formReport.FormClosed += new FormClosedEventHandler(onFormReportClosed);

      formReport.FormShowsCalculationInProgress = true;

      formReport.Show(UILogicController.MainFrame);

      Application.UseWaitCursor = true;

      Application.DoEvents();

      GALDELIO.CPro2DBase.UI.UILogicController.Instance2DBase.PlacementController.CheckSpacingEcho = true;

      GALDELIO.CPro2DBase.UI.UILogicController.Instance2DBase.PlacementController.IgnoreEchoSettings = true;

      IDictionary<ToolClass, IList<int>> aToolClassToolpathListMap = new
        Dictionary<ToolClass, IList<int>>();

      // get the selected tool and the toolpath ids of all messages
      foreach (FormReport.Message message in findReportMessagesByComboBoxAndObjects)
      {
        aComboBox = (System.Windows.Forms.ComboBox)message.Control;

        GALDELIO.Core.ToolLibrary.ToolClass selectedTool =
          (GALDELIO.Core.ToolLibrary.ToolClass)aComboBox.Items[aComboBox.SelectedIndex];

        // adds the message content to the map if not already exists
        if (aToolClassToolpathListMap.Keys.Contains(selectedTool) == false)
        {
          // The first time a tool appears, the message's own object list is stored as it is.
          aToolClassToolpathListMap.Add(selectedTool, (IList<int>)message.Objects);
        }
        else // if already exists, then extend the list
        {
          // For a tool chosen in several messages, the lists are merged into a new list instead of
          // appending to a message's list. Example: tool T chosen for IDs 5 and 6 in one message
          // and for 9 in another maps to 5, 6, 9.
          List<int> toolpathIDs = new List<int>(aToolClassToolpathListMap[selectedTool]);

          aToolClassToolpathListMap.Remove(selectedTool);

          toolpathIDs.AddRange((IEnumerable<int>)message.Objects);

          aToolClassToolpathListMap.Add(selectedTool, toolpathIDs);
        }
      }

      // Assignment runs in its own transaction through assignDrillTools. Its result is reported as
      // a drilling step that ran, with tool usage gathered anew.
      AlgoResult aFinalResult = assignDrillTools(aToolClassToolpathListMap);

      OperationDrilling operationDrilling = (OperationDrilling)UILogicController.OperationStack.GetOperation((int)OperationID.ComputeDrillToolpath);

      string methodName = string.Empty;

      Dictionary<int, IList<ToolProps>> usedTools = new Dictionary<int, IList<ToolProps>>();

      insertInfo(formReport, operationDrilling, TranslationController.tr(Constants.FeatureTranslationKey + "17054", this),
        true, aFinalResult, methodName, ref usedTools, ToolpathGroup.Drills);

      if (usedTools.Count > 0)
      {
        insertReqToolsMessage(formReport, usedTools);
      }

      formReport.Refresh();

      // Cleanup follows the end of startOperation but with no Commit; the new report's close
      // decides that.
      UILogicController.InstanceRP.ProcessDatas.ClearAbortStaus();

      GALDELIO.CPro2DBase.UI.UILogicController.Instance2DBase.PlacementController.IgnoreEchoSettings = false;

      Application.UseWaitCursor = false;

      Cursor.Current = Cursors.Default;

      formReport.FormShowsCalculationInProgress = false;

      formReport.Refresh();

      OperationTools operationTools = OperationTools.GetInstance();

      if (operationTools != null)
      {
        operationTools.SynchronizeTools();
      }
    }

    /// <summary>
    /// Adds the report messages of an operation to the report form.
    /// </summary>
    /// <param name="theDialog">The report form.</param>
    /// <param name="theOperation">The operation.</param>
    /// <param name="theHeader">The header of the messages.</param>
    /// <param name="theProcessed">Whether the operation was run.</param>
    /// <param name="theResult">The result of the operation.</param>
    /// <param name="theMethod">The method description, may be empty.</param>
    /// <param name="theToolList">the tool data keeper</param>
    /// <param name="theAlgoType">The toolpath group of the operation.</param>
    void insertInfo(FormReport theDialog, OperationMillingBase theOperation, string theHeader, bool theProcessed,
      AlgoResult theResult, string theMethod, ref Dictionary<int, IList<ToolProps>> theToolList, ToolpathGroup theAlgoType)
    {
      // For a step that ran, a successful result adds the method title (if any) and gathers the
      // tool usage of the step's result toolpaths. The operation's own report messages are added
      // for success and failure alike.
      if (theProcessed)
      {
        if (theResult == AlgoResult.OK)
        {
          if (string.IsNullOrEmpty(theMethod) == false)
          {
            theDialog.AddMessage(new FormReport.Message(MSG_TYPE.MSG_TITLE, theHeader, new string[] { theMethod }));
          }

          // Only successful steps count toward the required tools.
          getUsedTools(theOperation.ResultToolpathIDs, ref theToolList);
        }

        IList<FormReport.Message> messages = theOperation.GenerateReport(theResult, theAlgoType, theHeader);

        if (messages != null && messages.Count > 0)
        {
          foreach (FormReport.Message message in messages)
          {
            theDialog.AddMessage(message);
          }
        }
      }
      else
      {
        // A step that was not run gets only its header with one fixed translated line.
        theDialog.AddMessage(new FormReport.Message(MSG_TYPE.MSG_TITLE, theHeader,
          new string[] { TranslationController.tr(Constants.FeatureTranslationKey + "17426", this) }));
      }
    }

    // ::-------------------------------------------------------------------------------::

    /// <summary>
    /// this class contains the usage of a tool
    /// </summary>
    private partial class ToolProps
    {
      /// <summary>
      /// Usage divided by the tool's maximum life, rounded up. Example: 250 drill points with a
      /// life of 100 give ceiling(2.5) = 3. An unset tool ID, or a life that is not positive
      /// (getMaxLifeCicleOfTool returns 0 when no task matches), gives 1.
      /// </summary>
      public int ToolNumber
      {
        get
        {
          if (ToolId == -1 || !(ToolMaxLifeCicle > 0))
          {
            return 1;
          }

          if (IsDrillingType)
          {
            return (int)Math.Ceiling(DrillValue / ToolMaxLifeCicle);
          }
          else
          {
            return (int)Math.Ceiling(MillingValue / ToolMaxLifeCicle);
          }
        }
      }

      /// <summary>
      /// Drilling tools show their point count. Other tools show their milled length converted to
      /// the user's units, followed by the unit notation and a closing parenthesis added here.
      /// </summary>
      public string Description
      {
        get
        {
          if (IsDrillingType)
          {
            return string.Format(TranslationController.tr(Constants.FeatureTranslationKey + "16821", typeof(OperationTechDialog)), DrillValue);
          }

          return string.Format(TranslationController.tr(Constants.FeatureTranslationKey + "16822", typeof(OperationTechDialog)),
              UnitSystem.ConvertToUserValue(MillingValue, MeasureType.Length))
            + UnitSystem.GetUnitNotation(UnitSystem.UserUnits.LengthUnit) + ")";
        }
      }

      /// <summary>
      /// -1 until getUsedTools sets a real tool ID; ToolNumber returns 1 for -1.
      /// </summary>
      public int ToolId { get; set; }
      public double ToolMaxLifeCicle { get; set; }
      public string ToolName { get; set; }
      public bool IsDrillingType { get; set; }
      /// <summary>
      /// DrillValue sums toolpath point counts and MillingValue sums toolpath lengths. getUsedTools
      /// adds to only one of them, chosen by the tool group.
      /// </summary>
      public double DrillValue { get; set; }
      public double MillingValue { get; set; }

      public ToolProps()
      {
        this.ToolId = -1;
      }
    }

    /// <summary>
    /// translate the insulate and copper thickness
    /// </summary>
    /// <param name="theInsulateMode">copperthickness mode</param>
    /// <returns></returns>
    public static InsulateTranslation translateInsulateInfo(InsulateMode theInsulateMode)
    {
      InsulateTranslation insulateTranslation = new InsulateTranslation();

      // Each mode picks a fixed pair of translation keys. Undefined, or any value outside the enum
      // as can come from a cast event ID, gets the fallback pair.
      switch (theInsulateMode)
      {
        case InsulateMode.Thin:
          insulateTranslation.Title = TranslationController.tr(Constants.FeatureTranslationKey + "16910",
            myNamespace);
          insulateTranslation.Info = TranslationController.tr(Constants.FeatureTranslationKey + "16870",
            myNamespace);

          break;

        case InsulateMode.Normal:
          insulateTranslation.Title = TranslationController.tr(Constants.FeatureTranslationKey + "16856",
            myNamespace);
          insulateTranslation.Info = TranslationController.tr(Constants.FeatureTranslationKey + "16872",
            myNamespace);

          break;

        case InsulateMode.Precise:
          insulateTranslation.Title = TranslationController.tr(Constants.FeatureTranslationKey + "16704",
            myNamespace);
          insulateTranslation.Info = TranslationController.tr(Constants.FeatureTranslationKey + "16873",
            myNamespace);

          break;

        case InsulateMode.Full:
          insulateTranslation.Title = TranslationController.tr(Constants.FeatureTranslationKey + "16732",
            myNamespace);
          insulateTranslation.Info = TranslationController.tr(Constants.FeatureTranslationKey + "16871",
            myNamespace);

          break;

        default:
          insulateTranslation.Title = TranslationController.tr(Constants.FeatureTranslationKey + "17034",
            myNamespace);
          insulateTranslation.Info = TranslationController.tr(Constants.FeatureTranslationKey + "17036",
            myNamespace);

          break;
      }

      return insulateTranslation;
    }

    /// <summary>
    /// translate the contour method into title and description translation string
    /// </summary>
    /// <param name="theContourMode">contour mode instance</param>
    public static ContourTranslation translateContourInfo(ContourRoutingModes theContourMode)
    {
      ContourTranslation contourTranslation = new ContourTranslation();

      // As with the insulation texts, Undefined and any value outside the enum get the fallback
      // pair.
      switch (theContourMode)
      {
        case ContourRoutingModes.RoutingFull:
          contourTranslation.Title = TranslationController.tr(Constants.FeatureTranslationKey +
            "16997", myNamespace);
          contourTranslation.Info = TranslationController.tr(Constants.FeatureTranslationKey +
            "16820", myNamespace);

          break;

        case ContourRoutingModes.RoutingVerticalSides:
          contourTranslation.Title = TranslationController.tr(Constants.FeatureTranslationKey +
            "16654", myNamespace);
          contourTranslation.Info = TranslationController.tr(Constants.FeatureTranslationKey +
            "16869", myNamespace);

          break;

        case ContourRoutingModes.RoutingHorizontalSides:
          contourTranslation.Title = TranslationController.tr(Constants.FeatureTranslationKey +
            "16686", myNamespace);
          contourTranslation.Info = TranslationController.tr(Constants.FeatureTranslationKey +
            "16828", myNamespace);

          break;

        case ContourRoutingModes.RoutingCorners:
          contourTranslation.Title = TranslationController.tr(Constants.FeatureTranslationKey +
            "16830", myNamespace);
          contourTranslation.Info = TranslationController.tr(Constants.FeatureTranslationKey +
            "16867", myNamespace);

          break;

        case ContourRoutingModes.RoutingSides:
          contourTranslation.Title = TranslationController.tr(Constants.FeatureTranslationKey +
            "16990", myNamespace);
          contourTranslation.Info = TranslationController.tr(Constants.FeatureTranslationKey +
            "16865", myNamespace);

          break;

        case ContourRoutingModes.RoutingFixedDistance:
          contourTranslation.Title = TranslationController.tr(Constants.FeatureTranslationKey +
            "17086", myNamespace);
          contourTranslation.Info = TranslationController.tr(Constants.FeatureTranslationKey +
            "17076", myNamespace);

          break;

        default:
          contourTranslation.Title = TranslationController.tr(Constants.FeatureTranslationKey +
            "16825", myNamespace);
          contourTranslation.Info = TranslationController.tr(Constants.FeatureTranslationKey +
            "16826", myNamespace);

          break;
      }

      return contourTranslation;
    }
    // ::------------------------------------------------------------------

    /// <summary>
    /// This event ist fired when the system changes the active
    /// Insulate methode.
    /// </summary>
    /// <param name="theSender">Sender of the event (usally the formDialog).</param>
    /// <param name="theArgs">The new insulate mode.</param>
    void onInsulateMethodeChanged(object theSender, IdEventArgs theArgs)
    {
      // The panel's mode and the info texts follow the new method at once.
      myDialog.InsulationBaseDialog.InsulationMode = (InsulateMode)theArgs.ID;

      InsulateTranslation insulateTranslation =
          OperationTechDialog.translateInsulateInfo((InsulateMode)theArgs.ID);

      myDialog.SetInsulateInfos(insulateTranslation.Title, insulateTranslation.Info);

      // Stored insulation values are reloaded only when settings exist and the form's insulation
      // and contour methods both equal the stored ones. Returning to the saved combination brings
      // its saved values back, while any other combination keeps what the panel shows.
      if (mySettings.IsValueFound(2035)
        && myDialog.ActiveCountourMethode == mySettings.LoadSetting(2037)
        && myDialog.ActiveInsulateMethode == mySettings.LoadSetting(2036))
      {
        // restore the stored values
        OperationInsulate operationInsulate = (OperationInsulate)
          UILogicController.OperationStack.GetOperation((int)OperationID.InsulateMillDrill);

        operationInsulate.loadSettings(mySettings);
      }
    }

    /// <summary>
    /// the material in the gui has been changed.
    /// The tools are not updated
    /// </summary>
    /// <param name="theSender"></param>
    /// <param name="theMaterialSelection"></param>
    void onMaterialChanged(object theSender, ObjectEventArgs theMaterialSelection)
    {
      OperationInsulate operationInsulate = (OperationInsulate)
         UILogicController.OperationStack.GetOperation((int)OperationID.InsulateMillDrill);

      OperationContourRouting operationRouting = (OperationContourRouting)
        UILogicController.OperationStack.GetOperation((int)OperationID.ContourRouting);

      OperationDrilling operationDrilling = (OperationDrilling)
        UILogicController.OperationStack.GetOperation((int)OperationID.ComputeDrillToolpath);

      OperationPocketToolpath operationPocket = (OperationPocketToolpath)
        UILogicController.OperationStack.GetOperation((int)OperationID.ComputePocketToolpath);

      // The same selection goes to all four operations. Anything that is not a Material reaches
      // them as null through the as-cast.
      operationPocket.SelectedMaterial = theMaterialSelection.Object as Material;

      operationDrilling.SelectedMaterial = theMaterialSelection.Object as Material;

      operationRouting.SelectedMaterial = theMaterialSelection.Object as Material;

      operationInsulate.SelectedMaterial = theMaterialSelection.Object as Material;
    }

    /// <summary>
    /// This event ist fired when the system changes the active
    /// Contour methode.
    /// </summary>
    /// <param name="theSender">Sender of the event (usally the formDialog).</param>
    /// <param name="theArgs">The new contour routing mode.</param>
    void onContourMethodeChanged(object theSender, IdEventArgs theArgs)
    {
      // Works like onInsulateMethodeChanged, for the contour routing panel and operation, with the
      // same condition on both stored methods.
      myDialog.ContourRoutingBaseDialog.ContourRoutingMode = (ContourRoutingModes)theArgs.ID;

      ContourTranslation contourTranslation =
          OperationTechDialog.translateContourInfo((ContourRoutingModes)theArgs.ID);

      myDialog.SetContourInfos(contourTranslation.Title, contourTranslation.Info);

      if (mySettings.IsValueFound(2035)
        && myDialog.ActiveCountourMethode == mySettings.LoadSetting(2037)
        && myDialog.ActiveInsulateMethode == mySettings.LoadSetting(2036))
      {
        // restore the stored values
        OperationContourRouting operationRouting = (OperationContourRouting)
          UILogicController.OperationStack.GetOperation((int)OperationID.ContourRouting);

        operationRouting.loadSettings(mySettings);
      }
    }

    /// <summary>
    /// This event ist fired when the system changes the active
    /// break out tab position of the contour routing methode.
    /// </summary>
    /// <param name="theSender">Sender of the event (usally the formDialog).</param>
    /// <param name="theArgs">The index of the tab position.</param>
    void onRoutingTabPositionChanged(object theSender, IdEventArgs theArgs)
    {
      // The panel turns the event's index into a tab position, which is mapped to a routing mode.
      // Storing that mode as the active contour method keeps the method choice in step with the
      // tab position.
      GALDELIO.CPro2DBase.OCC.Algo.BreakOutTabPosition breakOutTabPosition =
        FormContourRoutingBase.GetPositionValue(theArgs.ID);

      myDialog.ActiveCountourMethode = (int)tabPositionToRoutingMode(breakOutTabPosition);
    }

    /// <summary>
    /// Load the rf state from operationInsulate
    /// </summary>
    void onRfApplicationChanged(object theSender, IdAndBoolEventArgs theRfApplicationState)
    {
      OperationInsulate operationInsulate = (OperationInsulate)
        UILogicController.OperationStack.GetOperation((int)OperationID.InsulateMillDrill);

      // The flag is forwarded to the insulation operation only. The form's value is also written
      // to preference 2034 at the end of startOperation.
      operationInsulate.IsRfApplication = theRfApplicationState.State;
    }

    /// <summary>
    /// These lifecycle hooks add nothing; startOperation and onFormReportClosed end the operation
    /// themselves through Commit or Abort.
    /// </summary>
    protected override void stopOperation()
    {
    }

    protected override void suspendOperation()
    {
    }

    protected override void abortOperation()
    {
    }

    protected override void commitOperation()
    {
    }

    protected override void resumeOperation()
    {
    }

    /// <summary>
    /// Sets the dialog form if the parameter is one.
    /// </summary>
    /// <param name="theParameter">The parameter.</param>
    public void SetParameter(object theParameter)
    {
      // Parameters of any other type are ignored.
      if (theParameter is IFormTechDialog)
      {
        SetIForm((IFormTechDialog)theParameter);
      }
    }

    /// <summary>
    /// Tests if this operation may run together with another operation.
    /// </summary>
    /// <param name="theOtherOperationID">The id of the other operation.</param>
    public override bool IsValid(int theOtherOperationID)
    {
      // The delete, print and print preview operations may run together with this one. All other ids return false.
      switch (theOtherOperationID)
      {
        case (int)GALDELIO.Core.UI.OperationID.Delete:
        case (int)GALDELIO.Core.UI.OperationID.PrintPreview:
          return true;
      }

      return theOtherOperationID == (int)GALDELIO.Core.UI.OperationID.Print;
    }

    /// <summary>
    /// this method gets the tool usage inside this converting operation
    /// </summary>
    /// <param name="theToolpathIDs">found toolpath ids from report editor</param>
    /// <param name="theToolList">the tool data keeper</param>
    void getUsedTools(IList<int> theToolpathIDs, ref Dictionary<int, IList<ToolProps>> theToolList)
    {
      // Null or empty lists add nothing. Each toolpath with a tool (ID not -1) is booked under the
      // group of its tool type, and within a group one ToolProps per tool ID accumulates usage.
      // Example: two drill toolpaths of 40 and 60 points on the same tool give DrillValue 100.
      if (theToolpathIDs != null && theToolpathIDs.Count > 0)
      {
        GALDELIO.Core.IContracts.IDocument aDocument = UILogicController.Document;
        GALDELIO.Core.OCC.Common.ToolpathModel toolpathModel = new GALDELIO.Core.OCC.Common.ToolpathModel(aDocument as GALDELIO.Core.OCC.Common.OccDocument);
        GALDELIO.Core.OCC.Common.ToolModel toolModel = new GALDELIO.Core.OCC.Common.ToolModel(aDocument as GALDELIO.Core.OCC.Common.OccDocument);

        foreach (int aToolpathID in theToolpathIDs)
        {
          int toolID = toolpathModel.GetTool(aToolpathID);

          if (toolID != -1)
          {
            GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType type = toolModel.GetToolType(toolID);
            int toolIndex = (int)getToolGroup(type);

            IList<ToolProps> aToolPropsList;

            // A group seen for the first time gets a new list, which is stored into the dictionary
            // at the end of the iteration. Existing lists are updated in place and stored again.
            if (theToolList.TryGetValue(toolIndex, out aToolPropsList) == false)
            {
              aToolPropsList = new List<ToolProps>();
            }

            ToolProps aToolProp = null;

            foreach (ToolProps toolProp in aToolPropsList)
            {
              if (toolProp.ToolId == toolID)
              {
                aToolProp = toolProp;

                break;
              }
            }

            if (aToolProp == null)
            {
              aToolProp = new ToolProps();

              aToolProp.ToolId = toolID;

              string aToolClassId = toolModel.GetClassID(toolID);
              // The maximum life is looked up once, when a tool is first seen, using the material
              // selected in the form at that moment.
              aToolProp.ToolMaxLifeCicle = getMaxLifeCicleOfTool(aToolClassId);

              aToolProp.ToolName = aDocument.GetObjectName(toolID);

              aToolProp.IsDrillingType = isDrillingType(toolIndex);

              aToolPropsList.Add(aToolProp);
            }

            // Tools in the drilling group count points; all other groups, including NotDefined,
            // count length.
            if (isDrillingType(toolIndex))
            {
              aToolProp.DrillValue += toolpathModel.GetPointsNumber(aToolpathID);
            }
            else
            {
              aToolProp.MillingValue += toolpathModel.GetLength(aToolpathID);
            }

            theToolList[toolIndex] = aToolPropsList;
          }
        }
      }
    }

    /**
     * Returns a string representation for
     * a tool group.
     *
     * @param theToolGroup  The tool group.
     * @return              Returns the corresponding tool group
     *                      name.
     */
    string getToolGroupName(int theToolGroup)
    {
      // NotDefined and unknown values give an empty name, so such a group's message starts with an
      // indented blank header line.
      switch (theToolGroup)
      {
        case (int)ToolGroup.DrillingTools:
          return TranslationController.tr(Constants.FeatureTranslationKey + "16900", this);

        case (int)ToolGroup.EndMillTools:
          return TranslationController.tr(Constants.FeatureTranslationKey + "16892", this);

        case (int)ToolGroup.EndMillLongTools:
          return TranslationController.tr(Constants.FeatureTranslationKey + "16868", this);

        case (int)ToolGroup.EndMillRFTools:
          return TranslationController.tr(Constants.FeatureTranslationKey + "16896", this);

        case (int)ToolGroup.ContourRouterTools:
          return TranslationController.tr(Constants.FeatureTranslationKey + "16716", this);

        case (int)ToolGroup.ConicalTools:
          return TranslationController.tr(Constants.FeatureTranslationKey + "16852", this);

        default:
          return "";
      }
    }

    /// <summary>
    /// Gets the tool usage group identifier by a given tool type.
    /// </summary>
    /// <param name="theTooltype">the corresponding ToolType</param>
    /// <returns>return the corresponding tool group identifier</returns>
    ToolGroup getToolGroup(GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType theTooltype)
    {
      // Several tool types share a group. For example, CENTER_DRILL, TWIST_DRILL and
      // DRAG_CUT_DRILL tools are all listed under the drilling header.
      switch (theTooltype)
      {
        case Core.Client.IContracts.Enumerations.Type.ToolType.CENTER_DRILL:
        case Core.Client.IContracts.Enumerations.Type.ToolType.TWIST_DRILL:
        case Core.Client.IContracts.Enumerations.Type.ToolType.DRAG_CUT_DRILL:
          return ToolGroup.DrillingTools;

        case Core.Client.IContracts.Enumerations.Type.ToolType.CONTOUR_ROUTER:
          return ToolGroup.ContourRouterTools;

        case Core.Client.IContracts.Enumerations.Type.ToolType.CONE_DRILL:
        case Core.Client.IContracts.Enumerations.Type.ToolType.CHAMFER:
          return ToolGroup.ConicalTools;

        case Core.Client.IContracts.Enumerations.Type.ToolType.ENDMILL:
        case Core.Client.IContracts.Enumerations.Type.ToolType.ENDMILL_STANDARD:
          return ToolGroup.EndMillTools;

        case Core.Client.IContracts.Enumerations.Type.ToolType.ENDMILL_RF:
          return ToolGroup.EndMillRFTools;

        case Core.Client.IContracts.Enumerations.Type.ToolType.ENDMILL_LONG:
          return ToolGroup.EndMillLongTools;
      }

      // Types not listed fall into NotDefined, which is counted by length.
      return ToolGroup.NotDefined;
    }

    /**
     * Tests if a tool group represents the drilling group.
     *
     * @param theToolGroup  The tool group.
     * @return              Returns <code>true</code> if the
     *                      tool group is the drilling group;
     *                      otherwise <code>false</code>.
     */
    bool isDrillingType(int theToolGroup)
    {
      return theToolGroup == (int)ToolGroup.DrillingTools;
    }

    /**
     * Determines the maximum lifecycle number of a tool class.
     *
     * @param theToolClassId  The id of the tool class.
     * @return                Returns the maximum life cycle
     *                        value of the corresponding tool class.
     */
    double getMaxLifeCicleOfTool(string theToolClassId)
    {
      ToolDataHandler toolDataHandler = UILogicController.InstanceRP.ToolLibrary.ToolDataHandler;

      ToolClass toolClass = toolDataHandler.FindToolClass(theToolClassId);

      IEnumerable<ToolTask> toolTasks = toolDataHandler.FindTasks(toolClass);

      // The first task that matches both the selected material and the Pritalio spindle gives the
      // life cycle. With no such task the result is 0, which ToolNumber counts as one piece.
      foreach (ToolTask oneToolTask in toolTasks)
      {
        if (oneToolTask.Material.Equals(myDialog.SelectedMaterial))
        {
          if (GALDELIO.Core.ToolLibrary.GALDELIOToolLibrary.PritalioSpindleType == oneToolTask.SpindleType)
          {
            return oneToolTask.MaxLifeCycle;
          }
        }
      }

      return 0;
    }

    /// <summary>
    /// Tests if a technology is sorted after the insulation.
    /// </summary>
    /// <param name="theTechnology">The technology.</param>
    /// <returns>True if the technology is an insulation technology.</returns>
    static Boolean isInsulateTechnology(int theTechnology)
    {
      // Both ranges are inclusive, so 23 to 31 and 65 to 72 select 17 technology numbers in all.
      return (theTechnology >= 23 && theTechnology <= 31)
        || (theTechnology >= 65 && theTechnology <= 72);
    }

    /// <summary>
    /// Tests if a technology is sorted after the contour routing.
    /// </summary>
    /// <param name="theTechnology">The technology.</param>
    /// <returns>True if the technology is the contour routing technology.</returns>
    static Boolean isContourTechnology(int theTechnology)
    {
      return theTechnology == 51;
    }

    /// <summary>
    /// Tests if a technology is sorted after the drill conversion.
    /// </summary>
    /// <param name="theTechnology">The technology.</param>
    /// <returns>True if the technology is a drilling technology.</returns>
    static Boolean isDrillTechnology(int theTechnology)
    {
      // Same set as the inline predicate in assignDrillTools.
      return theTechnology == 32 || theTechnology == 33 || theTechnology == 56;
    }

    /// <summary>
    /// Tests if a technology is sorted after the fiducial conversion.
    /// </summary>
    /// <param name="theTechnology">The technology.</param>
    /// <returns>True if the technology is the fiducial technology.</returns>
    static Boolean isFiducialTechnology(int theTechnology)
    {
      return theTechnology == 1;
    }

    /// <summary>
    /// Tests if a technology is sorted after the pocket conversion.
    /// </summary>
    /// <param name="theTechnology">The technology.</param>
    /// <returns>True if the technology is a pocket technology.</returns>
    static Boolean isPocketTechnology(int theTechnology)
    {
      // Inclusive range: 82 to 86, five technology numbers.
      return theTechnology >= 82 && theTechnology <= 86;
    }
  }
}
