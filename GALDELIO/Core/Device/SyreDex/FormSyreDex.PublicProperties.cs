/*
 * Maps the form's controls to and from plain values. StartOption packs the start/stop radio
 * buttons, check boxes and date/time pickers into a StartStopOptions, and its setter puts such a
 * value back onto the same controls. The other setters fill text boxes and combo boxes from string
 * arrays, with each array index tied to one control.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GALDELIO.Core.Device.SyreDex.Settings;

using GALDELIO.Core.Utility;

namespace GALDELIO.Core.Device.SyreDex
{
    public partial class FormSyreDex : Form, IGUI
    {
        #region Public Functions

        public StartStopOptions StartOption
        {
            get
            {
                // The ring-buffer box becomes buffer byte 1 or 0; the setter checks only bit 0, so
                // a value of 3 also checks the box.
                var byteValue = (byte)(!checkBoxRingBuffer.Checked ? 0 : 1);

                // Start-now takes priority over every other choice; stop option 0 with
                // DateTime.MaxValue marks no scheduled stop.
                if (rbStartNow.Checked)
                {
                    return new StartStopOptions(1, DateTime.MaxValue, 0, DateTime.MaxValue, byteValue);
                }

                if (rbStartAt.Checked)
                {
                    // The date picker gives the day (its own time of day is dropped) and the time
                    // picker adds its time of day. For example, a date of 5 March plus a time of
                    // 14:30 gives 5 March 14:30.
                    DateTime startTime = dtpStart.Value.Date.AddTicks(dtpStartTime.Value.TimeOfDay.Ticks);

                    if (checkBoxStopAt.Checked)
                    {
                        var stopTime = dtpStop.Value.Date.AddTicks(dtpStopTime.Value.TimeOfDay.Ticks);
                        return new StartStopOptions(2, startTime, 2, stopTime, byteValue);
                    }

                    return new StartStopOptions(2, startTime, 0, DateTime.MaxValue, byteValue);
                }

                // If neither start radio is checked, start option 3 is returned, paired with stop
                // option 3 only when the stop-with-button box is checked.
                if (checkBoxStpWithBtn.Checked)
                {
                    return new StartStopOptions(3, DateTime.MaxValue, 3, DateTime.MaxValue, byteValue);
                }

                return new StartStopOptions(3, DateTime.MaxValue, 0, DateTime.MaxValue, byteValue);
            }
            set
            {
                checkBoxRingBuffer.Checked = (value.BufferOpt & 0x01) != 0;

                // Controls not named in a branch keep their earlier state, since nothing is
                // cleared first.
                if (value.StartOption == 1)
                {
                    rbStartNow.Checked = true;
                }
                else if (value.StartOption == 2)
                {
                    rbStartAt.Checked = true;
                    dtpStart.Value = value.StartTime.Date;
                    // The time picker gets the full date and time, but the getter reads only its
                    // time of day.
                    dtpStartTime.Value = new DateTime(value.StartTime.Ticks);

                    // Stop controls change only for stop option 2, so other stop options leave the
                    // old stop-at check and times as they were.
                    if (value.StopOption == 2)
                    {
                        checkBoxStopAt.Checked = true;
                        dtpStop.Value = value.StopTime.Date;
                        dtpStopTime.Value = new DateTime(value.StopTime.Ticks);
                    }
                }
                else
                {
                    // Any start option other than 1 or 2 ends here; for example, 4 unchecks
                    // rbtnStartWithBtn.
                    rbtnStartWithBtn.Checked = value.StartOption == 3;
                    checkBoxStpWithBtn.Checked = value.StopOption == 3;
                }
            }
        }

        public string[] cbRecordItems
        {
            set
            {
                // When called from another thread, the setter runs again on the UI thread through
                // a blocking Invoke.
                if (InvokeRequired)
                {
                    Invoke(new Action(() =>
                    {
                        cbRecordItems = value;
                    }));
                }
                else
                {
                    // AddRange appends, so repeated calls add duplicate items.
                    cbRecords.Items.AddRange(value);
                }
            }
        }

        public string[] TbActual
        {
            set
            {
            // Fewer than five entries throws IndexOutOfRangeException.
            tbAccX.Text = value[0];
            tbAccY.Text = value[1];
            tbAccZ.Text = value[2];
            tbRh.Text = value[3];
            tbTRh.Text = value[4];

            }
        }

        public string[] TbOnline
        {
            set
            {
                // Needs at least six entries.
                tbAccXOnline.Text = value[0];
                tbAccYOnline.Text = value[1];
                tbAccZOnline.Text = value[2];
                tbRhOnline.Text = value[3];
                tbTRhOnline.Text = value[4];
                tbTOnline.Text = value[5];
            }
        }

        public string[] TbSTypAndBaud
        {
            set
            {
                // Needs at least two entries.
                tbSTyp.Text = value[0];
                tbMaxBaud.Text = value[1];
            }
        }

        public string[] DeviceItems
        {
            set
            {
                string value2;
                cbDevices.Items.Clear();

                for (int index = 0; index < value.Length; ++index)
                {
                    value2 = value[index];
                    // Null entries are skipped, so item positions can differ from array indexes.
                    if (value2 != null)
                        cbDevices.Items.Add(value2);

                    // Runs after every add: if the combo box has selected text, the selection
                    // resets to the first item.
                    if (!string.IsNullOrEmpty(cbDevices.SelectedText))
                        cbDevices.SelectedIndex = 0;
                }
            }
        }

        public string SelectedDevice
        {
            get { return mySelectedDevice; }
        }

        #endregion
    }
}
