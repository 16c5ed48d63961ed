using System;
using System.Linq;
using System.Windows.Forms;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI;
using Xunit;

namespace GALDELIO.Tests.CoreUI
{
    public class OperationSystemInfoTests
    {
        [Fact]
        public void SystemInformationShowsTheSystemAndTheOperationEndsWhenTheDialogCloses()
        {
            string aShownSystem = null;
            OperationSystemInfo anOperation = new OperationSystemInfo();
            using (var aTimer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                aTimer.Tick += (s, e) =>
                {
                    FormSystemInformation aForm = Application.OpenForms.OfType<FormSystemInformation>().FirstOrDefault(f => f.Visible);
                    if (aForm == null) return;
                    aTimer.Stop();
                    ListView aList = (ListView)aForm.Controls.Find("mySystemInfoLv", true)[0];
                    aShownSystem = aList.Items.Cast<ListViewItem>().First(i => i.Text == "OS").SubItems[1].Text;
                    aForm.Close();
                };
                aTimer.Start();
                anOperation.Start();
            }

            Assert.Equal(Environment.OSVersion.ToString(), aShownSystem);
            Assert.Equal(OperationState.Inactive, anOperation.State);
        }
    }
}
