using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using Laser;
using Xunit;

namespace GALDELIO.Tests.Laser
{
    public class LaserHostTests
    {
        /// <summary>
        /// The example that stands in for the missing laser host program, started as its command starts it,
        /// beside the shipped lists: a user closes each dialog it opens, and it then ends.
        /// </summary>
        [Fact]
        public void TheLaserHostExampleOpensEachDialogOnTheShippedIPGBeamAndEndsOnceTheyAreClosed()
        {
            Form[] aShownBefore = Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToArray();
            List<string> aShown = new List<string>();
            Timer aUser = new Timer { Interval = 300 };
            // the laser's wait window while it checks the communication on connect is not the user's to close
            aUser.Tick += (s, e) =>
            {
                foreach (Form aForm in Application.OpenForms.Cast<Form>().Where(f => f.Visible && !aShownBefore.Contains(f) && !(f is CProSplash)).ToArray())
                {
                    // the recalculation dialog lists the beam's power map: the IPG laser's 240 default points
                    ListView aNodes = aForm.Controls.Find("listViewNodes", true).OfType<ListView>().SingleOrDefault();
                    aShown.Add(aForm.GetType().FullName + (aNodes == null ? "" : " " + aNodes.Items.Count));
                    aForm.Close();
                }
            };
            LaserBench.ForgetLoadedLists();
            aUser.Start();
            try
            {
                Assembly.Load("LaserHost").EntryPoint.Invoke(null, null);
            }
            finally
            {
                aUser.Dispose();
                LaserBench.ForgetLoadedLists();
            }
            aShown.Sort();
            Assert.Equal(new[] { "GALDELIO.Core.IPGYLPB1.FormClientConsole", "GALDELIO.Core.IPGYLPB1.FormClientDeviceLaserTest",
                "NorbeMex.PowerWatchDlg", "NorbeMex.RecalcPowermapDlg 240" }, aShown);
        }

        /// <summary>
        /// The IPG laser's service extension: a focus offset handler that throws must not leave the
        /// service locked for the other threads.
        /// </summary>
        [Fact]
        public void AFocusOffsetHandlerThatThrowsLeavesTheServiceFreeForOtherThreads()
        {
            LaserServiceExt aService = new LaserServiceExt();
            aService.SetFocusOffsetCallbacks(() => { throw new System.InvalidOperationException(); }, null);
            Assert.Throws<System.InvalidOperationException>(() => aService.GetFocusOffset());

            System.Threading.Thread aOther = new System.Threading.Thread(() => aService.SetFocusOffsetCallbacks(null, null)) { IsBackground = true };
            aOther.Start();
            Assert.True(aOther.Join(5000));
        }
    }
}
