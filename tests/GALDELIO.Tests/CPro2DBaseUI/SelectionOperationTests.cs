using System.Collections.Generic;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.CPro2DBase.UI;
using Xunit;

namespace GALDELIO.Tests.CPro2DBaseUI
{
    public class SelectionOperationTests
    {
        [Fact]
        public void SelectByApertureSelectsTheObjectsThatUseTheAperture()
        {
            using (var aDocument = new OccDocument())
            {
                var aStack = LayerOperationTests.Host(aDocument);
                var aApertures = new ApertureListModel(aDocument, string.Empty);
                int aList = aApertures.CreateNewApertureList("Gerber");
                int aUsed = aApertures.CreateNewAperture(aList, "D10"), aOther = aApertures.CreateNewAperture(aList, "D11");
                int aFlash, aOtherFlash;
                IList<int> aDeleted;
                new FlashModel(aDocument).CombineToFlash(new List<int> { aDocument.AddRootObjectType("pad", true) }, aUsed, out aFlash, out aDeleted);
                new FlashModel(aDocument).CombineToFlash(new List<int> { aDocument.AddRootObjectType("pad", true) }, aOther, out aOtherFlash, out aDeleted);

                Assert.True(aStack.StartOperation((int)OperationID2DBase.SelectByAperture, new IdEventArgs(aUsed)));
                Assert.Equal(new[] { aFlash }, GALDELIO.Core.UI.UILogicController.SelectionController.Selected());
            }
        }
    }
}
