using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Device.SyreDex;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility.UI;
using GALDELIO.Pritalio.Machines.Auxiliaries.MillingDepthAdjusting;
using GALDELIO.Pritalio.Machines.Common;
using GALDELIO.Pritalio.Machines.Machine;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace GALDELIO.Pritalio.Machines.UI
{
  /// <summary>
  /// The class shows all serviceable operations
  /// </summary>
  public partial class ServiceModeOperations : FormBase
  {
    #region string const
    private const string c_TemperatureReadFailed = "The temperatures could not be read.";
    #endregion //string const

    #region member
    private Dictionary<Button, ServiceOperationEventArgs.ServiceOperations> m_ServiceOperations;
    private PritalioController m_Pritalio;
    #endregion //member

    #region properties
    /// <summary>
    /// the property gets the pritalio object
    /// </summary>
    public PritalioController Pritalio
    {
      // May be set after construction; fireServiceOperationCalled reads it on every click, so a
      // later assignment enables local handling.
      get { return m_Pritalio; }
      set { m_Pritalio = value; }
    }
    #endregion //properties

    #region constructor
    /// <summary>
    /// default constructor
    /// </summary>
    public ServiceModeOperations()
      : this(null)
    {
    }

    /// <summary>
    /// the constructor to creat a new object from a type programmer
    /// </summary>
    /// <param name="thePritalio">the pritalio object</param>
    internal ServiceModeOperations(PritalioController thePritalio)
    {
      // The buttons must exist before initEventConnection uses them as dictionary keys, so this
      // call comes first.
      InitializeComponent();

      m_Pritalio = thePritalio;

      initEventConnection();
    }
    #endregion //constructor

    #region event

    #region ServieOperationCalled
    /// <summary>
    /// the event is fired when one of the buttons was clicket
    /// </summary>
    public event EventHandler<ServiceOperationEventArgs> ServieOperationCalled;

    /// <summary>
    /// This function fires an event which can be accepted by parents
    /// and clientes; without any receiver the operation is performed here
    /// thus, the dialog is more flexible
    /// </summary>
    /// <param name="theOperation">operatoin to perform</param>
    private void fireServiceOperationCalled(ServiceOperationEventArgs.ServiceOperations theOperation)
    {
      // Any subscriber takes over every operation; once one is attached, nothing below runs here,
      // even when Pritalio is set.
      if (this.ServieOperationCalled != null)
      {
        this.ServieOperationCalled(this, new ServiceOperationEventArgs(theOperation));
        return;
      }

      // Without a subscriber and without a controller every button does nothing, which is the
      // state the parameterless constructor leaves.
      if (this.Pritalio == null)
      {
        return;
      }

      switch (theOperation)
      {
        case ServiceOperationEventArgs.ServiceOperations.ShowMachineSettings:
          {
            // This check always passes, since a null Pritalio already returned above.
            if (this.Pritalio != null)
            {
              this.Pritalio.ShowSettings();
            }

            return;
          }
        case ServiceOperationEventArgs.ServiceOperations.ShowCalibrationAdjustment:
          {
            // MachineSetUpController and LifeTimeCounter are used without a null check, unlike
            // ToolController and MillingDepthAdjuster, which are both checked before use.
            this.Pritalio.MachineSetUpController.ExecuteCalibrationAdjustment(this);
            return;
          }
        case ServiceOperationEventArgs.ServiceOperations.ShowToolHolderMagazineView:
          {
            if (this.Pritalio.ToolController != null)
            {
              // The form is shown modeless with this dialog as owner, so each click opens a
              // further instance.
              ToolExchangeForm lToolExchangeForm = new ToolExchangeForm(this.Pritalio.ToolController);
              lToolExchangeForm.Show(this);
            }
            return;
          }
        case ServiceOperationEventArgs.ServiceOperations.ShowMachineSetUpDialog:
          {
            // The click may be raised from another thread, so the set-up dialog is marshalled onto
            // the UI thread with Invoke before it is shown.
            if (this.InvokeRequired)
            {
              this.Invoke(new ThreadSafeAccess.ParameterlessVoidFunctionDelegate(this.showMachineSetUpController));
            }
            else
            {
              this.showMachineSetUpController();
            }
            return;
          }
        case ServiceOperationEventArgs.ServiceOperations.ShowMillingWidthAdusterSettings:
          {
            if (this.Pritalio.ToolController != null)
            {
              if (this.Pritalio.ToolController.MillingDepthAdjuster != null)
              {
                this.Pritalio.ToolController.MillingDepthAdjuster.ShowConfigDialog();
              }
            }
            return;
          }
        case ServiceOperationEventArgs.ServiceOperations.ShowLifeTimeData:
          {
            // A failed temperature read only shows a notice; the lifetime dialog is still opened
            // with whatever values the counter holds.
            if (this.Pritalio.LifeTimeCounter.ReadAndUpdateTemperatures() != Result.Ok)
            {
              UIHelper.ShowServiceInfo(this, c_TemperatureReadFailed);
            }
            this.Pritalio.LifeTimeCounter.ShowDialog(this, this);
            return;
          }
        case ServiceOperationEventArgs.ServiceOperations.ShowMSRDataLoggerGUI:
          {
            // The logger form needs no controller and is created fresh on each click, like the
            // tool change form.
            FormSyreDex lFormSyreDex = new FormSyreDex();
            lFormSyreDex.Show(this);
            return;
          }
        // An operation without a case here is silently ignored when nobody subscribes.
        default:
          {
            break;
          }
      }
    }
    #endregion //ServieOperationCalled
    #endregion //event

    #region methode
    #region showMachineSetUpController
    /// <summary>
    /// function to show the machine set-up controller
    /// </summary>
    private void showMachineSetUpController()
    {
      this.Pritalio.MachineSetUpController.Show(this, this, true);
    }
    #endregion //showMachineSetUpController

    #region initEventConnection
    /// <summary>
    /// this function initialize the event connection
    /// </summary>
    private void initEventConnection()
    {
      // Maps each button to its operation, so one click handler serves all nine buttons. Add
      // throws on a duplicate key, so every button may appear only once.
      this.m_ServiceOperations = new Dictionary<Button, ServiceOperationEventArgs.ServiceOperations>();

      this.m_ServiceOperations.Add(this.buttonSetUpMachine, ServiceOperationEventArgs.ServiceOperations.ShowMachineSetUpDialog);
      this.m_ServiceOperations.Add(this.buttonMillingWidthAdjusterConfig, ServiceOperationEventArgs.ServiceOperations.ShowMillingWidthAdusterSettings);
      this.m_ServiceOperations.Add(this.buttonMachineSettings, ServiceOperationEventArgs.ServiceOperations.ShowMachineSettings);
      this.m_ServiceOperations.Add(this.buttonToolExchangeDialog, ServiceOperationEventArgs.ServiceOperations.ShowToolHolderMagazineView);
      this.m_ServiceOperations.Add(this.buttonShowLifeTimeData, ServiceOperationEventArgs.ServiceOperations.ShowLifeTimeData);
      this.m_ServiceOperations.Add(this.buttonCalibrationAdjustment, ServiceOperationEventArgs.ServiceOperations.ShowCalibrationAdjustment);
      this.m_ServiceOperations.Add(this.buttonMSRDataLoggerGUI, ServiceOperationEventArgs.ServiceOperations.ShowMSRDataLoggerGUI);
      this.m_ServiceOperations.Add(this.buttonDebugConsole, ServiceOperationEventArgs.ServiceOperations.ShowDebugConsole);
      this.m_ServiceOperations.Add(this.buttonLaserConfiguration, ServiceOperationEventArgs.ServiceOperations.ShowLaserConfiguration);

      // Subscribes only the buttons in the map; a button added in the designer but left out here
      // raises no operation.
      foreach (var lButton in this.m_ServiceOperations.Keys)
      {
        lButton.Click += new System.EventHandler(this.ServieOperationButton_Click);
      }
    }
    #endregion //initEventConnection
    #endregion //methode

    #region events
    #region ServieOperationButton_Click
    /// <summary>
    /// this function fires the event
    /// </summary>
    /// <param name="sender">the sender</param>
    /// <param name="e">the event arguments</param>
    private void ServieOperationButton_Click(object sender, EventArgs e)
    {
      // Ignores senders that are not buttons or not in the map, so the indexer below cannot throw
      // KeyNotFoundException.
      if (sender is Button)
      {
        if (!this.m_ServiceOperations.ContainsKey(sender as Button))
        {
          return;
        }
      }
      else
      {
        return;
      }

      fireServiceOperationCalled(this.m_ServiceOperations[sender as Button]);
    }
    #endregion //ServieOperationButton_Click
    #endregion //events

    #region overrides
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (this.components != null))
      {
        this.components.Dispose();
      }
      base.Dispose(disposing);
    }
    #endregion //overrides
  }
}
