/*
 * Declares part of a Windows Forms form that gathers service controls for a laser-equipped
 * machine. It has command buttons, a free-text command box, a rich-text output box, an Emgu CV
 * image tab with a snapshot button and a parameter-finder tab with exposure, brightness, light and
 * gain ranges. The LPActions enum and a button-to-action dictionary tie buttons to named actions,
 * and two generic event-handler fields can carry an id or a message. Dispose releases the designer
 * component container before handing off to the base form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using GALDELIO.Core;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.Core.Device.SyreDex;
using DeviceError;
using GALDELIO.Core.Device;
using Infrastructure;
using GALDELIO.Core.UI.Common.CoreResources;

using GALDELIO.CPro2DBase.Machines;
using static GALDELIO.CPro2DBase.ATE.Core.Document;

using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.Machines.Machine;


using Emgu.CV;
using Emgu.CV.CvEnum;
using Emgu.CV.UI;
using Emgu.Util;
using Emgu.CV.Structure;
using Emgu.CV.Util;


using GALDELIO.Core.MotionIO;

namespace GALDELIO.Pritalio.Machines.UI
{
    public partial class PanelFormSX4 : System.Windows.Forms.Form
    {

        #region private members

        /// <summary>
        /// Designer container for non-visual components; it may stay null when no component was
        /// added to it, which is why Dispose checks it before use.
        /// </summary>
        private System.ComponentModel.IContainer components;


        /// <summary>
        /// Rich-text box, so output can hold styled text rather than only plain lines.
        /// </summary>
        private RichTextBox textBox1;
        private Button buttonTrackCameraTemp;
        private Button buttonLaserPower;
        private Button buttonStatus;
        private Button buttonEL;
        private Button buttonLDO0;
        private Button buttonLDO1;
        private Button buttonLP0;
        private Button buttonLP1;
        private Button buttonWarmup;
        private Button buttonDL;
        private Button buttonEL1;
        /// <summary>
        /// Single-line text box for typing a raw command, separate from the fixed-action buttons
        /// above it.
        /// </summary>
        private TextBox commandBox;
        private Button button1;
        private Label label1;
        private CheckBox checkBoxLC;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private Button m_button_SNAP;
        /// <summary>
        /// Emgu CV ImageBox, which displays an Emgu image and allows panning and zooming without
        /// extra code.
        /// </summary>
        private ImageBox imageBox1;
        private CheckBox checkBox1;
        private Label label11;
        private TextBox textBox2;
        private TabPage tabPage3;
        private ImageBox imageBox2;
        /// <summary>
        /// Each camera parameter (light, brightness, exposure, gain) has its own min, max, current
        /// and step-size spinner, so a search can step from min to max in fixed increments.
        /// </summary>
        private NumericUpDown numericUpDownLightStepsize;
        private NumericUpDown numericUpDownBrightnessStepsize;
        private NumericUpDown numericUpDownExposureMin;
        private NumericUpDown numericUpDownExposureCurrent;
        private NumericUpDown numericUpDownBrightnessMax;
        private NumericUpDown numericUpDownBrightnessMin;
        private NumericUpDown numericUpDownBrightnessCurrent;
        private NumericUpDown numericUpDownLightMin;
        private NumericUpDown numericUpDownLightMax;
        private NumericUpDown numericUpDownLightCurrent;
        private NumericUpDown numericUpDown32;
        private NumericUpDown numericUpDown33;
        private NumericUpDown numericUpDown34;
        private NumericUpDown numericUpDown35;
        private NumericUpDown numericUpDown28;
        private NumericUpDown numericUpDown29;
        private NumericUpDown numericUpDown30;
        private NumericUpDown numericUpDown31;
        private NumericUpDown numericUpDown24;
        private NumericUpDown numericUpDown25;
        private NumericUpDown numericUpDown26;
        private NumericUpDown numericUpDown27;
        private NumericUpDown numericUpDown20;
        private NumericUpDown numericUpDown21;
        private NumericUpDown numericUpDown22;
        private NumericUpDown numericUpDown23;
        private NumericUpDown numericUpDownGainMax;
        private NumericUpDown numericUpDownGainStepsize;
        private NumericUpDown numericUpDownGainMin;
        private NumericUpDown numericUpDownGainCurrent;
        private NumericUpDown numericUpDownExposureMax;
        private NumericUpDown numericUpDownExposureStepsize;
        private Label label16;
        private Label label15;
        private Label label14;
        private Label label13;
        private Label label12;
        private Label label10;
        private Label label9;
        /// <summary>
        /// Start and stop buttons for the parameter finder, paired with the isStop flag declared
        /// below.
        /// </summary>
        private Button m_Button_StartParamFinder;
        private Button m_ButtonStopFinder;
        private ComboBox comboBox1;
        private PropertyGrid propertyGrid1;
        private Button m_buttonQR;
        #endregion






        #region private fields

        /// <summary>
        /// Counter held as a long so it will not overflow in a long session; it starts at zero by
        /// default.
        /// </summary>
        private long m_CommandCount;

        #endregion



        #region constructor/destructor

        /// <summary>
        /// The LPActions values name the laser and machine actions the service buttons can send.
        /// </summary>
        internal enum LPActions
        {
            /// <summary>
            /// No explicit values are given, so members number from zero in declaration order, and
            /// inserting or reordering members shifts every later value.
            /// </summary>
            Laser_On,
            Laser_Off,
            Red_Laser_On,
            Red_Laser_Off,
            Flip_LDO,
            Send_Power,
            Flip_PELSelect,
            Warmup,
            Dark_Laser,
            Set_Default,
            Flip_Calibration,
            Shutter,
            Motor,
            End,
            TrackCameraTemp,
            RunLaserWarmup,
            GetLaserStatus,
            EnableLaser,
            EnableLaserStationary,
            DisableLaserGate,
            EnableDiode,
            DisableDiode,
            MemoryDumpStressTest,
            EnableLaserPowerCircuit,
            LaserPowerCalibration
        }

        /// <summary>
        /// Keyed by the Button instance itself, so one click handler can look up which action the
        /// sender stands for; each button can map to only one action.
        /// </summary>
        private Dictionary<Button, LPActions> m_LPActionsCommandsButtons;

        protected override void Dispose(bool disposing)
        {
            // True when called through Dispose(), false from a finalizer, when managed objects
            // such as components must not be touched.
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            // Runs in both cases so the base form still frees its window handle and child
            // controls.
            base.Dispose(disposing);
        }
        #endregion



        /// <summary>
        /// Generic handlers: one carries an id through IdEventArgs, the other a message through
        /// MsgEventArgs.
        /// </summary>
        private EventHandler<IdEventArgs> myLPActionsCommandEvent;
        private EventHandler<MsgEventArgs> myLPActionsSendCommandEvent;
        /// <summary>
        /// Public field, so outside code can assign or replace the controller at any time.
        /// </summary>
        public PritalioController m_Pritalio;
        private double m_Score;
        /// <summary>
        /// Defaults to false, so a run is not marked stopped until something sets it.
        /// </summary>
        private bool isStop;
    }
}
