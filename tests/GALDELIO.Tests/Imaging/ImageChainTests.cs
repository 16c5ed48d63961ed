using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using DeviceError;
using EvreBex;
using Infrastructure;
using IxtaNor;
using JallaNex;
using ValmeVan;
using Xunit;

namespace GALDELIO.Tests.Imaging
{
    /// <summary>
    /// The camera's image chain as the imaging plug-in manager starts it: initialised from its init
    /// data, it grabs frames of its region of interest from the frame grabber; the GDI display
    /// plug-in shows an image with its overlay in its window.
    /// </summary>
    public class ImageChainTests
    {
        internal static EvreBexChain InitChain(string strDir)
        {
            EvreBexChain oChain = new EvreBexChain();
            IErrorContainer pInitErr = null;
            oChain.OnInitReady += delegate (IErrorContainer e) { pInitErr = e; };
            GALDELIOImagingPluginInitParamBase oInit = new GALDELIOImagingPluginInitParamBase();
            oInit.m_nININo = 0;
            oInit.m_Name = "FrameGrabberStandIn";
            oInit.m_ParamFilePath = strDir;
            oChain.Init(oInit);
            Assert.False(pInitErr.IsError());
            return oChain;
        }

        [Fact]
        public void AnInitialisedChainGrabsABlankFrameOfItsRegionOfInterest()
        {
            string strDir = Path.Combine(Path.GetTempPath(), "Chain_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(strDir);
            EvreBexChain oChain = InitChain(strDir);
            try
            {
                Assert.Equal("Default", oChain.ActKey);
                Assert.Equal(IImgChainErrors.CAMCTRL_NOERR, oChain.SetROI(10, 20, 64, 48));
                IntPtr pFrame = oChain.Snap(false);
                Assert.NotEqual(IntPtr.Zero, pFrame);
                Assert.Equal(64, oChain.GrabSizeX);
                Assert.Equal(48, oChain.GrabSizeY);
                Assert.Equal(1u, oChain.LastFrameNumber);
            }
            finally
            {
                oChain.DeInit();
                Directory.Delete(strDir, true);
            }
        }

        [Fact]
        public void ASingleGrabIsRefusedWhileContinuousAcquisitionRuns()
        {
            string strDir = Path.Combine(Path.GetTempPath(), "Chain_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(strDir);
            EvreBexChain oChain = InitChain(strDir);
            try
            {
                IErrorContainer pErr = null;
                oChain.OnImgChainError += delegate (IErrorContainer e) { pErr = e; };
                oChain.StartContinousAcq(false);
                Assert.Equal(IntPtr.Zero, oChain.Snap(false));
                Assert.True(pErr.IsError());
                oChain.SuspendContinousAcq();
                Assert.NotEqual(IntPtr.Zero, oChain.Snap(false));
            }
            finally
            {
                oChain.DeInit();
                Directory.Delete(strDir, true);
            }
        }

        [Fact]
        public void StoppingContinuousAcquisitionTellsItsSubscribersThatItStopped()
        {
            string strDir = Path.Combine(Path.GetTempPath(), "Chain_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(strDir);
            EvreBexChain oChain = InitChain(strDir);
            try
            {
                oChain.StartContinousAcq(false);
                bool bStopped = false;
                oChain.OnAcqStateChanged += delegate (IImgAcquisition.EAcqState e) { bStopped |= e == IImgAcquisition.EAcqState.IMGCHAIN_ACQSTATE_STOPPED; };
                oChain.StopContinousAcq();
                Assert.False(oChain.ContinousAcqRuns);
                Assert.True(bStopped);
            }
            finally
            {
                oChain.DeInit();
                Directory.Delete(strDir, true);
            }
        }

        [Fact]
        public void IntensityControlRefusesToAdjustWhenTheReferenceShowsNoLightingRange()
        {
            string strDir = Path.Combine(Path.GetTempPath(), "Chain_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(strDir);
            EvreBexChain oChain = InitChain(strDir);
            try
            {
                IIntensityControl pIntensity = (IIntensityControl)oChain.GetInterface(typeof(IIntensityControl));
                IntensityControlParams p = new IntensityControlParams();
                p.fLighting0 = 0;
                p.fLightingMax = 100;
                pIntensity.SetParams(ref p);
                Assert.Equal(IImgChainErrors.CAMCTRL_NOERR, pIntensity.SaveReference());
                Assert.Equal(IImgChainErrors.IMGGRAB_INTENSITYCONTROL_NOREF, pIntensity.DoAdjustment(3));
            }
            finally
            {
                oChain.DeInit();
                Directory.Delete(strDir, true);
            }
        }

        [Fact]
        public void SavedIntensitySettingsLoadBack()
        {
            string strDir = Path.Combine(Path.GetTempPath(), "Chain_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(strDir);
            EvreBexChain oChain = InitChain(strDir);
            try
            {
                IIntensityControl pIntensity = (IIntensityControl)oChain.GetInterface(typeof(IIntensityControl));
                pIntensity.SetupParamsPersistence(Path.Combine(strDir, "Intensity.xml"), "Cam1", "IntensityControl");
                IntensityControlParams p = new IntensityControlParams();
                p.fIlluTol = 7;
                pIntensity.SetParams(ref p);
                Assert.True(pIntensity.SaveParams());
                p.fIlluTol = 1;
                pIntensity.SetParams(ref p);
                Assert.True(pIntensity.LoadParams());
                pIntensity.GetParams(ref p);
                Assert.Equal(7, p.fIlluTol);
            }
            finally
            {
                oChain.DeInit();
                Directory.Delete(strDir, true);
            }
        }

        [Fact]
        public void TheDisplayPlugInShowsTheImageHandedToItWithItsCrosshairInItsWindow()
        {
            SyriZa aImage = GALDELIOCreateImage.CreateGALDELIOGreyImage(40, 30, 1);
            unsafe
            {
                byte* p = (byte*)aImage.ImgBuffer.ToPointer();
                for (int i = 0; i < 40 * 30; i++) p[i] = (byte)(i % 40 < 20 ? 50 : 200);
            }
            using (Form aForm = new Form { ClientSize = new Size(60, 40) })
            using (LPKFIPGDI aDisplay = new LPKFIPGDI())
            using (Bitmap aShot = new Bitmap(60, 40))
            {
                Func<int, int, Color, int> Shown = (x, y, c) =>
                {
                    for (int n = 0; n < 100 && aShot.GetPixel(x, y).ToArgb() != c.ToArgb(); n++)
                    {
                        Thread.Sleep(20);
                        Application.DoEvents();
                        aForm.Controls[0].DrawToBitmap(aShot, new Rectangle(0, 0, 60, 40));
                    }
                    return aShot.GetPixel(x, y).ToArgb();
                };
                aForm.Show();
                aDisplay.Init(new GALDELIOImagingPluginInitParamBase());
                try
                {
                    Assert.Equal(IIPDrawWindowErrors.IIPDRAW_NOERR, aDisplay.InitDispWindow(aForm.Handle, 0, 0, 60, 40, "display"));
                    aDisplay.DisplayImage(aImage);
                    Assert.Equal(Color.FromArgb(200, 200, 200).ToArgb(), Shown(30, 10, Color.FromArgb(200, 200, 200)));
                    Assert.Equal(Color.FromArgb(50, 50, 50).ToArgb(), aShot.GetPixel(10, 10).ToArgb());
                    Assert.Equal(Color.Black.ToArgb(), aShot.GetPixel(50, 35).ToArgb());

                    IIPGraphics aOverlay = (IIPGraphics)aDisplay.GetInterface(typeof(IIPGraphics));
                    aOverlay.ROIColor = Color.Red;
                    aOverlay.DrawCrosshair = true;
                    Assert.Equal(Color.Red.ToArgb(), Shown(10, 15, Color.Red));
                    Assert.Equal(Color.Red.ToArgb(), aShot.GetPixel(20, 5).ToArgb());
                    Assert.Equal(Color.FromArgb(50, 50, 50).ToArgb(), aShot.GetPixel(10, 10).ToArgb());
                }
                finally
                {
                    aDisplay.DeInit();
                }
            }
        }
    }
}
