/*
 * Moves device settings between the form's controls and a Setting object, in both directions. The
 * getter builds six Limit values, one per measured channel, each with a packed condition byte, two
 * thresholds and a channel number from 2 to 7. It also reads three sampling rates from
 * "minutes:seconds:milliseconds" combo box text. The setter does the reverse, splitting each
 * condition byte back into two combo box indexes and turning rates back into that text. Other
 * helpers enable option controls from the radio button state and rebuild every control on the
 * form.
 */
using System;

using System.Windows.Forms;
using GALDELIO.Core.Device.SyreDex.Settings;
namespace GALDELIO.Core.Device.SyreDex
{
	public partial class FormSyreDex : Form, IGUI
	{
		public Setting Settings
		{
			get
			{
				Limit[] limits = new Limit[6];
				// The alarm index goes in bits 3 and up and the record index in the low three
				// bits. For example, alarm index 2 and record index 5 give 2 << 3 | 5 = 21. The
				// record index must stay below 8, or the setter's & 7 cannot recover it.
				byte cond = (byte)(cbAccXAlarmConditions.SelectedIndex << 3 | cbAccXRecordLConditions.SelectedIndex);
				double limit1 = (double)dudAlarmL1AccX.Value;
				double limit2 = (double)dudAlarmL2AccX.Value;
				// Channels are numbered 2 through 7 in the order acceleration X, Y, Z, humidity,
				// TRh and temperature, matching the limits array slots 0 through 5.
				limits[0] = new Limit(cond, 2, limit1, limit2);
				cond = (byte)(cbAccYAlarmConditions.SelectedIndex << 3 | cbAccYRecordLConditions.SelectedIndex);
				limit1 = (double)dudAlarmL1AccY.Value;
				limit2 = (double)dudAlarmL2AccY.Value;
				limits[1] = new Limit(cond, 3, limit1, limit2);
				cond = (byte)(cbAccZAlarmConditions.SelectedIndex << 3 | cbAccZRecordLConditions.SelectedIndex);
				limit1 = (double)dudAlarmL1AccZ.Value;
				limit2 = (double)dudAlarmL2AccZ.Value;
				limits[2] = new Limit(cond, 4, limit1, limit2);
				cond = (byte)(cbHumidityAlarmConditions.SelectedIndex << 3 | cbHumidityRecordLConditions.SelectedIndex);
				limit1 = (double)dudRHAlarmL1P.Value;
				limit2 = (double)dudRHAlarmL2P.Value;
				limits[3] = new Limit(cond, 5, limit1, limit2);
				cond = (byte)(cbTRhAlarmConditions.SelectedIndex << 3 | cbTRhRecordLConditions.SelectedIndex);
				limit1 = (double)dudAlarmL1TRh.Value;
				limit2 = (double)dudAlarmL2TRh.Value;
				limits[4] = new Limit(cond, 6, limit1, limit2);
				cond = (byte)(cbTemperatureAlarmConditions.SelectedIndex << 3 | cbTemperatureRecordLConditions.SelectedIndex);
				limit1 = (double)dudAlarmL1T.Value;
				limit2 = (double)dudAlarmL2T.Value;
				limits[5] = new Limit(cond, 7, limit1, limit2);
				// Each rate text must hold at least three colon-separated integers, or
				// StringToIntervalSecs throws.
				double rateACC = StringToIntervalSecs(cbRateACC.Text);
				double rateRH = StringToIntervalSecs(cbRateRH.Text);
				double rateTemperature = StringToIntervalSecs(cbRateT.Text);
				double onlineTimerRate = (double)cbOnlineTimerRate.Value;
				string setupRemindDate = "";
				bool isTwoGModel = myRbtnIsTwoG.Checked;
				return new Setting(limits[0], limits[1], limits[2], limits[3], limits[4], limits[5], rateACC, rateRH, rateTemperature, onlineTimerRate, setupRemindDate, isTwoGModel);
			}
			set
			{
				// Reverses the getter's packing. From a condition byte of 21, >> 3 gives alarm
				// index 2 and & 7 gives record index 5.
				cbAccXAlarmConditions.SelectedIndex = GetLimitOption(GetAccXLimit(value)) >> 3;
				cbAccXRecordLConditions.SelectedIndex = GetLimitOption(GetAccXLimit(value)) & 7;
				dudAlarmL1AccX.Value = (decimal)(double)GetLimit1(GetAccXLimit(value));
				dudAlarmL2AccX.Value = (decimal)(double)GetLimit2(GetAccXLimit(value));
				cbAccYAlarmConditions.SelectedIndex = GetLimitOption(GetAccYLimit(value)) >> 3;
				cbAccYRecordLConditions.SelectedIndex = GetLimitOption(GetAccYLimit(value)) & 7;
				dudAlarmL1AccY.Value = (decimal)(double)GetLimit1(GetAccYLimit(value));
				dudAlarmL2AccY.Value = (decimal)(double)GetLimit2(GetAccYLimit(value));
				cbAccZAlarmConditions.SelectedIndex = GetLimitOption(GetAccZLimit(value)) >> 3;
				cbAccZRecordLConditions.SelectedIndex = GetLimitOption(GetAccZLimit(value)) & 7;
				dudAlarmL1AccZ.Value = (decimal)(double)GetLimit1(GetAccZLimit(value));
				dudAlarmL2AccZ.Value = (decimal)(double)GetLimit2(GetAccZLimit(value));
				cbHumidityAlarmConditions.SelectedIndex = GetLimitOption(GetHumidityLimit(value)) >> 3;
				cbHumidityRecordLConditions.SelectedIndex = GetLimitOption(GetHumidityLimit(value)) & 7;
				dudRHAlarmL1P.Value = (decimal)(double)GetLimit1(GetHumidityLimit(value));
				dudRHAlarmL2P.Value = (decimal)(double)GetLimit2(GetHumidityLimit(value));
				cbTRhAlarmConditions.SelectedIndex = GetLimitOption(GetTemperatureRhLimit(value)) >> 3;
				cbTRhRecordLConditions.SelectedIndex = GetLimitOption(GetTemperatureRhLimit(value)) & 7;
				dudAlarmL1TRh.Value = (decimal)(double)GetLimit1(GetTemperatureRhLimit(value));
				dudAlarmL2TRh.Value = (decimal)(double)GetLimit2(GetTemperatureRhLimit(value));
				cbTemperatureAlarmConditions.SelectedIndex = GetLimitOption(GetTemperatureLimit(value)) >> 3;
				cbTemperatureRecordLConditions.SelectedIndex = GetLimitOption(GetTemperatureLimit(value)) & 7;
				dudAlarmL1T.Value = (decimal)(double)GetLimit1(GetTemperatureLimit(value));
				dudAlarmL2T.Value = (decimal)(double)GetLimit2(GetTemperatureLimit(value));
				// The rate is written as minutes, seconds and milliseconds, the form the getter
				// reads. For example, a rate of 75 gives "1:15:000".
				string val = IntervalSecsToString(GetAccelarationRate(value));
				// Adding the string first makes sure it is in the list before it is selected, even
				// when the rate is not one of the preset choices.
				if (!cbRateACC.Items.Contains(val))
				{
					cbRateACC.Items.Add(val);
				}
				cbRateACC.SelectedItem = val;
				string valRH = IntervalSecsToString(GetRhRate(value));
				if (!cbRateRH.Items.Contains(valRH))
				{
					cbRateRH.Items.Add(valRH);
				}
				cbRateRH.SelectedItem = valRH;
				string valT = IntervalSecsToString(GetTRate(value));
				if (!cbRateT.Items.Contains(valT))
				{
					cbRateT.Items.Add(valT);
				}
				cbRateT.SelectedItem = valT;
				cbOnlineTimerRate.Value = (decimal)(double)GetOnlineInterval(value);
				cbRateRH.SelectedItem = valRH;
				if (GetIsTwoG(value))
				{
					myRbtnIsTwoG.Checked = true;
					MessageBox.Show("", "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
				else
				{
					myRbtnIs16g.Checked = true;
				}
			}
		}

		/// <summary>
		/// The stop date and time pickers are enabled only when start-at is chosen and the stop
		/// check box is both enabled and checked.
		/// </summary>
		private void setOptionControls()
		{
			cbDefaultSetingForMachine.Enabled = rBtnDefault.Checked;
			dtpStart.Enabled = rbStartAt.Checked;
			dtpStartTime.Enabled = rbStartAt.Checked;
			checkBoxStopAt.Enabled = rbStartAt.Checked;
			dtpStop.Enabled = checkBoxStopAt.Enabled && checkBoxStopAt.Checked;
			dtpStopTime.Enabled = checkBoxStopAt.Enabled && checkBoxStopAt.Checked;
			checkBoxStpWithBtn.Enabled = rbtnStartWithBtn.Checked;
		}

		/// <summary>
		/// Reads the first three fields as minutes, seconds and milliseconds, and ignores any
		/// further fields. For example, "1:15:250" gives 60 + 15 + 0.25 = 75.25. A field that is
		/// not an integer makes int.Parse throw.
		/// </summary>
		private double StringToIntervalSecs(string theStrig)
		{
			string[] fields = theStrig.Split(new char[1] { ':' });
			int[] values = new int[3];
			int fieldIndex = 0;
			while (fieldIndex < 3)
			{
				values[fieldIndex] = int.Parse(fields[fieldIndex]);
				fieldIndex++;
			}
			return values[0] * 60 + values[1] + (double)values[2] * 0.001;
		}

		/// <summary>
		/// The output has the shape that StringToIntervalSecs reads. For example, 75.25 gives
		/// TotalMinutes 1.254, cut to 1, then seconds 15 and milliseconds 250, so the result is
		/// "1:15:250". Minutes are not padded and may go past 59.
		/// </summary>
		private string IntervalSecsToString(double secs)
		{
			TimeSpan span = TimeSpan.FromSeconds(secs);
			return (int)span.TotalMinutes + ":" + span.Seconds.ToString("00") + ":" + span.Milliseconds.ToString("000");
		}

		private void button1_Click(object sender, EventArgs e)
		{
		}

		private void resetGUI()
		{
			// Disposing a child control removes it from Controls, so index 0 always points at the
			// next remaining control until the collection is empty.
			while (Controls.Count > 0)
			{
				Controls[0].Dispose();
			}
			// The designer controls are created again and then initializeMyGUI runs. Any state
			// held only in the old controls is lost.
			InitializeComponent();
			initializeMyGUI();
		}
	}
}
