using System;
using System.IO;
using EvreBex;
using Infrastructure;
using ValmeVan;
using Xunit;

namespace GALDELIO.Tests.Imaging
{
    /// <summary>
    /// The blob analysis operation as the imaging manager runs it: initialised from its init
    /// data, it analyses an image with its active parameter set and reports the blobs; a set it
    /// saved is read from its parameter file and activated at its next init.
    /// </summary>
    public class BlobAnalysisTests
    {
        // A 40x30 image of the background value with two squares of the square value.
        private static unsafe SyriZa TwoSquares(byte nBackground, byte nSquare)
        {
            SyriZa aImage = GALDELIOCreateImage.CreateGALDELIOGreyImage(40, 30, 1);
            byte* p = (byte*)aImage.ImgBuffer.ToPointer();
            for (int i = 0; i < 40 * 30; i++) p[i] = nBackground;
            for (int y = 5; y < 10; y++) for (int x = 4; x < 9; x++) p[y * 40 + x] = nSquare;
            for (int y = 20; y < 24; y++) for (int x = 30; x < 34; x++) p[y * 40 + x] = nSquare;
            return aImage;
        }

        [Fact]
        public void TwoBrightSquaresOnADarkImageAreTwoBlobsAtTheirCentres()
        {
            string strDir = Path.Combine(Path.GetTempPath(), "Blob_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(strDir);
            try
            {
                SyriZa aImage = TwoSquares(0, 255);
                using (AlriBexOp aOp = new AlriBexOp())
                {
                    int nReady = 0;
                    string strExecID = null;
                    aOp.OnInitReady += e => nReady++;
                    aOp.OnNewResults += (op, img, id) => strExecID = id;
                    aOp.Init(new GALDELIOImagingPluginInitParamBase { m_ParamFilePath = strDir });
                    Assert.Equal(1, nReady);
                    Assert.Equal("default", aOp.ActKey);

                    aOp.Execute(aImage, null, "snap1");

                    Assert.Equal("snap1", strExecID);
                    IBAResults aResults = aOp.IPResults;
                    Assert.Equal(2, aResults.BlobCount);
                    Assert.Equal(25, aResults.get_Moments(0).Area);
                    Assert.Equal(6.0, aResults.get_Moments(0).COGX);
                    Assert.Equal(7.0, aResults.get_Moments(0).COGY);
                    Assert.Equal(31.5, aResults.get_Moments(1).COGX);
                    Assert.Equal(21.5, aResults.get_Moments(1).COGY);
                    Assert.Equal(4.0, aResults.get_Features(1).RectWidth);

                    aOp.ClearResults();
                    Assert.Equal(0, aResults.BlobCount);
                }
            }
            finally
            {
                Directory.Delete(strDir, true);
            }
        }

        [Fact]
        public void ASetSavedByTheOperationIsActiveAtItsNextInitAndFindsDarkSquares()
        {
            string strDir = Path.Combine(Path.GetTempPath(), "Blob_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(strDir);
            try
            {
                GALDELIOImagingPluginInitParamBase aInit = new GALDELIOImagingPluginInitParamBase { m_ParamFilePath = strDir };
                using (AlriBexOp aOp = new AlriBexOp())
                {
                    aOp.Init(aInit);
                    CLPKFBlobParams aSet = new CLPKFBlobParams();
                    GALDELIOBlobParams aParams = aSet.ParamSet;
                    aParams.fThrFactor = 0.75;
                    aParams.nImageInvert = 1;
                    aSet.ParamSet = aParams;
                    Assert.Equal(IImageOpBaseErrors.IMGOP_NOERR, aOp.AddParamSet("dark", aSet));
                    Assert.Equal(IImageOpBaseErrors.IMGOP_NOERR, aOp.SaveParams("dark"));
                }

                using (AlriBexOp aOp = new AlriBexOp())
                {
                    aOp.Init(aInit);
                    Assert.Equal("dark", aOp.ActKey);
                    aOp.Execute(TwoSquares(255, 0), null, "dark");
                    Assert.Equal(2, aOp.IPResults.BlobCount);
                    Assert.Equal(6.0, aOp.IPResults.get_Moments(0).COGX);
                }
            }
            finally
            {
                Directory.Delete(strDir, true);
            }
        }
    }
}
