using System.Collections.Generic;
using System.Windows.Forms;
using GALDELIO.Core.UI.Common;
using Xunit;

namespace GALDELIO.Tests.UICommon
{
    /// <summary>
    /// Menu items and tool buttons as the customization connects them to operations: a click asks
    /// for the operation, a checked toggle cancels it, availability and recent files show on them.
    /// </summary>
    public class OperationTrackerTests
    {
        [Fact]
        public void ClicksOnConnectedItemsStartCancelOrSwitchTheirOperation()
        {
            var aTracker = new OperationTracker();
            var anEvents = new List<string>();
            aTracker.StartOperation += (s, e) => anEvents.Add("start " + e.ID);
            aTracker.CancelOperation += (s, e) => anEvents.Add("cancel " + e.ID);
            aTracker.StartParameterOperation += (s, e) => anEvents.Add("param " + e.ID + " " + e.UserData);
            aTracker.ChangeOperationMode += (s, e) => anEvents.Add("mode " + e.ID + " " + ((OperationTracker.ModeState)e.UserData).Mode
                + " " + ((OperationTracker.ModeState)e.UserData).Checked);

            var anUndo = new ToolStripMenuItem("Undo");
            var aMeasure = new ToolStripButton("Measure");
            var aLayer = new ToolStripMenuItem("Layer") { Tag = "Top" };
            var aView = new ToolStripMenuItem("Layers view");
            aTracker.ConnectObjectToOperationID(18, anUndo, false);
            aTracker.ConnectObjectToOperationID(50, aMeasure, true);
            aTracker.ConnectObjectToOperationIDParameterInTag(60, aLayer, false);
            aTracker.ConnectObjectToOperationMode(7, 34, aView);

            anUndo.PerformClick();
            aMeasure.PerformClick();
            aTracker.SetCheckStateOfOperation(true, 50);
            aMeasure.PerformClick();
            aLayer.PerformClick();
            aView.PerformClick();
            Assert.Equal(new[] { "start 18", "start 50", "cancel 50", "param 60 Top", "mode 34 7 True" }, anEvents);

            aTracker.SetAvailabilityOfOperation(false, 18);
            Assert.False(anUndo.Enabled);
            Assert.False(aTracker.IsOperationAvailable(18));
            Assert.Equal(OperationTracker.GetOperationPlusModeID(34, 7), aTracker.GetOperationIDForObject(aView));
            OperationTracker.GetOperationPlusModeID(aTracker.GetOperationIDForObject(aView), out int anOperation, out int aMode);
            Assert.Equal(new[] { 34, 7 }, new[] { anOperation, aMode });

            aTracker.RemoveConnectionObjectToOperationID(anUndo);
            Assert.Equal(-1, aTracker.GetOperationIDForObject(anUndo));
        }

        [Fact]
        public void RecentFileItemsShowTheNewestFilesAndOpenThem()
        {
            var aTracker = new OperationTracker();
            string anOpened = null;
            aTracker.OpenRecentFile += (s, e) => anOpened = e.ID + " " + e.FileName;
            var aFirst = new ToolStripMenuItem();
            var aSecond = new ToolStripMenuItem();
            aTracker.ConnectObjectAsRecentFileItem(1, aFirst);
            aTracker.ConnectObjectAsRecentFileItem(2, aSecond);
            aTracker.SetCommandParameterCount(2);

            aTracker.AddRecentFile(6, "a.cbf", null, false);
            aTracker.AddRecentFile(6, "b.cbf", null, false);
            aTracker.AddRecentFile(6, "a.cbf", null, false);
            aTracker.AddRecentFile(6, "c.cbf", null, false);
            Assert.Equal("1 c.cbf", aFirst.Text);
            Assert.Equal("2 a.cbf", aSecond.Text);

            aTracker.RemoveRecentFile(6, "c.cbf", null);
            Assert.Equal("1 a.cbf", aFirst.Text);
            Assert.False(aSecond.Available);
            aFirst.PerformClick();
            Assert.Equal("6 a.cbf", anOpened);
        }
    }
}
