using System.Collections.Generic;
using System.IO;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using Xunit;

namespace GALDELIO.Tests.OCC
{
    public class OccDocumentTests
    {
        [Fact]
        public void LayersAndObjectsAreAddedCountedAndRemoved()
        {
            using (var document = new OccDocument())
            {
                var layers = new LayerModel(document);
                int top = layers.CreateNewLayer("Top");
                int bottom = layers.CreateNewLayer("Bottom");
                int group = document.CreateObject(ObjectType.GroupObject, "Board");
                Assert.True(layers.SetObjectLayer(group, top));
                Assert.True(layers.SetTechnology(top, LayerModel.TD_WIRING));

                Assert.Equal(new[] { top, bottom }, document.GetObjects(ObjectType.LayerObject));
                Assert.Equal(new[] { group }, layers.GetReferencedObjects(top));
                Assert.Equal(new[] { top }, layers.GetLayersByTech(LayerModel.TD_WIRING));
                Assert.Equal(top, layers.GetLayer("Top"));

                var deleted = new List<int>();
                IList<int> notDeleted;
                Assert.False(document.DeleteObjects(new[] { top, 999 }, deleted, out notDeleted));
                Assert.Equal(new[] { top }, deleted);
                Assert.Equal(new[] { 999 }, notDeleted);
                Assert.Equal(new[] { bottom }, document.GetObjects(ObjectType.LayerObject));
                Assert.Equal(BaseModel.InvalidID, layers.GetObjectLayer(group));
                Assert.Equal(new[] { top, bottom, group }, document.AddedObjects());
                Assert.Equal(new[] { top }, document.RemovedObjects());
                Assert.True(document.IsModified());
            }
        }

        [Fact]
        public void SavedDocumentLoadsBackWithItsCustomDataAndSpecialElements()
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".cbf");
            string screenshot = Path.GetTempFileName();
            File.WriteAllText(screenshot, "picture");
            try
            {
                int layer;
                using (var document = new OccDocument())
                {
                    layer = new LayerModel(document).CreateNewLayer("Drill");
                    new LayerModel(document).SetTechnology(layer, LayerModel.TD_DRILLING);
                    document.Version = "2.0";
                    new PreferencesModel(document).SetValue(0.25, "Milling", "Depth");
                    document.AddCustomData(2, screenshot);
                    document.SetAttachedFile(1, "tools.xml");
                    document.FileName = file;
                    Assert.True(document.Save());
                    Assert.False(document.IsModified());
                }

                using (var loaded = new OccDocument())
                {
                    loaded.FileName = file;
                    Assert.True(loaded.Load());
                    Assert.Equal("Drill", loaded.GetObjectName(layer));
                    Assert.Equal(LayerModel.TD_DRILLING, new LayerModel(loaded).GetTechnology(layer));
                    Assert.Equal("2.0", loaded.Version);
                    Assert.Equal("picture", File.ReadAllText(loaded.GetCustomData(2)));
                    Assert.Equal(string.Empty, loaded.GetCustomData(1));
                    Assert.Equal("tools.xml", loaded.GetAttachedFile(1));
                    var parameters = new PreferencesModel(loaded);
                    Assert.Equal(0.25, parameters.GetDoubleValue("Milling", "Depth"));
                    Assert.False(parameters.IsValueFound("Milling", "Speed"));
                    Assert.Equal(System.Drawing.Color.Empty, parameters.GetColorValue("Milling", "Colour"));
                }

                using (var missing = new OccDocument())
                {
                    missing.FileName = file + ".none";
                    Assert.False(missing.Load());
                }
            }
            finally
            {
                File.Delete(file);
                File.Delete(screenshot);
            }
        }

        [Fact]
        public void TheAlgorithmLayersUpdaterAsksTheNativeModelAndUpdatesADocument()
        {
            var updater = new GALDELIO.CPro2DBase.OCC.Algo.DocumentUpdater();
            using (var document = new OccDocument())
            {
                Assert.False(updater.IsBackupNeeded(document));
                Assert.True(updater.Update(document));
                Assert.False(document.IsModified());
            }
            Assert.False(updater.Update(null));
        }

        [Fact]
        public void TransactionsAreUndoneRedoneAndAborted()
        {
            using (var document = new OccDocument())
            {
                var layers = new LayerModel(document);
                document.OpenTransaction();
                Assert.True(document.HasOpenTransaction());
                int layer = layers.CreateNewLayer("Top");
                document.CommitTransaction();
                Assert.False(document.HasOpenTransaction());

                Assert.True(document.HasUndos());
                Assert.True(document.Undo());
                Assert.Empty(document.GetObjects(ObjectType.LayerObject));
                Assert.True(document.HasRedos());
                Assert.True(document.Redo());
                Assert.Equal(new[] { layer }, document.GetObjects(ObjectType.LayerObject));

                document.OpenTransaction();
                layers.CreateNewLayer("Bottom");
                document.AbortTransaction();
                Assert.Equal(new[] { layer }, document.GetObjects(ObjectType.LayerObject));

                document.SetUndoLimit(0);
                Assert.False(document.HasUndos());
            }
        }
    }
}
