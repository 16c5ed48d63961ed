/*
 * Works out which miscellaneous set-up options the main dialog may offer and keeps the dialog's
 * selection valid. setMiscOptions walks every MiscOptions value in the order Enum.GetValues
 * returns them, sorted by underlying value. It skips Unknown, asks isMiscOptionAllowed about each
 * remaining value and hands the allowed ones to the dialog as its option list. isMiscOptionAllowed
 * decides from the state of m_Pritalio: which heads it has, laser and camera availability, machine
 * type, memory-write support and whether it is virtual. The selection read before the list is
 * replaced is written back when it is still offered.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.UI;

using GALDELIO.Core.Utility;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.MotionIO;
using Laser;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.CAAManager;
using GALDELIO.CPro2DBase.Machines.Enumerations;

namespace GALDELIO.Pritalio.Machines.Calibration
{
    public partial class MachineSetUpController
    {
        #region Private methods
      

        private void setMiscOptions()
        {
            // Captured before the list is replaced, so it can be restored afterwards if it is
            // still allowed.
            MiscOptions selectedOption = this.m_MainDialog.SelectedMiscOption;

            MiscOptions currentOption;
            var availableMiscOptions = new System.Collections.Generic.List<MiscOptions>();

            foreach (MiscOptions currentItem in Enum.GetValues(typeof(MiscOptions)))
            {
                currentOption = currentItem;

                // Unknown is filtered out here, and isMiscOptionAllowed also rejects it.
                if (currentOption == MiscOptions.Unknown)
                    continue;

                if (this.isMiscOptionAllowed(currentOption))
                    availableMiscOptions.Add(currentOption);
            }

            m_MainDialog.SetAvailableMiscOptions(availableMiscOptions);

            // Example: if TeachLaserFocus was selected and the laser is now NotAvailable, that
            // option drops out and the first allowed option becomes selected. When nothing is
            // allowed, for instance because m_Pritalio is null, the selection is left untouched.
            if (availableMiscOptions.Contains(selectedOption))
                this.m_MainDialog.SelectedMiscOption = selectedOption;
            else if (availableMiscOptions.Count > 0)
                this.m_MainDialog.SelectedMiscOption = availableMiscOptions[0];
        }
        
        private bool isMiscOptionAllowed(MiscOptions theOption)
        {
            // With no machine object every option is refused, so the dialog receives an empty
            // list.
            if (m_Pritalio == null)
                return false;

            switch (theOption)
            {
                // Refused on every machine, whatever its state.
                case MiscOptions.TestDeleteOldestFiles:
                    return false;

                case MiscOptions.ShowCameraImage:
                case MiscOptions.MeasureTopographyProfile:
                    // Both camera-based options depend only on a camera head being available for
                    // this machine.
                    return m_Pritalio.Head.IsHeadAvailableForMachine(HeadTypes.Camera);

                case MiscOptions.CleanDispenser:
                case MiscOptions.MeasureDispenserSizes:
                    return m_Pritalio.Head.IsHeadAvailableForMachine(HeadTypes.Dispenser);

                // Offered when the milling depth adjuster has a ramp.
                case MiscOptions.MillingWidthAdjusterConfig:
                    return m_Pritalio.ToolController.MillingDepthAdjuster.HasAdjusterRamp;

                // Cases that return true are offered on every machine that has m_Pritalio set.
                case MiscOptions.DepthLimiterGrinding:
                    return true;

                case MiscOptions.LoadDefaultSettings:
                    return true;

                case MiscOptions.TeachLaserFocus:
                    // Any laser availability other than NotAvailable passes. The four laser teach
                    // options all use this same test.
                    return (m_Pritalio.DefaultLaserAvailability != GALDELIO.Core.Client.IContracts.Enumerations.State.OptionState.NotAvailable);

                case MiscOptions.TeachLaserPowerMap:
                    return (m_Pritalio.DefaultLaserAvailability != GALDELIO.Core.Client.IContracts.Enumerations.State.OptionState.NotAvailable);
               
                case MiscOptions.TeachLaserOffset:
                case MiscOptions.TeachLaserOffsetViaGrid:
                    return (m_Pritalio.DefaultLaserAvailability != GALDELIO.Core.Client.IContracts.Enumerations.State.OptionState.NotAvailable);

                case MiscOptions.SendCommandToMachine:
                    return true;

                case MiscOptions.UpdateAndShowTemperatures:
                    return true;

                // Only machines that support writing to machine memory hold settings or step progress
                // that can be deleted.
                case MiscOptions.DeleteSettingsInMachine:
                case MiscOptions.DeleteSetUpStepProgress:
                    return m_Pritalio.SupportsWritingToMachineMemory;

                // Needs a camera that is not NotAvailable and is never
                // offered on the E33.
                case MiscOptions.TeachCameraOffsetViaGrid:
                case MiscOptions.CalibrationAdjustment:
                    return ((m_Pritalio.DefaultCameraAvailability != GALDELIO.Core.Client.IContracts.Enumerations.State.OptionState.NotAvailable)
                        && (m_Pritalio.MachineType != PritalioTypes.E33));

                case MiscOptions.MeasureCircleTest:
                    // Unlike the grid teach and calibration adjustment options, this one has no
                    // machine-type exclusion.
                    return (m_Pritalio.DefaultCameraAvailability != GALDELIO.Core.Client.IContracts.Enumerations.State.OptionState.NotAvailable);

                case MiscOptions.Calib_Glasmaster:
                    return true;

                case MiscOptions.MovementStressTest:
                    return true;

                case MiscOptions.SaveSettingsAsDefault:
                    return true;

                case MiscOptions.LoadFromStoredMachineFile:
                case MiscOptions.LoadCountersFromFile:
                    // Also offered on a virtual machine.
                    if (m_Pritalio.SupportsWritingToMachineMemory)
                        return true;

                    // Without memory-write support, the virtual flag alone decides.
                    return m_Pritalio.IsVirtual;

                case MiscOptions.TeachToolSensorLSCPosition:
                    // Offered only when the machine type is H103.
                    return m_Pritalio.MachineType == PritalioTypes.H103;

                case MiscOptions.Unknown:
                    return false;

                default:
                    // Any enum value without its own case is offered.
                    return true;
            }
        }
        #endregion
    }
}
