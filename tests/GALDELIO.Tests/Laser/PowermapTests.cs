using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Infrastructure;
using Laser;
using NorbeMex;
using Xunit;

namespace GALDELIO.Tests.Laser
{
    /// <summary>
    /// The beam's power map as the recalculation dialog uses it: nodes added per frequency and
    /// power control input, read back in order, measured powers corrected.
    /// </summary>
    public class PowermapTests
    {
        private static IPowermapBuilder NewPowermap()
        {
            Type aType = typeof(IPowermapBuilder).Assembly.GetType("GALDELIOPowermapNET", true);
            return (IPowermapBuilder)Activator.CreateInstance(aType, true);
        }

        private static PowermapNode Node(double fFreq, double fParam2, double fPower)
        {
            return new PowermapNode { fFreq = fFreq, fParam2 = fParam2, fPower = fPower };
        }

        [Fact]
        public void NodesComeBackByFrequencyAndInputAndRoughPowersAreCorrected()
        {
            IPowermapBuilder aMap = NewPowermap();
            Assert.Equal(0, aMap.AddNode(Node(20, 0.8, 9.0), false));
            Assert.Equal(0, aMap.AddNode(Node(10, 0.5, 4.0), false));
            Assert.Equal(0, aMap.AddNode(Node(10, 0.9, 3.0), false));
            Assert.Equal(0, aMap.AddNode(Node(10, 0.1, 1.0), false));
            Assert.Equal(2001, aMap.AddNode(Node(10, 0.5, 7.0), false));

            int nCount = 0;
            aMap.GetNodeCount(ref nCount);
            Assert.Equal(4, nCount);

            aMap.CorrectPMData();
            PowermapNode aNode = new PowermapNode();
            double[,] aExpected = { { 10, 0.1, 1.0 }, { 10, 0.5, 4.0 }, { 10, 0.9, 4.0 }, { 20, 0.8, 9.0 } };
            for (int i = 0; i < nCount; i++)
            {
                Assert.Equal(0, aMap.GetNode(i, ref aNode));
                Assert.Equal(aExpected[i, 0], aNode.fFreq);
                Assert.Equal(aExpected[i, 1], aNode.fParam2);
                Assert.Equal(aExpected[i, 2], aNode.fPower);
            }

            Assert.Equal(0, aMap.EditNode(Node(20, 0.8, 8.5)));
            Assert.Equal(2004, aMap.EditNode(Node(30, 0.8, 1.0)));
            aMap.GetNode(3, ref aNode);
            Assert.Equal(8.5, aNode.fPower);
        }

        [Fact]
        public void ACopiedPowermapKeepsTheEntriesOfEachFrequency()
        {
            PowermapData aSource = new PowermapData();
            aSource.m_list.Add(new PowermapYZList(10, new[] { new PowermapYZEntry(0.1, 1.0), new PowermapYZEntry(0.5, 4.0) }));
            aSource.m_list.Add(new PowermapYZList(20, new[] { new PowermapYZEntry(0.8, 9.0) }));

            PowermapData aCopy = new PowermapData();
            aCopy.Copy(aSource);

            Assert.Equal(3, aCopy.GetNumEntries());
            Assert.Equal(4.0, aCopy.m_list[0].m_list[1].m_fPower);
            Assert.Equal(9.0, aCopy.m_list[1].m_list[0].m_fPower);
        }

        private static void Click(object o, string strHandler)
        {
            o.GetType().GetMethod(strHandler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, new object[] { o, EventArgs.Empty });
        }

        private static object Field(object o, string strName)
        {
            return o.GetType().GetField(strName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        private static void WithLoadedBeam(Action<IBeamIO, string> aJob)
        {
            string strDir = Path.Combine(Path.GetTempPath(), "Powermap_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(strDir);
            try
            {
                using (GALDELIOLaserManager aManager = LaserBench.Load(strDir, "GALDELIOBeamInLaser"))
                {
                    aManager.Connect(false);
                    aJob(aManager.GetBeam("Beam1_0"), strDir);
                }
            }
            finally
            {
                LaserBench.ForgetLoadedLists();
                Directory.Delete(strDir, true);
            }
        }

        [Fact]
        public void TheRecalculationDialogMeasuresEveryNodeIntoTheBeamsMap()
        {
            WithLoadedBeam((aBeam, strDir) =>
            {
                aBeam.Laser.SetGateState(true, default(GALDELIO.Core.Client.IContracts.Enumerations.State.VerifyState));
                using (RecalcPowermapCtrlr aCtrlr = new RecalcPowermapCtrlr(aBeam))
                {
                    aCtrlr.ShowDialog(null, true);
                    Form aDlg = (Form)Field(aCtrlr, "m_pDlg");
                    Application.DoEvents();
                    Assert.Equal(4, ((ListView)Field(aDlg, "listViewNodes")).Items.Count);

                    Click(aDlg, "buttonAutoUpdate_Click");
                    GALDELIOThread aThread = (GALDELIOThread)Field(aDlg, "m_MeasureThread");
                    for (int i = 0; i < 1000 && (aThread.IsThreadRunning() || !((Control)Field(aDlg, "buttonAccept")).Enabled); i++)
                    {
                        Application.DoEvents();
                        Thread.Sleep(10);
                    }
                    aCtrlr.DestroyDlg();
                }

                // Each node holds the power the meter read at its power control input.
                double[] aExpected = { 0.0, 5.0, 10.0, 5.0 };
                PowermapNode aNode = new PowermapNode();
                for (int i = 0; i < aExpected.Length; i++)
                {
                    aBeam.Powermap.GetNode(i, ref aNode);
                    Assert.Equal(aExpected[i], aNode.fPower, 6);
                }
            });
        }

        [Fact]
        public void TheRecalculationDialogOpenedAgainAfterDestroyListsTheNodes()
        {
            WithLoadedBeam((aBeam, strDir) =>
            {
                using (RecalcPowermapCtrlr aCtrlr = new RecalcPowermapCtrlr(aBeam))
                {
                    aCtrlr.ShowDialog(null, true);
                    Application.DoEvents();
                    aCtrlr.DestroyDlg();

                    // The controller makes a new dialog, which asks it for the beam's nodes.
                    aCtrlr.ShowDialog(null, true);
                    Form aDlg = (Form)Field(aCtrlr, "m_pDlg");
                    Application.DoEvents();
                    Assert.Equal(4, ((ListView)Field(aDlg, "listViewNodes")).Items.Count);
                    aCtrlr.DestroyDlg();
                }
            });
        }

        [Fact]
        public void ThePowerWatchChecksItsPointsThroughTheBeamsMap()
        {
            WithLoadedBeam((aBeam, strDir) =>
            {
                // The map is right up to 50 % (5 W) and then says 8 W at 100 %: a check of 2.5 W
                // sets 25 % and passes; one of 6.5 W sets 75 %, which the meter reads as 7.5 W.
                foreach (double[] n in new[] { new[] { 0.0, 0.0 }, new[] { 50.0, 5.0 }, new[] { 100.0, 8.0 } })
                    aBeam.Powermap.EditNode(new PowermapNode { fFreq = 10, fParam2 = n[0], fPower = n[1] });

                bool? bResult = null;
                using (PowerWatchCtrlr aCtrlr = new PowerWatchCtrlr(aBeam))
                {
                    aCtrlr.EvCheckResult += (bPass, pBeam) => bResult = bPass;
                    aCtrlr.SetCheckPointsPath(strDir);
                    aCtrlr.AddCheckPoint(new PMCheckPoint(10, 2.5, 5, ""));
                    aCtrlr.AddCheckPoint(new PMCheckPoint(10, 6.5, 5, ""));
                    aCtrlr.SaveCheckPoints();
                    aCtrlr.ShowDialog(null, true);
                    Form aDlg = (Form)Field(aCtrlr, "m_pDlg");
                    Application.DoEvents();

                    Click(aDlg, "buttonCheck_Click");
                    Assert.Equal("PASSED (2.50 W)", aCtrlr.CheckPoints[0].m_strCheckResult);
                    Assert.Equal("FAILED (7.50 W)", aCtrlr.CheckPoints[1].m_strCheckResult);
                    Assert.False(bResult);
                    aCtrlr.ShowDialog(null, false);
                }
            });
        }
    }
}
