/*
 * A Windows Forms dialog that turns operator clicks into Actions values raised through the
 * ActionCalled event. The owning code reads and writes the nominal and measured power boxes, the
 * map text and the info label through public members. Laser ON locks the nominal power box and
 * Laser OFF unlocks it. Reading either power box parses its text; if that fails, the box is
 * re-enabled, a message is shown and -1 is returned. While the apply-power-map checkbox is
 * checked, adding power pairs is disabled, and its state can only be read.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.Utility.UI;

namespace GALDELIO.Pritalio.Machines.UI
{
  /// <summary>
  /// Form to navigate the teach process
  /// </summary>
  public class TeachProtoWeldPowerMapUI : Form
  {
    #region private fields

    private TeachingState myTeachingState;

    #endregion

    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="TeachProtoWeldPowerMapUI"/> class.
    /// </summary>
    public TeachProtoWeldPowerMapUI()
    {
      // 
      // Required designer support
      // 
      InitializeComponent();
    }

    #endregion

    #region public properties & events

    /// <summary>
		/// An event to notify observers.
		/// </summary>
		public event EventHandler<ActionEventArgs> ActionCalled;
    #endregion

    #region private functions

    #region event functions

    /// <summary>
    /// Fires the action called event.
    /// </summary>
    /// <param name="theAction">The action.</param>
    void fireActionCalled(Actions theAction)
    {
      // The event is null when nobody has subscribed, and invoking it then would throw a
      // NullReferenceException. Handlers run synchronously, before the click handler that called
      // this method returns.
      if (ActionCalled != null)
      {
        ActionCalled(this, new ActionEventArgs(theAction));
      }
    }

    #endregion

    #region UI event functions

    /// <summary>
    /// Invoked when the prepare teaching button was clicked.
    /// </summary>
    /// <param name="sender">elementary argument (not specified).</param>
    /// <param name="e">elementary argument (not specified).</param>
    void buttonPrepareTeaching_Click(object sender, EventArgs e)
    {
      fireActionControl();
    }

    /// <summary>
    /// Receives the control events from the UI.
    /// </summary>
    void fireActionControl()
    {
    }

    #endregion

    #region SetMapText

    public void SetMapText(string theText)
    {
      // The map text goes through ThreadSafeAccess.SetControlText, as do both power setters.
      ThreadSafeAccess.SetControlText(textBoxMap, theText);
    }

    #endregion

    #region SetInfoText

    public void SetInfoText(string theText)
    {
      // Unlike the other setters, this writes label1.Text directly.
      label1.Text = theText;
    }

    #endregion

    private void buttonLaserON_Click(object sender, EventArgs e)
    {
      fireActionCalled(Actions.LaserOn);
      // The box stays disabled until Laser OFF is clicked or a read of NominalPowerValue fails to
      // parse.
      textBoxNominalPower.Enabled = false;
    }
    #region NominalPowerValue

    public int NominalPowerValue
    {
      get
      {
        int powerValue;
        // int.Parse throws on empty, non-numeric or out-of-range text, and the bare catch also
        // takes any other exception. For example, "12.5" or "" yields -1, while "0" parses to 0.
        // Callers therefore have to treat -1 as invalid input.
        try
        {
          powerValue = int.Parse(textBoxNominalPower.Text);
        }
        catch
        {
          powerValue = -1;
          // The box is re-enabled so the operator can correct the entry, even after Laser ON
          // disabled it. Because the getter has this side effect and shows a dialog, each failed
          // read shows the message again.
          textBoxNominalPower.Enabled = true;
          MessageBox.Show("Wrong power input.\n\nTry again.");
        }
        return powerValue;
      }
      set
      {
        ThreadSafeAccess.SetControlText(textBoxNominalPower, value.ToString());
      }
    }
    #endregion
    #region MeasuredPowerValue

    public int MeasuredPowerValue
    {
      get
      {
        int powerValue;
        try
        {
          // This read works like NominalPowerValue: bad text re-enables this box, shows the same
          // message and returns -1.
          powerValue = int.Parse(textBoxMeasuredPower.Text);
        }
        catch
        {
          powerValue = -1;
          textBoxMeasuredPower.Enabled = true;
          MessageBox.Show("Wrong power input.\n\nTry again.");
        }
        return powerValue;
      }
      set
      {
        string text;
        // Only positive values are shown. For example, 250 displays "250", while 0 or -1 clears
        // the box. A cleared box then reads back as -1 together with the error message.
        if (value > 0)
        {
          text = value.ToString();
        }
        else
        {
          text = string.Empty;
        }
        ThreadSafeAccess.SetControlText(textBoxMeasuredPower, text);
      }
    }
    #endregion
    private void buttonLaserOff_Click(object sender, EventArgs e)
    {
      fireActionCalled(Actions.LaserOff);
      textBoxNominalPower.Enabled = true;
    }
    private void buttonAddPowerPair_Click(object sender, EventArgs e)
    {
      fireActionCalled(Actions.AddPair);
    }
    /// <summary>
    /// This handler is wired to button4, the "Clear map" button.
    /// </summary>
    private void buttonClearMap(object sender, EventArgs e)
    {
      fireActionCalled(Actions.ClearMap);
    }
    private void buttonClose_Click(object sender, EventArgs e)
    {
      fireActionCalled(Actions.Close);
    }
    private void checkBoxApplyPowerMap_CheckedChanged(object sender, EventArgs e)
    {
      // the "add power pair" button is disabled while the power map is applied
      if (checkBoxApplyPowerMap.Checked)
      {
        // The message appears each time the box is checked. The button is only re-enabled when the
        // box is unchecked again.
        buttonAddPowerPair.Enabled = false;
        MessageBox.Show("Power pairs cannot be added while the power map is applied.");
      }
      else
      {
        buttonAddPowerPair.Enabled = true;
      }
    }

    public bool ApplyPowerMapVerification
    {
      get
      {
        // This returns true while the checkbox is checked, which is also when pair adding is
        // disabled.
        return checkBoxApplyPowerMap.Checked;
      }
    }

    #endregion

    #region enum definitions

    /// <summary>
    /// The teach form's states.
    /// </summary>
    public enum TeachingState
    {
      /// <summary>
      /// Starting, connections and drives initialization.
      /// </summary>
      Preparing,
      ReferenceLaser,
      ReferenceLaserEmitting,
      PrepareMachineLaser,
      MachineLaser,
      MachineLaserEmitting,
      /// <summary>
      /// Finish, shutown of drives.
      /// </summary>
      Finish
    }

    /// <summary>
    /// Actions.
    /// </summary>
    public enum Actions
    {
      /// <summary>
      /// Close the form.
      /// </summary>
      Close,
      /// <summary>
      /// Clears the map.
      /// </summary>
      ClearMap,
      /// <summary>
      /// Switches the laser ON.
      /// </summary>
      LaserOn,
      /// <summary>
      /// Switches the laser off.
      /// </summary>
      LaserOff,
      /// <summary>
      /// Adds a pair of power values to the map.
      /// </summary>
      AddPair,
      /// <summary>
      /// Verification of the power output.
      /// </summary>
      Verification
    }

    #endregion

    #region ActionEventArgs inner class

    /// <summary>
    /// An action event arguments inner class.
    /// </summary>
    public class ActionEventArgs : EventArgs
    {
      private Actions m_Action;

      public Actions Action
      {
        get { return m_Action; }
        // The action can be replaced after construction, so a handler may change what later
        // handlers see on the same args object.
        set { m_Action = value; }
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="ActionEventArgs"/> class.
      /// </summary>
      /// <param name="theAction">The action, that was invoked.</param>
      public ActionEventArgs(Actions theAction)
      {
        m_Action = theAction;
      }
    }

    #endregion

    #region Windows Form Designer generated code

    private IContainer components;
    private Label label1;
    private Button buttonLaserON;
    private Button buttonLaserOff;
    private Button buttonClose;
    /// <summary>
    /// button4 is the "Clear map" button and raises Actions.ClearMap through buttonClearMap.
    /// </summary>
    private Button button4;
    private TextBox textBoxNominalPower;
    private TextBox textBoxMeasuredPower;
    private Button buttonAddPowerPair;
    private Label label2;
    private Label label3;
    private TextBox textBoxMap;
    private CheckBox checkBoxApplyPowerMap;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support.
    /// </summary>
    private void InitializeComponent()
    {
      ComponentResourceManager resources = new ComponentResourceManager(typeof(TeachProtoWeldPowerMapUI));
      this.label1 = new Label();
      this.buttonLaserON = new Button();
      this.buttonLaserOff = new Button();
      this.buttonClose = new Button();
      this.button4 = new Button();
      this.textBoxNominalPower = new TextBox();
      this.textBoxMeasuredPower = new TextBox();
      this.buttonAddPowerPair = new Button();
      this.label2 = new Label();
      this.label3 = new Label();
      this.textBoxMap = new TextBox();
      this.checkBoxApplyPowerMap = new CheckBox();
      this.SuspendLayout();
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new Point(411, 15);
      this.label1.MaximumSize = new Size(150, 0);
      this.label1.MinimumSize = new Size(150, 100);
      this.label1.Name = "label1";
      this.label1.Size = new Size(150, 117);
      this.label1.TabIndex = 3;
      this.label1.Text = resources.GetString("label1.Text");
      // 
      // buttonLaserON
      // 
      this.buttonLaserON.Location = new Point(13, 12);
      this.buttonLaserON.Name = "buttonLaserON";
      this.buttonLaserON.Size = new Size(159, 44);
      this.buttonLaserON.TabIndex = 4;
      this.buttonLaserON.Text = "Laser ON";
      this.buttonLaserON.UseVisualStyleBackColor = true;
      this.buttonLaserON.Click += new EventHandler(this.buttonLaserON_Click);
      // 
      // buttonLaserOff
      // 
      this.buttonLaserOff.Location = new Point(13, 62);
      this.buttonLaserOff.Name = "buttonLaserOff";
      this.buttonLaserOff.Size = new Size(159, 47);
      this.buttonLaserOff.TabIndex = 5;
      this.buttonLaserOff.Text = "Laser OFF";
      this.buttonLaserOff.UseVisualStyleBackColor = true;
      this.buttonLaserOff.Click += new EventHandler(this.buttonLaserOff_Click);
      // 
      // buttonClose
      // 
      this.buttonClose.Location = new Point(463, 281);
      this.buttonClose.Name = "buttonClose";
      this.buttonClose.Size = new Size(98, 23);
      this.buttonClose.TabIndex = 6;
      this.buttonClose.Text = "Close";
      this.buttonClose.UseVisualStyleBackColor = true;
      this.buttonClose.Click += new EventHandler(this.buttonClose_Click);
      // 
      // button4
      // 
      this.button4.Location = new Point(303, 281);
      this.button4.Name = "button4";
      this.button4.Size = new Size(98, 23);
      this.button4.TabIndex = 7;
      this.button4.Text = "Clear map";
      this.button4.UseVisualStyleBackColor = true;
      this.button4.Click += new EventHandler(this.buttonClearMap);
      // 
      // textBoxNominalPower
      // 
      this.textBoxNominalPower.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      this.textBoxNominalPower.Location = new Point(12, 184);
      this.textBoxNominalPower.Name = "textBoxNominalPower";
      this.textBoxNominalPower.Size = new Size(160, 23);
      this.textBoxNominalPower.TabIndex = 8;
      // 
      // textBoxMeasuredPower
      // 
      this.textBoxMeasuredPower.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      this.textBoxMeasuredPower.Location = new Point(12, 240);
      this.textBoxMeasuredPower.Name = "textBoxMeasuredPower";
      this.textBoxMeasuredPower.Size = new Size(160, 23);
      this.textBoxMeasuredPower.TabIndex = 9;
      // 
      // buttonAddPowerPair
      // 
      this.buttonAddPowerPair.Location = new Point(12, 281);
      this.buttonAddPowerPair.Name = "buttonAddPowerPair";
      this.buttonAddPowerPair.Size = new Size(160, 23);
      this.buttonAddPowerPair.TabIndex = 10;
      this.buttonAddPowerPair.Text = "Add power pair";
      this.buttonAddPowerPair.UseVisualStyleBackColor = true;
      this.buttonAddPowerPair.Click += new EventHandler(this.buttonAddPowerPair_Click);
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Location = new Point(13, 165);
      this.label2.Name = "label2";
      this.label2.Size = new Size(111, 13);
      this.label2.TabIndex = 11;
      this.label2.Text = "Nominal power:";
      // 
      // label3
      // 
      this.label3.AutoSize = true;
      this.label3.Location = new Point(13, 224);
      this.label3.Name = "label3";
      this.label3.Size = new Size(120, 13);
      this.label3.TabIndex = 12;
      this.label3.Text = "Measured power:";
      // 
      // textBoxMap
      // 
      this.textBoxMap.BackColor = SystemColors.Control;
      this.textBoxMap.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      this.textBoxMap.Location = new Point(179, 12);
      this.textBoxMap.Multiline = true;
      this.textBoxMap.Name = "textBoxMap";
      this.textBoxMap.Size = new Size(222, 251);
      this.textBoxMap.TabIndex = 13;
      // 
      // checkBoxApplyPowerMap
      // 
      this.checkBoxApplyPowerMap.AutoSize = true;
      this.checkBoxApplyPowerMap.Font = new Font("Microsoft Sans Serif", 6.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      this.checkBoxApplyPowerMap.Location = new Point(414, 244);
      this.checkBoxApplyPowerMap.Name = "checkBoxApplyPowerMap";
      this.checkBoxApplyPowerMap.Size = new Size(158, 16);
      this.checkBoxApplyPowerMap.TabIndex = 14;
      this.checkBoxApplyPowerMap.Text = "Apply power map";
      this.checkBoxApplyPowerMap.UseVisualStyleBackColor = true;
      this.checkBoxApplyPowerMap.CheckedChanged += new EventHandler(this.checkBoxApplyPowerMap_CheckedChanged);
      // 
      // TeachProtoWeldPowerMapUI
      // 
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.ClientSize = new Size(573, 310);
      this.ControlBox = false;
      this.Controls.Add(this.checkBoxApplyPowerMap);
      this.Controls.Add(this.textBoxMap);
      this.Controls.Add(this.label3);
      this.Controls.Add(this.label2);
      this.Controls.Add(this.buttonAddPowerPair);
      this.Controls.Add(this.textBoxMeasuredPower);
      this.Controls.Add(this.textBoxNominalPower);
      this.Controls.Add(this.button4);
      this.Controls.Add(this.buttonClose);
      this.Controls.Add(this.buttonLaserOff);
      this.Controls.Add(this.buttonLaserON);
      this.Controls.Add(this.label1);
      this.Name = "TeachProtoWeldPowerMapUI";
      this.Text = "Teach power map";
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion
  }
}
