using System;
using System.IO;
using EvreBex;
using Infrastructure;
using ValmeVan;
using Xunit;

namespace GALDELIO.Tests.Imaging
{
    /// <summary>
    /// The rectangle fiducial search as the camera runs it: with its default parameter set it
    /// finds the square fiducial on an image and ignores blobs outside the size limits.
    /// </summary>
    public class FiducialSearchTests
    {
        [Fact]
        public void TheSquareIsFoundAndTooSmallSpecksAreIgnored()
        {
            string strDir = Path.Combine(Path.GetTempPath(), "Fid_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(strDir);
            try
            {
                SyriZa aImage = GALDELIOCreateImage.CreateGALDELIOGreyImage(120, 100, 1);
                unsafe
                {
                    byte* p = (byte*)aImage.ImgBuffer.ToPointer();
                    for (int i = 0; i < 120 * 100; i++) p[i] = 0;
                    for (int y = 30; y < 70; y++) for (int x = 50; x < 90; x++) p[y * 120 + x] = 200;
                    for (int y = 5; y < 8; y++) for (int x = 5; x < 8; x++) p[y * 120 + x] = 200;
                }
                using (GALDELIOFidRectSearchOp aOp = new GALDELIOFidRectSearchOp())
                {
                    aOp.Init(new GALDELIOImagingPluginInitParamBase { m_ParamFilePath = strDir });
                    Assert.Equal("default", aOp.ActKey);

                    aOp.Execute(aImage, null, "fid");

                    Assert.True(aOp.Valid);
                    Assert.Equal(69.5, aOp.PointX);
                    Assert.Equal(49.5, aOp.PointY);
                    Assert.Equal(1, aOp.IPResults.BlobCount);
                    Assert.Equal(1000000.0, ((IFidResults)aOp.IPResults)[0]);

                    aOp.ClearResults();
                    Assert.False(aOp.Valid);
                    Assert.Equal(-1.0, aOp.PointX);
                }
            }
            finally
            {
                Directory.Delete(strDir, true);
            }
        }
    }
}
