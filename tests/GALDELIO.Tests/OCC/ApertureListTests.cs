using System.Collections.Generic;
using System.Linq;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.CPro2DBase.OCC.Algo;
using Xunit;

namespace GALDELIO.Tests.OCC
{
    public class ApertureListTests
    {
        [Fact]
        public void OnlyUnusedAperturesAreRemovedAndAListGoesOnceEmptyAndCopiesCarryTheirApertures()
        {
            using (var document = new OccDocument())
            using (var library = new OccDocument())
            {
                var apertures = new ApertureListModel(document, "Doc: ");
                int list = apertures.CreateNewApertureList("Gerber");
                int used = apertures.CreateNewAperture(list, "D10");
                int unused = apertures.CreateNewAperture(list, "D11");
                Assert.Equal(list, apertures.GetApertureListOfAperture(unused));
                int flash;
                IList<int> deleted;
                new FlashModel(document).CombineToFlash(new List<int> { document.CreateObject(ObjectType.GroupObject, "pad") }, used, out flash, out deleted);

                var copy = (ApertureListDescriptorObject)apertures.CopyApertureListTo(list, new ApertureListModel(library, "Lib: "), "Copy");
                Assert.Equal("Lib: Copy", copy.ToString());
                Assert.Equal(new[] { "D10", "D11" }, new ApertureListModel(library, "Lib: ").GetApertures(copy.ID).Select(a => a.Name));

                Assert.Equal(new[] { unused }, apertures.RemoveApertureList(list));
                Assert.Equal(new[] { used }, apertures.GetApertureIDs(list));
                Assert.Single(apertures.GetApertureLists());

                document.Native.RemoveObject(flash);
                Assert.Equal(new[] { used, list }, apertures.RemoveApertureList(list));
                Assert.Empty(apertures.GetApertureLists());
            }
        }
    }
}
