#region Usings
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.Utility;

#endregion

namespace GALDELIO.Pritalio.UI {
    /// <summary>
    /// This control is a button replacement.
    /// </summary>
    public class ControlPush : CProToolButton ,ILocalizable {

        #region Constructor

        /// <summary>
        /// Initializing the control.
        /// </summary>
        public ControlPush() {
            InitializeComponent();
            // The timer is shared by every press; its Tick replays the last stored mouse event.
            myRepeater.Tick += new EventHandler(repeatMouseClick);
            myToolTip = new ToolTip();
            // The tooltip stays inactive until ToolTipText gets a non-empty value.
            myToolTip.Active = false;
        }
        #endregion

        #region Enumerations

        /// <summary>
        /// Graphic depending on the machine button
        /// </summary>
        public enum PushImage {
            /// <summary>
            /// Graphic Up
            /// </summary>
            Up,

            /// <summary>
            /// Graphic Down
            /// </summary>
            Down,

            /// <summary>
            /// Graphic Left
            /// </summary>
            Left,

            /// <summary>
            /// Graphic Right
            /// </summary>
            Right,

            /// <summary>
            /// Graphic High
            /// </summary>
            High,

            /// <summary>
            /// Graphic Low
            /// </summary>
            Low,

            /// <summary>
            /// Graphic Ball
            /// </summary>
            Ball,
            
            /// <summary>
            /// Rotate 90°
            /// </summary>
            Rotate,

            /// <summary>
            /// Rotate Left
            /// </summary>
            TurnLeft,
            
            /// <summary>
            /// Rotate Right
            /// </summary>
            TurnRight,
            
            /// <summary>
            /// Graphic Home
            /// </summary>
            GoHome,

            /// <summary>
            /// Graphic Pause
            /// </summary>
            GoPause,

            /// <summary>
            /// Graphic Zero
            /// </summary>
            GoZero,

            /// <summary>
            /// Graphic Move By Mouse (on)
            /// </summary>
            MoveByMouse,

            /// <summary>
            /// Graphic Move By Mouse (off)
            /// </summary>
            MoveByMouseOff,

            /// <summary>
            /// Graphic Go To Camera (normal)
            /// </summary>
            CameraHead,

            /// <summary>
            /// Graphic Go To Dispenser (normal)
            /// </summary>
            DispenserHead,

            /// <summary>
            /// Graphic Go To Head (normal)
            /// </summary>
            MilDrillHead,

            /// <summary>
            /// Graphic Go To Camera (active)
            /// </summary>
            CameraHeadActive,

            /// <summary>
            /// Graphic Go To Dispenser (active)
            /// </summary>
            DispenserHeadActive,

            /// <summary>
            /// Graphic Go To Head (active)
            /// </summary>
            MilDrillHeadActive,

            /// <summary>
            /// The Graphic head move down
            /// </summary>
            HeadMoveDown,

            /// <summary>
            /// The Graphic head move up
            /// </summary>
            HeadMoveUp,
            
            /// <summary>
            /// The Graphic moter on
            /// </summary>
            SpindleOn,

            /// <summary>
            /// The Graphic moter off
            /// </summary>
            SpindleOff,

            /// <summary>
            /// The Graphic vacuum on
            /// </summary>
            VacuumOn,

            /// <summary>
            /// The Graphic vacuum off
            /// </summary>
            VacuumOff,
            
            /// <summary>
            /// The Graphic clean dispenser
            /// </summary>
            CleanDispenser,

            /// <summary>
            /// The Graphic teach high corner
            /// </summary>
            TeachHighCorner,

            /// <summary>
            /// The Graphic teach low corner
            /// </summary>
            TeachLowCorner,

            /// <summary>
            /// The Graphic teach surface corner
            /// </summary>
            TeachSurface,

            /// <summary>
            /// Process all operations
            /// </summary>
            ProcessAll,

            /// <summary>
            /// The processed selected operation
            /// </summary>
            ProcessSelected,

            /// <summary>
            /// The processed following operation
            /// </summary>
            ProcessFollowing,

            /// <summary>
            /// Stop processing operation
            /// </summary>
            ProcessStop,

            /// <summary>
            /// Initiate connection between a machine and the Construction Manager
            /// </summary>
            Connect,

            /// <summary>
            /// Increase the camera brightness
            /// </summary>
            CameraBrightPlus,

            /// <summary>
            /// Decrease the camera brightness
            /// </summary>
            CameraBrightMinus
        }
        #endregion

        #region Public

        /// <summary>
        /// Repeater Time (0: no repeater). 
        /// </summary>
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Description("Repeater Time (0: no repeater).")]
        public int TheRepeatTimer {
            // The value is both the first delay before repeating and the starting interval of each
            // press; 0 or less turns repeating off.
            get {
                return myStartWaitPeriode;
            }
            set {
                myStartWaitPeriode = value;
            }
        }
        /// <summary>
        /// The text of the tooltip.
        /// </summary>
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Description("The text of the tooltip.")]
        public string ToolTipText {
            get {
                return myToolTipText;
            }
            set {
                // Setting an empty or null text switches the tooltip off so hovering shows
                // nothing.
                myToolTip.Active = !string.IsNullOrEmpty(value);
                myToolTipText = value;
            }
        }

        /// <summary>
        /// Gets / sets the graphical element. 
        /// </summary>
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Description("Gets / sets the graphical element.")]
        public PushImage ThePushImage {
            get {
                return myDirectionItem;
            }
            set {
                // The chosen value is stored before the switch so the default case can overwrite
                // it.
                myDirectionItem = value;
                switch (myDirectionItem) {
                    case PushImage.Up:
                        // Up graphic
                        Image = new Icon(Icons.Up, 24, 24).ToBitmap();
                        break;

                    case PushImage.Down:
                        // Down graphic
                        Image = new Icon(Icons.Down, 24, 24).ToBitmap();
                        break;

                    case PushImage.Left:
                        // Left graphic
                        Image = new Icon(Icons.Back, 24, 24).ToBitmap();
                        break;

                    case PushImage.Right:
                        // Right graphic
                        Image = new Icon(Icons.Forward, 24, 24).ToBitmap();
                        break;

                    case PushImage.High:
                        // High graphic
                        Image = new Icon(Icons.Z_Level_Up, 32, 32).ToBitmap();
                        break;

                    case PushImage.Low:
                        // Low graphic
                        Image = new Icon(Icons.Z_Level_Down, 32, 32).ToBitmap();
                        break;

                    case PushImage.Rotate:
                        // Rotate graphic
                        Image = new Icon(Icons.RelativeRotations_Rotate270, 24, 24).ToBitmap();
                        break;

                    case PushImage.TurnLeft:
                        // Rotate left graphic
                        Image = new Icon(Icons.Edit_Undo, 24, 24).ToBitmap();
                        break;

                    case PushImage.TurnRight:
                        // Rotate right graphic
                        Image = new Icon(Icons.Edit_Redo, 24, 24).ToBitmap();
                        break;

                    case PushImage.GoHome:
                        // Go Home graphic
                        Image = new Icon(Icons.Operate_GoTo_Home, 24, 24).ToBitmap();
                        break;

                    case PushImage.GoPause:
                        // Go Pause graphic
                        Image = new Icon(Icons.Operate_GoTo_Pause, 24, 24).ToBitmap();
                        break;

                    case PushImage.GoZero:
                        // Go Zero graphic
                        Image = new Icon(Icons.Operate_GoTo_Zero, 24, 24).ToBitmap();
                        break;

                    case PushImage.MoveByMouse:
                        // Move By Mouse On graphic
                        Image = new Icon(Icons.Operate_Head_Mouse, 24, 24).ToBitmap();
                        break;

                    case PushImage.MoveByMouseOff:
                        // Move By Mouse Off graphic
                        Image = new Icon(Icons.Operate_Head_MouseOff, 24, 24).ToBitmap();
                        break;

                    case PushImage.CameraHead:
                        // Go to Camera Head normal graphic
                        Image = new Icon(Icons.Operate_GoTo_Camera, 24, 24).ToBitmap();
                        break;

                    case PushImage.DispenserHead:
                        // Go to Dispenser Head normal graphic
                        Image = new Icon(Icons.Operate_GoTo_Dispenser, 24, 24).ToBitmap();
                        break;

                    case PushImage.MilDrillHead:
                        // Go to Drill/Mill Head normal graphic
                        Image = new Icon(Icons.Operate_GoTo_Head, 24, 24).ToBitmap();
                        break;

                    case PushImage.CameraHeadActive:
                        // Go to Camera Head active graphic
                        Image = new Icon(Icons.Operate_GoTo_Camera_Active, 24, 24).ToBitmap();
                        break;

                    case PushImage.DispenserHeadActive:
                        // Go to Dispenser Head active graphic
                        Image = new Icon(Icons.Operate_GoTo_Dispenser_Active, 24, 24).ToBitmap();
                        break;

                    case PushImage.MilDrillHeadActive:
                        // Go to Drill/Mill Head active graphic
                        Image = new Icon(Icons.Operate_GoTo_Head_Active, 24, 24).ToBitmap();
                        break;

                    case PushImage.HeadMoveDown:
                        // Move drill head down
                        Image = new Icon(Icons.Operate_Head_Down, 24, 24).ToBitmap();
                        break;

                    case PushImage.HeadMoveUp:
                        // Move drill head up
                        Image = new Icon(Icons.Operate_Head_Up, 24, 24).ToBitmap();
                        break;

                    case PushImage.SpindleOn:
                        // Spindle on graphic
                        Image = new Icon(Icons.Operate_Motoron, 24, 24).ToBitmap();
                        break;

                    case PushImage.SpindleOff:
                        // Spindle off graphic
                        Image = new Icon(Icons.Operate_Motoroff, 24, 24).ToBitmap();
                        break;

                    case PushImage.VacuumOn:
                        // Vacuum on graphic
                        Image = new Icon(Icons.Operate_Vacuumon, 24, 24).ToBitmap();
                        break;

                    case PushImage.VacuumOff:
                        // Vacuum off graphic
                        Image = new Icon(Icons.Operate_Vacuumoff, 24, 24).ToBitmap();
                        break;
                    case PushImage.CleanDispenser:
                        // Clean dispenser graphic
                        Image = new Icon(Icons.DispenserCleaning, 24, 24).ToBitmap();
                        break;
                    case PushImage.TeachHighCorner:
                        Image = new Icon(Icons.Operate_Material_SetHighCorner, 32, 32).ToBitmap();
                        break;
                    case PushImage.TeachLowCorner:
                        Image = new Icon(Icons.Operate_MaterialSetLowCorner, 32, 32).ToBitmap();
                        break;
                    case PushImage.TeachSurface:
                        Image = new Icon(Icons.Operate_MaterialSurface, 32, 32).ToBitmap();
                        break;
                    case PushImage.ProcessAll:
                        // Process all graphic
                        Image = new Icon(Icons.Start, 24, 24).ToBitmap();
                        break;
                    case PushImage.ProcessSelected:
                        // Process selected graphic
                        Image = new Icon(Icons.Process_Selected, 24, 24).ToBitmap();
                        break;
                    case PushImage.ProcessFollowing: 
                        // Process following graphic
                        Image = new Icon(Icons.Process_Following, 24, 24).ToBitmap();
                        break;
                    case PushImage.ProcessStop:
                        // Stop processing graphic
                        Image = new Icon(Icons.Stop, 24, 24).ToBitmap();
                        break;
                    case PushImage.Connect:
                        // Connect graphic
                        Image = new Icon(Icons.Operate_ProzessAll, 24, 24).ToBitmap();
                        break;
                    case PushImage.CameraBrightMinus:
                        // Camera brightness minus graphic
                        Image = new Icon(Icons.Operate_Camera_Bright_Minus, 24, 24).ToBitmap();
                        break;
                    case PushImage.CameraBrightPlus:
                        // Camera brightness plus graphic
                        Image = new Icon(Icons.Operate_Camera_Bright_Plus, 24, 24).ToBitmap();
                        break;
                    default:
                        // Any value without its own case, Ball included, is stored as Ball and
                        // shows the question icon.
                        myDirectionItem = PushImage.Ball;
                        // Default: Ball graphic
                        Image = new Icon(Icons.Messages_ShowQuestions, 24, 24).ToBitmap();
                        break;
                }
            }
        }
        #endregion

        #region Private

        #region Members
        private PushImage myDirectionItem = PushImage.Ball;
        /// <summary>
        /// Default hold delay of 800 ms before the first repeated click.
        /// </summary>
        private int myStartWaitPeriode = 800;
        private Timer myRepeater = new Timer();
        private MouseEventArgs myMouseEventArgs;
        string myToolTipText = string.Empty;
        ToolTip myToolTip;
        private string myLocKey=string.Empty;
        private string myLocKeyToolTip=string.Empty;
        #endregion
        #region Actions

        /// <summary>
        /// Pressed the mouse key.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Arguments</param>
        private void pressMouseDown(object sender, MouseEventArgs e) {
            // Mouse state is pressed.
            myMouseEventArgs = e;
            // Without a positive delay the timer never starts, so a press produces only the normal
            // single click.
            if (myStartWaitPeriode > 0) {
                myRepeater.Interval = this.myStartWaitPeriode;
                myRepeater.Start();
            }
        }

        /// <summary>
        /// Releases the mouse key.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Arguments</param>
        private void pressMouseUp(object sender, MouseEventArgs e) {
            // Mouse state is not pressed
            if (myStartWaitPeriode > 0) {
                myRepeater.Stop();
                // The interval is reset so the next press again waits the full start delay instead
                // of the shortened one.
                myRepeater.Interval = myStartWaitPeriode;
            }
        }
        /// <summary>
        /// Repeats the mouse click.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void repeatMouseClick(object sender, EventArgs e) {
            // Both events are raised so handlers on MouseClick and on Click each see every
            // repetition.
            this.OnMouseClick(myMouseEventArgs);
            this.OnClick(myMouseEventArgs);
            // Each repeat shortens the interval to three quarters. Example from 800 ms: 600, 450,
            // 337, 252 and so on down to the 10 ms floor.
            myRepeater.Interval = 3 * myRepeater.Interval / 4;
            // The lower bound keeps the interval above zero; the timer rejects an interval of
            // zero.
            if (myRepeater.Interval < 10) myRepeater.Interval = 10;
        }

        /// <summary>
        /// Show the tooltip.
        /// </summary>
        /// <param name="theSender">the control sender</param>
        /// <param name="theArgs">the EventArgs</param>
        private void mouseEnterButton(Object theSender,System.EventArgs theArgs) {
            // Shows the stored text even when it is empty; an inactive tooltip then displays
            // nothing.
            myToolTip.Show(myToolTipText,this);
        }

        /// <summary>
        /// Hide the tooltip.
        /// </summary>
        /// <param name="theSender">the control sender</param>
        /// <param name="theArgs">the EventArgs</param>
        private void mouseLeaveButton(Object theSender,System.EventArgs theArgs) {
            myToolTip.Hide(this);
        }
        /// <summary>
        /// Localization Key of the object.
        /// </summary>
        public string LocKey {
            get { return myLocKey; }
            set { myLocKey = value; }
        }

        /// <summary>
        /// Localization Key of the tooltip.
        /// </summary>
        public string LocKeyToolTip {
            get { return myLocKeyToolTip; }
            set { myLocKeyToolTip = value; }
        }

        /// <summary>
        /// Localize this control-object.
        /// </summary>
        /// <param name="theContext">The context of the localization</param>
        /// <returns>The result of the localization process. If the object can be localized, it is true, otherwise it's false.</returns>
        public bool LocalizeObject(object theContext) {
            bool retVal = true;
            // Without an explicit key the current button text becomes the key, so the untranslated
            // text is remembered for later translation.
            if (LocKey.Equals(string.Empty)) {
                LocKey = this.Text;
            }
            if (!LocKey.Equals(string.Empty)) {
                Text = TranslationController.tr(LocKey, theContext);
            }

            if (LocKeyToolTip.Equals(string.Empty)) {
                // The same applies to the tooltip: its current text becomes its key when no key
                // was given.
                LocKeyToolTip = ToolTipText ?? string.Empty;
            }

            // With no tooltip text at all, the key is derived from the button key. Example: key
            // "Start" gives "Start_TIP".
            if (myLocKeyToolTip.Equals(string.Empty) && !LocKey.Equals(string.Empty)) {
                myLocKeyToolTip = string.Format("{0}_TIP", LocKey);
            }
            if (!myLocKeyToolTip.Equals(string.Empty)) {
                string translatedTip = TranslationController.tr(this.myLocKeyToolTip, theContext);
                // Only a real translation replaces the tooltip; otherwise an empty tooltip takes
                // the button text.
                if (TranslationController.IsTranslated(this.myLocKeyToolTip, translatedTip)) {
                    this.ToolTipText = translatedTip;
                }
                else if (string.IsNullOrEmpty(this.ToolTipText)) {
                    this.ToolTipText = this.Text;
                }
            }
            // Reports false when either the button text or the tooltip text did not get a
            // translation.
            if (!TranslationController.IsTranslated(LocKey, this.Text) ||
                (!TranslationController.IsTranslated (LocKeyToolTip, ToolTipText))) {
                retVal = false;
            }
            return retVal;
        }
        #endregion

        #endregion

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Clear the resources.
        /// </summary>
        /// <param name="disposing">True, release managed resources, otherwise not.</param>
        protected override void Dispose(bool disposing) {
            // The hand-made timer and tooltip are not in components, so this does not dispose
            // them.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region InitializeComponent
        /// <summary>
        /// Initialize the components.
        /// </summary>
        private void InitializeComponent() {
            SuspendLayout();
            BackgroundImageLayout = ImageLayout.Zoom;
            FlatAppearance.BorderColor = Color.White;
            FlatAppearance.BorderSize = 0;
            Size = new System.Drawing.Size(24, 24);
            MouseLeave += new EventHandler(mouseLeaveButton);
            MouseDown += new MouseEventHandler(pressMouseDown);
            MouseUp += new MouseEventHandler(pressMouseUp);
            MouseEnter += new EventHandler(mouseEnterButton);
            ResumeLayout(false);
        }
        #endregion
    }
}
