using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using Xunit;

namespace GALDELIO.Tests.OCC
{
    public class SelectionDataTests
    {
        private class RejectFilter : ISelectionFilter
        {
            private readonly int myRejected;
            public RejectFilter(int theRejected) { myRejected = theRejected; }
            public bool IsOk(int theObjectId) { return theObjectId != myRejected; }
        }

        [Fact]
        public void ASelectionReferencesItsLayersAndTheObjectsOnSelectedLayers()
        {
            using (var document = new OccDocument())
            {
                var layers = new LayerModel(document);
                int top = layers.CreateNewLayer("Top");
                int bottom = layers.CreateNewLayer("Bottom");
                int onTop = document.CreateObject(ObjectType.GroupObject, "A");
                int onBottom = document.CreateObject(ObjectType.GroupObject, "B");
                layers.SetObjectLayer(onTop, top);
                layers.SetObjectLayer(onBottom, bottom);

                var selection = new SelectionDataEx { Document = document };
                selection.SetSelected(new[] { top, onBottom }, false);

                Assert.Equal(new[] { top, bottom }, selection.GetReferencedLayers());
                Assert.Equal(new[] { onTop, onBottom }, selection.GetReferencedObjects());
                Assert.Equal(new[] { onBottom }, selection.GetSelectedByType()[ObjectType.GroupObject]);
                Assert.Equal(new[] { onTop }, selection.GetReferencedObjects(new ISelectionFilter[] { new RejectFilter(onBottom) }));

                selection.FilterObjects(new ISelectionFilter[] { new RejectFilter(top) });
                Assert.Equal(new[] { onBottom }, selection.GetSelected());
                Assert.Equal(new[] { bottom }, selection.GetReferencedLayers());
            }
        }
    }
}
