/*
 * Shows a form of six stacked service buttons and turns each click into a service-operation value
 * through a button-to-operation dictionary. If anything listens to ServieOperationCalled, that
 * value is handed to the listeners; otherwise the form opens the matching dialog itself through
 * the Pritalio controller. The constructor order matters: InitializeComponent creates the buttons,
 * and initEventConnection uses those same instances as dictionary keys and attaches one shared
 * click handler. Every click then goes from ServieOperationButton_Click through a dictionary
 * lookup to fireServiceOperationCalled.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Windows;
using GALDELIO.Machines.Pritalio.Machine;
using GALDELIO.Machines.Pritalio.Common;
using GALDELIO.Core.Utility.UI;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.CAAManager.Enum;
using GALDELIO.CAAManager;
using GALDELIO.Core.Client.IContracts.Enumerations;


namespace GALDELIO.Machines.Pritalio.UI
{
    /// <summary> 
    /// Class providing the service mode operations of the Pritalio.
    /// </summary>
    public class ServiceModeOperations : FormBase
    {
        #region members
        /// <summary> Required designer variable. </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The panel has three columns, a 5-pixel margin on each side and a filling middle column.
        /// The buttons sit in the middle column at rows 2 to 12, each 40 pixels high with 10-pixel
        /// spacer rows between them. The two 50% rows share the leftover height, which keeps the
        /// button block vertically centred.
        /// </summary>
        private TableLayoutPanel tableLayoutPanelMain;
        /// <summary>
        /// Each of these buttons becomes a key in m_ServiceOperations, so its click is routed by
        /// its object identity, not by its name or text.
        /// </summary>
        private Button buttonSetUpMachine;
        private Button buttonMillingWidthAdjusterConfig;
        private Button buttonToolExchangeDialog;
        private Button buttonMachineSettings;
        private Button buttonShowLifeTimeData;
        private Button buttonCalibrationAdjustment;

        /// <summary> A dictionary mapping the service operation buttons to the service operations. </summary>
        private Dictionary<Button, ServiceOperationEventArgs.ServiceOperations> m_ServiceOperations;
        
        #endregion

        #region public interface
        
        /// <summary> Event which is fired when a service operation button is clicked. </summary>
        public event EventHandler<ServiceOperationEventArgs> ServieOperationCalled;

        /// <summary> Pritalio Controller of the machine. </summary>
        public PritalioController Pritalio { get; set; }
        #endregion

        #region constructor
        /// <summary>
        /// Default constructor.
        /// </summary>
        public ServiceModeOperations() : this(null) {}
        
        /// <summary>
        /// Constructor with specified PritalioController.
        /// </summary>
        /// <param name="thePritalio">Pritalio controller.</param>
        internal ServiceModeOperations(PritalioController thePritalio)
        {
            // This must run before initEventConnection, because the dictionary is keyed on these
            // button instances. Called earlier, the keys would be null and Dictionary.Add would
            // throw.
            InitializeComponent();

            // This is null when the default constructor is used. The form then works only as an
            // event source, since clicks with no subscriber do nothing.
            Pritalio = thePritalio;

            initEventConnection();
           
        }
        #endregion

        #region designer
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base form disposes its child controls, including the table panel and the
            // buttons.
            base.Dispose(disposing);
        }

        /// <summary> Initialize the controls of the form. </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanelMain = new TableLayoutPanel();
            this.buttonSetUpMachine = new Button();
            this.buttonToolExchangeDialog = new Button();
            this.buttonMachineSettings = new Button();
            this.buttonMillingWidthAdjusterConfig = new Button();
            this.buttonShowLifeTimeData = new Button();
            this.buttonCalibrationAdjustment = new Button();
            this.tableLayoutPanelMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanelMain
            // 
            this.tableLayoutPanelMain.ColumnCount = 3;
            this.tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 5F));
            this.tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 5F));
            this.tableLayoutPanelMain.Controls.Add(this.buttonSetUpMachine, 1, 2);
            this.tableLayoutPanelMain.Controls.Add(this.buttonToolExchangeDialog, 1, 4);
            this.tableLayoutPanelMain.Controls.Add(this.buttonMachineSettings, 1, 6);
            this.tableLayoutPanelMain.Controls.Add(this.buttonMillingWidthAdjusterConfig, 1, 8);
            this.tableLayoutPanelMain.Controls.Add(this.buttonShowLifeTimeData, 1, 10);
            this.tableLayoutPanelMain.Controls.Add(this.buttonCalibrationAdjustment, 1, 12);
            this.tableLayoutPanelMain.Dock = DockStyle.Fill;
            this.tableLayoutPanelMain.Location = new Point(0, 0);
            this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
            this.tableLayoutPanelMain.RowCount = 15;
            this.tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 5F));
            this.tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            this.tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
            this.tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            this.tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
            this.tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            this.tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
            this.tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            this.tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
            this.tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            this.tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
            this.tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            this.tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 5F));
            this.tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanelMain.Size = new System.Drawing.Size(312, 373);
            this.tableLayoutPanelMain.TabIndex = 0;
            // 
            // buttonSetUpMachine
            // 
            this.buttonSetUpMachine.Dock = DockStyle.Fill;
            this.buttonSetUpMachine.Location = new Point(8, 44);
            this.buttonSetUpMachine.Name = "buttonSetUpMachine";
            this.buttonSetUpMachine.Size = new System.Drawing.Size(296, 34);
            this.buttonSetUpMachine.TabIndex = 0;
            this.buttonSetUpMachine.Text = "Set Up Machine Dialog";
            this.buttonSetUpMachine.UseVisualStyleBackColor = true;
            // 
            // buttonToolExchangeDialog
            // 
            this.buttonToolExchangeDialog.Dock = DockStyle.Fill;
            this.buttonToolExchangeDialog.Location = new Point(8, 94);
            this.buttonToolExchangeDialog.Name = "buttonToolExchangeDialog";
            this.buttonToolExchangeDialog.Size = new System.Drawing.Size(296, 34);
            this.buttonToolExchangeDialog.TabIndex = 2;
            this.buttonToolExchangeDialog.Text = "Tool Holder Magazine Content";
            this.buttonToolExchangeDialog.UseVisualStyleBackColor = true;
            // 
            // buttonMachineSettings
            // 
            this.buttonMachineSettings.Dock = DockStyle.Fill;
            this.buttonMachineSettings.Location = new Point(8, 144);
            this.buttonMachineSettings.Name = "buttonMachineSettings";
            this.buttonMachineSettings.Size = new System.Drawing.Size(296, 34);
            this.buttonMachineSettings.TabIndex = 3;
            this.buttonMachineSettings.Text = "Machine Settings";
            this.buttonMachineSettings.UseVisualStyleBackColor = true;
            // 
            // buttonMillingWidthAdjusterConfig
            // 
            this.buttonMillingWidthAdjusterConfig.Dock = DockStyle.Fill;
            this.buttonMillingWidthAdjusterConfig.Location = new Point(8, 194);
            this.buttonMillingWidthAdjusterConfig.Name = "buttonMillingWidthAdjusterConfig";
            this.buttonMillingWidthAdjusterConfig.Size = new System.Drawing.Size(296, 34);
            this.buttonMillingWidthAdjusterConfig.TabIndex = 1;
            this.buttonMillingWidthAdjusterConfig.Text = "Milling Width Adjuster Config";
            this.buttonMillingWidthAdjusterConfig.UseVisualStyleBackColor = true;
            // 
            // buttonShowLifeTimeData
            // 
            this.buttonShowLifeTimeData.Dock = DockStyle.Fill;
            this.buttonShowLifeTimeData.Location = new Point(8, 244);
            this.buttonShowLifeTimeData.Name = "buttonShowLifeTimeData";
            this.buttonShowLifeTimeData.Size = new System.Drawing.Size(296, 34);
            this.buttonShowLifeTimeData.TabIndex = 4;
            this.buttonShowLifeTimeData.Text = "Show Life Time Data";
            this.buttonShowLifeTimeData.UseVisualStyleBackColor = true;
            // 
            // buttonCalibrationAdjustment
            // 
            this.buttonCalibrationAdjustment.Dock = DockStyle.Fill;
            this.buttonCalibrationAdjustment.Location = new Point(8, 294);
            this.buttonCalibrationAdjustment.Name = "buttonCalibrationAdjustment";
            this.buttonCalibrationAdjustment.Size = new System.Drawing.Size(296, 34);
            this.buttonCalibrationAdjustment.TabIndex = 5;
            this.buttonCalibrationAdjustment.Text = "Calibration Adjustment";
            this.buttonCalibrationAdjustment.UseVisualStyleBackColor = true;
            // 
            // ServiceModeOperations
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(312, 373);
            this.Controls.Add(this.tableLayoutPanelMain);
            this.IsLocalizable = false;
            this.MinimumSize = new System.Drawing.Size(320, 400);
            this.Name = "ServiceModeOperations";
            this.Text = "ServiceModeOperations";
            this.tableLayoutPanelMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region privat member
        /// <summary>
        /// Fire the service operations EventHandler with specified ServiceOperation. 
        /// </summary>
        /// <param name="theOperation">Service operation which is fired.</param>
        private void fireServiceOperationCalled(ServiceOperationEventArgs.ServiceOperations theOperation)
        {
            // A subscribed listener takes over completely: when any handler is attached, none of
            // the built-in dialogs below is opened and Pritalio is not consulted.
            if(ServieOperationCalled != default(EventHandler<ServiceOperationEventArgs>))
            {
                // The form itself is the sender, and the listener gets only the operation value to
                // act on.
                ServieOperationCalled(this, new ServiceOperationEventArgs(theOperation));
            }else
            {
                // With no controller and no listener, a button click is silently ignored.
                if(Pritalio == null)
                {
                    return;
                }

                switch(theOperation)
                {
                    case ServiceOperationEventArgs.ServiceOperations.ShowMachineSettings:
                        Pritalio.ShowSettings();
                        break;
                        
                    case ServiceOperationEventArgs.ServiceOperations.ShowMachineSetUpDialog:
                       
              
                        // The setup dialog must be created on the form's UI thread. From another
                        // thread, Invoke marshals the call and blocks until it returns, and the
                        // break stops the dialog from being shown a second time below.
                        if (InvokeRequired)
                        {
                         GALDELIO.Core.Utility.UI.ThreadSafeAccess.ParameterlessVoidFunctionDelegate function =
                             new GALDELIO.Core.Utility.UI.ThreadSafeAccess.ParameterlessVoidFunctionDelegate(showMachineSetUpController);
                            
                         Invoke(function);
                         break;
                        }

                        showMachineSetUpController();
                        break;

                    case ServiceOperationEventArgs.ServiceOperations.ShowMillingWidthAdusterSettings:
                        // The configuration dialog opens only when both the tool controller and
                        // its milling depth adjuster exist; otherwise the click has no effect.
                        if (Pritalio.ToolController != null && Pritalio.ToolController.MillingDepthAdjuster != null)
                        {
                            Pritalio.ToolController.MillingDepthAdjuster.ShowConfigDialog();
                        }
                        break;

                    case ServiceOperationEventArgs.ServiceOperations.ShowToolHolderMagazineView:
                        if (Pritalio.ToolController != null)
                        {
                            // Each click creates a new modeless window. Show(this) makes this form
                            // its owner, so the window stays above it and closes along with it.
                            ToolExchangeForm form = new ToolExchangeForm(Pritalio.ToolController);
                            
                            form.Show(this);
                            
                        }
                        break;

                    case ServiceOperationEventArgs.ServiceOperations.ShowLifeTimeData:
                        // The temperatures are refreshed before the dialog opens. On failure only
                        // an info message appears, and the dialog still opens with the values it
                        // already holds.
                        GALDELIO.Core.Client.IContracts.Enumerations.Result result = Pritalio.LifeTimeCounter.ReadAndUpdateTemperatures();
                        if(result != Result.OK)
                        {
                            UIHelper.ShowServiceInfo(this, "Updating temperature values failed.");
                        }
                        Pritalio.LifeTimeCounter.ShowDialog(this, this);
                        break;

                    case ServiceOperationEventArgs.ServiceOperations.ShowCalibrationAdjustment:
                       // This form is passed in as the owner of the calibration procedure.
                       Pritalio.MachineSetUpController.ExecuteCalibrationAdjustment(this);
                        break;
                }
            }
        }

        /// <summary> Show the Machine Setup controller. </summary>
        private void showMachineSetUpController()
        {
            // This runs either directly or through Invoke from the setup-dialog case, so it always
            // executes on the form's UI thread.
            Pritalio.MachineSetUpController.Show(this, this, true);
        }


        /// <summary> Initialize event connections. </summary>
        private void initEventConnection()
        {
            // The map is built once per instance. To add a new button, add one entry here, because
            // the loop below attaches the shared handler to every key.
            m_ServiceOperations = new Dictionary<Button, ServiceOperationEventArgs.ServiceOperations>();
            m_ServiceOperations.Add(buttonSetUpMachine, ServiceOperationEventArgs.ServiceOperations.ShowMachineSetUpDialog);
            m_ServiceOperations.Add(buttonMillingWidthAdjusterConfig, ServiceOperationEventArgs.ServiceOperations.ShowMillingWidthAdusterSettings);
            m_ServiceOperations.Add(buttonMachineSettings, ServiceOperationEventArgs.ServiceOperations.ShowMachineSettings);
            m_ServiceOperations.Add(buttonToolExchangeDialog, ServiceOperationEventArgs.ServiceOperations.ShowToolHolderMagazineView);
            m_ServiceOperations.Add(buttonShowLifeTimeData, ServiceOperationEventArgs.ServiceOperations.ShowLifeTimeData);
            m_ServiceOperations.Add(buttonCalibrationAdjustment, ServiceOperationEventArgs.ServiceOperations.ShowCalibrationAdjustment);

            foreach(Button button in m_ServiceOperations.Keys)
            {
                // All six buttons share this one handler, and the dictionary tells them apart.
                button.Click += ServieOperationButton_Click;
            }
        }

        /// <summary>
        /// Eventhandler for service operations.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void ServieOperationButton_Click(object sender, EventArgs e)
        {
            // Senders that are not mapped buttons are ignored, so no lookup is made for an unknown
            // key.
            if(sender is Button && m_ServiceOperations.ContainsKey(sender as Button))
            {
                // For example, clicking "Machine Settings" looks up ShowMachineSettings. With no
                // listener attached, that ends in Pritalio.ShowSettings().
                fireServiceOperationCalled(m_ServiceOperations[sender as Button]);
            }
        }
        #endregion
    }
}
