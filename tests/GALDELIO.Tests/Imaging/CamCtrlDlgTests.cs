using System;
using System.IO;
using System.Linq;
using IxtaNor;
using JallaNex;
using Xunit;

namespace GALDELIO.Tests.Imaging
{
    /// <summary>
    /// The camera control dialog as the image chain opens it through its settings dialog
    /// interface: it shows the chain's settings, and a region of interest entered in it is the
    /// size of the next frame the chain grabs.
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
                ICamCtrlSettingsDlg pSettings = (ICamCtrlSettingsDlg)oChain.GetInterface(typeof(ICamCtrlSettingsDlg));
                pSettings.OpenSettingsDlg(null);
                System.Windows.Forms.Application.DoEvents();
                GALDELIOCamCtrlDlg oDlg = System.Windows.Forms.Application.OpenForms.OfType<GALDELIOCamCtrlDlg>().Single();
                Assert.True(oDlg.Visible);
                Assert.Equal(640m, oDlg.m_numUpDownROISizeX.Value);

                oDlg.m_numUpDownROISizeX.Value = 320;
                Assert.NotEqual(IntPtr.Zero, oChain.Snap(false));
                Assert.Equal(320, oChain.GrabSizeX);
                Assert.Equal(480, oChain.GrabSizeY);
                pSettings.CloseSettingsDlg();
                oDlg.Dispose();
            }
            finally
            {
                oChain.DeInit();
                Directory.Delete(strDir, true);
            }
        }
    }
}
