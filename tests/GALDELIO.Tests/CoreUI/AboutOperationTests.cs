using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI;
using Xunit;

namespace GALDELIO.Tests.CoreUI
{
    public class AboutOperationTests
    {
        [Fact]
        public void TheAboutBoxListsTheProgramWithItsVersionMarkedAsDemo()
        {
            object aRows = ProgramDomain.Run(() =>
            {
                new Shell();
                OperationAbout.IsDemoVersion = true;
                using (var aTimer = new Timer { Interval = 50 })
                {
                    aTimer.Tick += (s, e) =>
                    {
                        FormAbout aForm = Application.OpenForms.OfType<FormAbout>().FirstOrDefault(f => f.Visible);
                        if (aForm == null) return;
                        aTimer.Stop();
                        ListView aList = (ListView)aForm.Controls.Find("myAssembliesLv", true)[0];
                        AppDomain.CurrentDomain.SetData("rows", aList.Items.Cast<ListViewItem>().Select(i => i.Text + " " + i.SubItems[1].Text).ToArray());
                        aForm.Close();
                    };
                    aTimer.Start();
                    UILogicController.OperationStack.StartOperation((int)OperationID.About);
                }
            }, "rows");

            Assert.Contains((string[])aRows, r => r.StartsWith("GALDELIO.exe 1 ") && r.EndsWith("STR_INTERFACE_HEADER_COPY_DEMO_WORKDAYS_LEFT"));
        }
    }
}
