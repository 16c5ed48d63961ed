using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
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
                    aSource.CreateObject(ObjectType.GroupObject, "Board");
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
                ((OccDocument)aDocument).CreateObject(ObjectType.GroupObject, "Pads");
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
        public void TheNewDocumentDialogListsTheShippedTemplateAndTheDocumentIsMadeFromIt()
        {
            object aFound = ProgramDomain.Run(() =>
            {
                var aProgram = GALDELIO.Tests.PritalioUI.PritalioApp.NewController();
                new Shell();
                foreach (UILogicController.Parameter aParameter in Enum.GetValues(typeof(UILogicController.Parameter)))
                    UILogicController.PreferencesController.RegisterParameter((int)aParameter, aParameter.ToString(), aParameter.ToString(), ParameterScope.Global);
                // the program's template list goes to the preferences as its start writes it
                typeof(UILogicController).GetField("myPrefController", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(aProgram, UILogicController.PreferencesController);
                typeof(GALDELIO.CPro2DBase.UI.UILogicController).GetMethod("checkTemplates", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(aProgram, null);
                // the user picks the first listed template on the dialog's template page (and refuses any other question)
                string aListed = null;
                Timer anAnswer = new Timer { Interval = 300 };
                anAnswer.Tick += (s, e) =>
                {
                    foreach (Form aForm in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
                    {
                        ListView aList = aForm is FormSelectProjectTemplate ? (ListView)aForm.Controls.Find("myDisplayListView", true)[0] : null;
                        if (aList != null)
                        {
                            ((TabControl)aForm.Controls.Find("myTabControl", true)[0]).SelectedIndex = 1;
                            aListed = string.Join(" ", aList.Items.Cast<ListViewItem>().Select(i => i.Text));
                            if (aList.Items.Count > 0) aList.Items[0].Selected = true;
                        }
                        aForm.DialogResult = aList != null ? DialogResult.OK : DialogResult.No;
                    }
                };
                anAnswer.Start();
                bool isMade = UILogicController.OperationStack.StartOperation((int)OperationID.NewDocument, true);
                anAnswer.Dispose();
                IDocument aDocument = UILogicController.Document;
                AppDomain.CurrentDomain.SetData("found", aListed + ": " + isMade + " " + aDocument.Template + " " + aDocument.Version + " " + (aDocument.FileName == null));
            }, "found");

            // the new document is unnamed until it is saved, so the template is never written over
            Assert.Equal("Vorlagen.Einfache_Vorlagen.Skizze.cpro_t: True Vorlagen.Einfache_Vorlagen.Skizze.cpro_t 1.0.0.0 True", aFound);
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
