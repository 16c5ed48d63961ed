using System;
using System.IO;
using IxtaNor;
using Xunit;

namespace GALDELIO.Tests.Imaging
{
    /// <summary>
    /// The camera control dialog on an initialised image chain: it shows the chain's settings, and a
    /// region of interest entered in it is the size of the next frame the chain grabs.
    /// </summary>
    public class CamCtrlDlgTests
    {
        [Fact]
        public void TheDialogOpensOnTheChainAndItsRegionOfInterestSizesTheGrabbedFrame()
        {
            string strDir = Path.Combine(Path.GetTempPath(), "CamDlg_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(strDir);
            EvreBexChain oChain = ImageChainTests.InitChain(strDir);
            try
            {
                using (GALDELIOCamCtrlDlg oDlg = new GALDELIOCamCtrlDlg(oChain, (JallaNex.IAnalogGrabberSettings)oChain.GetInterface(typeof(JallaNex.IAnalogGrabberSettings)), oChain.Calibration, oChain))
                {
                    oDlg.UpdateCamControls();
                    oDlg.Show();
                    System.Windows.Forms.Application.DoEvents();
                    Assert.Equal(640m, oDlg.m_numUpDownROISizeX.Value);

                    oDlg.m_numUpDownROISizeX.Value = 320;
                    Assert.NotEqual(IntPtr.Zero, oChain.Snap(false));
                    Assert.Equal(320, oChain.GrabSizeX);
                    Assert.Equal(480, oChain.GrabSizeY);
                }
            }
            finally
            {
                oChain.DeInit();
                Directory.Delete(strDir, true);
            }
        }
    }
}
