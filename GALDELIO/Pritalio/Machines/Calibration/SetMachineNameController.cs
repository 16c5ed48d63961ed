/*
 * Drives the set-up step that builds a machine serial number from series, type, year, week and a
 * running count. It shows the number in a modeless MachineNameGenerator dialog and writes it to
 * the device. initValues sets the parts, updateView pushes them into the dialog, and dialog events
 * feed the count back and start the write. A separate board-exchange path lets the user pick or
 * enter a serial number instead. Closing the dialog saves settings, settles the step result and
 * reports the step done.
 */
namespace GALDELIO.Pritalio.Machines.Calibration
{
    using eFA9rssiBlScN2ilnW = global::ejJ8JWVmEnpGd95ZAx;
    using System;
    using System.Globalization;
    using System.Windows.Forms;
    using GALDELIO.Core.Client.IContracts.Enumerations;
    using GALDELIO.CPro2DBase.Machines.Controller;
    using GALDELIO.Pritalio.Machines.Machine;
    using GALDELIO.Pritalio.Machines.UI;

    public class SetMachineNameController : SetUpStepController
    {
        /// <summary>
        /// Created by initDialog and rebuilt once disposed. Every handler and updateView reads it,
        /// so it must exist before they run.
        /// </summary>
        private MachineNameGenerator m_Dialog;

        /// <summary>
        /// Parts of the serial number. Only m_Count is read back from the dialog; the other parts
        /// keep their initValues values.
        /// </summary>
        private int m_Series;
        private int m_Type;
        private int m_Year;
        private int m_Week;
        private int m_Count;

        public SetMachineNameController(PritalioController thePritalio)
            : base(thePritalio)
        {
            initValues();
        }

        public override SetUpSteps StepOfController { get { return SetUpSteps.SetMachineName; } }

        /// <summary>
        /// Left empty, so this step does nothing on that start path.
        /// </summary>
        protected override void startStepCpro(Form theParentForm) { }

        /// <summary>
        /// A closed modeless form is disposed, so each reopen needs a fresh dialog with its
        /// handlers hooked up again. Show is modeless, so this returns at once, and the step ends
        /// later through Dialog_FormClosed.
        /// </summary>
        protected override void startStep(Form theParentForm)
        {
            if (m_Dialog == null || m_Dialog.IsDisposed)
            {
                initDialog();
            }

            updateView();
            m_Dialog.Show(theParentForm);
        }

        private void initDialog()
        {
            m_Dialog = new MachineNameGenerator();
            m_Dialog.FormClosed += Dialog_FormClosed;
            m_Dialog.AcceptClicked += Dialog_AcceptClicked;
            m_Dialog.ValuesChanged += Dialog_ValuesChanged;
            m_Dialog.BoardExchangeModeClicked += Dialog_BoardExchangeModeClicked;
        }

        /// <summary>
        /// Redraws afterwards so the current-serial text is rebuilt from the settings.
        /// </summary>
        private void Dialog_BoardExchangeModeClicked(object sender, EventArgs e)
        {
            ShowBoardExchangeModeDlg(m_Dialog, m_Pritalio, string.Empty);
            updateView();
        }

        /// <summary>
        /// Asks for a serial number, writes it through DeviceInfo and reports the outcome. It
        /// returns true only when a non-empty number was written with SUCCEEDED. A null parent
        /// falls back to the main application form.
        /// </summary>
        public static bool ShowBoardExchangeModeDlg(Control theParent, PritalioController thePritalio, string theSerialNumberProposal)
        {
            string serialNumber = string.Empty;

            DialogResult drInfo = DialogResult.OK;

            Control parentControl = theParent;
            if (parentControl == null)
            {
                parentControl = thePritalio.MainApplicationForm;
            }

            string[] boardExchangeMessages;

            // A non-empty proposal becomes the only list entry and is preselected; otherwise the
            // pick list is empty.
            if (!string.IsNullOrEmpty(theSerialNumberProposal))
            {
                boardExchangeMessages = new string[1];

                boardExchangeMessages[0] = theSerialNumberProposal;
            }
            else
            {
                boardExchangeMessages = new string[0];
            }

            // Loops until a non-empty number is chosen or the user gives up. An OK with an empty
            // selection asks again.
            while (string.IsNullOrEmpty(serialNumber) && drInfo == DialogResult.OK)
            {
                PickFromStringsDialog dlg = new PickFromStringsDialog(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(98950), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(98980), boardExchangeMessages);

                if (boardExchangeMessages.Length > 0)
                {
                    dlg.SelectedString = boardExchangeMessages[0];
                }

                if (dlg.ShowDialog(parentControl) == DialogResult.OK)
                {
                    serialNumber = dlg.SelectedString;
                }
                else
                {
                    serialNumber = string.Empty;

                    // Cancel ends the loop at once when a proposal was supplied. Without one, the
                    // user is asked Yes/No: No stops, and Yes reopens the picker.
                    if (!string.IsNullOrEmpty(theSerialNumberProposal)
                        || thePritalio.EventsAndMessages.ShowMessage(parentControl, parentControl, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(99242), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(99326), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        drInfo = DialogResult.None;
                    }
                }
            }

            if (string.IsNullOrEmpty(serialNumber))
            {
                return false;
            }

            Result res = thePritalio.DeviceInfo.SetMachineSerialNumber(serialNumber);

            // A failed write shows the error with the result name and returns false; there is no
            // retry.
            if (res != Result.SUCCEEDED)
            {
                thePritalio.EventsAndMessages.ShowError(parentControl, string.Concat(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(99362), res.ToString()));
                return false;
            }

            thePritalio.EventsAndMessages.ShowInfo(parentControl,
                string.Concat(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(99462), serialNumber, eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(99516)));

            return true;
        }

        /// <summary>
        /// Only Count is copied back. The redraw then rebuilds the composed number from all five
        /// parts.
        /// </summary>
        private void Dialog_ValuesChanged(object sender, EventArgs e)
        {
            m_Count = m_Dialog.Count;
            updateView();
        }

        /// <summary>
        /// A rejected write marks the step Failed and leaves the dialog open, so Accept can be
        /// tried again. Success closes the dialog, which runs Dialog_FormClosed with Succeeded
        /// already set.
        /// </summary>
        private void Dialog_AcceptClicked(object sender, EventArgs e)
        {
            UIHelper.ShowServiceInfo(m_Dialog, string.Concat(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(99542), getCurrentSerialNumberString()));

            Result res = m_Pritalio.DeviceInfo.SetMachineSerialNumber(getCurrentSerialNumberString());

            if (res != Result.SUCCEEDED)
            {
                m_LastExecutionResult = SetUpStepController.ExecutionResult.Failed;
                UIHelper.ShowServiceMessageBox(m_Dialog, string.Concat(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(99660), res.ToString()), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(99760), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            m_LastExecutionResult = SetUpStepController.ExecutionResult.Succeeded;
            m_Dialog.Close();
        }

        /// <summary>
        /// Runs on every close, whether it comes from Accept or from the user. Settings are saved
        /// and the step is reported done once for each close.
        /// </summary>
        private void Dialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (m_Pritalio.PritalioSettings != null)
            {
                m_Pritalio.PritalioSettings.SaveSettings();
            }

            // Unknown means Accept never succeeded, so the close counts as an abort. A Failed result
            // from a rejected write is kept.
            if (m_LastExecutionResult == SetUpStepController.ExecutionResult.Unknown)
            {
                m_LastExecutionResult = SetUpStepController.ExecutionResult.Aborted;
            }

            fireStepDone();
        }

        /// <summary>
        /// Null until the step is first started.
        /// </summary>
        protected override Form StepDialog { get { return m_Dialog; } }

        protected override void executePreShowSteps()
        {
            updateView();
        }

        /// <summary>
        /// Assumes m_Dialog exists. The current-serial text uses one format when no stored serial
        /// number is present, and another that also shows the stored one.
        /// </summary>
        private void updateView()
        {
            m_Dialog.Year = m_Year.ToString(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(99774));
            m_Dialog.Week = m_Week.ToString(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(99782));
            m_Dialog.Count = m_Count;
            m_Dialog.Type = m_Type.ToString(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(99790));
            m_Dialog.Series = m_Series.ToString(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(99798));

            if (m_Pritalio.PritalioSettings == null || string.IsNullOrEmpty(m_Pritalio.PritalioSettings.SerialNumber))
            {
                m_Dialog.CurrentSerialNumber = string.Format(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(99848), getCurrentSerialNumberString(), eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(99890));
            }
            else
            {
                m_Dialog.CurrentSerialNumber = string.Format(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(99806), getCurrentSerialNumberString(), m_Pritalio.PritalioSettings.SerialNumber);
            }
        }

        /// <summary>
        /// Joins the five parts in series, type, year, week, count order, each formatted with its
        /// own format string.
        /// </summary>
        private string getCurrentSerialNumberString()
        {
            return string.Format(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(99920), m_Series.ToString(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(99954)), m_Type.ToString(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(99962)), m_Year.ToString(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(99970)), m_Week.ToString(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(99978)), m_Count.ToString(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(99986)));
        }

        private void initValues()
        {
            // Without a controller, or with a negative type number, every part is zero. Otherwise
            // the count starts at 1, the series at 2, the type comes from the controller and the
            // week is 0.
            if (m_Pritalio == null || m_Pritalio.TypeNumberForSN < 0)
            {
                m_Count = 0;
                m_Series = 0;
                m_Type = 0;
                m_Week = 0;
                m_Year = 0;
            }
            else
            {
                m_Count = 1;
                m_Series = 2;
                m_Type = m_Pritalio.TypeNumberForSN;
                m_Week = 0;
                // Last two digits of the local year plus ten: digits 05 give 5 + 10 = 15, while
                // digits 95 give 105, a three-digit value.
                m_Year = CultureInfo.InvariantCulture.Calendar.GetYear(DateTime.Now) % 100 + 10;
            }
        }

        /// <summary>
        /// Reports success without closing or touching the dialog.
        /// </summary>
        internal override Result StopStep()
        {
            return Result.SUCCEEDED;
        }
    }
}
