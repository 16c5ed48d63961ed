using System.IO;
using GALDELIO.Core.Utility.ZipContainer;
using Xunit;

namespace GALDELIO.Tests.Utility
{
    public class ZipContainerTests
    {
        [Fact]
        public void FilesAddedToANewContainerAreZippedOnCloseAndComeBackOnOpen()
        {
            string aDir = Path.Combine(Path.GetTempPath(), "galdelio-zip-" + Path.GetRandomFileName());
            Directory.CreateDirectory(aDir);
            string aSource = Path.Combine(aDir, "board.txt");
            File.WriteAllText(aSource, "layer data");
            string aZip = Path.Combine(aDir, "project.zip");

            ZipContainer aContainer = new ZipContainer();
            Assert.True(aContainer.ContainerOpen(aZip));
            Assert.False(aContainer.ContainerOpen(aZip));
            Assert.True(aContainer.ContainerAddFile(aZip, aSource, "Layers"));
            Assert.True(aContainer.ContainerClose(aZip, true));

            ZipContainer.Format aFormat;
            Assert.True(ZipContainer.IsArchive(aZip, out aFormat));
            Assert.Equal(ZipContainer.Format.Zip, aFormat);

            string aTarget = Path.Combine(aDir, "open");
            Directory.CreateDirectory(aTarget);
            Assert.True(aContainer.ContainerOpen(aZip, aTarget));
            Assert.Equal("layer data", File.ReadAllText(Path.Combine(aTarget, "Layers", "board.txt")));
            Assert.True(aContainer.ContainerClose(aZip, false));
            Assert.False(Directory.Exists(aTarget));
        }
    }
}
