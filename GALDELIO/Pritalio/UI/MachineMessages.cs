/*
 * Shows the Pritalio machine's operator dialogs and status messages on top of the shared
 * CPro2DBase message handling. Most methods build a translated caption and text, choose buttons or
 * a button-to-label map, and pass them to the inherited showModal, returning or storing the
 * pressed button. The warm-up skip and abort handlers run the machine shutdown steps on a
 * background delegate, and callEndInvokeAction reports any exception from that work as a machine
 * message. During connection, a list form (myConnectMessages) shows one label per connection step,
 * and myConnectionSteps records the step type at the same position so a label can later be found
 * by type. ConnectionStarted must be set to true before ConnectMessages and SelectToolInClamp can
 * show progress.
 */
using GALDELIO.CPro2DBase.UI;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.UI;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.Machines.Common;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.StateControlling.Messages;

namespace GALDELIO.Pritalio.UI
{
  /// <summary>
  /// Class for the machine messages
  /// </summary>
  public class MachineMessages : CPro2DBase.UI.MachineMessages
  {
    /// <summary>
    /// Backing value of ConnectionStarted. While it is false, the VisibleChanged handler hides the
    /// list form again whenever something makes it visible.
    /// </summary>
    private bool myIsConnecting;
    /// <summary>
    /// True while the list form holds only the hourglass placeholder, or nothing at all after
    /// construction. The next ConnectMessages call removes that content before it adds the first
    /// real step.
    /// </summary>
    private bool myIsPreconnecting;
    /// <summary>
    /// List form that shows the connection progress; it is created once in iniConectionMessages and
    /// reused for every connection.
    /// </summary>
    private FormMachineMessageList myConnectMessages;
    /// <summary>
    /// Parallel to the controls in myConnectMessages: entry n is the step type of control n. Both
    /// are always cleared together so this index match holds. The placeholder label is never
    /// recorded, and for that reason it must be removed before the first step is added.
    /// </summary>
    private IList<CPro2DBase.Machines.Auxiliaries.Communication.TemporaryMessageEventArgs.Type> myConnectionSteps;

    /// <summary>
    /// Constructor
    /// </summary>
    public MachineMessages()
    {
      // Must run before any use of ConnectionStarted, ConnectMessages or SelectToolInClamp,
      // because all of them dereference the form and the step list created there.
      iniConectionMessages();

      // myWarmUpDialog is inherited from the base class. It is localized once here, so later
      // language changes reach it only through whatever the base does.
      myWarmUpDialog.LocalizeObject();
    }

    /// <summary>
    /// Retrieves, if the machine is equiped with a vacuum or a milling table.
    /// </summary>
    /// <returns>True if vacuum table is mounted</returns>
    protected override bool getIsVacuum()
    {
      // Reads the current setting through the controller singleton on every call instead of
      // caching it. A changed table setting therefore takes effect on the next query.
      return UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.PritalioSettings.IsVacuumTableMounted;
    }                                 //getIsVacuum

    /// <summary>
    /// common message and log info output for the requested Pritalio Information.
    /// </summary>
    /// <param name="theMessage">the type of this information.</param>
    public void ShowPritalioInfo(PritalioInfoCodes theMessage)
    {
      // Only two codes produce output. Any other PritalioInfoCodes value leaves the switch without
      // adding a message. The possible-dirt case goes to the machine message list, and the waiting
      // case goes to the user message list.
      switch (theMessage)
      {
        case PritalioInfoCodes.PossibleDirtPen:
          Core.UI.UILogicController.MessageController.AddMessage(
            Core.IContracts.MSG_TYPE.MACHINE_MESSAGE,
            TranslationController.tr(Global.eddZd7xLc(91926), this));
          break;
        case PritalioInfoCodes.WaitingForPen:
          Core.UI.UILogicController.MessageController.AddMessage(
            Core.IContracts.MSG_TYPE.USER_MESSAGE,
            TranslationController.tr(Global.eddZd7xLc(91970), this));
          break;
      }                               //switch theMessage
    }                                 //ShowPritalioInfo

    /// <summary>
    /// Ask for replacing broken tools or no valid tool.
    /// </summary>
    /// <param name="theToolNames">The to be replaced tools.</param>
    /// <returns>Yes or No</returns>
    public DialogResult AskToolLifeTimeGeneral(string theToolNames)
    {
      // The caption is fixed, and the detail text inserts the whole names string unchanged, so the
      // caller decides how several tool names are joined.
      var aString = TranslationController.tr(Global.eddZd7xLc(92040), this);
      var aDetailText = TranslationController.format(Global.eddZd7xLc(92082), this,
        new object[] {theToolNames});
      // Three buttons, Ok, Retry and Cancel, each with its own translated label. The result is
      // whatever base.showModal returns for the pressed button.
      var anOptions = new Dictionary<CProStdButton, string>(3);
      anOptions[CProStdButton.Ok] = TranslationController.tr(Global.eddZd7xLc(92146));
      anOptions[CProStdButton.Retry]  = TranslationController.tr(Global.eddZd7xLc(92176));

      anOptions[CProStdButton.Cancel] = TranslationController.tr(Global.eddZd7xLc(92200));

      // The dictionary overload lets every button carry a custom label, unlike the flag overload
      // used in the other tool-exchange dialogs.
      return base.showModal(aString, aDetailText, anOptions, MessageBoxIcon.Exclamation);
    } //AskToolLifeTimeGeneral

    /// <summary>
    /// ask to insert the replaced tool manually.
    /// </summary>
    /// <param name="theToolObject">tool object</param>
    /// <param name="theToolType">tool type</param>
    /// <param name="theToolID"> tool id</param>
    /// <returns>Ok or Retry</returns>
    public DialogResult AskManualToolExchange(
      ToolClass theToolObject, PritalioToolType theToolType, int theToolID)
    {
      // The method has three paths. A tool object whose type is a short milling tool gets a
      // three-button dialog. Any other tool object gets Ok/Cancel with its name. Without a tool
      // object, the name is built from the type or the ID.
      string aMessage;
      string aToolName;

      if (theToolObject != null)
      {
        aToolName = theToolObject.Name;

        // Only this branch offers Retry. Callers must therefore expect Retry as a possible result
        // only when a short milling tool object was passed.
        if (theToolObject.Type.IsShortMillingTool())
        {
          aMessage = TranslationController.format(Global.eddZd7xLc(92292), this,
            new object[] {aToolName});

          var anOptions = new Dictionary<CProStdButton, string>(3);
          anOptions[CProStdButton.Ok] = TranslationController.tr(Global.eddZd7xLc(92340));
          anOptions[CProStdButton.Retry] = TranslationController.tr(Global.eddZd7xLc(92356), this);
          anOptions[CProStdButton.Cancel] = TranslationController.tr(Global.eddZd7xLc(92394));

          return base.showModal(TranslationController.tr(Global.eddZd7xLc(92418), this), aMessage, anOptions, MessageBoxIcon.Asterisk);
        }

        // Non-short tools use a different text and caption key but the same Ok/Cancel button set
        // as the no-object path below.
        aMessage = TranslationController.format(Global.eddZd7xLc(92454), this,
          new object[] {aToolName});

        return showModal(TranslationController.tr(Global.eddZd7xLc(92488), this), aMessage,
          CProStdButton.Ok | CProStdButton.Cancel, MessageBoxIcon.Asterisk);
      }

      // Fallback naming: if the type is None, the numeric ID is shown, so ID 7 appears as "7".
      // Otherwise the enum name of theToolType is shown and theToolID is ignored.
      if (theToolType == PritalioToolType.None)
      {
        aToolName = theToolID.ToString();
      }
      else
      {
        aToolName = theToolType.ToString();
      }

      aMessage = TranslationController.format(Global.eddZd7xLc(92222), this,
        new object[] {aToolName});

      return showModal(TranslationController.tr(Global.eddZd7xLc(92256), this), aMessage,
        CProStdButton.Ok | CProStdButton.Cancel, MessageBoxIcon.Asterisk);
    } //AskManualToolExchange

    /// <summary>
    /// Message for removing the tool and replace it with another one.
    /// </summary>
    /// <param name="theToolObject">tool object</param>
    /// <param name="theToolType">tool type</param>
    /// <param name="isRemoveFirst">optional removal message with type</param>
    /// <returns>Ok or Cancel</returns>
    public DialogResult AskDispenserToolExchange(ToolClass theToolObject, PritalioToolType theToolType, bool isRemoveFirst)
    {
      string aMessage;
      // The name is computed before the null check. The null branch below does not use it, so in
      // practice it is always theToolObject.Name.
      var aToolName = theToolObject != null ? theToolObject.Name : theToolType.ToString();

      // Without a tool object, a fixed text without a tool name is shown, and isRemoveFirst has no
      // effect.
      if (theToolObject == null)
      {
        aMessage = TranslationController.tr(Global.eddZd7xLc(92524), this);

        return showModal(TranslationController.tr(Global.eddZd7xLc(92558), this),
          aMessage, CProStdButton.Ok | CProStdButton.Cancel, MessageBoxIcon.Asterisk);
      }

      // isRemoveFirst only selects between two format keys. Both insert the tool name, and both
      // dialogs offer Ok/Cancel.
      if (isRemoveFirst)
      {
        aMessage = TranslationController.format(Global.eddZd7xLc(92594), this, new object[] {aToolName});
      }
      else
      {
        aMessage = TranslationController.format(Global.eddZd7xLc(92646), this, new object[] {aToolName});
      }

      return showModal(TranslationController.tr(Global.eddZd7xLc(92696), this),
        aMessage, CProStdButton.Ok | CProStdButton.Cancel, MessageBoxIcon.Asterisk);
    } //AskDispenserToolExchange

    /// <summary>
    /// ask whether to insert a missing tool.
    /// </summary>
    /// <param name="theToolName">tool name</param>
    /// <returns>Yes or No</returns>
    public DialogResult ErrInsertMissingTool(string theToolName)
    {
      // The caption and the formatted text both come from fixed keys. Only the name is inserted,
      // and the Error icon marks this as blocking.
      var aQuestion = TranslationController.tr(Global.eddZd7xLc(92732), this);
      var aText = TranslationController.format(Global.eddZd7xLc(92784), this,
        new object[] {theToolName});
      // Two buttons with custom labels: Ok and Cancel.
      var options = new Dictionary<CProStdButton, string>(2);
      options[CProStdButton.Ok] = TranslationController.tr(Global.eddZd7xLc(92848), this);
      options[CProStdButton.Cancel] = TranslationController.tr(Global.eddZd7xLc(92896));

      return base.showModal(aQuestion, aText, options, MessageBoxIcon.Error);
    } //ErrInsertMissingTool

    /// <summary>
    /// ask whether to insert all missing tools.
    /// </summary>
    /// <param name="theToolNames">missing tool names</param>
    /// <returns>Yes or No</returns>
    public DialogResult WarnInsertMissingTools(string theToolNames)
    {
      // Same pattern as ErrInsertMissingTool, but for several tools: it adds a Retry button and
      // uses the Warning icon.
      var aString = TranslationController.tr(Global.eddZd7xLc(92918), this);
      var aText = TranslationController.format(Global.eddZd7xLc(92962), this,
        new object[] {theToolNames});
      var options = new Dictionary<CProStdButton, string>(3);
      options[CProStdButton.Ok] = TranslationController.tr(Global.eddZd7xLc(93030), this);
      options[CProStdButton.Retry] = TranslationController.tr(Global.eddZd7xLc(93078));
      options[CProStdButton.Cancel] = TranslationController.tr(Global.eddZd7xLc(93102));

      return base.showModal(aString, aText, options, MessageBoxIcon.Warning);
    } //WarnInsertMissingTools

    /// <summary>
    /// Imformation about lifetime of the tool
    /// </summary>
    /// <param name="theTool">tool object</param>
    /// <param name="theNextCycle">Next cycle processing (mm)</param>
    /// <param name="theActualCycle">Actual cycle processing (mm)</param>
    /// <returns>OK, yToolChange, Button_Cancel</returns>      
    public DialogResult MsgToolLifetimeEnded(
      ToolClass theTool,
      double theNextCycle,
      double theActualCycle)
    {
      // theTool must not be null, because its Name is read before anything else.
      var aErrorText = TranslationController.format(Global.eddZd7xLc(93124), this,
        new object[] {theTool.Name});
      string aMessage;
      // Up to 200 the next-cycle value is shown as given. Above that it is rounded up to whole
      // hundreds: 250 gives (250+99.999)/100 = 3.49999, truncated to 3, and 301 gives 4.00999,
      // truncated to 4. At exactly 300 the result is 3.99999, which truncates to 3.
      if (theNextCycle <= 200.0)
      {
        aMessage = TranslationController.format(Global.eddZd7xLc(93174), this,
          new object[] {theActualCycle, theNextCycle});
      }
      else
      {
        aMessage = TranslationController.format(Global.eddZd7xLc(93226), this,
          new object[] {theActualCycle, (int) ((theNextCycle + 99.999)/100.0)});
      } //else

      // The dialog offers Retry, Yes and Cancel with custom labels, and the caller reads the
      // result as one of these three.
      var options = new Dictionary<CProStdButton, string>(2);
      options[CProStdButton.Retry]  = TranslationController.tr(Global.eddZd7xLc(93290));
      options[CProStdButton.Yes]    = TranslationController.tr(Global.eddZd7xLc(93314));
      options[CProStdButton.Cancel] = TranslationController.tr(Global.eddZd7xLc(93340));
      return base.showModal(aErrorText, aMessage, options, MessageBoxIcon.Exclamation);
    } //MsgToolLifetimeEnded

    /// <summary>
    /// Event after pressing the skip warmup-button.
    /// </summary>
    /// <param name="theSender">calling object</param>
    /// <param name="theArgs">Event arguments</param>
    protected override void onSkipWarmUpClicked(object theSender, EventArgs theArgs)
    {
      // Nothing happens unless the operator confirms with OK. Cancel or closing the box returns at
      // once.
      if (CProMessageBox.ShowDialog(
            TranslationController.tr(Global.eddZd7xLc(93362), this),
            TranslationController.tr(Global.eddZd7xLc(93416), this),
            MessageBoxButtons.OKCancel,
            MessageBoxIcon.Warning) != DialogResult.OK)
      {
        return;
      }

      // Only a spindle warm-up is skipped here. If the spindle is not warming up, for example
      // during a laser warm-up, the click has no further effect.
      if (!UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.SpindleMotor.IsCurrentlyWarmingUp)
      {
        return;
      }

      // The shutdown runs as a delegate on a pool thread so the UI stays responsive. It requests
      // the skip, waits for the warm-up to stop, then raises the pen, moves Z to 0 and switches
      // the spindle off.
      Action anAction = () =>
      {
        UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.SpindleMotor.SkipWarmUp();

        var aTime = DateTime.Now;

        // Polls every 100 ms, so at most about 300 times, and ends early once the spindle reports
        // that it is no longer warming up. The shutdown steps below run even if 30 seconds pass
        // while it is still warming up.
        while (UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.SpindleMotor.IsCurrentlyWarmingUp &&
               (DateTime.Now - aTime).TotalSeconds < (30))
        {
          Application.DoEvents();
          Thread.Sleep(100);
        }

        var aPritalio = UILogicController.InstanceRP.MachineControllerPritalio.Pritalio;

        // The pen is raised before Z moves to 0, and the spindle is switched off only after both.
        aPritalio.Pen.SetPenState(PenState.Up);
        aPritalio.ZAxis.MoveAbsZ(0);
        aPritalio.SpindleMotor.SwitchOff(true, true);
      };

      // The action itself is passed as the async state. This lets callEndInvokeAction call
      // EndInvoke on the same delegate and surface its exceptions.
      anAction.BeginInvoke(callEndInvokeAction, anAction);
    }
    //OnSkipWarmUpButtonClicked

    /// <summary>
    /// Event after pressing the abort warmup-button.
    /// </summary>
    /// <param name="theSender">calling object</param>
    /// <param name="theArgs">Event arguments</param>
    protected override void onAbortWarmUpClicked(object theSender, EventArgs theArgs)
    {
      // A running spindle warm-up takes priority. The laser path below is reached only when the
      // spindle is not warming up.
      if (UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.SpindleMotor.IsCurrentlyWarmingUp)
      {
        // It aborts the spindle warm-up and the running processing, waits up to 30 s in 100 ms
        // steps, then does the same pen, Z and spindle shutdown as the skip handler.
        Action aStopAction = () =>
        {
          UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.SpindleMotor.AbortWarmUp();

          // AbortProcessing is marshalled onto the main frame's thread, because this lambda runs
          // on a pool thread.
          ThreadSafeAccess.InvokeIfRequired((Control)Core.UI.UILogicController.MainFrame,
            () => UILogicController.InstanceRP.MachineControllerPritalio.AbortProcessing());

          var aTime = DateTime.Now;

          while (UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.SpindleMotor.IsCurrentlyWarmingUp &&
                 (DateTime.Now - aTime).TotalSeconds < (30))
          {
            Application.DoEvents();
            Thread.Sleep(100);
          }

          var aPritalio = UILogicController.InstanceRP.MachineControllerPritalio.Pritalio;

          aPritalio.Pen.SetPenState(PenState.Up);
          aPritalio.ZAxis.MoveAbsZ(0);
          aPritalio.SpindleMotor.SwitchOff(true, true);
        };

        aStopAction.BeginInvoke(callEndInvokeAction, aStopAction);

        // Returning here keeps a single click from also aborting a laser warm-up.
        return;
      }

      // A laser warm-up that is already finished has nothing to abort, so the click is ignored.
      if (UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.PritalioLaser.WarmUpIsReady)
      {
        return;
      }

      // The laser path only aborts the laser warm-up and the processing. It does not touch the
      // pen, the Z axis or the spindle.
      Action aLaserAction = () =>
      {
        UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.PritalioLaser.AbortWarmUp();

        ThreadSafeAccess.InvokeIfRequired((Control)Core.UI.UILogicController.MainFrame,
          () => UILogicController.InstanceRP.MachineControllerPritalio.AbortProcessing());

        var aTime = DateTime.Now;

        // A fixed one-second wait in 100 ms steps, independent of the laser state.
        while ((DateTime.Now - aTime).TotalSeconds < (1))
        {
          Application.DoEvents();
          Thread.Sleep(100);
        }
      };

      aLaserAction.BeginInvoke(callEndInvokeAction, aLaserAction);
    }
    //OnAbortWarmUpButtonClicked

    /// <summary>
    /// The event, when the invoke-call must end
    /// </summary>
    /// <param name="theAsyncResult">thread-result</param>
    void callEndInvokeAction(IAsyncResult theAsyncResult)
    {
      try
      {
        // AsyncState is the delegate that was passed as state to BeginInvoke. If the state is not
        // an Action, the method returns without calling EndInvoke.
        var anAction = theAsyncResult.AsyncState as Action;

        if (anAction==null)
        {
          return;
        }

        // EndInvoke rethrows any exception raised inside the background action, so the catch below
        // receives it.
        anAction.EndInvoke(theAsyncResult);
      }
      catch (Exception anException)
      {
        // Exceptions from the background action end here and are reported to the operator as a
        // machine message on the main frame's thread.
        ThreadSafeAccess.InvokeIfRequired((Control)Core.UI.UILogicController.MainFrame,
          () => Core.UI.UILogicController.MessageController.AddMessage(
            Core.IContracts.MSG_TYPE.MACHINE_MESSAGE, anException.Message));
      } //catch
    } //callEndInvokeAction

    /// <summary>
    /// Setting it to false hides the list form. Setting it to true resets the form and step list,
    /// shows one hourglass placeholder and marks it for removal by the next ConnectMessages call.
    /// The getter is read by the visibility handler and by SelectToolInClamp.
    /// </summary>
    internal bool ConnectionStarted
    {
      set
      {
        myIsConnecting = value;

        // The flag is stored before Hide so the VisibleChanged handler already sees the connection
        // as ended.
        if (!value)
        {
          myConnectMessages.Hide();

          return;
        }

        // Steps and controls are cleared together to keep index n of both lists referring to the
        // same step.
        myConnectionSteps.Clear();
        myConnectMessages.ClearControls();

        var aText = TranslationController.tr(Global.eddZd7xLc(93466), this);
        var aLabel = new CProLabel();

        aLabel.AutoSize = false;
        aLabel.TextAlign = ContentAlignment.MiddleLeft;
        aLabel.ImageAlign = ContentAlignment.MiddleLeft;
        aLabel.Image = Core.UI.Common.CoreResources.Pictures.HourGlass_16;
        // PadRight(6) makes the prefix at least six characters wide. Step labels use the same
        // padding, so their texts start in the same column.
        aLabel.Text = Global.eddZd7xLc(93508).PadRight(6) + aText;

        myConnectMessages.AddControl(aLabel);

        // The placeholder is not added to myConnectionSteps. It must therefore be dropped before
        // real steps arrive, or every looked-up index would point one control too early.
        myIsPreconnecting = true;

        // Update paints the form at once instead of waiting for the message loop, which the
        // connection code may keep busy.
        myConnectMessages.Show();
        myConnectMessages.Update();
      }

      get
      {
        return myIsConnecting;
      }
    }

    /// <summary>
    /// A Processing status appends a new hourglass label and records its type. Any other status
    /// looks up the existing label by type and changes only its icon: Ok gives the ok image and
    /// Warning gives the error icon. Other statuses change nothing.
    /// </summary>
    internal void ConnectMessages(TemporaryMessageEventArgs.Type theMessage, TemporaryMessageEventArgs.Status theStatus)
    {
      // The first call after ConnectionStarted or construction removes the placeholder and resets
      // the preconnecting mark.
      if (myIsPreconnecting)
      {
        myConnectionSteps.Clear();
        myConnectMessages.ClearControls();
        myIsPreconnecting = false;
      }

      // Pumps pending window messages so earlier label changes get painted before this step is
      // handled.
      Application.DoEvents();

      if (theStatus == TemporaryMessageEventArgs.Status.Processing)
      {
        // Default text built from the enum name. The switch replaces it for the listed step types,
        // so an unlisted type still shows up, named by its enum value.
        var aText = TranslationController.format(Global.eddZd7xLc(93514), this,
          new object[] {theMessage.ToString()});

        switch (theMessage)
        {
          case TemporaryMessageEventArgs.Type.StartConnect:
            aText = TranslationController.tr(Global.eddZd7xLc(93548), this);

            break;

          case TemporaryMessageEventArgs.Type.SendVersion:
            aText = TranslationController.tr(Global.eddZd7xLc(93586), this);

            break;

          case TemporaryMessageEventArgs.Type.PenDown:
            aText = TranslationController.tr(Global.eddZd7xLc(93648), this);

            break;

          case TemporaryMessageEventArgs.Type.MachineType:
            aText = TranslationController.tr(Global.eddZd7xLc(93690), this);

            break;

          case TemporaryMessageEventArgs.Type.PenUp:
            aText = TranslationController.tr(Global.eddZd7xLc(93730), this);

            break;

          case TemporaryMessageEventArgs.Type.MachineSettingsParametersVersion:
            aText = TranslationController.tr(Global.eddZd7xLc(93766), this);

            break;

          case TemporaryMessageEventArgs.Type.MachinePath:
            aText = TranslationController.tr(Global.eddZd7xLc(93820), this);

            break;

          case TemporaryMessageEventArgs.Type.MachineDimension:
            aText = TranslationController.tr(Global.eddZd7xLc(93882), this);

            break;

          case TemporaryMessageEventArgs.Type.MachineSerialNumber:
            aText = TranslationController.tr(Global.eddZd7xLc(93916), this);

            break;

          case TemporaryMessageEventArgs.Type.MachineVersion:
            aText = TranslationController.tr(Global.eddZd7xLc(93948), this);

            break;

          case TemporaryMessageEventArgs.Type.MachineSettingsApplicationVersion:
            aText = TranslationController.tr(Global.eddZd7xLc(94000), this);

            break;

          case TemporaryMessageEventArgs.Type.PritalioState:
            aText = TranslationController.tr(Global.eddZd7xLc(94054), this);

            break;
        } //switch

        var aMessage = new CProLabel();

        aMessage.AutoSize = false;
        aMessage.TextAlign = ContentAlignment.MiddleLeft;
        aMessage.ImageAlign = ContentAlignment.MiddleLeft;
        aMessage.Image = Core.UI.Common.CoreResources.Pictures.HourGlass_16;
        aMessage.Text = Global.eddZd7xLc(94092).PadRight(6) + aText;

        // The label is added before its type is recorded, so after this the step list and the
        // controls again have the same count.
        myConnectMessages.AddControl(aMessage);
        myConnectionSteps.Add(theMessage);

        Application.DoEvents();
        (Core.UI.UILogicController.MainFrame as FormMainFrame).Refresh();

        return;
      }

      // getIndexByType returns the last position of this type, or -1 when the type was never
      // recorded.
      var anIndex = getIndexByType(theMessage);
      var aLabel = myConnectMessages.GetControl(anIndex) as CProLabel;

      // An Ok for a step with no label found first goes through the Processing branch to add a
      // label, and then the lookup is repeated with the index computed above.
      if (aLabel == null && theStatus == TemporaryMessageEventArgs.Status.Ok)
      {
        ConnectMessages(theMessage, TemporaryMessageEventArgs.Status.Processing);
        aLabel = myConnectMessages.GetControl(anIndex) as CProLabel;
      }

      // Any status other than Ok for a step without a label is dropped silently.
      if (aLabel == null)
      {
        return;
      }

      if (theStatus == TemporaryMessageEventArgs.Status.Ok)
      {
        aLabel.Image = Core.UI.Common.CoreResources.Pictures.Messages_ShowOkMessages;
      }

      if (theStatus == TemporaryMessageEventArgs.Status.Warning)
      {
        // The error icon resource is an Icon, so it is converted to a 16x16 bitmap to match the
        // other label images.
        aLabel.Image = new Icon(Core.UI.Common.CoreResources.Icons.Messages_ShowErrorMessages, 16, 16).ToBitmap();
      }
    }

    /// <summary>
    /// While a connection is shown, the tool choice is embedded in the progress list instead of
    /// opening a separate modal dialog. Otherwise SelectToolInClampDialog is used.
    /// </summary>
    public string SelectToolInClamp(string aActiveTool, string[] theToolList)
    {
      if (ConnectionStarted)
      {
        var aDialog = new CPro2DBase.UI.ControlSpinLabelGroup();

        aDialog.Text = string.Empty;
        aDialog.InfoText = TranslationController.tr(Global.eddZd7xLc(94098), this);
        aDialog.SpinBoxTextList = theToolList;
        aDialog.SpinBoxSelected = aActiveTool;

        myConnectMessages.AddControl(aDialog);

        // The selection is read only after WaitOnButton returns, so this call does not return
        // before that.
        aDialog.WaitOnButton();

        myConnectMessages.Refresh();
        // Recording a Dialog entry keeps myConnectionSteps aligned with the controls, so labels
        // for later steps are still found at the right index.
        myConnectionSteps.Add(TemporaryMessageEventArgs.Type.Dialog);

        return aDialog.SpinBoxSelected;
      }

      return SelectToolInClampDialog(aActiveTool, theToolList);
    }

    /// <summary>
    /// ask for the to be fixed toolin the clamp
    /// </summary>
    /// <returns>the selected tool</returns>
    public string SelectToolInClampDialog(string theActiveTool, string [] theToolList)
    {
      // A modal spin box with only an Ok button, owned by the main frame. The current spin box
      // selection is returned however the dialog is closed.
      var aDialog = new CProSpinBoxDialog();

      aDialog.InfoText = TranslationController.tr(Global.eddZd7xLc(94140), this);
      aDialog.UpdateButtons(CProStdButton.Ok);
      aDialog.SpinBoxTextList = theToolList;
      aDialog.SpinBoxSelected = theActiveTool;
      aDialog.ShowDialog(Core.UI.UILogicController.MainFrame as FormMainFrame);

      return aDialog.SpinBoxSelected;
    }

    /// <summary>
    /// Linear scan that overwrites the result on every match, so duplicates yield the last one. For
    /// example, steps [StartConnect, PenDown, PenUp, PenDown] with PenDown give 3. An empty list or
    /// an absent type gives -1.
    /// </summary>
    private int getIndexByType(TemporaryMessageEventArgs.Type theType)
    {
      var anIndex = -1;
      var anInt = 0;

      foreach (var aType in myConnectionSteps)
      {
        if (aType == theType)
        {
          anIndex = anInt;
        }

        anInt++;
      }

      return anIndex;
    }

    private void iniConectionMessages()
    {
      // Created once per MachineMessages instance and reused for every connection attempt.
      myConnectMessages = new FormMachineMessageList();
      myConnectMessages.LocKey = Global.eddZd7xLc(94182);

      myConnectionSteps = new List<TemporaryMessageEventArgs.Type>();

      myIsConnecting    = false;
      // Starting as preconnecting makes the first ConnectMessages call clear the list, even if
      // ConnectionStarted was never set to true.
      myIsPreconnecting = true;

      // The handler enforces that the list form is visible only while a connection is running.
      myConnectMessages.VisibleChanged += onConnectMessagesVisibleChanged;
    }

    private void onConnectMessagesVisibleChanged(object theSender, EventArgs theArgs)
    {
      // While connecting, any visibility change is allowed.
      if (ConnectionStarted)
      {
        return;
      }

      // Hiding here raises VisibleChanged again, but Visible is then false, so the second call
      // does nothing.
      if (myConnectMessages.Visible)
      {
        myConnectMessages.Hide();
      }
    }

    /// <summary>
    /// message box. Temporary implemented for machine messages in fault monitor
    /// </summary>
    /// <param name="theType">the event type</param>
    /// <param name="theButtons">buttons</param>
    /// <returns>Ok is standard</returns>
    public DialogResult MachineMessage(MessageEventType theType, MessageBoxButtons theButtons)
    {
      // Starts with a generic caption and a text that carries the enum name, the caller's buttons,
      // and the exclamation icon. The switch replaces these for known types, and some cases switch
      // to the Hand or Asterisk icon.
      var aCaption = TranslationController.tr(Global.eddZd7xLc(94226), this);
      var aMessage = TranslationController.format(Global.eddZd7xLc(94260), this,
                       new object[] {theType.ToString()});
      var aButton = getCProStdButtons(theButtons);
      var anIcon = MessageBoxIcon.Exclamation;
      // The current cover monitoring state is saved so it can be restored after the dialog. The
      // second variable is the state applied while the dialog is open.
      var aCoverMonitoring = UILogicController.InstanceRP.MachineControllerPritalio.CoverMonitoring;
      var aCoverMonitoringDuringMessage = aCoverMonitoring;

      switch (theType)
      {
        case MessageEventType.LaserControllerProblem:
          aCaption = TranslationController.tr(Global.eddZd7xLc(94300), this);
          aMessage = TranslationController.tr(Global.eddZd7xLc(94346), this);

          break;

        case MessageEventType.LaserInternalError:
          aCaption = TranslationController.tr(Global.eddZd7xLc(94412), this);
          aMessage = TranslationController.tr(Global.eddZd7xLc(94474), this);

          break;

        case MessageEventType.ErrorLightSensor:
          aCaption = TranslationController.tr(Global.eddZd7xLc(94548), this);
          aMessage = TranslationController.tr(Global.eddZd7xLc(94598), this);

          break;

        case MessageEventType.prepTimeToLongLaser:
          aCaption = TranslationController.tr(Global.eddZd7xLc(94682), this);
          aMessage = TranslationController.tr(Global.eddZd7xLc(94730), this);

          break;

        case MessageEventType.ErrorResetHeadcontrollerFailed:
          aCaption = TranslationController.tr(Global.eddZd7xLc(94806), this);
          aMessage = TranslationController.tr(Global.eddZd7xLc(94858), this);

          break;

        case MessageEventType.SuctionError:
          aCaption = TranslationController.tr(Global.eddZd7xLc(94920), this);
          aMessage = TranslationController.tr(Global.eddZd7xLc(94972), this);

          break;

        case MessageEventType.DustTrapIndication:
          aCaption = TranslationController.tr(Global.eddZd7xLc(95036), this);
          aMessage = TranslationController.tr(Global.eddZd7xLc(95108), this);

          break;

        case MessageEventType.ErrorPenNotFound:
          aCaption = TranslationController.tr(Global.eddZd7xLc(95198), this);
          aMessage = TranslationController.tr(Global.eddZd7xLc(95270), this);

          break;

        case MessageEventType.T1TooShort:
          aCaption = TranslationController.tr(Global.eddZd7xLc(95378), this);
          aMessage = TranslationController.tr(Global.eddZd7xLc(95450), this);

          break;

        case MessageEventType.T1TooLong:
          aCaption = TranslationController.tr(Global.eddZd7xLc(95540), this);
          aMessage = TranslationController.tr(Global.eddZd7xLc(95612), this);

          break;

        case MessageEventType.SuctionUnitCommunicationFailed:
          aCaption = TranslationController.tr(Global.eddZd7xLc(95706), this);
          aMessage = TranslationController.tr(Global.eddZd7xLc(95778), this);
          anIcon = MessageBoxIcon.Hand;

          break;

        case MessageEventType.ProceedErrorAfterSuctionReset:
          aCaption = TranslationController.tr(Global.eddZd7xLc(95870), this);
          aMessage = TranslationController.tr(Global.eddZd7xLc(95942), this);
          anIcon = MessageBoxIcon.Hand;

          break;

        case MessageEventType.Q0Q1Q5Error:
          aCaption = TranslationController.tr(Global.eddZd7xLc(96036), this);
          aMessage = TranslationController.tr(Global.eddZd7xLc(96108), this);
          anIcon = MessageBoxIcon.Hand;

          break;

        case MessageEventType.CoolingLiquidSchematicFailure:
          // Only this case turns cover monitoring off while the dialog is open. Every other shown
          // message keeps the state it found.
          aCoverMonitoringDuringMessage = false;
          aCaption = TranslationController.tr(Global.eddZd7xLc(96198), this);
          aMessage = TranslationController.tr(Global.eddZd7xLc(96270), this);

          break;

        case MessageEventType.Q3ErrorDetailed:
          aCaption = TranslationController.tr(Global.eddZd7xLc(96372), this);
          aMessage = TranslationController.tr(Global.eddZd7xLc(96428), this);

          break;

        case MessageEventType.Q9Error:
          aCaption = TranslationController.tr(Global.eddZd7xLc(96492), this);
          aMessage = TranslationController.tr(Global.eddZd7xLc(96548), this);

          break;

        case MessageEventType.Q1Q9Error:
          aCaption = TranslationController.tr(Global.eddZd7xLc(96662), this);
          aMessage = TranslationController.tr(Global.eddZd7xLc(96604), this);

          break;

        case MessageEventType.Q1Q2Q5Error:
          aCaption = TranslationController.tr(Global.eddZd7xLc(96718), this);
          aMessage = TranslationController.tr(Global.eddZd7xLc(96756), this);
          anIcon = MessageBoxIcon.Hand;

          break;

        case MessageEventType.cpRegisterFailed:
          aCaption = TranslationController.tr(Global.eddZd7xLc(96888), this);
          aMessage = TranslationController.tr(Global.eddZd7xLc(96808), this);

          break;

        case MessageEventType.DioWordToLessCheck:
          // This type returns OK at once: no dialog is shown and cover monitoring is not touched.
          return DialogResult.OK;

        case MessageEventType.LaserWinLockTimeOut:
          aCaption = TranslationController.tr(Global.eddZd7xLc(96938), this);
          aMessage = TranslationController.tr(Global.eddZd7xLc(96982), this);
          anIcon = MessageBoxIcon.Hand;

          break;

        case MessageEventType.LaserParameterLost:
          aCaption = TranslationController.tr(Global.eddZd7xLc(97040), this);
          aMessage = TranslationController.tr(Global.eddZd7xLc(97084), this);

          break;

        case MessageEventType.LaserStartProcessTimeOut:
          aCaption = TranslationController.tr(Global.eddZd7xLc(97146), this);
          aMessage = TranslationController.tr(Global.eddZd7xLc(97190), this);

          break;

        case MessageEventType.UnknownErrorME372:
          aCaption = TranslationController.tr(Global.eddZd7xLc(97254), this);
          aMessage = TranslationController.tr(Global.eddZd7xLc(97326), this);

          break;

        case MessageEventType.FocusTipBroken:
          aCaption = TranslationController.tr(Global.eddZd7xLc(97394), this);
          aMessage = TranslationController.tr(Global.eddZd7xLc(97452), this);

          break;

        case MessageEventType.Q4Error:
          aCaption = TranslationController.tr(Global.eddZd7xLc(97506), this);
          aMessage = TranslationController.tr(Global.eddZd7xLc(97540), this);

          break;

        case MessageEventType.Q7Error:
          aCaption = TranslationController.tr(Global.eddZd7xLc(97570), this);
          aMessage = TranslationController.tr(Global.eddZd7xLc(97624), this);
          anIcon = MessageBoxIcon.Hand;

          break;

        case MessageEventType.T2TooShortLaser:
          aCaption = TranslationController.tr(Global.eddZd7xLc(97674), this);
          aMessage = TranslationController.tr(Global.eddZd7xLc(97730), this);
          anIcon = MessageBoxIcon.Asterisk;

          break;

        case MessageEventType.TubeOverHeatedStop:
          aCaption = TranslationController.tr(Global.eddZd7xLc(97782), this);
          aMessage = TranslationController.tr(Global.eddZd7xLc(97840), this);
          anIcon = MessageBoxIcon.Exclamation;

          break;

        case MessageEventType.FocusHeadCalibrationEnded:
          aCaption = TranslationController.tr(Global.eddZd7xLc(97894), this);
          aMessage = TranslationController.tr(Global.eddZd7xLc(97956), this);
          anIcon = MessageBoxIcon.Hand;

          break;

        // Unlisted types keep the generic text with their enum name, but the button set is forced
        // to Ok, whatever the caller asked for.
        default:
          aButton = CProStdButton.Ok;

          break;
      } //switch theType

      // Applied just before the modal dialog and restored from the saved value right after it
      // returns.
      UILogicController.InstanceRP.MachineControllerPritalio.CoverMonitoring = aCoverMonitoringDuringMessage;

      var aResult = showModal(aCaption, aMessage, aButton, anIcon);

      UILogicController.InstanceRP.MachineControllerPritalio.CoverMonitoring = aCoverMonitoring;

      return aResult;
    }                                 //MachineMessage

    /// <summary>
    /// The error messages, with datarecieve from the pritalio
    /// </summary>
    /// <param name="theArgs">the datarecieve for the error messages</param>
    internal void MachineMessageWithData(MessageWithDataArgs theArgs)
    {
      // The result is written to theArgs.MessageResult instead of being returned.
      // Laser_External_Err may return early without a dialog, which leaves MessageResult as the
      // caller set it.
      var aErrorText = TranslationController.tr(Global.eddZd7xLc(98014), this);
      var aMessage = TranslationController.format(Global.eddZd7xLc(98048), this,
        new object[] {theArgs.MessageType.ToString()});
      var aButton = getCProStdButtons(theArgs.ButtonTypes);
      var aParameters = theArgs.Parameters;

      switch (theArgs.MessageType)
      {
        case MessageWithDataType.SkipWarmUp:
        {
          // With at least one parameter, the first one is inserted into the formatted text.
          // Otherwise a fixed text is used.
          if (aParameters != null && aParameters.Length >= 1)
          {
            aMessage = TranslationController.format(Global.eddZd7xLc(98126), this,
              new object[] {aParameters[0]});
          }
          else
          {
            aMessage = TranslationController.tr(Global.eddZd7xLc(98088), this);
          }

          aErrorText = TranslationController.tr(Global.eddZd7xLc(98176), this);

          break;
        }

        case MessageWithDataType.ProcessFiducialSearch:
        {
          aErrorText = TranslationController.tr(Global.eddZd7xLc(98230), this);
          aMessage = TranslationController.tr(Global.eddZd7xLc(98284), this);

          // Only entries that are FiducialSearchResult instances are collected. Nulls and other
          // types are skipped, because is returns false for them.
          var aList = new List<FiducialSearchResult>();

          if (aParameters != null)
          {
            for (var i = 0; i < aParameters.Length; i++)
            {
              if (aParameters[i] is FiducialSearchResult)
              {
                aList.Add(aParameters[i] as FiducialSearchResult);
              }
            }
          }

          if (aList.Count > 0)
          {
            aMessage = TranslationController.format(Global.eddZd7xLc(98328), this,
              new object[] {aList.Count, Environment.NewLine});

            for (var i = 0; i < aList.Count; i++)
              aMessage += TranslationController.format(Global.eddZd7xLc(98370), this,
                new object[]
                {
                  i, aList[i].PosX, aList[i].PosY, aList[i].Diameter_mm, aList[i].Angle, aList[i].Scale,
                  aList[i].Score, aList[i].Time, Environment.NewLine
                });
          }

          break;
        }

        case MessageWithDataType.MaterialTable:
        {
          aErrorText = TranslationController.tr(Global.eddZd7xLc(98416), this);

          // The first parameter must be a LineFinderResult. Otherwise a fixed text replaces the
          // details.
          if (aParameters == null || aParameters.Length < 1 || !(aParameters[0] is LineFinderResult))
          {
            aMessage = TranslationController.tr(Global.eddZd7xLc(98464), this);

            break;
          }

          var aResult = aParameters[0] as LineFinderResult;

          // An unsuccessful search, or one with no lines, shows a failure text instead of a line
          // list.
          if (!aResult.Succesfull || aResult.Lines == null || aResult.Lines.Count < 1)
          {
            aMessage = TranslationController.tr(Global.eddZd7xLc(98502), this);

            break;
          }

          // A single line gets a fixed text. Two or more lines report the measured distance.
          // Either way, each line's index, radius and angle follow.
          if (aResult.Lines.Count == 1)
          {
            aMessage = TranslationController.tr(Global.eddZd7xLc(98538), this);
          }
          else
          {
            aMessage = TranslationController.format(Global.eddZd7xLc(98590), this,
              new object[] {aResult.MeasuredDistance_mm, Environment.NewLine});
          }

          aMessage += Environment.NewLine;

          for (var i = 0; i < aResult.Lines.Count; i++)
            aMessage += TranslationController.format(Global.eddZd7xLc(98626), this,
              new object[] {aResult.Lines[i].Index, aResult.Lines[i].Radius, aResult.Lines[i].Angle, Environment.NewLine});

          break;
        }

        case MessageWithDataType.DispenserMaxIDError:
        {
          aErrorText = TranslationController.tr(Global.eddZd7xLc(98658), this);
          aMessage = TranslationController.tr(Global.eddZd7xLc(98704), this);

          // Details are added only when the first two parameters exist and are non-null.
          // Formatting errors are swallowed, so the base text is still shown.
          if (aParameters != null && aParameters.Length > 1 && aParameters[0] != null && aParameters[1] != null)
          {
            try
            {
              var aDetails = Environment.NewLine + TranslationController.format(Global.eddZd7xLc(98746), this,
                               new object[] {aParameters[0], aParameters[1]});
              aMessage += aDetails;
            }
            catch
            {
            }
          }

          break;
        }

        case MessageWithDataType.Laser_ECError:
        {
          aErrorText = TranslationController.tr(Global.eddZd7xLc(98802), this);

          // The code stays 0 unless the first parameter is a boxed int, so a long or string value
          // shows 0.
          var anErrorCode = 0;

          if (aParameters != null && aParameters.Length > 0 && aParameters[0] is int)
          {
            anErrorCode = (int) aParameters[0];
          }

          aMessage = TranslationController.format(Global.eddZd7xLc(98846), this,
            new object[] {anErrorCode});

          break;
        }

        case MessageWithDataType.Laser_External_Err:
        {
          aErrorText = TranslationController.tr(Global.eddZd7xLc(98894), this);
          aMessage = TranslationController.tr(Global.eddZd7xLc(98942), this);

          // If the wizard is trying to connect, the dialog is suppressed unless the parameter
          // holds at least one connection entry. An empty dictionary keeps the suppression.
          var aWizardTrysToConnect = Wizard.OperationECWizard.WizardTrysToConnect;

          if (aParameters != null && aParameters.Length > 0 &&
              aParameters[0] is Dictionary<ConnectionDescription.Immutable, PritalioTypes>)
          {
            var aConnections = (Dictionary<ConnectionDescription.Immutable, PritalioTypes>) aParameters[0];

            foreach (var aPair in aConnections)
            {
              aMessage += Environment.NewLine;

              var aConnection = aPair.Key.TypeOfConnection.ToString();

              // A negative PortId omits the port suffix. Otherwise the port is shown one-based, so
              // PortId 0 appears as 1.
              if (aPair.Key.PortId >= 0)
              {
                aConnection = aConnection + Global.eddZd7xLc(98986) + (aPair.Key.PortId + 1).ToString();
              }

              aMessage += TranslationController.format(Global.eddZd7xLc(98992), this,
                new object[] {aPair.Value, aConnection});
              aWizardTrysToConnect = false;
            }
          }

          if (aWizardTrysToConnect)
          {
            return;
          }

          break;
        }

        case MessageWithDataType.NoFiducialFound:
        {
          aErrorText = TranslationController.tr(Global.eddZd7xLc(99064), this);

          // The same pattern appears in the next four cases: the first parameter is used only if
          // it is a string, and otherwise an empty string is inserted into the text.
          var aText = string.Empty;

          if (aParameters != null && aParameters.Length > 0 && aParameters[0] is string)
          {
            aText = aParameters[0] as string;
          }

          aMessage = TranslationController.format(Global.eddZd7xLc(99126), this, new object[] {aText});

          break;
        }

        case MessageWithDataType.WrongQuerry:
        {
          aErrorText = TranslationController.tr(Global.eddZd7xLc(99192), this);

          var aText = string.Empty;

          if (aParameters != null && aParameters.Length > 0 && aParameters[0] is string)
          {
            aText = aParameters[0] as string;
          }

          aMessage = TranslationController.format(Global.eddZd7xLc(99254), this, new object[] {aText});

          break;
        }

        case MessageWithDataType.error:
        {
          aErrorText = TranslationController.tr(Global.eddZd7xLc(99332), this);

          var aText = string.Empty;

          if (aParameters != null && aParameters.Length > 0 && aParameters[0] is string)
          {
            aText = aParameters[0] as string;
          }

          aMessage = TranslationController.format(Global.eddZd7xLc(99394), this, new object[] {aText});

          break;
        }

        case MessageWithDataType.NoSuchAction:
        {
          aErrorText = TranslationController.tr(Global.eddZd7xLc(99476), this);

          var aText = string.Empty;

          if (aParameters != null && aParameters.Length > 0 && aParameters[0] is string)
          {
            aText = aParameters[0] as string;
          }

          aMessage = TranslationController.format(Global.eddZd7xLc(99538), this, new object[] {aText});

          break;
        }

        default:
        {
          // Unknown types keep the generic text naming the type, and the button set is forced to
          // Ok.
          aButton = CProStdButton.Ok;

          break;
        }
      }                               //switch MessageType

      // All cases that do not return early use the exclamation icon, whatever the message type.
      theArgs.MessageResult = showModal(aErrorText, aMessage, aButton, MessageBoxIcon.Exclamation);
    }                                 //MachineMessageWithData

    /// <summary>
    /// The error messages, with datarecieve from the pritalio and return
    /// </summary>
    /// <param name="theArgs">the datarecieve for the error messages</param>
    internal void MachineMessageWithDataAndReturn(MessageWithReturnValuesArgs theArgs)
    {
      // The generic caption and text are used only by the default case. The combo box dialog is
      // created up front but shown only by the three combo cases.
      var aCaption = TranslationController.tr(Global.eddZd7xLc(99610), this);
      var aMessage = TranslationController.format(Global.eddZd7xLc(99644), this,
        new object[] {theArgs.MessageType.ToString()});
      var aResult = new CProComboBoxDialog();

      aResult.ComboBoxStyle = ComboBoxStyle.DropDownList;

      switch (theArgs.MessageType)
      {
        case MessageWithReturnValuesArgs.Type.ComboboxInsertToolAti:
        {
          // Lists every ProcessDelayTool instance as its class name, a separator and its GUID. At
          // least one instance is assumed, because element 0 is preselected.
          var aToolInstances = UILogicController.InstanceRP.ProcessTools.GetAllToolInstances(
              ToolType.ProcessDelayTool);
          var aToolInstanceStrings = new string[aToolInstances.Count];

          for (var anInt = 0; anInt < aToolInstances.Count; anInt++)
          {
            aToolInstanceStrings[anInt] =
              aToolInstances[anInt].ToolClass.Name + Global.eddZd7xLc(99684) +
              aToolInstances[anInt].GUID;
          }

          aResult.Text = TranslationController.tr(Global.eddZd7xLc(99692), this);
          aResult.InfoText = TranslationController.tr(Global.eddZd7xLc(99746), this);
          aResult.UpdateButtons(CProStdButton.Ok | CProStdButton.Cancel);
          aResult.ComboBoxTextList = aToolInstanceStrings;
          aResult.ComboBoxSelected = aToolInstanceStrings[0];

          theArgs.MessageResult = aResult.ShowDialog(Core.UI.UILogicController.MainFrame as FormMainFrame);
          theArgs.ReturnValues = new object[1];
          // The instance at the selected index is returned whether the user chose Ok or Cancel.
          // MessageResult tells the caller which one it was.
          theArgs.ReturnValues[0] = aToolInstances[aResult.ComboBoxSelectedIndex];

          break;
        }

        case MessageWithReturnValuesArgs.Type.ComboboxConnectToMultiple:
        {
          var aParameters = theArgs.Parameters;
          // Every parameter must be a string, since the cast would throw otherwise, and there must
          // be at least one. The first string appears in the info text and is preselected.
          var aStrings = new string[aParameters.Length];

          for (var anInt = 0; anInt < aParameters.Length; anInt++)
          {
            aStrings[anInt] = (string) aParameters[anInt];
          }

          aResult.Text = TranslationController.tr(Global.eddZd7xLc(99800), this);
          aResult.InfoText = TranslationController.format(Global.eddZd7xLc(99834), this,
            new object[] {aStrings[0]});
          aResult.UpdateButtons(CProStdButton.Ok | CProStdButton.Cancel);
          aResult.ComboBoxTextList = aStrings;
          aResult.ComboBoxSelected = aStrings[0];

          theArgs.MessageResult = aResult.ShowDialog(Core.UI.UILogicController.MainFrame as FormMainFrame);
          theArgs.ReturnValues = new object[1];
          theArgs.ReturnValues[0] = aResult.ComboBoxSelected;

          break;
        }

        case MessageWithReturnValuesArgs.Type.ComboboxConnectTo:
        {
          // Options are collected from every parameter that is an enumerable of options. If none
          // are found, Cancel and Retry are offered.
          var aMessages = new List<ConnectionFailed_ProceedingOptions>();
          var aSelectedIndex = 0;
          var aParameters = theArgs.Parameters;

          if (aParameters != null && aParameters.Length > 0)
          {
            for (var anInt = 0; anInt < aParameters.Length; anInt++)
            {
              if (aParameters[anInt] is IEnumerable<ConnectionFailed_ProceedingOptions>)
              {
                aMessages.AddRange(aParameters[anInt] as IEnumerable<ConnectionFailed_ProceedingOptions>);
              }
            }
          }

          if (aMessages.Count < 1)
          {
            aMessages.Add(ConnectionFailed_ProceedingOptions.Cancel);
            aMessages.Add(ConnectionFailed_ProceedingOptions.Retry);
          }

          var message = new string[0];
          var isChanged = true;

          // Builds one label per option and removes the first option whose label is empty,
          // repeating until none is empty. For example, [Cancel, None, Retry] gives labels with an
          // empty one at index 1, so None is removed and the second pass keeps two.
          while (isChanged)
          {
            message = new string[aMessages.Count];

            for (var anInt = 0; anInt < aMessages.Count; anInt++)
            {
              message[anInt] = getString(aMessages[anInt]);

              // The last Retry in the final list becomes the preselected entry. Without Retry, the
              // first entry is preselected.
              if (aMessages[anInt] == ConnectionFailed_ProceedingOptions.Retry)
              {
                aSelectedIndex = anInt;
              }
            }

            isChanged = false;

            for (var anInt = 0; anInt < message.Length && !isChanged; anInt++)
            {
              if (!string.IsNullOrEmpty(message[anInt]))
              {
                continue;
              }

              isChanged = true;
              aMessages.RemoveAt(anInt);
            }
          }

          aResult.Text = TranslationController.tr(Global.eddZd7xLc(99870), this);
          aResult.InfoText = TranslationController.tr(Global.eddZd7xLc(99916), this);
          aResult.UpdateButtons(CProStdButton.Ok | CProStdButton.Cancel);
          aResult.ComboBoxTextList = message;
          aResult.ComboBoxSelected = message[aSelectedIndex];

          theArgs.MessageResult = aResult.ShowDialog(Core.UI.UILogicController.MainFrame as FormMainFrame);
          theArgs.ReturnValues = new object[1];

          var aSelected = aResult.ComboBoxSelected;

          // None is returned when the selected text matches no label. Otherwise the first label
          // equal to the selection maps back by position to its option.
          theArgs.ReturnValues[0] = ConnectionFailed_ProceedingOptions.None;

          for (var anInt = 0; anInt < message.Length; anInt++)
          {
            if (aSelected != message[anInt])
            {
              continue;
            }

            theArgs.ReturnValues[0] = aMessages[anInt];

            return;
          }

          break;
        }

        default:
        {
          // The default shows a plain Ok message and passes the parameters back unchanged as
          // return values.
          theArgs.MessageResult = showModal(aCaption, aMessage, CProStdButton.Ok, MessageBoxIcon.Asterisk);
          theArgs.ReturnValues = theArgs.Parameters;

          break;
        }
      }   //switch theArgs.MessageType
    }     //MachineMessageWithDataAndReturn

    /// <summary>
    /// Only Cancel, CloseTryConnect and Retry have labels. All other options get an empty string,
    /// which makes the ComboboxConnectTo loop remove them.
    /// </summary>
    private string getString(ConnectionFailed_ProceedingOptions connectionFailed_ProceedingOptions)
    {
      switch (connectionFailed_ProceedingOptions)
      {
        case ConnectionFailed_ProceedingOptions.Cancel:
          return TranslationController.tr(Global.eddZd7xLc(99986), this);

        case ConnectionFailed_ProceedingOptions.CloseTryConnect:
          return TranslationController.tr(Global.eddZd7xLc(100028), this);

        case ConnectionFailed_ProceedingOptions.Retry:
          return TranslationController.tr(Global.eddZd7xLc(100074), this);

        default:
          return string.Empty;
      }
    }                                 //getString

    #region start of a machine process
    /// <summary>Asks whether the aborted job is continued (OK), dropped for a new start (Ignore) or the start is cancelled.</summary>
    public DialogResult ConfirmContinueAbortedProcess(string theInfo)
    {
      // Three buttons with literal translation keys: OK continues the aborted job, IGNORE drops it
      // for a new start, and CANCEL stops the start. theInfo is inserted into the text.
      var aButtons = new Dictionary<CProStdButton, string>(3);
      aButtons[CProStdButton.OK] = TranslationController.tr("T1157");
      aButtons[CProStdButton.IGNORE] = TranslationController.tr("T1156");
      aButtons[CProStdButton.CANCEL] = TranslationController.tr("T1076");
      return showModal(TranslationController.tr("T1065", this), TranslationController.format("T1155", this, theInfo), aButtons, MessageBoxIcon.Warning);
    }
    #endregion

    #region warm-up view
    /// <summary>Whether the warm-up belongs to a job that runs on top of the current one.</summary>
    public bool HeaderOverheadJob { get; set; }

    /// <summary>Whether the warm-up view shows the remaining time.</summary>
    public bool ShowRemainingWarmupTime { get; set; }

    /// <summary>Redraws the warm-up view.</summary>
    public void RefreshWarmupView()
    {
      // The redraw is skipped when the inherited warm-up dialog is absent or already disposed.
      if (myWarmUpDialog != null && !myWarmUpDialog.IsDisposed)
        myWarmUpDialog.Refresh();
    }

    /// <summary>Redraws the view the messages belong to.</summary>
    public void RefreshStatusView()
    {
      // Same guard for the inherited parent form, so a call after the view is closed does nothing.
      if (myParentForm != null && !myParentForm.IsDisposed)
        myParentForm.Refresh();
    }

    /// <summary>Tells the message list that the machine is ready to run.</summary>
    public void ShowReadyToRun()
    {
      // Added as an INFO message to the shared message list, using a literal translation key.
      UILogicController.MessageController.AddMessage(MSG_TYPE.INFO, TranslationController.tr("ReadyToRun", this));
    }
    #endregion
  }                                 //class MachineMessages
} //GALDELIO.Pritalio.UI
