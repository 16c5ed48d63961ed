using System;
using System.Windows.Forms;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.Core.UI;
using System.Windows.Forms.VisualStyles;
using GALDELIO.Core.UI.Task;

namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// An indpendetly usable control for the joystick.
    /// </summary>
    public partial class ControlJoystick : UserControl
    {
        #region private members
        private double mySteps; //!< Number of steps to be executed.
        private string myFixedPoint; //!< The internal representation of the "FixedPoint" value.
        #endregion

        #region Constructor

        public ControlJoystick()
        {
            mySteps = 10;
            // Empty means floating point; see FixedPoint.
            myFixedPoint = "";
            // Scaling is standardized before the child controls are created by
            // InitializeComponent.
            this.StandardizeFormScaling( );
            this.InitializeComponent( );
            // InitializeComponent must run first, since it creates myStepsBox.
            myStepsBox.Text = mySteps.ToString( );
        }

        #endregion

        #region public properties

        #region Steps

        /// <summary>
        /// The number of Steps to be done in one move command.
        /// </summary>
        [System.ComponentModel.Category("User Interface")]
        [System.ComponentModel.Description("Sets the size of one step.")]
        public double Steps
        {
            get
            {
                return mySteps;
            }
            set
            {
                // Setting Steps does not update the text box; the shown value changes only on the
                // next leave or plus/minus.
                mySteps = value;
            }
        }

        #endregion

        #region FixedPoint

        [System.ComponentModel.Description("Sets the fix point value. The default is -1 for floating point.")]
        [System.ComponentModel.Category("User Interface")]
        public int FixedPoint
        {
            get
            {
                // An empty format means no fixed point was set, reported as -1.
                if (myFixedPoint.Length == 0)
                    return -1;
                // myFixedPoint is either empty or "F" followed by one digit 0..4, so index 1 is
                // that digit; e.g. "F" + 3 yields "F3" and this returns 3.
                return myFixedPoint[ 1 ] - '0';
            }
            set
            {
                if (value < 0)
                {
                    myFixedPoint = "";
                    return;
                }
                // Values above 4 are clamped, so setting 7 stores "F4"; the string is later passed
                // straight to double.ToString as the format.
                myFixedPoint = "F" + MathEx.LimitedValue(value, 0, 4);
            }
        }

        #endregion 

        #endregion

        #region Events

        #region Click Button Events

        #region Up
        /// <summary>
        /// When the up button is clicked, the Y value is incremented.
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">Event Arguments.</param>
        private void myUpButton_Click(object sender, EventArgs e)
        {
            // Up sends the step positive on Y and down sends it negated; left and right do the
            // same on X.
            if (YPositionChanged != null)
                YPositionChanged( sender, new DoubleEventArgs( mySteps ) );
        }
        #endregion

        #region Down
        /// <summary>
        /// When the down button is clicked, the Y value is decremented.
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">Event arguments</param>
        private void myDownButton_Click(object sender, EventArgs e)
        {
            if (YPositionChanged != null)
                YPositionChanged( sender, new DoubleEventArgs( -mySteps ) );
        }
        #endregion
        #region Left
        /// <summary>
        /// When the left button is clicked, the X value is decremented.
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">Event arguments</param>
        private void myLeftButton_Click(object sender, EventArgs e)
        {
            if (XPositionChanged != null)
                XPositionChanged( sender, new DoubleEventArgs( -mySteps ) );
        }
        #endregion
        #region Right
        /// <summary>
        /// When the right button is clicked, the X value is incremented.
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">Event arguments</param>
        private void myRightButton_Click(object sender, EventArgs e)
        {
            if (XPositionChanged != null)
                XPositionChanged( sender, new DoubleEventArgs( mySteps ) );
        }
        #endregion

        #endregion

        #region Other Events

        #region XPositionChanged

        /// <summary>
        /// An event thrown, when there is an event from the X-Axis of the Joystick
        /// </summary>
        public event EventHandler<DoubleEventArgs> XPositionChanged;

        #endregion

        #region YPositionChanged

        /// <summary>
        /// An event thrown, when there is an event from the Y-Axis of the Joystick
        /// </summary>
        public event EventHandler<DoubleEventArgs> YPositionChanged;

        #endregion

        #endregion

        #region User Input for the Size Box

        #region Key Down

        private void myStepsBox_KeyDown(object theSender, KeyEventArgs theArgs )
        {
            // Ctrl plus an arrow key jogs like the buttons; without Ctrl the arrows still move the
            // caret in the text.
            if (theArgs.KeyCode == Keys.Left && theArgs.Control)
            {
                // The key event args are passed on as the click args; the click handlers only use
                // sender.
                myLeftButton_Click( theSender, theArgs );
                // Marked handled so the text box does not also move the caret for the jog key.
                theArgs.Handled = true;
            }
            else if (theArgs.KeyCode == Keys.Right && theArgs.Control)
            {
                myRightButton_Click( theSender, theArgs );
                theArgs.Handled = true;
            }
            else if (theArgs.KeyCode == Keys.Up && theArgs.Control)
            {
                myUpButton_Click( theSender, theArgs );
                theArgs.Handled = true;
            }
            else if (theArgs.KeyCode == Keys.Down && theArgs.Control)
            {
                myDownButton_Click( theSender, theArgs );
                theArgs.Handled = true;
            }

        }

        #endregion

        #region Leave

        /// <summary>
        /// When leaving te step textbox, the value is set correctly
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">Event arguments</param>
        private void myStepsBox_Leave(object sender, EventArgs e)
        {
            // Leaving the box reformats the stored step with the fixed-point format, so typed text
            // such as "5." shows as the number the step actually holds.
            myStepsBox.Text = mySteps.ToString( myFixedPoint );
        }
        #endregion

        #region key press

        /// <summary>
        /// Only valid input is accepted.
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">Event arguments.</param>
        private void myStepsBox_KeyPress( object sender, KeyPressEventArgs e )
        {
            // Every character is rejected unless a case below lets it through; plus and minus
            // never reach the text, they only rescale the step.
            e.Handled = true;
            switch (e.KeyChar)
            {
                case '0':
                case '1':
                case '2':
                case '3':
                case '4':
                case '5':
                case '6':
                case '7':
                case '8':
                case '9':
                    e.Handled = false;
                    break;
                case ',':
                case '.':
                    e.Handled = false;
                    break;
                case (char)8: //backspace
                    e.Handled = false;
                    break;
                case (char)45:
                case (char)43://minus - plus
                    // Plus or minus scales the step through MathEx.PowerOf5Or10, then the result
                    // is clamped to 0.0001..10000 before the box is rewritten.
                    mySteps = MathEx.PowerOf5Or10( mySteps, e.KeyChar );
                    // The bounds keep plus and minus from driving the step to zero or beyond
                    // 10000.
                    mySteps = MathEx.LimitedValue( mySteps, 0.0001f, 10000 );
                    myStepsBox.Text = mySteps.ToString( myFixedPoint );
                    break;
            }
        }

        #endregion

        #region Key Up

        /// <summary>
        /// Key up event reads out the digit 
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">Eventarguments</param>
        private void myStepsBox_KeyUp( object sender, KeyEventArgs e )
        {
            try
            {
                // Runs after every key release, so the field follows the text as typed;
                // Convert.ToSingle uses the current culture, so whether ',' or '.' parses as the
                // decimal separator depends on it.
                mySteps = Convert.ToSingle( myStepsBox.Text );
            }
            catch
            {
                // Unparsable text, such as a lone separator or an empty box after backspace,
                // clears the box and sets the step to zero, so arrow moves then send 0 until a
                // digit is typed.
                mySteps = 0;
                myStepsBox.Text = string.Empty;
            }
        }

        #endregion

        #endregion

        #endregion
    }
}
