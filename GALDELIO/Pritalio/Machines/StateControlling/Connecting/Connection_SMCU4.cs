using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using GALDELIO.Pritalio.Machines.Calibration;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.Machine.DeviceInfoControlling;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Pritalio.Machines.UI;
using GALDELIO.Pritalio.Machines.Auxiliaries.FlashStorage;
using GALDELIO.Core.Client.IContracts;
using Errors = GALDELIO.Pritalio.Machines.Properties.Resources;

namespace GALDELIO.Pritalio.Machines.StateControlling.Connecting
{
    /// <summary>
    /// Implements the Connstion respective the SMUC4 controller.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class Connection_SMCU4: Connection_Common
    {
        #region cosntructor
        /// <summary>
        /// Initializes a new instance of the <see cref="Connection_SMCU4"/> class.
        /// </summary>
        /// <param name="thePritalio">The <see cref="PritalioController">pritalio</see> instance.</param>
        public Connection_SMCU4(PritalioController thePritalio)
            : base(thePritalio)
        {
        }
        #endregion constructors

        #region public methods

        /// <summary>
        /// Sets the connection respective the LM to the waiting state
        /// </summary>
        public override GALDELIO.Core.Client.IContracts.Enumerations.Result DeviceStandby()
        {
            // this method is obviously not implemented for this controller.
            return Result.eNOT_IMPLEMENTED;
        }

        /// <summary>  
        /// Sets the controller from standby mode to normal operation.
        /// Not supported by this controller.
        /// </summary>
        public override Result DeviceWakeUp()
        {
            // this method is obviously not implemented for this controller.
            return Result.eNOT_IMPLEMENTED;
        }

        #endregion

        #region protecte methods

        /// <summary>
        /// Denies the light in communication, so the <see cref="LightControl"/>
        /// will be initialized directly with <see cref="PritalioController.LightActivation()">regarding command</see>.
        /// <include file='IncludeComments.xml' path='Comments/Method[@name="PerformLightInConnection"]'/>
        /// </summary>
        protected override Result prepareLightInConnection()
        {
            // Nothing has to be prepared, so light-in always succeeds here.
            return Result.eOK;
        }

        /// <summary>
        /// Checks all executed steps from flash memory, checks if they are everything required.
        /// Returns Result.eOK if all necessary steps are done.
        /// Returns the read error if the counters or the executed steps could not be read from flash memory.
        /// Returns Result.eFORM_INIT_NOT_DONE if not all necessary steps are done.
        /// </summary>
        protected override Result checkExecutedSteps()
        {
            // Counters are read before the executed steps, and a failure in either read is
            // returned unchanged instead of eFORM_INIT_NOT_DONE.
            Result counterResult = Pritalio.FlashMemory.ReadCounters();
            if (counterResult != Result.eOK)
            {
                return counterResult;
            }

            Dictionary<SetUpSteps, bool> doneSteps;
            Result readResult = Pritalio.FlashMemory.ReadExecutedSetUpSteps(out doneSteps);
            if (readResult != Result.eOK)
            {
                return readResult;
            }

            #region check for selftest done

            List<SetUpSteps> needReexecution = new List<SetUpSteps>();
            // Every enum value is checked, so a new SetUpSteps member is covered automatically
            // once IsSetUpStepNecessary marks it as required.
            foreach (SetUpSteps anElement in Enum.GetValues(typeof(SetUpSteps)))
            {
                if (!this.Pritalio.IsSetUpStepNecessary(anElement))
                {
                    continue;
                }
                // A missing dictionary, a missing entry and an entry set to false all count as not
                // done, so an empty or incomplete flash record lists every required step.
                if (doneSteps == null || !doneSteps.ContainsKey(anElement) || !doneSteps[anElement])
                {
                    needReexecution.Add(anElement);
                }
            }

            #endregion

            if (needReexecution.Count > 0)
            {
                StringBuilder aMessageHostShutdown = new StringBuilder(Errors.msgCompleteInitSteps_part1);
                aMessageHostShutdown.Append(Environment.NewLine);
                foreach (SetUpSteps aStep in needReexecution)
                {
                    // Steps appear in enum order by their enum names, one per line, between the
                    // two message parts.
                    aMessageHostShutdown.AppendLine(aStep.ToString());
                }
                aMessageHostShutdown.AppendLine();
                aMessageHostShutdown.AppendLine(Errors.msgCompleteInitSteps_part2);

                // The message box is only shown when the host is CircuitPro; other hosts get only
                // the eFORM_INIT_NOT_DONE result and must report the open steps themselves.
                if (this.Pritalio.Host == HostApplication.CircuitPro)
                {
                    UIHelper.ShowServiceMessageBox(this.Pritalio.InvokableForm, this.Pritalio.ApplicationMainForm, aMessageHostShutdown.ToString(), Errors.msgCompleteInitSteps_title, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    // The main form is activated again after the message box closes, but only when
                    // it really is a Form.
                    if (this.Pritalio.ApplicationMainForm is Form)
                    {
                        Form aMainForm = this.Pritalio.ApplicationMainForm as Form;
                        aMainForm.Activate();
                    }
                }
                // Returned whether or not the message was shown, so callers can stop the
                // connection until the open steps are done.
                return Result.eFORM_INIT_NOT_DONE;
            }
            return Result.eOK;
        }
        
        /// <summary>
        /// Adjusts calibration values respective the min. Z velocity to potential firmware version.
        /// </summary>
        protected override Result adaptSettingsToFWVersion()
        {
            Result checkResult;
            bool newerFw = false;
            
            // If the firmware check itself fails, the version is treated as older, so the
            // older-firmware minimum speeds are applied instead of being skipped.
            checkResult = Pritalio.DeviceInfo.CheckFirmwareNewerThan(Properties.Resources.cFirmwareVersionMinZSpeedChange, out newerFw);
            if (checkResult != Result.eOK)
            {
                newerFw = false;
            }

            // Older firmware gets both minimum velocities set to 1.0 mm/s, XY as well as Z; newer
            // firmware keeps whatever defaults are already present.
            if (!newerFw)
            {
                Pritalio.DefaultMovementValues.MinVelocityXY_mm_s = 1.0;
                Pritalio.DefaultMovementValues.MinVelocityZ_mm_s = 1.0;
            }
            
            // Always returns eOK, even when the firmware version could not be read, so connecting
            // never fails at this step.
            return Result.eOK;
        }

        #endregion
    }
}
