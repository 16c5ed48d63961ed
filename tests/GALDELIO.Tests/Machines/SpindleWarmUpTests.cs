using System;
using System.Collections.Generic;
using System.Linq;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;
using Xunit;

namespace GALDELIO.Tests.Machines
{
    /// <summary>The spindle warm-up that runs before a cut when the spindle has been idle.</summary>
    public class SpindleWarmUpTests
    {
        // A host that listens shows the warm-up itself; else the machine opens its own warm-up window on the
        // host's main form (whose handle a running host has made) and closes it at the end.
        [Theory, InlineData(true), InlineData(false)]
        public void AnIdleSpindleWarmsUpBeforeTheCutAndReportsTheEnd(bool theHostListens)
        {
            var aMachine = VirtualMachine.Connected();
            var aForm = (System.Windows.Forms.Form)aMachine.ApplicationMainForm;
            Assert.NotEqual(IntPtr.Zero, aForm.Handle);
            try
            {
                var aTimesLeft = new List<double>();
                if (theHostListens)
                    aMachine.EventsAndMessages.WarmingUp += (s, e) => { lock (aTimesLeft) aTimesLeft.Add(e.TimeLeft_s); };
                // the table's height as the machine's set-up teaches it: the pen goes down from the pen-up height above it
                aMachine.PritalioSettings.TableHeightLevel_mm = 40;
                aMachine.PritalioSettings.WarmUpInfo.LastMotorSwitchOffTime = DateTime.Now.AddDays(-2);
                aMachine.WarmUpDescription.Clear();
                aMachine.WarmUpDescription.Add(new KeyValuePair<double, double>(0.5, 0.5));

                Assert.Equal(Result.Ok, aMachine.Milling.MillLine(new Point2D(10, 10), new Point2D(20, 10)));
                for (int i = 0; i < 50 && (theHostListens ? !aTimesLeft.Contains(-1) : OpenWarmUpWindows() > 0); i++) { System.Windows.Forms.Application.DoEvents(); System.Threading.Thread.Sleep(20); }
                Assert.Equal(0, OpenWarmUpWindows());
                lock (aTimesLeft) if (theHostListens)
                {
                    Assert.True(aTimesLeft[0] > 0, string.Join(",", aTimesLeft));
                    Assert.Contains(-1d, aTimesLeft);
                }
            }
            finally
            {
                aMachine.Connection.DisconnectDevice(true);
            }
        }

        private static int OpenWarmUpWindows()
        {
            return System.Windows.Forms.Application.OpenForms.OfType<GALDELIO.Core.Utility.UI.PleaseWaitWindow>().Count();
        }
    }
}
