using System.IO;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using Xunit;

namespace GALDELIO.Tests.CoreUI
{
    public class DocumentOperationTests
    {
        [Fact]
        public void ANewDocumentFromATemplateSavedUnderItsNameLoadsBackWithItsObjects()
        {
            string aDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(aDir);
            string aTemplate = Path.Combine(aDir, "board.cprot"), aFile = Path.Combine(aDir, "job.bor");
            using (var aSource = new OccDocument())
            {
                aSource.AddRootObjectType("Board", true);
                aSource.FileName = aTemplate;
                Assert.True(aSource.Save());
            }
            new Shell();
            PreferencesController aPrefs = UILogicController.PreferencesController;
            foreach (UILogicController.Parameter aParameter in System.Enum.GetValues(typeof(UILogicController.Parameter)))
                aPrefs.RegisterParameter((int)aParameter, aParameter.ToString(), aParameter.ToString(), ParameterScope.Global);
            string aKey;
            Assert.True(UILogicController.Instance.AddCustomTemplate(aTemplate, out aKey));
            OperationStack aStack = UILogicController.OperationStack;

            Assert.True(aStack.StartOperation((int)OperationID.NewDocument, new[] { aKey, aFile }));
            IDocument aDocument = UILogicController.Document;
            Assert.Equal(aFile, aDocument.FileName);
            Assert.Equal("board.cprot", aDocument.Template);
            Assert.Single(aDocument.GetObjects(ObjectType.GroupObject));
            aDocument.AddRootObjectType("Pads", true);
            Assert.True(aStack.StartOperation((int)OperationID.Save));
            Assert.False(aDocument.IsModified());

            new Shell();
            Assert.True(UILogicController.OperationStack.StartOperation((int)OperationID.Load, aFile));
            Assert.NotSame(aDocument, UILogicController.Document);
            Assert.Equal(2, UILogicController.Document.GetObjects(ObjectType.GroupObject).Count);
            Directory.Delete(aDir, true);
        }
    }
}
