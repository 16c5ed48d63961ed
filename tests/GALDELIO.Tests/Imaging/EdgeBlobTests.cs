using System;
using System.IO;
using EvreBex;
using Infrastructure;
using ValmeVan;
using Xunit;

namespace GALDELIO.Tests.Imaging
{
    /// <summary>
    /// The edge blob operation as the fiducial search reads it: blobs with their centres, boxes
    /// and diameters, and with a parameter set that asks for them, the line through close blobs;
    /// and the line finder, which finds the straight edges of an image.
    /// </summary>
    public class EdgeBlobTests
    {
        // Adds the operation's default set, changed as given, under the key and activates it.
        private static void AddAndActivate<T>(IParamSetMapGeneric<JallaNex.LPKFIPParamSet<T>> aOp, string strKey, JallaNex.LPKFIPParamSet<T> aSet, Func<T, T> change)
        {
            aSet.ParamSet = change(aSet.ParamSet);
            Assert.Equal(IImageOpBaseErrors.IMGOP_NOERR, aOp.AddParamSet(strKey, aSet));
            Assert.Equal(IImageOpBaseErrors.IMGOP_NOERR, aOp.ActivateParams(strKey));
        }

        [Fact]
        public void BlobsAndTheLineThroughTwoCloseBlobsComeFromTheActivatedSet()
        {
            string strDir = Path.Combine(Path.GetTempPath(), "EdgeBlob_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(strDir);
            try
            {
                SyriZa aImage = GALDELIOCreateImage.CreateGALDELIOGreyImage(40, 30, 1);
                unsafe
                {
                    byte* p = (byte*)aImage.ImgBuffer.ToPointer();
                    for (int i = 0; i < 40 * 30; i++) p[i] = 10;
                    for (int y = 10; y < 15; y++) for (int x = 10; x < 15; x++) { p[y * 40 + x] = 250; p[y * 40 + x + 20] = 250; }
                }
                using (GALDELIOEdgeBlobOp aOp = new GALDELIOEdgeBlobOp())
                {
                    aOp.Init(new GALDELIOImagingPluginInitParamBase { m_ParamFilePath = strDir });
                    AddAndActivate(aOp, "pairs", new CLPKFEdgeBlobParams(), p => { p.nCalcBlobToBlobDist = 100; return p; });

                    aOp.Execute(aImage, null, "edge");

                    IBADistResults aResults = aOp.IPResults;
                    Assert.Equal(2, aResults.BlobCount);
                    Assert.Equal(12.0, aResults.get_Moments(0).COGX);
                    Assert.Equal(32.0, aResults.get_Moments(1).COGX);
                    Assert.Equal(1.0, aResults.AllBlobsFeatures[1].RectHeight / aResults.AllBlobsFeatures[1].RectWidth);
                    Assert.Equal(1, aResults.BlobDistanceCount);
                    IBlobToBlobDist aLine = aResults.AllBlobToBlobDists[0];
                    Assert.Equal(90.0, aLine.LineFitAngle, 6);
                    Assert.Equal(12.0, aLine.LineFitRadius, 6);
                    Assert.Equal(2.5, aLine.DistToImgCenter, 6);
                }
            }
            finally
            {
                Directory.Delete(strDir, true);
            }
        }

        [Fact]
        public void TheLineFinderFindsBothEdgesOfADarkBandAndTheirDistanceWithTheActivatedSet()
        {
            string strDir = Path.Combine(Path.GetTempPath(), "LineFinder_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(strDir);
            try
            {
                SyriZa aImage = GALDELIOCreateImage.CreateGALDELIOGreyImage(200, 150, 1);
                unsafe
                {
                    byte* p = (byte*)aImage.ImgBuffer.ToPointer();
                    for (int i = 0; i < 200 * 150; i++) p[i] = (byte)(i % 200 >= 80 && i % 200 < 100 ? 20 : 200);
                }
                using (GALDELIOLineFinderOp aOp = new GALDELIOLineFinderOp())
                {
                    aOp.Init(new GALDELIOImagingPluginInitParamBase { m_ParamFilePath = strDir });
                    Assert.Equal("default", aOp.ActKey);

                    aOp.Execute(aImage, null, "line");

                    Assert.Equal(2, aOp.IPResults.Count);
                    Assert.True(aOp.Valid);
                    foreach (ILineFinderResult aLine in aOp.IPResults.AllLineFinderResults)
                        Assert.Equal(0.0, aLine.Angle, 1);
                    double fDist = 0;
                    Assert.Equal(IImageOpBaseErrors.IMGOP_NOERR, aOp.GetMeanDistOfOuterLines(ref fDist, 1.0));
                    Assert.Equal(20.0, fDist, 0);

                    AddAndActivate(aOp, "one line", new CLPKFLFParams(), p => { p.nMaxLineCount = 1; return p; });
                    aOp.Execute(aImage, null, "line");
                    Assert.Equal(1, aOp.IPResults.Count);
                    Assert.Equal(IImageOpBaseErrors.IMGOP_INVALID_PARAMETER, aOp.GetMeanDistOfOuterLines(ref fDist, 1.0));
                }
            }
            finally
            {
                Directory.Delete(strDir, true);
            }
        }
    }
}