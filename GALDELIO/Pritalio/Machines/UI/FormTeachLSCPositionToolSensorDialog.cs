/*
 * A dialog that serves as the view of a tool sensor teach sequence through the ITeachLSCII
 * interface. UpdateGUI copies the shared parameter object into the numeric controls, and
 * SyncSettings copies them back. Every button click and check change calls fireActionCalled, which
 * syncs first and then raises ActionCalled with one Actions value. LSCParameters must be set
 * before UpdateGUI or any click, since both paths dereference m_Parameters.
 */
using System;
using System.Windows.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Pritalio.Machines.Calibration;

namespace GALDELIO.Pritalio.Machines.UI
{
    public partial class FormTeachLSCPositionToolSensorDialog : CProBaseForm, TeachLSCToolSensorController.ITeachLSCII
    {
        /// <summary>
        /// Null until LSCParameters is set. UpdateGUI reads it and SyncSettings writes it, so both
        /// directions work on the same object.
        /// </summary>
        private TeachLSCToolSensorParameter m_Parameters;

        public FormTeachLSCPositionToolSensorDialog()
        {
            InitializeComponent();
        }

        public TeachLSCToolSensorParameter LSCParameters
        {
            set { m_Parameters = value; }
        }

        /// <summary>
        /// Only rotation, depth and position are pushed into the controls; Diameter_mm and
        /// IsLSCEnabled keep whatever the controls already hold.
        /// </summary>
        public void UpdateGUI()
        {
            Rotation_rpm = m_Parameters.SpindleRotation_rpm;
            ToolDepth_mm = m_Parameters.MillingDepth_mm;
            Position_mm = m_Parameters.Position_mm;

        }

        public void UnblockGUI()
        {
        }

        public void ToolNotPresent()
        {
        }
        public void ReadFiducialFinished()
        {
        }

        /// <summary>
        /// The int cast truncates rather than rounds, so 30000.7 rpm is stored as 30000. Diameter
        /// and the check box state are not written back.
        /// </summary>
        public void SyncSettings()
        {
            m_Parameters.Position_mm = Position_mm;
            m_Parameters.MillingDepth_mm = ToolDepth_mm;
            m_Parameters.SpindleRotation_rpm = (int)Rotation_rpm;
        }

        public event EventHandler<GALDELIO.Pritalio.Machines.Calibration.TeachLSCToolSensorParameter.ActionEventArgs> ActionCalled;
        /// <summary>
        /// Informs the parent thread that a action button has been clicked.
        /// </summary>
        /// <param name="theAction">Specifies the called action</param>
        private void fireActionCalled(TeachLSCToolSensorParameter.Actions theAction)
        {
            // Syncing before raising the event means subscribers read parameters that match the
            // controls at the moment of the click.
            SyncSettings();
            // With no subscribers the action is dropped, but the parameters have still been
            // synced.
            if (ActionCalled != null)
            {
                ActionCalled(this, new TeachLSCToolSensorParameter.ActionEventArgs(theAction));
            }
        }

        /// <summary>
        /// The click handlers only map a control to one Actions value.
        /// </summary>
        private void m_ButtonOne_Click(object sender, EventArgs e)
        {
            fireActionCalled(TeachLSCToolSensorParameter.Actions.Drill);
        }

        public double Diameter_mm
        {
            get { return m_NumericDiameter.Value; }
            set { m_NumericDiameter.Value = value; }
        }

        public double ToolDepth_mm
        {
            get { return m_NumericDepth.Value; }
            set { m_NumericDepth.Value = value; }
        }

        /// <summary>
        /// The designer limits this control to 1000 to 100000, with 30000 as the initial value.
        /// </summary>
        public double Rotation_rpm
        {
            get { return m_NumericRotation.Value; }
            set { m_NumericRotation.Value = value; }
        }

        /// <summary>
        /// Each get builds a new Point2D from the X and Y controls.
        /// </summary>
        public Point2D Position_mm
        {
            get { return new Point2D(m_NumericX.Value, m_NumericY.Value); }
            set { m_NumericX.Value = value.X; m_NumericY.Value = value.Y; }
        }

        public bool IsLSCEnabled
        {
            get { return m_CheckBoxEnableLSC.Checked; }
            set { m_CheckBoxEnableLSC.Checked = value; }
        }

        private void m_ButtonTwo_Click(object sender, EventArgs e)
        {
            fireActionCalled(TeachLSCToolSensorParameter.Actions.AdjustTool);
        }

        private void m_ButtonMeasure_Click(object sender, EventArgs e)
        {
            fireActionCalled(TeachLSCToolSensorParameter.Actions.Read);
        }

        private void m_ButtonSaveExit_Click(object sender, EventArgs e)
        {
            fireActionCalled(TeachLSCToolSensorParameter.Actions.Exit);
        }

        private void m_CheckBoxEnableLSC_CheckedChanged(object sender, EventArgs e)
        {
            fireActionCalled(TeachLSCToolSensorParameter.Actions.ParameterSync);
        }

        private void m_ButtonMoveToPos_Click(object sender, EventArgs e)
        {
            fireActionCalled(TeachLSCToolSensorParameter.Actions.Prepare);
        }

        private void m_ButtonToolPickup_Click(object sender, EventArgs e)
        {
            fireActionCalled(TeachLSCToolSensorParameter.Actions.PickupTool);
        }
    }
}
