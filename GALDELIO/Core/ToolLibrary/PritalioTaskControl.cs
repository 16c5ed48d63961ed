/*
 * A Windows Forms user control that declares label fields in caption/value pairs for a tool task's
 * parameters: speeds, life cycle, temperatures, pressure, time, penetration, laser settings,
 * repetition speeds, diameter, energy offset and gain. It also holds a task-changed event handler
 * and a ToolTask. Dispose releases the component container before handing off to the base control.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using GALDELIO.Core.ToolLibrary.Events;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.ToolLibrary
{
    internal partial class PritalioTaskControl : UserControl, ITaskControl, ILocalizable
    {
        /// <summary>
        /// Container released by Dispose; the null check there lets disposal proceed when no
        /// container was ever created.
        /// </summary>
        private IContainer components;
        private CProLabel m_lblFeedSpeed;
        private CProLabel m_lblRotationSpeed;
        private CProLabel m_lblZSpeed;
        /// <summary>
        /// The m_txt value fields are declared as CProLabel, the same type as their captions, not
        /// as input controls.
        /// </summary>
        private CProLabel m_txtFeedSpeed;
        private CProLabel m_txtRotationSpeed;
        private CProLabel m_txtZSpeed;
        private TableLayoutPanel m_MainLayout;
        private CProLabel m_lblMaxLifeCycle;
        private CProLabel m_txtMaxLifeCycle;
        private CProLabel myDispMaxTemprLbl;
        private CProLabel myDispPressureLbl;
        private CProLabel myDispTimeLbl;
        private CProLabel myDispMinTemprLbl;
        private CProLabel myDispPressure;
        private CProLabel myDispTime;
        private CProLabel myDispMinTempr;
        private CProLabel myDispMaxTempr;
        private CProLabel myMaxPenetrationDescrLbl;
        private CProLabel myZPenetrationDescrOffsetLbl;
        private CProLabel myMaxPenetrationLbl;
        private CProLabel myZPenetrationOffsetLbl;
        private CProLabel myLaserPowerLbl;
        private CProLabel myLaserOnDelayLbl;
        private CProLabel myLaserOffDelayLbl;
        private CProLabel myRepetitionLbl;
        private CProLabel myDiameterLbl;
        private CProLabel myLaserPower;
        private CProLabel myLaserOnDelay;
        private CProLabel myLaserOffDelay;
        private CProLabel myRepetition;
        private CProLabel m_RepetitionSpeedLbl1;
        private CProLabel m_RepetitionSpeedLbl2;
        private CProLabel m_RepetitionSpeedLbl3;
        private CProLabel m_RepetitionSpeed1;
        private CProLabel m_RepetitionSpeed2;
        private CProLabel m_RepetitionSpeed3;
        private CProLabel myDiameter;
        private CProLabel m_LaserEnergyOffset;
        private CProLabel m_LblLaserEnergyOffset;
        private CProLabel m_LaserGain;
        private CProLabel m_LblLaserGain;
        private EventHandler<EventTaskChanged> ce;
        private ToolTask myToolTask;

        protected override void Dispose(bool disposing)
        {
            // Contained components are released only on an explicit Dispose (disposing true), not
            // during finalization; base.Dispose runs in either case.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
