using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Windows.Forms.DataVisualization.Charting;
using GALDELIO.Core.Device.SyreDex;
using Xunit;
using Record = GALDELIO.Core.Device.SyreDex.Record;

namespace GALDELIO.Tests.DataLogger
{
    public class FormSyreDexTests
    {
        [Fact]
        public void TheViewerShowsASavedLog()
        {
            var start = new DateTime(2026, 1, 5, 8, 0, 0);
            var record = new Record(start, 0, 1, new BindingList<MeasuredDataItem>());
            for (byte channel = 2; channel <= 7; channel++)
                record.SetLimits(0, channel, -100, 100);
            for (int i = 0; i < 5; i++)
            {
                record.AddMeasuring(start.AddSeconds(i), 2, 0.1 * i);
                record.AddMeasuring(start.AddSeconds(i), 5, 40 + i);
            }
            string file = Path.GetTempFileName();
            using (var form = new FormSyreDex())
            {
                form.Show();
                var op = new Operating(form);
                op.SerializeRecord(record, file);
                op.DeserializeRecord(file);

                var chart = (Chart)typeof(FormSyreDex).GetField("myChartFile", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                Assert.Equal(5, chart.Series[0].Points.Count);
                Assert.Equal(0.4, chart.Series[0].Points[4].YValues[0], 6);
                Assert.Equal(5, chart.Series[3].Points.Count);
                Assert.Empty(chart.Series[1].Points);
            }
            File.Delete(file);
        }

        [Fact]
        public void AStartAtTimeIsThePickedDayAtThePickedTime()
        {
            using (var form = new FormSyreDex())
            {
                Func<string, object> field = name => typeof(FormSyreDex).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                ((System.Windows.Forms.RadioButton)field("rbStartAt")).Checked = true;
                ((System.Windows.Forms.CheckBox)field("checkBoxStopAt")).Checked = true;
                // a day picked in the date picker keeps the picker's time of day
                ((System.Windows.Forms.DateTimePicker)field("dtpStart")).Value = new DateTime(2026, 3, 5, 16, 0, 0);
                ((System.Windows.Forms.DateTimePicker)field("dtpStartTime")).Value = new DateTime(2026, 1, 1, 14, 30, 0);
                ((System.Windows.Forms.DateTimePicker)field("dtpStop")).Value = new DateTime(2026, 3, 6, 16, 0, 0);
                ((System.Windows.Forms.DateTimePicker)field("dtpStopTime")).Value = new DateTime(2026, 1, 1, 9, 15, 0);

                var options = form.StartOption;
                Assert.Equal(new DateTime(2026, 3, 5, 14, 30, 0), options.StartTime);
                Assert.Equal(new DateTime(2026, 3, 6, 9, 15, 0), options.StopTime);
            }
        }

        [Fact]
        public void AMeasurementOfAllChannelsIsAddedOnce()
        {
            var start = new DateTime(2026, 1, 5, 8, 0, 0);
            var record = new Record(start, 0, 1, new BindingList<MeasuredDataItem>());
            for (byte channel = 2; channel <= 7; channel++)
                record.SetLimits(0, channel, -100, 100);
            int added = 0;
            record.ListChanged += (sender, e) => { if (e.ListChangedType == ListChangedType.ItemAdded) added++; };
            record.AddMeasuring(start, 0.1, 0.2, 0.3, 40, 21, 22);
            Assert.Equal(1, added);
            Assert.Single(record);
        }
    }
}
