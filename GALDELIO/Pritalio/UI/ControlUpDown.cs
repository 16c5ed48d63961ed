/*
 * Provides a vertical step control whose up and down push buttons raise ZPositionChanged with plus
 * or minus the current step size, and Ctrl+Up or Ctrl+Down in the text box does the same. The step
 * size lives in mySteps and is kept in step with the text box: KeyUp parses the typed text into
 * it, while Leave and the '+'/'-' keys write it back using the optional fixed-point format.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Windows.Forms;

using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.Core.Utility.EventArgs;

using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Settings;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.SandDock;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Pritalio.Resources;

#endregion

namespace GALDELIO.Pritalio.UI 
{
  public partial class ControlUpDown : UserControl
  {
    private double mySteps;
    /// <summary>
    /// Either empty, for default number formatting, or "F0" followed by the digit count, e.g.
    /// FixedPoint = 3 gives "F03", which formats 0.5 as "0.500".
    /// </summary>
    private string myFixedPoint;

    public event EventHandler<DoubleEventArgs> ZPositionChanged;

    public ControlUpDown()
    {
      mySteps              = 1;
      myFixedPoint         = "";
      
      InitializeComponent();
      
      // Plain ToString here, since myFixedPoint is still empty at this point.
      myStepsBox.Text = mySteps.ToString();
    }  
    [Description("Sets the size of one step.")]
    [Category("User Interface")]
    public double Steps
    {
      get
      {
        return mySteps;
      }
      set
      {
        mySteps = value;

        myStepsBox.Text = mySteps.ToString();
      }
    }

    [Category("User Interface")]
    [Description("Enables/disables step input field")]
    public bool StepEnable
    {
      get
      {
        return myStepsBox.Enabled;
      }
      set
      {
        myStepsBox.Enabled = value;
      }
    }

    [Description("Sets the fix point value. The default is -1 for floating point.")]
    [Category("User Interface")]
    public int FixedPoint
    {
      get
      {
        if( myFixedPoint.Length == 0 )
          return -1;

        // Reads the single digit after "F0", e.g. "F03"[2] is '3', and '3' - '0' gives 3; this
        // relies on the setter leaving exactly one digit there.
        return myFixedPoint[2] - '0';
      }
      set
      {
        if( value < 0 )
          myFixedPoint = "";
        else
          myFixedPoint = "F0" + MathEx.LimitedValue( value, 0, 4 );
      }
    }

    private void myUpButton_Click(object sender, System.EventArgs e)
    {
      if( ZPositionChanged != null )
        ZPositionChanged( sender, new DoubleEventArgs( mySteps ) );
    }

    private void myDownButton_Click(object sender, System.EventArgs e)
    {
      if( ZPositionChanged != null )
        ZPositionChanged( sender, new DoubleEventArgs( -mySteps ) );
    }

    /// <summary>
    /// Emulate up and down buttons if ctrl+up or ctrl + down was pressed
    /// </summary>
    /// <param name="theSender">KeyEvent sender</param>
    /// <param name="theArgs">KeyEvent arguments</param>
    private void myStepsBox_KeyDown( object theSender, KeyEventArgs theArgs )
    {
      if( theArgs.KeyCode == Keys.Up && theArgs.Control )
      {
        // The sender passed on is the text box, not a button, so ZPositionChanged handlers see
        // whichever control raised it.
        myUpButton_Click( theSender, theArgs );

        theArgs.Handled = true;
      }

      if( theArgs.KeyCode == Keys.Down && theArgs.Control )
      {
        myDownButton_Click( theSender, theArgs );

        theArgs.Handled = true;
      }
    }

    /// <summary>
    /// Convert number into string
    /// </summary>
    /// <param name="sender">TextBox sender</param>
    /// <param name="e">Event argyments</param>
    private void myStepsBox_Leave(object sender, EventArgs e)
    {
      myStepsBox.Text = mySteps.ToString( myFixedPoint );
    }

    /// <summary>
    /// Function that checks if entered number is valid
    /// </summary>
    /// <param name="sender">TextBox sender</param>
    /// <param name="e">Event KeyPress args</param>
    private void mySteps_KeyPress(object sender, KeyPressEventArgs e)
    {
      e.Handled = true;

      if (e.KeyChar >= '0' && e.KeyChar <= '9')
      {
        e.Handled = false;
      }

      if (e.KeyChar == '.' || e.KeyChar == ',')
      {
        e.KeyChar = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator[0];
        e.Handled = false;
      }
          
      if (e.KeyChar == (char)Keys.Back)
      {
        e.Handled = false;
      }

      // '+' and '-' stay rejected as text; instead they rescale the step, bound it to 0.0001–10000
      // and redisplay it.
      if (e.KeyChar == '-' || e.KeyChar == '+')
      {
        mySteps = MathEx.PowerOf5Or10( mySteps, e.KeyChar );

        mySteps = MathEx.LimitedValue( mySteps, 0.0001f, 10000.0 );

        myStepsBox.Text = mySteps.ToString( myFixedPoint );
      }
    }

    private void myStepsBox_KeyUp(object sender, KeyEventArgs e)
    {
      try
      {
        // KeyUp fires after each key, so the step follows the text live; empty or unparsable text,
        // e.g. after deleting every digit, sets the step to 0 and clears the box.
        mySteps = Convert.ToDouble( myStepsBox.Text );
      }
      catch
      {
        mySteps = 0;
        myStepsBox.Text = string.Empty;
      }
    }

  }
}
