/*
 * An options tab of six import checkboxes plus an apply-to-all checkbox, and a boolean-operation
 * form that adds a keep-cutouts checkbox. The panel turns its six checkboxes into "key:value"
 * strings such as "resolution.rotateSquare:false" and parses such strings back into them. myBusy
 * stays set while code changes checkboxes, so only user clicks raise ValueChanged.
 * DefaultParameters gives the panel's own state when apply-all is checked; otherwise it reads the
 * values from preferences.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.IContracts;

namespace GALDELIO.Pritalio.UI
{
  public class ImportOptionsPanel : CProTabPage
  {
    IContainer components;

    public ImportOptionsPanel()
    {
      InitializeComponent();
      // Text is the caption shown on the tab.
      Text = "Options";
      UseVisualStyleBackColor = true;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null)) 
      {
        components.Dispose ();
      }
      base.Dispose(disposing);
    }

    #region [Windows Form Designer generated code]

    private void InitializeComponent()
    {
      this.myUseLayerNameChk = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox();
      this.myUseLayerPolarityChk = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox();
      this.myRotateSquareChk = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox();
      this.myStepAndRepeatChk = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox();
      this.myRotateOctagonChk = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox();
      this.myDefInterpolationChk = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox();
      this.myApplyAllChk = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox();
      TableLayoutPanel tableLayoutPanel = new TableLayoutPanel();
      CProLabel separator = new CProLabel();
      tableLayoutPanel.SuspendLayout();
      SuspendLayout();

      tableLayoutPanel.ColumnCount = 1;
      tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
      tableLayoutPanel.Controls.Add(myUseLayerNameChk, 0, 0);
      tableLayoutPanel.Controls.Add(myUseLayerPolarityChk, 0, 1);
      tableLayoutPanel.Controls.Add(myRotateSquareChk, 0, 2);
      tableLayoutPanel.Controls.Add(myStepAndRepeatChk, 0, 3);
      tableLayoutPanel.Controls.Add(myRotateOctagonChk, 0, 4);
      tableLayoutPanel.Controls.Add(myDefInterpolationChk, 0, 5);
      tableLayoutPanel.Controls.Add(separator, 0, 6);
      tableLayoutPanel.Controls.Add(myApplyAllChk, 0, 7);
      tableLayoutPanel.Dock = DockStyle.Fill;
      tableLayoutPanel.Location = new System.Drawing.Point(3, 3);
      tableLayoutPanel.Name = "tableLayoutPanel";
      tableLayoutPanel.RowCount = 8;
      tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 25F));
      tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 25F));
      tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 25F));
      tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 25F));
      tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 25F));
      tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 25F));
      tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 8F));
      tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
      tableLayoutPanel.Size = new System.Drawing.Size(192, 300);
      tableLayoutPanel.TabIndex = 1;

      myUseLayerNameChk.AutoSize = true;
      myUseLayerNameChk.Location = new System.Drawing.Point(3, 3);
      myUseLayerNameChk.Name = "myUseLayerNameChk";
      myUseLayerNameChk.Size = new System.Drawing.Size(99, 17);
      myUseLayerNameChk.TabIndex = 1;
      myUseLayerNameChk.Text = "CH_USE_LAYER_NAME";
      myUseLayerNameChk.UseVisualStyleBackColor = true;
      myUseLayerNameChk.CheckedChanged += new EventHandler (onValueChanged);

      myUseLayerPolarityChk.AutoSize = true;
      myUseLayerPolarityChk.Location = new System.Drawing.Point(3, 28);
      myUseLayerPolarityChk.Name = "myUseLayerPolarityChk";
      myUseLayerPolarityChk.Size = new System.Drawing.Size(106, 17);
      myUseLayerPolarityChk.TabIndex = 2;
      myUseLayerPolarityChk.Text = "CH_USE_LAYER_POLARITY";
      myUseLayerPolarityChk.UseVisualStyleBackColor = true;
      myUseLayerPolarityChk.CheckedChanged += new EventHandler (onValueChanged);

      myRotateSquareChk.AutoSize = true;
      myRotateSquareChk.Location = new System.Drawing.Point(3, 53);
      myRotateSquareChk.Name = "myRotateSquareChk";
      myRotateSquareChk.Size = new System.Drawing.Size(95, 17);
      myRotateSquareChk.TabIndex = 3;
      myRotateSquareChk.Text = "CH_ROTATE_SQUARE";
      myRotateSquareChk.UseVisualStyleBackColor = true;
      myRotateSquareChk.CheckedChanged += new EventHandler (onValueChanged);

      myStepAndRepeatChk.AutoSize = true;
      myStepAndRepeatChk.Location = new System.Drawing.Point(3, 78);
      myStepAndRepeatChk.Name = "myStepAndRepeatChk";
      myStepAndRepeatChk.Size = new System.Drawing.Size(144, 17);
      myStepAndRepeatChk.TabIndex = 4;
      myStepAndRepeatChk.Text = "CH_STEP_AND_REPEAT_TO_FLASH";
      myStepAndRepeatChk.UseVisualStyleBackColor = true;
      myStepAndRepeatChk.CheckedChanged += new EventHandler (onValueChanged);

      myRotateOctagonChk.AutoSize = true;
      myRotateOctagonChk.Location = new System.Drawing.Point(3, 103);
      myRotateOctagonChk.Name = "myRotateOctagonChk";
      myRotateOctagonChk.Size = new System.Drawing.Size(121, 17);
      myRotateOctagonChk.TabIndex = 5;
      myRotateOctagonChk.Text = "CH_ROTATE_AM_OCTAGON";
      myRotateOctagonChk.UseVisualStyleBackColor = true;
      myRotateOctagonChk.CheckedChanged += new EventHandler (onValueChanged);

      myDefInterpolationChk.AutoSize = true;
      myDefInterpolationChk.Location = new System.Drawing.Point(3, 128);
      myDefInterpolationChk.Name = "myDefInterpolationChk";
      myDefInterpolationChk.Size = new System.Drawing.Size(172, 17);
      myDefInterpolationChk.TabIndex = 6;
      myDefInterpolationChk.Text = "CH_SET_360_INTERPOLATION_AS_DEFAULT";
      myDefInterpolationChk.UseVisualStyleBackColor = true;
      myDefInterpolationChk.CheckedChanged += new EventHandler(onValueChanged);

      separator.BorderStyle = BorderStyle.Fixed3D;
      separator.Location = new System.Drawing.Point(3, 150);
      separator.Name = "separator";
      separator.Size = new System.Drawing.Size(186, 2);
      separator.TabIndex = 6;

      myApplyAllChk.AutoSize = true;
      myApplyAllChk.Location = new System.Drawing.Point(3, 161);
      myApplyAllChk.Name = "myApplyAllChk";
      myApplyAllChk.Size = new System.Drawing.Size(136, 17);
      myApplyAllChk.TabIndex = 7;
      myApplyAllChk.Text = "CH_APPLY_ON_ALL_GERBER_FILES";
      myApplyAllChk.UseVisualStyleBackColor = true;
      myApplyAllChk.CheckedChanged += new EventHandler(onValueChanged);

      Controls.Add(tableLayoutPanel);
      Name = "ImportOptionsPanel";
      Padding = new System.Windows.Forms.Padding(3);
      Size = new System.Drawing.Size(198, 306);

      tableLayoutPanel.ResumeLayout(false);
      tableLayoutPanel.PerformLayout();
      ResumeLayout(false);
    }

    #endregion

    /// <summary>
    /// Raised after any checkbox change made by the user; programmatic changes made through
    /// ApplyAllGerber or Parameters do not raise it.
    /// </summary>
    public event EventHandler ValueChanged;

    public bool ApplyAllGerber 
    { 
      get
      {
        return myApplyAllChk.Checked;
      }
      set
      {
        // Without myBusy the CheckedChanged handler would raise ValueChanged for this programmatic
        // assignment.
        myBusy = true;
        myApplyAllChk.Checked = value;
        myBusy = false;
      }
    }

    public String[] Parameters
    {
      get { return (getParameters ()); }
      set { setParameters (value); }
    }

    public String[] DefaultParameters
    {
      get { return (getDefaultParameters ()); }
    }

    private CProCheckBox myUseLayerNameChk;
    private CProCheckBox myUseLayerPolarityChk;
    private CProCheckBox myRotateSquareChk;
    private CProCheckBox myStepAndRepeatChk;
    private CProCheckBox myRotateOctagonChk;
    private CProCheckBox myDefInterpolationChk;
    private CProCheckBox myApplyAllChk;
    /// <summary>
    /// True while checkboxes are set from code; onValueChanged checks it to suppress ValueChanged.
    /// </summary>
    private bool myBusy;
    
    private String[] getDefaultParameters ()
    {
      String[] aParameters = null;

      // With apply-all checked, the defaults are the panel's current checkbox state rather than
      // the stored preferences.
      if (ApplyAllGerber)
      {
        aParameters = getParameters ();
      }
      else
      {
        aParameters = new String[6];

        // The six entries use the same keys and order as getParameters, with values taken from
        // preference entries identified by numeric ids.
        PreferencesController aController = UILogicController.PreferencesController;

        // ToLower turns Boolean's "True"/"False" into "true"/"false" to match the format
        // getParameters produces.
        aParameters [0] = "resolution.useLayerName:" + aController.GetBoolValue(null, 1041).ToString ().ToLower ();
        aParameters [1] = "resolution.useLayerPolarity:" + aController.GetBoolValue(null, 1037).ToString ().ToLower ();
        aParameters [2] = "resolution.rotateSquare:" + aController.GetBoolValue(null, 1038).ToString ().ToLower ();
        aParameters [3] = "resolution.stepAndRepeatToFlash:" + aController.GetBoolValue(null, 1039).ToString ().ToLower ();
        aParameters [4] = "resolution.rotateAMOctagon:" + aController.GetBoolValue(null, 1040).ToString ().ToLower ();
        aParameters [5] = "resolution.defaultInterpolation:" + aController.GetBoolValue(null, 1042).ToString ().ToLower ();
      }

      return (aParameters);
    }


    private String[] getParameters ()
    {
      // Always six entries in a fixed order; the apply-all checkbox is not part of the set.
      return (new String[]{ 
        "resolution.useLayerName:" + myUseLayerNameChk.Checked.ToString ().ToLower (), 
        "resolution.useLayerPolarity:" + myUseLayerPolarityChk.Checked.ToString ().ToLower(),
        "resolution.rotateSquare:" + myRotateSquareChk.Checked.ToString ().ToLower(),
        "resolution.stepAndRepeatToFlash:" + myStepAndRepeatChk.Checked.ToString().ToLower(),
        "resolution.rotateAMOctagon:" + myRotateOctagonChk.Checked.ToString().ToLower(),
        "resolution.defaultInterpolation:" + myDefInterpolationChk.Checked.ToString().ToLower() });
    }

    private void setParameters (String[] theParameters)
    {
      // A null array leaves every checkbox as it is.
      if (theParameters == null)
        return;

      myBusy = true;

      foreach (String aParameter in theParameters)
      {
        // Takes the text after the first colon, e.g. "resolution.useLayerName:true" yields "true";
        // with no colon IndexOf gives -1 and the whole string is kept, which Boolean.Parse rejects
        // with a FormatException.
        String aValue = aParameter.Substring (aParameter.IndexOf (':') + 1);

        // Keys are matched by prefix; strings matching no known key are skipped, and a repeated
        // key lets the last value win.
        if (aParameter.StartsWith ("resolution.useLayerName"))
        {
          myUseLayerNameChk.Checked = Boolean.Parse (aValue);
        }
        else if (aParameter.StartsWith ("resolution.useLayerPolarity")) 
        {
          myUseLayerPolarityChk.Checked = Boolean.Parse (aValue);
        }
        else if (aParameter.StartsWith ("resolution.rotateSquare"))
        {
          myRotateSquareChk.Checked = Boolean.Parse (aValue);
        }
        else if (aParameter.StartsWith ("resolution.stepAndRepeatToFlash"))
        {
          myStepAndRepeatChk.Checked = Boolean.Parse (aValue);
        }
        else if (aParameter.StartsWith ("resolution.rotateAMOctagon"))
        {
          myRotateOctagonChk.Checked = Boolean.Parse (aValue);
        }
        else if (aParameter.StartsWith ("resolution.defaultInterpolation"))
        {
          myDefInterpolationChk.Checked = Boolean.Parse (aValue);
        }        
      }

      myBusy = false;
    }

    private void onValueChanged (object sender, EventArgs e)
    {
      if (myBusy)
        return;

      // BeginInvoke posts the event to the form's message loop, so listeners run after the
      // CheckedChanged handling has finished rather than inside it.
      if (ValueChanged != null)
        BeginInvoke (new MethodInvoker (delegate () { ValueChanged (this, new EventArgs ()); })); 
    }
  }

  /// <summary>
  /// FormCreatePolygonWithCutouts
  /// </summary>
  public class FormCreatePolygonWithCutouts : FormBooleanBase
  {
    /// <summary>
    /// Constructor
    /// </summary>
    public FormCreatePolygonWithCutouts()
    {
      InitializeComponent();
    }

    /// <summary>
    /// KeepCutouts
    /// </summary>
    public Boolean KeepCutouts
    {
      get
      {
        return myKeepChk.Checked;
      }
    }

    /// <summary>
    /// InitDefault
    /// </summary>
    public override void InitDefault()
    {
      // The checkbox is cleared before the base defaults are applied, so every reset starts with
      // cutouts not kept.
      myKeepChk.Checked = false;
      base.InitDefault();
    }

    /// <summary>
    /// Dispose
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region [Windows Form Designer generated code]

    /// <summary>
    /// InitializeComponent
    /// </summary>
    private void InitializeComponent()
    {
      this.myKeepChk = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox();
      myOptionsPanel.SuspendLayout();
      SuspendLayout();
      myInnerBtn.Location = new System.Drawing.Point(3, 94);
      // 
      // myOptionsPanel
      // 
      myOptionsPanel.Controls.Add(this.myKeepChk);
      myOptionsPanel.Location = new System.Drawing.Point(124, 185);
      myOptionsPanel.Size = new System.Drawing.Size(223, 21);
      // 
      // myOuterList
      // 
      myOuterList.Size = new System.Drawing.Size(223, 85);
      // 
      // myInnerList
      // 
      myInnerList.Location = new System.Drawing.Point(124, 94);
      myInnerList.Size = new System.Drawing.Size(223, 85);
      // 
      // myLabelsPanel
      // 
      myLabelsPanel.Location = new System.Drawing.Point(3, 185);
      myLabelsPanel.Size = new System.Drawing.Size(115, 21);
      // 
      // myMainPanel
      // 
      myMainPanel.Size = new System.Drawing.Size(350, 209);
      // 
      // myUserBtnPanel
      // 
      myUserBtnPanel.Location = new System.Drawing.Point(350, 78);
      // 
      // myBaseMainPanel
      // 
      myBaseMainPanel.Size = new System.Drawing.Size(534, 235);
      // 
      // myKeepChk
      // 
      this.myKeepChk.AutoSize = true;
      this.myKeepChk.BackColor = System.Drawing.Color.Transparent;
      this.myKeepChk.ButtonCheckedColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
      this.myKeepChk.ButtonContourColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
      this.myKeepChk.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
      this.myKeepChk.Dock = System.Windows.Forms.DockStyle.Fill;
      this.myKeepChk.Font = new System.Drawing.Font("CorpoS", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
      this.myKeepChk.ForeColor = System.Drawing.Color.Black;
      this.myKeepChk.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(79)))), ((int)(((byte)(142)))));
      this.myKeepChk.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(157)))), ((int)(((byte)(224)))));
      this.myKeepChk.Location = new System.Drawing.Point(0, 0);
      this.myKeepChk.Name = "myKeepChk";
      this.myKeepChk.Size = new System.Drawing.Size(223, 21);
      this.myKeepChk.TabIndex = 0;
      this.myKeepChk.Text = "LBL_KEEP_CUTOUTS";
      this.myKeepChk.UseVisualStyleBackColor = false;
      this.myKeepChk.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Gray;
      // 
      // FormCreatePolygonWithCutouts
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(540, 300);
      this.MaximumSize = new System.Drawing.Size(800, 300);
      this.Name = "FormCreatePolygonWithCutouts";
      this.Text = "FRM_CREATE_POLYGON";
      myOptionsPanel.ResumeLayout(false);
      myOptionsPanel.PerformLayout();
      this.ResumeLayout(false);

    }

    #endregion

    private System.ComponentModel.IContainer components = null;
    private GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox myKeepChk;
  }
}
