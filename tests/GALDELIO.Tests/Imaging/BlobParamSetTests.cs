using System;
using System.IO;
using ValmeVan;
using Xunit;

namespace GALDELIO.Tests.Imaging
{
    /// <summary>
    /// The blob analysis settings as the blob operation keeps them: named parameter sets in the
    /// parameter file, saved by one store and loaded by the next.
    /// </summary>
    public class BlobParamSetTests
    {
        [Fact]
        public void ASavedParameterSetIsLoadedBackUnderItsName()
        {
            string strDir = Path.Combine(Path.GetTempPath(), "BlobParams_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(strDir);
            try
            {
                GALDELIOBlobParams aParams = new GALDELIOBlobParams { fThrFactor = 0.75, nMedianFilterSize = 5, nRankFilterSize = 3, nImageInvert = 1 };
                using (CBlobParamSetMap aStore = new CBlobParamSetMap("Blob", "BlobAnalysis"))
                {
                    aStore.SetParamFilePath(strDir);
                    Assert.True(aStore.MakeAndAddParamSet("Fiducial", aParams, false));
                    Assert.False(aStore.MakeAndAddParamSet("Fiducial", new GALDELIOBlobParams(), false));
                    Assert.False(aStore.SetParamSet("Unknown", aParams));
                    Assert.True(aStore.Save("Fiducial"));
                }
                Assert.True(File.Exists(Path.Combine(strDir, "BlobAnalysisParams.xml")));

                using (CBlobParamSetMap aStore = new CBlobParamSetMap("Blob", "BlobAnalysis"))
                {
                    aStore.SetParamFilePath(strDir);
                    Assert.True(aStore.Load("Fiducial", new GALDELIOBlobParams()));
                    GALDELIOBlobParams aLoaded = (GALDELIOBlobParams)aStore.Get("Fiducial").ParamSetRef;
                    Assert.Equal(0.75, aLoaded.fThrFactor);
                    Assert.Equal(5, aLoaded.nMedianFilterSize);
                    Assert.Equal(3, aLoaded.nRankFilterSize);
                    Assert.Equal(1, aLoaded.nImageInvert);
                }
            }
            finally
            {
                Directory.Delete(strDir, true);
            }
        }

        [Fact]
        public void AnEmptyParameterFileDoesNotLeaveTheStoreLockedForOtherThreads()
        {
            string strDir = Path.Combine(Path.GetTempPath(), "BlobParams_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(strDir);
            try
            {
                // an empty file, as a save that broke off leaves it
                File.WriteAllText(Path.Combine(strDir, "BlobAnalysisParams.xml"), "");
                CBlobParamSetMap aStore = new CBlobParamSetMap("Blob", "BlobAnalysis");
                aStore.SetParamFilePath(strDir);
                Assert.ThrowsAny<Exception>(() => aStore.Load("Fiducial", new GALDELIOBlobParams()));

                System.Threading.Tasks.Task<int> aOther = System.Threading.Tasks.Task.Run(() => aStore.GetNumParamSets());
                // the store is disposed only when the other thread got through, else disposing would wait on it
                Assert.True(aOther.Wait(TimeSpan.FromSeconds(10)));
                Assert.Equal(1, aOther.Result);
                aStore.Dispose();
            }
            finally
            {
                Directory.Delete(strDir, true);
            }
        }
    }
}
