/*
 * Extends the base laser test form with one extra tab holding controls for booster state,
 * oscillator state, their verify levels, and buttons for switching to RS232, getting latched power
 * and saving parameters. InitializeComponent builds these controls and places them on the
 * inherited tabControlCommands. The constructor then fills the combo boxes with enum values and
 * picks a default in each. Button clicks are only relayed through private delegate fields that are
 * exposed as public events. Subscribers decide what to do and read the chosen values through the
 * read-only properties.
 */
using GALDELIO.Core.Client.ClientDeviceLaser;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.CompilerServices;





namespace GALDELIO.Core.IPGYLPB1
{
  internal class FormClientDeviceLaserTest : GALDELIO.Core.Client.ClientDeviceLaser.FormClientDeviceLaserTest
  {
    #region Constructors 

    public FormClientDeviceLaserTest()
    {
      // Must run first, because the combo boxes filled below are created there; calling
      // FillEnumerationComboBox earlier would dereference null fields.
      InitializeComponent();

      // fill controls with start values 
      FillEnumerationComboBox(comboBoxSetBoosterState, typeof(LaserBoosterState));
      // The default must be one of the boxed values just added. Otherwise the property casts later
      // find no selection. LaserBoosterState.ON resolves to the enum here because the property of
      // the same name has that enum as its type.
      comboBoxSetBoosterState.SelectedItem = LaserBoosterState.ON;
      FillEnumerationComboBox(comboBoxSetOpticalMasterOscillatorState, typeof(LaserOscillatorState));
      // Fully qualified because, in expression context, the simple name LaserOscillatorState binds
      // to this class's bool property, not to the enum. The typeof call above is unaffected
      // because it only looks up type names.
      comboBoxSetOpticalMasterOscillatorState.SelectedItem = GALDELIO.Core.Client.IContracts.Enumerations.State.LaserOscillatorState.OFF;

      FillEnumerationComboBox(comboBoxSetBoosterStateVerify, typeof(VerifyState));
      comboBoxSetBoosterStateVerify.SelectedItem = VerifyState.NoVerify;
      FillEnumerationComboBox(comboBoxSetOpticalMasterOscillatorStateVerify, typeof(VerifyState));
      comboBoxSetOpticalMasterOscillatorStateVerify.SelectedItem = VerifyState.NoVerify;
    }

    #endregion

    #region Properties 

    /// <summary>
    /// State of laserbooster to set
    /// </summary>
    public LaserBoosterState LaserBoosterState
    {
      // An unboxing cast, so it throws NullReferenceException if no item is selected.
      get { return (LaserBoosterState)comboBoxSetBoosterState.SelectedItem; }
    }
    /// <summary>
    /// VerifyLevel for laserbooster commands
    /// </summary>
    public VerifyState VerifySetLaserBoosterState
    {
      get { return (VerifyState)comboBoxSetBoosterStateVerify.SelectedItem; }
    }
    /// <summary>
    /// State of laseroscillator to set
    /// </summary>
    public bool LaserOscillatorState
    {
      // Gives a bool rather than the enum: true only when the selected item equals ON. Any other
      // value, or no selection (null), yields false.
      get { return GALDELIO.Core.Client.IContracts.Enumerations.State.LaserOscillatorState.ON.Equals(comboBoxSetOpticalMasterOscillatorState.SelectedItem); }
    }
    /// <summary>
    /// VerifyLevel for laseroscillator commands
    /// </summary>
    public VerifyState VerifySetLaserOscillatorState
    {
      get { return (VerifyState)comboBoxSetOpticalMasterOscillatorStateVerify.SelectedItem; }
    }


    #endregion

    #region  Event Handlers

    /// <summary>
    ///  Called when the buttonSetBoosterState button is clicked. 
    /// </summary>
    private void buttonSetBoosterState_Click(object sender, EventArgs e)
    {
      // The delegate field stays null until someone subscribes, so invoking it unguarded would
      // throw. The button, not the form, is passed on as sender.
      if (buttonSetBoosterState_Click_Event != null)
        buttonSetBoosterState_Click_Event(sender, e);
    }

    /// <summary>
    ///  Called when the buttonSetOpticalMasterOscillatorState button is clicked. 
    /// </summary>
    private void buttonSetOpticalMasterOscillatorState_Click(object sender, EventArgs e)
    {
      if (buttonSetOpticalMasterOscillatorState_Click_Event != null)
        buttonSetOpticalMasterOscillatorState_Click_Event(sender, e);
    }

    /// <summary>
    ///  Called when the buttonSwitchToRS232 button is clicked. 
    /// </summary>
    private void buttonSwitchToRS232_Click(object sender, EventArgs e)
    {
      if (buttonSwitchToRS232_Click_Event != null)
        buttonSwitchToRS232_Click_Event(sender, e);
    }

    /// <summary>
    ///  Called when the buttonGetLatchedPower button is clicked. 
    /// </summary>
    private void buttonGetLatchedPower_Click(object sender, EventArgs e)
    {
      if (buttonGetLatchedPower_Click_Event != null)
        buttonGetLatchedPower_Click_Event(sender, e);
    }

    /// <summary>
    ///  Called when the buttonSaveParameters button is clicked. 
    /// </summary>
    private void buttonSaveParameters_Click(object sender, EventArgs e)
    {
      if (buttonSaveParameters_Click_Event != null)
        buttonSaveParameters_Click_Event(sender, e);
    }

    #endregion

    #region Events

    #region Add Event Handlers

    /// <summary>
    /// Fires when buttonGetLatchedPower button is clicked. 
    /// </summary>
    public event EventHandler<EventArgs> OnButtonGetLatchedPower_Click
    {
      // Custom accessors store subscribers in the private field that buttonGetLatchedPower_Click
      // invokes. The same pattern is repeated for each of the five button events.
      add { buttonGetLatchedPower_Click_Event += value; }
      remove { buttonGetLatchedPower_Click_Event -= value; }
    }

    /// <summary>
    /// Fires when buttonSaveParameters button is clicked. 
    /// </summary>
    public event EventHandler<EventArgs> OnButtonSaveParameters_Click
    {
      add { buttonSaveParameters_Click_Event += value; }
      remove { buttonSaveParameters_Click_Event -= value; }
    }

    /// <summary>
    /// Fires when buttonSetBoosterState button is clicked. 
    /// </summary>
    public event EventHandler<EventArgs> OnButtonSetBoosterState_Click
    {
      add { buttonSetBoosterState_Click_Event += value; }
      remove { buttonSetBoosterState_Click_Event -= value; }
    }

    /// <summary>
    /// Fires when buttonSetOpticalMasterOscillatorState button is clicked. 
    /// </summary>
    public event EventHandler<EventArgs> OnButtonSetOpticalMasterOscillatorState_Click
    {
      add { buttonSetOpticalMasterOscillatorState_Click_Event += value; }
      remove { buttonSetOpticalMasterOscillatorState_Click_Event -= value; }
    }

    /// <summary>
    /// Fires when buttonSwitchToRS232 button is clicked. 
    /// </summary>
    public event EventHandler<EventArgs> OnButtonSwitchToRS232_Click
    {
      add { buttonSwitchToRS232_Click_Event += value; }
      remove { buttonSwitchToRS232_Click_Event -= value; }
    }

    #endregion

    #endregion      


    /// <summary>
    /// Fills the values/entries of the given combobox with readable entries based on the given type of an enumerator. 
    /// </summary>
    /// <param name="theComboBox">ComboBox controll that has to be filled.</param>
    /// <param name="theEnumType">The type of the enumerator wich has to be filled indo the combo box controll.</param>
    private void FillEnumerationComboBox(ComboBox theComboBox, Type theEnumType)
    {
      // Clearing first lets the method be called again on the same box without duplicating
      // entries.
      theComboBox.Items.Clear();
      // Items are the boxed enum values themselves, so the list shows their names and SelectedItem
      // casts straight back to the enum. Enum.GetValues orders them by underlying value.
      foreach (var enumEntry in Enum.GetValues(theEnumType))
        theComboBox.Items.Add(enumEntry);
    }

    ///<summary>
    /// Release all ressources used
    ///</summary>
    ///<param name="disposing"></param>
    protected override void Dispose(bool disposing)
    {
      // Only on an explicit Dispose call (disposing true) are managed components released. The
      // null check guards the case where the container was never created.
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      // The base call disposes the form and its child controls, including those added in
      // InitializeComponent.
      base.Dispose(disposing);
    }

    /// <summary>
    /// Initializes all components
    /// </summary>
    private void InitializeComponent()
    {
      tableLayoutPanel = new TableLayoutPanel();

      // tabPageIPGYLPB1
      tabPageIPGYLPB1 = new TabPage();

      // comboBoxSetBoosterState
      comboBoxSetBoosterState = new ComboBox();

      // buttonSetBoosterState
      buttonSetBoosterState = new Button();

      // comboBoxSetOpticalMasterOscillatorState
      comboBoxSetOpticalMasterOscillatorState = new ComboBox();

      // buttonSetOpticalMasterOscillatorState
      buttonSetOpticalMasterOscillatorState = new Button();

      // comboBoxSetBoosterStateVerify
      comboBoxSetBoosterStateVerify = new ComboBox();

      // comboBoxSetOpticalMasterOscillatorStateVerify
      comboBoxSetOpticalMasterOscillatorStateVerify = new ComboBox();

      // buttonSwitchToRS232
      buttonSwitchToRS232 = new Button();

      // buttonGetLatchedPower
      buttonGetLatchedPower = new Button();

      // buttonSaveParameters
      buttonSaveParameters = new Button();

      // tableLayoutPanel 
      tableLayoutPanel.SuspendLayout();
      // tabPageIPGYLPB1
      tabPageIPGYLPB1.SuspendLayout();
      SuspendLayout();


      //
      // tabControlCommands 
      //
      tabControlCommands.SuspendLayout();
      tabControlCommands.Controls.Add(tabPageIPGYLPB1);
      tabControlCommands.Size = new System.Drawing.Size(865, 509);
      tabControlCommands.Controls.SetChildIndex(tabPageIPGYLPB1, 0);
      tabControlCommands.Controls.SetChildIndex(tabPageLaser, 0);
      tabControlCommands.Controls.SetChildIndex(tabPageDevice, 0);
      tabControlCommands.Controls.SetChildIndex(tabPageClient, 0);

      //
      // tabPageClient
      //
      tabPageClient.Size = new System.Drawing.Size(857, 483);

      //
      // tableLayoutPanel
      //
      // Dock
      tableLayoutPanel.Dock = DockStyle.Fill;
      // TabIndex
      tableLayoutPanel.TabIndex = 0;
      // Location
      tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
      // Name
      tableLayoutPanel.Name = "tableLayoutPanel";
      // Size
      tableLayoutPanel.Size = new System.Drawing.Size(857, 484);
      // ColumnCount
      tableLayoutPanel.ColumnCount = 8;
      // RowCount
      tableLayoutPanel.RowCount = 7;
      // BackColor
      tableLayoutPanel.BackColor = System.Drawing.Color.Silver;
      // ColumnStyles 
      tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 17.9718F));
      tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 16.95169F));
      tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 0.6100609F));
      tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 17.9718F));
      tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 17.9718F));
      tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 4.770476F));
      tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 6.80068F));
      tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 16.95169F));
      // RowStyles
      tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 30f));
      tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 30f));
      tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 30f));
      tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 30f));
      tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 30f));
      tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 30f));
      tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 30f));

      // tabPageIPGYLPB1
      // Location
      tabPageIPGYLPB1.Location = new System.Drawing.Point(4, 22);
      // Name
      tabPageIPGYLPB1.Name = "tabPageIPGYLPB1";
      // TabIndex
      tabPageIPGYLPB1.TabIndex = 3;
      // Text
      tabPageIPGYLPB1.Text = "INF-YLPz";
      // UseVisualStyleBackColor
      tabPageIPGYLPB1.UseVisualStyleBackColor = true;
      // Size
      tabPageIPGYLPB1.Size = new System.Drawing.Size(857, 484);
      // Controls.Add
      tabPageIPGYLPB1.Controls.Add(tableLayoutPanel);


      // comboBoxSetBoosterState
      // FormattingEnabled
      comboBoxSetBoosterState.FormattingEnabled = true;
      // Dock
      comboBoxSetBoosterState.Dock = DockStyle.Fill;
      // DropDownStyle
      comboBoxSetBoosterState.DropDownStyle = ComboBoxStyle.DropDownList;
      // Name
      comboBoxSetBoosterState.Name = "comboBoxSetBoosterState";
      // Size
      comboBoxSetBoosterState.Size = new System.Drawing.Size(148, 21);
      // TabIndex
      comboBoxSetBoosterState.TabIndex = 2;
      // Location
      comboBoxSetBoosterState.Location = new System.Drawing.Point(461, 63);
      // Add
      tableLayoutPanel.Controls.Add(comboBoxSetBoosterState, 4, 2);


      // buttonSetBoosterState
      // Location
      buttonSetBoosterState.Location = new System.Drawing.Point(713, 63);
      // Dock
      buttonSetBoosterState.Dock = DockStyle.Fill;

      // UseVisualStyleBackColor
      buttonSetBoosterState.UseVisualStyleBackColor = true;

      // Name
      buttonSetBoosterState.Name = "buttonSetBoosterState";
      // Size
      buttonSetBoosterState.Size = new System.Drawing.Size(141, 24);
      // Text
      buttonSetBoosterState.Text = "Set Booster State:";
      // TabIndex
      buttonSetBoosterState.TabIndex = 4;
      // TabStop
      buttonSetBoosterState.TabStop = false;
      // Click
      buttonSetBoosterState.Click += new System.EventHandler(buttonSetBoosterState_Click);
      // Add
      tableLayoutPanel.Controls.Add(buttonSetBoosterState, 7, 2);


      // comboBoxSetOpticalMasterOscillatorState
      // FormattingEnabled
      comboBoxSetOpticalMasterOscillatorState.FormattingEnabled = true;
      // Dock
      comboBoxSetOpticalMasterOscillatorState.Dock = DockStyle.Fill;
      // DropDownStyle
      comboBoxSetOpticalMasterOscillatorState.DropDownStyle = ComboBoxStyle.DropDownList;
      // Name
      comboBoxSetOpticalMasterOscillatorState.Name = "comboBoxSetOpticalMasterOscillatorState";
      // Size
      comboBoxSetOpticalMasterOscillatorState.Size = new System.Drawing.Size(148, 21);
      // TabIndex
      comboBoxSetOpticalMasterOscillatorState.TabIndex = 5;
      // Location
      comboBoxSetOpticalMasterOscillatorState.Location = new System.Drawing.Point(461, 93);
      // Add
      tableLayoutPanel.Controls.Add(comboBoxSetOpticalMasterOscillatorState, 4, 3);


      // buttonSetOpticalMasterOscillatorState
      // Location
      buttonSetOpticalMasterOscillatorState.Location = new System.Drawing.Point(713, 93);
      // Dock
      buttonSetOpticalMasterOscillatorState.Dock = DockStyle.Fill;

      // UseVisualStyleBackColor
      buttonSetOpticalMasterOscillatorState.UseVisualStyleBackColor = true;

      // Name
      buttonSetOpticalMasterOscillatorState.Name = "buttonSetOpticalMasterOscillatorState";
      // Size
      buttonSetOpticalMasterOscillatorState.Size = new System.Drawing.Size(141, 24);
      // Text
      buttonSetOpticalMasterOscillatorState.Text = "Set OMO State:";
      // TabIndex
      buttonSetOpticalMasterOscillatorState.TabIndex = 7;
      // TabStop
      buttonSetOpticalMasterOscillatorState.TabStop = false;
      // Click
      buttonSetOpticalMasterOscillatorState.Click += new System.EventHandler(buttonSetOpticalMasterOscillatorState_Click);
      // Add
      tableLayoutPanel.Controls.Add(buttonSetOpticalMasterOscillatorState, 7, 3);


      // comboBoxSetBoosterStateVerify
      // Dock
      comboBoxSetBoosterStateVerify.Dock = DockStyle.Fill;
      // DropDownStyle
      comboBoxSetBoosterStateVerify.DropDownStyle = ComboBoxStyle.DropDownList;
      // FormattingEnabled
      comboBoxSetBoosterStateVerify.FormattingEnabled = true;
      // Location
      comboBoxSetBoosterStateVerify.Location = new System.Drawing.Point(655, 63);
      // Name
      comboBoxSetBoosterStateVerify.Name = "comboBoxSetBoosterStateVerify";
      // Size
      comboBoxSetBoosterStateVerify.Size = new System.Drawing.Size(52, 21);
      // TabIndex
      comboBoxSetBoosterStateVerify.TabIndex = 3;
      // Add
      tableLayoutPanel.Controls.Add(comboBoxSetBoosterStateVerify, 6, 2);


      // comboBoxSetOpticalMasterOscillatorStateVerify
      // Dock
      comboBoxSetOpticalMasterOscillatorStateVerify.Dock = DockStyle.Fill;
      // DropDownStyle
      comboBoxSetOpticalMasterOscillatorStateVerify.DropDownStyle = ComboBoxStyle.DropDownList;
      // FormattingEnabled
      comboBoxSetOpticalMasterOscillatorStateVerify.FormattingEnabled = true;
      // Location
      comboBoxSetOpticalMasterOscillatorStateVerify.Location = new System.Drawing.Point(655, 93);
      // Name
      comboBoxSetOpticalMasterOscillatorStateVerify.Name = "comboBoxSetOpticalMasterOscillatorStateVerify";
      // Size
      comboBoxSetOpticalMasterOscillatorStateVerify.Size = new System.Drawing.Size(52, 21);
      // TabIndex
      comboBoxSetOpticalMasterOscillatorStateVerify.TabIndex = 6;
      // Add
      tableLayoutPanel.Controls.Add(comboBoxSetOpticalMasterOscillatorStateVerify, 6, 3);


      // buttonSwitchToRS232
      // Location
      buttonSwitchToRS232.Location = new System.Drawing.Point(713, 153);
      // Dock
      buttonSwitchToRS232.Dock = DockStyle.Fill;
      // UseVisualStyleBackColor
      buttonSwitchToRS232.UseVisualStyleBackColor = true;
      // Size
      buttonSwitchToRS232.Size = new System.Drawing.Size(141, 24);
      // TabIndex
      buttonSwitchToRS232.TabIndex = 8;
      // Text
      buttonSwitchToRS232.Text = "Switch to RS232:";
      // Name
      buttonSwitchToRS232.Name = "buttonSwitchToRS232";
      // Click
      buttonSwitchToRS232.Click += new System.EventHandler(buttonSwitchToRS232_Click);
      // Add
      tableLayoutPanel.Controls.Add(buttonSwitchToRS232, 7, 5);

      // buttonGetLatchedPower
      // Location
      buttonGetLatchedPower.Location = new System.Drawing.Point(157, 3);
      // Dock
      buttonGetLatchedPower.Dock = DockStyle.Fill;
      // UseVisualStyleBackColor
      buttonGetLatchedPower.UseVisualStyleBackColor = true;
      // Size
      buttonGetLatchedPower.Size = new System.Drawing.Size(139, 24);
      // Text
      buttonGetLatchedPower.Text = "Get latched power:";
      // Name
      buttonGetLatchedPower.Name = "buttonGetLatchedPower";
      // Click
      buttonGetLatchedPower.Click += new System.EventHandler(buttonGetLatchedPower_Click);
      // TabIndex
      buttonGetLatchedPower.TabIndex = 0;
      // TabStop
      buttonGetLatchedPower.TabStop = false;
      // Add
      tableLayoutPanel.Controls.Add(buttonGetLatchedPower, 1, 0);

      // buttonSaveParameters
      // Location
      buttonSaveParameters.Location = new System.Drawing.Point(713, 33);
      // Dock
      buttonSaveParameters.Dock = DockStyle.Fill;
      // UseVisualStyleBackColor
      buttonSaveParameters.UseVisualStyleBackColor = true;
      // Size
      buttonSaveParameters.Size = new System.Drawing.Size(141, 24);
      // Text
      buttonSaveParameters.Text = "Save Parameters:";
      // Name
      buttonSaveParameters.Name = "buttonSaveParameters";
      // Click
      buttonSaveParameters.Click += new System.EventHandler(buttonSaveParameters_Click);
      // TabIndex
      buttonSaveParameters.TabIndex = 1;
      // TabStop
      buttonSaveParameters.TabStop = false;
      // Add
      tableLayoutPanel.Controls.Add(buttonSaveParameters, 7, 1);


      //
      // FormClientDeviceLaserTest
      //
      AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      AutoScaleMode = AutoScaleMode.Font;
      ClientSize = new System.Drawing.Size(865, 638);
      Name = "FormClientDeviceLaserTest";
      StartPosition = FormStartPosition.CenterScreen;
      Text = "FormClientDeviceLaserTest";
      TopMost = true;


      tableLayoutPanel.ResumeLayout(false);

      tabPageIPGYLPB1.ResumeLayout(false);

      tabControlCommands.ResumeLayout(false);

      ResumeLayout(false);
    }


    #region attributes

    /// <summary>
    /// Created in InitializeComponent and placed in tableLayoutPanel by (column, row), e.g.
    /// comboBoxSetBoosterState at column 4, row 2. The tab is added to the base tabControlCommands.
    /// Each page is then moved to index 0 in turn (IPGYLPB1, Laser, Device, Client), so Client ends
    /// first and this tab last.
    /// </summary>
    TabPage tabPageIPGYLPB1;
    TableLayoutPanel tableLayoutPanel;
    ComboBox comboBoxSetBoosterStateVerify;
    Button buttonSetBoosterState;
    ComboBox comboBoxSetBoosterState;
    Button buttonGetLatchedPower;
    Button buttonSaveParameters;
    Button buttonSetOpticalMasterOscillatorState;
    ComboBox comboBoxSetOpticalMasterOscillatorStateVerify;
    ComboBox comboBoxSetOpticalMasterOscillatorState;
    Button buttonSwitchToRS232;

    // components
    private IContainer components;

    /// <summary>
    ///  Fires when the buttonSetBoosterState button is clicked. 
    /// </summary>
    private EventHandler<EventArgs> buttonSetBoosterState_Click_Event;

    /// <summary>
    ///  Fires when the buttonSetOpticalMasterOscillatorState button is clicked. 
    /// </summary>
    private EventHandler<EventArgs> buttonSetOpticalMasterOscillatorState_Click_Event;

    /// <summary>
    ///  Fires when the buttonSwitchToRS232 button is clicked. 
    /// </summary>
    private EventHandler<EventArgs> buttonSwitchToRS232_Click_Event;

    /// <summary>
    ///  Fires when the buttonGetLatchedPower button is clicked. 
    /// </summary>
    private EventHandler<EventArgs> buttonGetLatchedPower_Click_Event;

    /// <summary>
    ///  Fires when the buttonSaveParameters button is clicked. 
    /// </summary>
    private EventHandler<EventArgs> buttonSaveParameters_Click_Event;



    #endregion
  }
}
