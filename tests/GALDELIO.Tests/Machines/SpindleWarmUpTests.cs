using System;
using System.Collections.Generic;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;
using GALDELIO.Pritalio.Machines.StateControlling.Messages;
using Xunit;

namespace GALDELIO.Tests.Machines
{
    /// <summary>The spindle warm-up that runs before a cut when the spindle has been idle.</summary>
    public class SpindleWarmUpTests
    {
        [Fact]
        public void AnIdleSpindleWarmsUpBeforeTheCutAndReportsTheEnd()
        {
            var aMachine = VirtualMachine.Connected();
            try
            {
                var aTimesLeft = new List<double>();
                aMachine.EventsAndMessages.WarmingUp += (s, e) => { lock (aTimesLeft) aTimesLeft.Add(e.TimeLeft_s); };
                aMachine.PritalioSettings.WarmUpInfo.LastMotorSwitchOffTime = DateTime.Now.AddDays(-2);
                aMachine.WarmUpDescription.Clear();
                aMachine.WarmUpDescription.Add(new KeyValuePair<double, double>(0.5, 0.5));

                Assert.Equal(Result.Ok, aMachine.Milling.MillLine(new Point2D(10, 10), new Point2D(20, 10)));
                for (int i = 0; i < 50 && !aTimesLeft.Contains(-1); i++) System.Threading.Thread.Sleep(20);
                lock (aTimesLeft)
                {
                    Assert.True(aTimesLeft.Count >= 2 && aTimesLeft[0] > 0, string.Join(",", aTimesLeft));
                    Assert.Contains(-1d, aTimesLeft);
                }
            }
            finally
            {
                aMachine.Connection.DisconnectDevice(true);
            }
        }
    }
}
