using System;
using System.Collections.Generic;
using System.Windows.Forms;

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.CPro2DBase.Machines;
using GALDELIO.Core.Client;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using GALDELIO.Pritalio.Machines.Auxiliaries.Laser;
using GALDELIO.Pritalio.Machines.UI;
using GALDELIO.Core.Client.IContracts;

namespace GALDELIO.Pritalio.Machines.Calibration
{
    class TeachProtoWeldPowerMap : SetUpStepController
    {
        private TeachProtoWeldPowerMapUI m_Dialog = null;

        /// <summary>
        /// Implements the constructor for creating this setup step.
        /// </summary>
        /// <param name="thePritalio">Reference to the router controlling object</param>
        public TeachProtoWeldPowerMap(PritalioController thePritalio) :
            this(thePritalio, SetUpSteps.TeachLaserPowerMap)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="thePritalio">Pritalio controller object.</param>
        /// <param name="theStep">The setup step.</param>
        public TeachProtoWeldPowerMap(PritalioController thePritalio, SetUpSteps theStep)
            : base(thePritalio)
        {}

        /// <summary>
        /// Always reports TeachLaserPowerMap, whatever step was passed to the constructor.
        /// </summary>
        public override SetUpSteps StepOfController
        {
            get { return SetUpSteps.TeachLaserPowerMap; }
        }

        /// <summary>
        /// Command the Pritalio to stop
        /// </summary>
        /// <returns></returns>
        internal override Result StopStep()
        {
            return Result.NoError;
        }

        /// <summary>
        /// Starts Cpro specific things.
        /// </summary>
        /// <param name="theParentForm"></param>
        protected override void startStepCpro(Form theParentForm)
        {
            startStep(theParentForm);
        }

        /// <summary>
        /// Carries out actions that are to be executed when initiating teaching power map.
        /// </summary>
        /// <param name="theParentForm">The parent form.</param>
        protected override void startStep(Form theParentForm)
        {
            // A new dialog is created and its handlers attached only when none exists or the old
            // one is disposed, so handlers are never attached twice to the same dialog.
            if (m_Dialog == null || m_Dialog.IsDisposed)
            {
                m_Dialog = new TeachProtoWeldPowerMapUI();
                m_Dialog.ActionCalled += m_Dialog_ActionCalled;
                m_Dialog.FormClosed += m_Dialog_FormClosed;
            }

            updateView();

            Show(theParentForm);

            // Every start of the step begins teaching at nominal power 0.
            m_Dialog.NominalPowerValue = 0;

            string values = string.Empty;
            // Shows the current map, one pair per line, so pairs from earlier runs stay visible.
            foreach (Beam_Pritalio.PowerPair aPair in Pritalio.PritalioSettings.Laser.PowerMap)
            {
                values += aPair.ToString() + Environment.NewLine;
            }
            m_Dialog.SetMapText(values);
        }

        /// <summary>
        /// Updates view if the step is currently running.
        /// </summary>
        private void updateView()
        {
            if (m_Dialog != null)
            {
                if (!m_Dialog.IsDisposed)
                {
                    // nothing todo right now.
                }
            }
        }

        /// <summary>
        /// Handles the FormClosed event of the m_Dialog control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="FormClosedEventArgs"/> instance containing the event data.</param>
        private void m_Dialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Settings are saved on every close, including a close by the window frame that
            // bypasses the Close action.
            Pritalio.PritalioSettings.SaveSettings();
        }

        /// <summary>
        /// Handles the ActionCalled event of the m_Dialog control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="TeachProtoWeldPowerMapUI.ActionEventArgs"/> instance containing the event data.</param>
        private void m_Dialog_ActionCalled(object sender, TeachProtoWeldPowerMapUI.ActionEventArgs e)
        {
            switch (e.Action)
            {
                case TeachProtoWeldPowerMapUI.Actions.AddPair:
                    {
                        // A negative measured or nominal value rejects the pair, and the return
                        // skips the step-up, the reset and the resend, so the operator can correct
                        // the entry at the same power.
                        Result result = addPowerPair(m_Dialog.NominalPowerValue, m_Dialog.MeasuredPowerValue);
                        if (result != Result.NoError)
                        { 
                            return;
                        }

                        // Each accepted pair raises the nominal power by 2000 mW, capped at 25000.
                        // Example: 24000 becomes 25000, not 26000, and once at 25000 it stays
                        // there.
                        if (m_Dialog.NominalPowerValue + 2000 <= 25000)
                        {
                            m_Dialog.NominalPowerValue += 2000;
                        }
                        else
                        {
                            m_Dialog.NominalPowerValue = 25000;
                        }
                        // Setting the measured value to -1 makes a second AddPair without a new
                        // measurement fail the negative check in addPowerPair instead of storing
                        // the old reading under the new nominal.
                        m_Dialog.MeasuredPowerValue = -1;

                        m_Dialog.SetMapText(string.Empty);
                        string values = string.Empty;
                        foreach (Beam_Pritalio.PowerPair aPair in Pritalio.PritalioSettings.Laser.PowerMap)
                        {
                            values += aPair.ToString() + Environment.NewLine;
                        }
                        m_Dialog.SetMapText(values);

                        int currentNominalPowerValue = m_Dialog.NominalPowerValue;
                        // Sends the raised nominal power directly, without the PowerMapLinear
                        // correction that the LaserOn action applies.
                        Pritalio.SendCommandString("PWRNC=" + currentNominalPowerValue.ToString());
                    }
                    break;

                case TeachProtoWeldPowerMapUI.Actions.LaserOff:
                    Pritalio.PritalioLaser.EnableLaser(false, 1);
                    break;

                case TeachProtoWeldPowerMapUI.Actions.LaserOn:
                    {
                        Pritalio.PritalioLaser.EnableLaser(true, 1);
                        // The laser is enabled first, then the commands are sent, and the power
                        // command comes last.
                        Pritalio.SendCommandString("LPWON");
                        Pritalio.SendCommandString("LWCBD=0");

                        // Without verification the raw nominal value is sent; with it,
                        // PowerMapLinear replaces it through its out parameter. The value is
                        // truncated to an integer for the command.
                        double mean = m_Dialog.NominalPowerValue;
                        if (m_Dialog.ApplyPowerMapVerification)
                        {
                            Pritalio.PritalioLaser.PowerMapLinear(m_Dialog.NominalPowerValue, out mean);
                        }

                        Pritalio.SendCommandString("PWRNC=" + (Int32)mean);
                    }
                    break;

                case TeachProtoWeldPowerMapUI.Actions.Close:
                    // The laser is switched off before the dialog closes so that closing the step
                    // never leaves it enabled.
                    Pritalio.PritalioLaser.EnableLaser(false, 1);
                    // Fewer than two pairs leaves the result Unknown instead of Succeeded, even
                    // though the dialog still closes.
                    if (Pritalio.PritalioSettings.Laser.PowerMap.Count < 2)
                    {
                        m_LastExecutionResult = SetUpStepController.ExecutionResult.Unknown;
                    }
                    else
                    {
                        m_LastExecutionResult = SetUpStepController.ExecutionResult.Succeeded;
                    }
                    // Closing raises FormClosed, which saves the settings before fireStepDone
                    // reports the result.
                    m_Dialog.Close();
                    fireStepDone();
                    break;

                case TeachProtoWeldPowerMapUI.Actions.ClearMap:
                    // Only the in-memory map is cleared here; it is written to the settings when
                    // the dialog closes.
                    clearPowerMap();
                    m_Dialog.SetMapText(string.Empty);
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Adds the Power control value pair.
        /// If a value for an existing <paramref name="theNominal_mW"/> already exists, the existing value will be renewed.
        /// </summary>
        /// <param name="theNominal_mW">The nominal to link the measured value to (We theory think it behaves linear).</param>
        /// <param name="theMeasured_mW">The measured 'real' power in mW.</param>
        /// <returns></returns>
        private Result addPowerPair(int theNominal_mW, int theMeasured_mW)
        {
            // Both values must be zero or more; zero itself is accepted.
            if (theMeasured_mW < 0)
            {
                return Result.ParameterError;
            }

            if (theNominal_mW < 0)
            {
                return Result.ParameterError;
            }

            List<Beam_Pritalio.PowerPair> powerMap = Pritalio.PritalioSettings.Laser.PowerMap;

            // Removes every entry with this nominal, so the map holds at most one pair per nominal
            // and a repeated measurement replaces the older one.
            while (powerMap.Exists(x => x.NP_mW == theNominal_mW))
            {
                powerMap.Remove(powerMap.Find(x => x.NP_mW == theNominal_mW));
            }

            Beam_Pritalio.PowerPair newPair = new Beam_Pritalio.PowerPair();
            newPair.NP_mW = theNominal_mW;
            newPair.MP_mW = theMeasured_mW;
            // New pairs are appended at the end, so the map keeps insertion order, not nominal
            // order.
            powerMap.Add(newPair);

            return Result.NoError;
        }
        /// <summary>
        /// Clears the power map.
        /// </summary>
        /// <returns></returns>
        private Result clearPowerMap()
        {
            Pritalio.PritalioSettings.Laser.PowerMap.Clear();
            return Result.NoError;
        }

        /// <summary>
        /// Returns the Form for the step-dialog.
        /// </summary>
        protected override Form StepDialog
        {
            get { return m_Dialog; }
        }

        /// <summary>
        /// Executes actions prior to ShowDialog()
        /// NOTE: Only use if necessary.
        /// </summary>
        protected override void executePreShowSteps()
        {
        }
    }
}
