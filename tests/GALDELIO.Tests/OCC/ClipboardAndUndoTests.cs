using System.Collections.Generic;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using Xunit;

namespace GALDELIO.Tests.OCC
{
    public class ClipboardAndUndoTests
    {
        [Fact]
        public void CutObjectsArePastedBackAsNewObjectsOnTheirLayerAndBlockedTypesStay()
        {
            using (var document = new OccDocument())
            {
                var layers = new LayerModel(document);
                int layer = layers.CreateNewLayer("Top");
                int group = document.CreateObject(ObjectType.GroupObject, "Board");
                layers.SetObjectLayer(group, layer);
                var clipboard = new ClipboardModel(document);
                clipboard.SetAvailableTypes(new Dictionary<ObjectType, bool> { { ObjectType.LayerObject, false } });

                IList<int> failed;
                Assert.False(clipboard.Cut(new[] { group, layer }, out failed));
                Assert.Equal(new[] { layer }, failed);
                Assert.Equal(new[] { layer }, document.GetObjects(ObjectType.LayerObject));
                Assert.Empty(document.GetObjects(ObjectType.GroupObject));

                IList<int> pasted;
                Assert.True(clipboard.Paste(null, null, out pasted));
                Assert.Single(pasted);
                Assert.NotEqual(group, pasted[0]);
                Assert.Equal(ObjectType.GroupObject, document.GetObjectType(pasted[0]));
                Assert.Equal(layer, layers.GetObjectLayer(pasted[0]));
            }
        }

        [Fact]
        public void UndoAndRedoNameTheTransactionTheyTakeBackAndDoAgain()
        {
            using (var document = new OccDocument())
            {
                var layers = new LayerModel(document);
                document.OpenTransaction();
                layers.CreateNewLayer("Top");
                Assert.True(document.CommitTransaction("NewLayer"));
                document.OpenTransaction();
                layers.CreateNewLayer("Bottom");
                Assert.True(document.CommitTransaction("NewLayer2"));
                Assert.False(document.CommitTransaction("Nothing open"));

                Assert.Equal("NewLayer2", document.GetLastTransactionName());
                Assert.Equal(string.Empty, document.GetNextTransactionName());
                Assert.True(document.Undo());
                Assert.Equal("NewLayer", document.GetLastTransactionName());
                Assert.Equal("NewLayer2", document.GetNextTransactionName());
                Assert.True(document.Redo());
                Assert.Equal("NewLayer2", document.GetLastTransactionName());
            }
        }
    }
}
