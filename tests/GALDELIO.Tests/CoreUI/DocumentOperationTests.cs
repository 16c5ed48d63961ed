using System;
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
            object aFound = ProgramDomain.Run(() =>
            {
                string aDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
                Directory.CreateDirectory(aDir);
                string aTemplate = Path.Combine(aDir, "board.cprot"), aFile = Path.Combine(aDir, "job.bor");
                using (var aSource = new OccDocument())
                {
                    aSource.AddRootObjectType("Board", true);
                    aSource.Version = "0.9";
                    aSource.FileName = aTemplate;
                    aSource.Save();
                }
                new Shell();
                PreferencesController aPrefs = UILogicController.PreferencesController;
                foreach (UILogicController.Parameter aParameter in Enum.GetValues(typeof(UILogicController.Parameter)))
                    aPrefs.RegisterParameter((int)aParameter, aParameter.ToString(), aParameter.ToString(), ParameterScope.Global);
                string aKey;
                UILogicController.Instance.AddCustomTemplate(aTemplate, out aKey);
                OperationStack aStack = UILogicController.OperationStack;

                aStack.StartOperation((int)OperationID.NewDocument, new[] { aKey, aFile });
                IDocument aDocument = UILogicController.Document;
                string aNew = aDocument.FileName + " " + aDocument.Template + " " + aDocument.Version + " " + aDocument.GetObjects(ObjectType.GroupObject).Count;
                aDocument.AddRootObjectType("Pads", true);
                aStack.StartOperation((int)OperationID.Save);
                bool aModified = aDocument.IsModified();

                new Shell();
                UILogicController.OperationStack.StartOperation((int)OperationID.Load, aFile);
                aDocument = UILogicController.Document;
                AppDomain.CurrentDomain.SetData("found", new[] { aNew, aModified.ToString(), aDocument.Version, aDocument.GetObjects(ObjectType.GroupObject).Count.ToString() });
                Directory.Delete(aDir, true);
            }, "found");

            string[] aResults = (string[])aFound;
            Assert.EndsWith("job.bor board.cprot 1.0.0.0 1", aResults[0]);
            Assert.Equal(new[] { "False", "1.0.0.0", "2" }, new[] { aResults[1], aResults[2], aResults[3] });
        }

        [Fact]
        public void SaveAsStampsTheDocumentWithTheProgramsVersion()
        {
            object aVersions = ProgramDomain.Run(() =>
            {
                string aFile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".bor");
                using (var aSource = new OccDocument())
                {
                    aSource.Version = "0.9";
                    aSource.FileName = aFile;
                    aSource.Save();
                }
                new Shell();
                OperationStack aStack = UILogicController.OperationStack;
                aStack.StartOperation((int)OperationID.Load, aFile);
                string aLoaded = UILogicController.Document.Version;
                aStack.StartOperation((int)OperationID.SaveAs, OperationDocument.QuiteModeParameter);
                AppDomain.CurrentDomain.SetData("versions", aLoaded + " " + UILogicController.Document.Version);
                File.Delete(aFile);
            }, "versions");

            Assert.Equal("0.9 1.0.0.0", aVersions);
        }
    }
}
