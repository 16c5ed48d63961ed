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
    /// size of the next frame the chain grabs; its parameter set buttons save the active set to
    /// the chain's parameter file and load it back into the chain, and the next chain started on
    /// that file activates it.
    /// </summary>
    public class CamCtrlDlgTests
    {
        // Opens the dialog on an initialised chain through the chain's settings dialog interface.
        private static void WithDialog(Action<EvreBexChain, GALDELIOCamCtrlDlg> body)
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
                body(oChain, oDlg);
                pSettings.CloseSettingsDlg();
                oDlg.Dispose();
            }
            finally
            {
                oChain.DeInit();
                Directory.Delete(strDir, true);
            }
        }

        [Fact]
        public void TheDialogOpensOnTheChainAndItsRegionOfInterestSizesTheGrabbedFrame()
        {
            WithDialog((oChain, oDlg) =>
            {
                Assert.True(oDlg.Visible);
                Assert.Equal(640m, oDlg.m_numUpDownROISizeX.Value);

                oDlg.m_numUpDownROISizeX.Value = 320;
                Assert.NotEqual(IntPtr.Zero, oChain.Snap(false));
                Assert.Equal(320, oChain.GrabSizeX);
                Assert.Equal(480, oChain.GrabSizeY);
            });
        }

        [Fact]
        public void TheActiveParameterSetSavedFromTheDialogLoadsBackItsRegionOfInterestAndIsReadAtTheNextStart()
        {
            WithDialog((oChain, oDlg) =>
            {
                SetROIRight(oChain, 319);
                Click(oDlg, "ButtonSaveParamSet_Click");
                SetROIRight(oChain, 199);
                Click(oDlg, "ButtonLoadParamSet_Click");

                Assert.Equal(320m, oDlg.m_numUpDownROISizeX.Value);
                oChain.Snap(false);
                Assert.Equal(320, oChain.GrabSizeX);

                // The next start of a chain on the same parameter file activates the saved set.
                EvreBexChain oNext = ImageChainTests.InitChain(oChain.ParamFilePath);
                Assert.Equal(320, oNext.GrabSizeX);
                oNext.DeInit();
            });
        }

        /// <summary>
        /// The brightness, contrast and exposure set in the dialog are those its Save writes to the active set (contrast
        /// and exposure, set on the camera only, were saved as 0).
        /// </summary>
        [Fact]
        public void TheDialogsSaveKeepsTheBrightnessContrastAndExposureItShows()
        {
            WithDialog((oChain, oDlg) =>
            {
                oDlg.m_numUpDownBrightness.Value = 30;
                oDlg.m_numUpDownContrast.Value = 55;
                oDlg.m_numUpDownExposure.Value = 100;
                Click(oDlg, "ButtonSaveParamSet_Click");

                global::Infrastructure.ILPKFParamSet<TImgChainParams> oSaved = oChain.get_ParamClass(oChain.ActKey);
                Assert.Equal(new[] { 30, 55, 100 }, new[] { oSaved.ParamSet.nBrightness, oSaved.ParamSet.nContrast, oSaved.ParamSet.nExposure });
            });
        }

        [Fact]
        public void TheDialogsSaveAndRemoveWithNoSetSelectedLeaveTheSetsAsTheyAre()
        {
            WithDialog((oChain, oDlg) =>
            {
                oDlg.m_comboBoxParamSet.SelectedIndex = -1;
                oDlg.m_comboBoxParamSet.Text = "";
                Click(oDlg, "ButtonSaveParamSet_Click");
                Click(oDlg, "RemoveParamSet_Click");
                Assert.Equal(1, oChain.NumParamSets);
            });
        }

        private static void SetROIRight(EvreBexChain oChain, int nRight)
        {
            CImgChainParams oSet = oChain.get_ParamClass(oChain.ActKey);
            global::Infrastructure.ILPKFParamSet<TImgChainParams> oParams = oSet;
            TImgChainParams t = oParams.ParamSet;
            t.nROI_r = nRight;
            oParams.ParamSet = t;
            oChain.set_ParamClass(oChain.ActKey, oSet);
        }

        private static void Click(object o, string handler)
        {
            o.GetType().GetMethod(handler, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(o, new object[] { o, EventArgs.Empty });
        }
    }
}
