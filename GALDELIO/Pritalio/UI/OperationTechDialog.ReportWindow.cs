/*
 * Runs several toolpath computations as one user action and reports on them. SetIForm attaches the
 * dialog and subscribes to its method-change events. startOperation then hands the dialog's
 * parameter panels to four operations from the operation stack and presets which steps are on from
 * the part layer technologies. After the modal dialog returns OK, it runs each enabled step in a
 * fixed order (insulation, contour routing, drilling, fiducials, pockets), each inside its own
 * transaction. commitOrAbort commits or rolls back that transaction, and insertInfo and
 * getUsedTools collect per-step messages and the set of required tools in a FormReport window.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;

using GALDELIO.Core.OCC.Common;

using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Pritalio.OCC.Algo;
using GALDELIO.Machines.Pritalio;

namespace GALDELIO.Pritalio.UI
{
  /// <summary>
  /// Operation with base ID 1065 that drives the combined technology dialog; all work happens in
  /// startOperation, and the overridden lifecycle hooks are empty.
  /// </summary>
  public sealed class OperationTechDialog : OperationTransaction, IParameterizable, IObjectsModifier
  {
    #region Declaration of types in namespace

    /// <summary>
    /// Numeric values match the IDs carried by the dialog's ContourMethodeChanged events and the
    /// int stored in ActiveCountourMethode; onContourMethodeChanged maps them to texts.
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
    /// Numeric values match the IDs carried by InsulateMethodeChanged events and the int stored in
    /// ActiveInsulateMethode.
    /// </summary>
    public enum InsulateMode
    {
      Thin = 0,
      Normal = 1,
      Precise = 2,
      Full = 3,
      Undefined = 4
    }


    #endregion

    #region Declaration of variables

    /// <summary>
    /// Raised when toolpaths of a phase were sorted.
    /// </summary>
    public event EventHandler<ObjectModifiedEventArgs> ObjectsModified;

    /// <summary>
    /// Null until SetIForm is called; startOperation creates a FormTechDialog on first use, and the
    /// same dialog instance is reused on later starts.
    /// </summary>
    private IFormTechDialog myDialog = null;

    #endregion

    /// <summary>
    /// Constructor of OperationTechDialog.
    /// </summary>
    public OperationTechDialog()
      : base(1065)
    {

    }

    /// <summary>
    /// Set the iForm for the dialog and listening for methode changes.
    /// </summary>
    /// <param name="theDialog">UI for the operation dialog.</param>
    public void SetIForm(IFormTechDialog theDialog)
    {
      // Unsubscribing from the previous dialog keeps its method changes from still reaching this
      // operation after it has been replaced.
      if (myDialog != null)
      {
        myDialog.InsulateMethodeChanged -= onInsulateMethodeChanged;
        myDialog.ContourMethodeChanged -= onContourMethodeChanged;
        myDialog = null;
      }

      myDialog = theDialog;

      myDialog.InsulateMethodeChanged += onInsulateMethodeChanged;
      myDialog.ContourMethodeChanged += onContourMethodeChanged;

      // Each newly attached dialog starts with Thin insulation and RoutingSides contour routing
      // selected.
      setDefaultValues();
    }

    /// <summary>
    /// Starting further action related to the casted AlgoResult.
    /// </summary>
    private void commitOrAbort(AlgoResult theResult, IsPerformDefaultSorting theIsPerformDefaultSorting, IList<int> theRemovedObjects)
    {
      // On success, phases that match the step's predicate are re-sorted before the transaction is
      // committed; on any other result the transaction is rolled back instead.
      if (theResult == AlgoResult.Ok)
      {
        PhaseModel phaseModel = UILogicController.InstanceRP.ProcessDatas.PhaseModel;
        foreach (PhaseDescriptorObject phaseDo in phaseModel.GetPhases(true))
        {
          // The predicate receives the phase technology number, so each step re-sorts only the
          // phases belonging to it.
          if (theIsPerformDefaultSorting(phaseDo.Technology))
          {
            phaseModel.PerformDefaultSorting(phaseDo.ID);
            // Listeners are notified once per sorted phase with that phase's toolpaths, as a
            // view-only update of the process view.
            ObjectsModified(this, new ObjectModifiedEventArgs(ViewType.ProcessView, ObjectModifiedEventArgs.ViewUpdateType.ViewOnly, phaseModel.GetToolpaths(phaseDo.ID)));
          }
        }

        commitTransaction();
        return;
      }
      abortTransaction();

      // After a rollback, the object IDs the step reported as removed are grouped by object type
      // and displayed again.
      if (theRemovedObjects != null)
      {
        Dictionary<int, ObjectType> mySortedObjectList;
        Dictionary<ObjectType, IList<int>> mySortedTypeList;

        ObjectsUtilities.SortObjectsByType(UILogicController.Document, theRemovedObjects, out mySortedObjectList, out mySortedTypeList);
        UILogicController.InstanceRP.displayNewObjects(theRemovedObjects, mySortedObjectList, mySortedTypeList);
      }
    }

    #region action relict operation

    /// <summary>
    /// Checks the abort status, wires panels, presets steps, shows the dialog, then runs and
    /// reports each enabled step; Commit ends the operation either now or when the report closes.
    /// </summary>
    protected override void startOperation()
    {
      if (myDialog == null)
      {
        SetIForm(new FormTechDialog());
      }
      // If the process data does not allow deleting the abort status, the operation aborts before
      // any dialog is shown.
      if (!(UILogicController.InstanceRP.ProcessDatas.AllowDeletingAbortStatus()))
      {
        Abort();
        return;
      }

      OperationStack opStack = UILogicController.OperationStack;
      // The casts require the stack to hold operations of these exact types under these IDs; the
      // dialog's panels become their parameter sources.
      OperationInsulate opInsulate = (OperationInsulate)opStack.GetOperation((int)OperationID.InsulateMillDrill);
      opInsulate.InsulationParametersPanel = myDialog.InsulationBaseDialog;

      OperationContourRouting opContour = (OperationContourRouting)opStack.GetOperation((int)OperationID.ContourRouting);
      opContour.ContourRoutingParametersPanel = myDialog.ContourRoutingBaseDialog;

      OperationDrilling opDrilling = (OperationDrilling)opStack.GetOperation((int)OperationID.ComputeDrillToolpath);
      // One drilling operation serves two steps, with a separate panel per toolpath group.
      opDrilling.ParametersPanel[ToolpathGroup.TgrDrill] = myDialog.ConvertDrillsBaseDialog;
      opDrilling.ParametersPanel[ToolpathGroup.TgrFiducial] = myDialog.ConvertFiducialsBaseDialog;

      OperationPocketToolpath opPocket = (OperationPocketToolpath)opStack.GetOperation((int)OperationID.ComputePocketToolpath);
      opPocket.PocketsParametersPanel = myDialog.ConvertPocketsDialog;


      setDefaultValues();

      // Insulation and contour routing are always preselected; the other three steps start off and
      // are switched on only by matching part technologies below.
      myDialog.InsulateProcessOn = true;
      myDialog.ContourProcessOn = true;
      myDialog.DrillProcessOn = false;
      myDialog.FiducialProcessOn = false;
      myDialog.PocketsProcessOn = false;

      OccDocument occDoc = UILogicController.Document as OccDocument;
      LayerModel layerModel = new LayerModel(occDoc);
      // A single part with fiducial, drilling, or top/bottom 2.5D milling technology is enough to
      // switch on the corresponding step.
      foreach (int teilID in UILogicController.Document.GetObjects(ObjectType.Teil))
      {
        int technology = layerModel.GetTechnology(teilID);
        if (technology == LayerModel.TD_FIDUCIALS)
        {
          myDialog.FiducialProcessOn = true;
        }
        else if (technology == LayerModel.TD_DRILLING)
        {
          myDialog.DrillProcessOn = true;
        }
        else if (technology == LayerModel.TD_MILL25DTOP || technology == LayerModel.TD_MILL25DBOTTOM)
        {
          myDialog.PocketsProcessOn = true;
        }
      }

      // Each step's button is enabled only when the step is on at this point, so a step with no
      // matching parts cannot be chosen.
      myDialog.EnableInsulateProcessButton = myDialog.InsulateProcessOn;
      myDialog.EnableContourProcessButton = myDialog.ContourProcessOn;
      myDialog.EnableFiducialProcessButton = myDialog.FiducialProcessOn;
      myDialog.EnableDrillProcessButton = myDialog.DrillProcessOn;
      myDialog.EnablePocketsProcessButton = myDialog.PocketsProcessOn;

      // Any result other than OK skips all computation and commits at once via the else branch.
      DialogResult techResult = myDialog.ShowDialog(UILogicController.MainFrame);
      if (DialogResult.OK == techResult)
      {
        // The report window is modeless so it stays open and fills while the steps run.
        FormReport reportWindow = new FormReport();

        reportWindow.Icon = (myDialog as FormTechDialog).Icon;
        reportWindow.Show(UILogicController.MainFrame);
        // DoEvents lets the report window and wait cursor paint before the long computations block
        // the UI thread.
        Application.UseWaitCursor = true;
        Application.DoEvents();

        AlgoResult algoResult = AlgoResult.Failed;
        bool isProcessed = false;
        string errorMessage = string.Empty;
        Dictionary<int, string> toolList = new Dictionary<int, string>();

        // Each step follows the same pattern: assume Failed, and if the step is on, open a
        // transaction, run it, and let commitOrAbort decide with the step's phase predicate.
        isProcessed = myDialog.InsulateProcessOn;
        algoResult = AlgoResult.Failed;
        errorMessage = String.Format(TranslationController.tr("MSG_INSULATION_METHOD", this), myDialog.GetInsulateMethodName());
        if (isProcessed)
        {
          openTransaction();
          algoResult = opInsulate.RunInsulation(out IList<int> removeIDs);
          commitOrAbort(algoResult, delegate (int thePhaseTechnology)
          {
            // Insulation phases are those with technology 23 to 31 or 65 to 72 inclusive.
            return (thePhaseTechnology >= 23 && thePhaseTechnology <= 31) ||
                thePhaseTechnology >= 65 && thePhaseTechnology <= 72;
          }, removeIDs);
        }
        // Called whether or not the step ran, so a skipped step still gets a "not processed"
        // entry.
        insertInfo(reportWindow, opInsulate, TranslationController.tr("GR_INSULATE", this), isProcessed, algoResult, errorMessage, ref toolList, ToolpathGroup.TgrInsulate);
        reportWindow.Refresh();

        isProcessed = myDialog.ContourProcessOn;
        algoResult = AlgoResult.Failed;
        // The formatted method text is passed to insertInfo and shown only when the step succeeds.
        errorMessage = String.Format(TranslationController.tr("MSG_CONTOUR_ROUTING_METHOD", this), myDialog.GetContourMethodName());
        if (isProcessed)
        {
          openTransaction();
          algoResult = opContour.RunContourRouting(out IList<int> removeIDs);
          commitOrAbort(algoResult, delegate (int thePhaseTechnology)
          {
            return thePhaseTechnology == 51;
          }, removeIDs);
        }
        insertInfo(reportWindow, opContour, TranslationController.tr("GR_CONTOUR_ROUTING", this), isProcessed, algoResult, errorMessage, ref toolList, ToolpathGroup.TgrContour);
        reportWindow.Refresh();

        isProcessed = myDialog.DrillProcessOn;
        algoResult = AlgoResult.Failed;
        // Drilling has no method text; the fiducial and pocket steps reuse this empty value, so
        // they show no method line either.
        errorMessage = string.Empty;
        if (isProcessed)
        {
          openTransaction();
          algoResult = opDrilling.RunDrilling(ToolpathGroup.TgrDrill, out IList<int> removeIDs);
          commitOrAbort(algoResult, delegate (int thePhaseTechnology)
          {
            return thePhaseTechnology == 32 || thePhaseTechnology == 33 || thePhaseTechnology == 56;
          }, removeIDs);
        }
        insertInfo(reportWindow, opDrilling, TranslationController.tr("GR_DRILLING", this), isProcessed, algoResult, errorMessage, ref toolList, ToolpathGroup.TgrDrill);
        reportWindow.Refresh();

        isProcessed = myDialog.FiducialProcessOn;
        algoResult = AlgoResult.Failed;
        if (isProcessed)
        {
          openTransaction();
          // Same drilling operation as the previous step, run for the fiducial group with its own
          // transaction.
          algoResult = opDrilling.RunDrilling(ToolpathGroup.TgrFiducial, out IList<int> removeIDs);
          commitOrAbort(algoResult, delegate (int thePhaseTechnology)
          {
            return thePhaseTechnology == 1;
          }, removeIDs);
        }
        insertInfo(reportWindow, opDrilling, TranslationController.tr("GR_FIDUCIALS", this), isProcessed, algoResult, errorMessage, ref toolList, ToolpathGroup.TgrFiducial);
        reportWindow.Refresh();

        isProcessed = myDialog.PocketsProcessOn;
        algoResult = AlgoResult.Failed;
        if (isProcessed)
        {
          openTransaction();
          algoResult = opPocket.RunConversion(out IList<int> removeIDs);
          commitOrAbort(algoResult, delegate (int thePhaseTechnology)
          {
            // Pocket phases are those with technology 82 to 86 inclusive.
            return thePhaseTechnology >= 82 && thePhaseTechnology <= 86;
          }, removeIDs);
        }
        insertInfo(reportWindow, opPocket, TranslationController.tr("GR_POCKETS", this), isProcessed, algoResult, errorMessage, ref toolList, ToolpathGroup.TgrPocket);
        reportWindow.Refresh();

        // toolList is keyed by tool ID, so each tool appears once even if several steps use it.
        // For example, 3 tools give 4 lines: the header plus 3 indented names.
        if (toolList.Count > 0)
        {
          string[] listMsg = new string[toolList.Count + 1];
          listMsg[0] = TranslationController.tr("MSG_REQUIRED_TOOLS", this);
          int count = 1;
          foreach (string name in toolList.Values)
          {
            listMsg[count++] = FormReport.Message.Indent + name;
          }
          FormReport.Message msg = new FormReport.Message(MSG_TYPE.MSG_NORMAL, TranslationController.tr("GR_REQUIRED_TOOLS", this), listMsg);
          reportWindow.AddMessage(msg);
        }

        reportWindow.Refresh();

        // The abort status is cleared once all steps have run, whatever their results.
        UILogicController.InstanceRP.ProcessDatas.ClearAbortStaus();
        Application.UseWaitCursor = false;

        // If the user has not closed the report yet, Commit is deferred to onReportWindowClosed;
        // otherwise it happens immediately.
        if (reportWindow.Visible)
        {
          reportWindow.FormClosed += onReportWindowClosed;
        }
        else
        {
          Commit();
        }
      }
      else
      {
        Commit();
      }
    }

    /// <summary>
    /// default values
    /// </summary>
    private void setDefaultValues()
    {
      // Safe to call before a dialog is attached; it then does nothing.
      if (myDialog != null)
      {
        myDialog.ActiveInsulateMethode = (int)InsulateMode.Thin;
        myDialog.ActiveCountourMethode = (int)ContourRoutingModes.RoutingSides;
      }
    }

    /// <summary>
    /// Commits the operation when the report window is closed.
    /// </summary>
    private void onReportWindowClosed(object theSender, FormClosedEventArgs theArgs)
    {
      // The wait cursor is reset again here because the window can close before the steps finish
      // and reset it.
      Application.UseWaitCursor = false;
      Commit();
    }

    /// <summary>
    /// Inserts the infodata into report window.
    /// </summary>
    private void insertInfo(FormReport theDialog,
      OperationMillingBase theOperation,
      string theHeader,
      bool theProcessed,
      AlgoResult theResult,
      string theMethod,
      ref Dictionary<int, string> theToolList,
      ToolpathGroup theAlgoType)
    {
      // For a processed step the operation's own report messages are added on both success and
      // failure. The method line and tool collection happen only on Ok.
      if (theProcessed)
      {
        if (theResult == AlgoResult.Ok)
        {
          // An empty method text, as for drilling, fiducials and pockets, suppresses the method
          // line.
          if (!string.IsNullOrEmpty(theMethod))
          {
            theDialog.AddMessage(new FormReport.Message(MSG_TYPE.MSG_IMPORTANT, theHeader, theMethod));
          }
          getUsedTools(theOperation.ResultToolpathIDs, ref theToolList);
        }

        IList<FormReport.Message> msg = theOperation.GenerateReport(theResult, theAlgoType, theHeader);
        if (msg != null && msg.Count > 0)
        {
          foreach (FormReport.Message info in msg)
          {
            theDialog.AddMessage(info);
          }
        }
      }
      else
      {
        theDialog.AddMessage(new FormReport.Message(MSG_TYPE.MSG_IMPORTANT, theHeader, TranslationController.tr("MSG_NOT_PROCESSED", this)));
      }
    }
    /// <summary>
    /// Adds the tools of the given toolpaths to the tool list.
    /// </summary>
    private void getUsedTools(IList<int> theToolpathIDs, ref Dictionary<int, string> theToolList)
    {
      // A null or empty ID list adds nothing; toolpaths whose tool is BaseModel.InvalidID are
      // skipped.
      if (theToolpathIDs != null && theToolpathIDs.Count > 0)
      {
        IDocument document = UILogicController.Document;
        ToolpathModel toolpathModel = new ToolpathModel(document as OccDocument);
        int toolID;
        foreach (int theToolpathID in theToolpathIDs)
        {
          toolID = toolpathModel.GetTool(theToolpathID);
          if (toolID != BaseModel.InvalidID)
          {
            // Assigning by key means a tool already listed only has its name overwritten, not
            // duplicated.
            theToolList[toolID] = document.GetObjectName(toolID);
          }
        }
      }
    }

    /// <summary>
    /// Updates the insulation infos for the chosen method.
    /// </summary>
    private void onInsulateMethodeChanged(object theSender, IdEventArgs theArgs)
    {
      // The ID is passed to the insulation panel as an enum value before the texts are chosen; IDs
      // outside Thin to Full fall to the default branch and show the unknown-method text for both
      // title and info.
      myDialog.InsulationBaseDialog.InsulationMode = (InsulateMode)theArgs.ID;

      string titel, info;
      switch (theArgs.ID)
      {
        case (int)InsulateMode.Thin:
          titel = TranslationController.tr("MSG_TITEL_INSULATE_THIN", this);
          info = TranslationController.tr("MSG_INFO_INSULATE_THIN", this);
          break;
        case (int)InsulateMode.Normal:
          titel = TranslationController.tr("MSG_TITEL_INSULATE_NORMAL", this);
          info = TranslationController.tr("MSG_INFO_INSULATE_NORMAL", this);
          break;
        case (int)InsulateMode.Precise:
          titel = TranslationController.tr("MSG_TITEL_INSULATE_PRECISE", this);
          info = TranslationController.tr("MSG_INFO_INSULATE_PRECISE", this);
          break;
        case (int)InsulateMode.Full:
          titel = TranslationController.tr("MSG_TITEL_INSULATE_FULL", this);
          info = TranslationController.tr("MSG_INFO_INSULATE_FULL", this);
          break;
        default:
          titel = TranslationController.tr("MSG_UNKOWN_METHODE", this);
          info = TranslationController.tr("MSG_UNKOWN_METHODE", this);
          break;
      }

      myDialog.SetInsulateInfos(titel, info);
    }

    /// <summary>
    /// Updates the contour routing infos for the chosen method.
    /// </summary>
    private void onContourMethodeChanged(object theSender, IdEventArgs theArgs)
    {
      // The ID is passed to the contour panel as an enum value; IDs outside the six routing modes
      // (including Undefined) show the unknown-method text.
      myDialog.ContourRoutingBaseDialog.ContourRoutingMode = (ContourRoutingModes)theArgs.ID;

      string titel, info;
      switch (theArgs.ID)
      {
        case (int)ContourRoutingModes.RoutingFull:
          titel = TranslationController.tr("MSG_TITEL_ROUTING_FULL", this);
          info = TranslationController.tr("MSG_INFO_ROUTING_FULL", this);
          break;
        case (int)ContourRoutingModes.RoutingVerticalSides:
          titel = TranslationController.tr("MSG_TITEL_ROUTING_VERTICAL_SIDES", this);
          info = TranslationController.tr("MSG_INFO_ROUTING_VERTICAL_SIDES", this);
          break;
        case (int)ContourRoutingModes.RoutingHorizontalSides:
          titel = TranslationController.tr("MSG_TITEL_ROUTING_HORIZONTAL_SIDES", this);
          info = TranslationController.tr("MSG_INFO_ROUTING_HORIZONTAL_SIDES", this);
          break;
        case (int)ContourRoutingModes.RoutingCorners:
          titel = TranslationController.tr("MSG_TITEL_ROUTING_CORNER", this);
          info = TranslationController.tr("MSG_INFO_ROUTING_CORNER", this);
          break;
        case (int)ContourRoutingModes.RoutingSides:
          titel = TranslationController.tr("MSG_TITEL_ROUTING_EDGE", this);
          info = TranslationController.tr("MSG_INFO_ROUTING_EDGE", this);
          break;
        case (int)ContourRoutingModes.RoutingFixedDistance:
          titel = TranslationController.tr("MSG_TITEL_ROUTING_FIXED_DISTANCE", this);
          info = TranslationController.tr("MSG_INFO_ROUTING_FIXED_DISTANCE", this);
          break;
        default:
          titel = TranslationController.tr("MSG_UNKOWN_METHODE", this);
          info = TranslationController.tr("MSG_UNKOWN_METHODE", this);
          break;
      }

      myDialog.SetContourInfos(titel, info);
    }

    /// <summary>
    /// Lifecycle hooks are intentionally empty because startOperation does the whole job
    /// synchronously apart from the deferred Commit.
    /// </summary>
    protected override void stopOperation() { }

    protected override void suspendOperation() { }

    protected override void abortOperation() { }

    protected override void commitOperation() { }

    protected override void resumeOperation() { }

    /// <summary>
    /// Sets the dialog UI if the parameter is one.
    /// </summary>
    public void SetParameter(object theParameter)
    {
      // Parameters that are not an IFormTechDialog are ignored, leaving the current dialog in
      // place.
      if (theParameter is IFormTechDialog)
      {
        SetIForm((IFormTechDialog)theParameter);
      }
    }

    /// <summary>
    /// Returns true only for the other operation IDs 20, 30 and 31.
    /// </summary>
    public override bool IsValid(int theOtherOperationID)
    {
      return
        theOtherOperationID == 20 ||
        theOtherOperationID == 31 ||
        theOtherOperationID == 30;
    }

    /// <summary>
    /// Phase filter passed to commitOrAbort; each step supplies an anonymous delegate listing its
    /// phase technology numbers.
    /// </summary>
    private delegate Boolean IsPerformDefaultSorting(int thePhaseTechnology);

    #endregion

  }


}
