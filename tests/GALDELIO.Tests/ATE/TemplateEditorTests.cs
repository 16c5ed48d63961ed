using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.CPro2DBase.ATE;
using GALDELIO.CPro2DBase.ATE.Core;
using Xunit;

namespace GALDELIO.Tests.ATE
{
    /// <summary>
    /// The template editor as the import dialog starts it: its template file opens when the window
    /// shows, a parameter is edited and File/Save writes it back to that file.
    /// </summary>
    public class TemplateEditorTests
    {
        /// <summary>The running program's controller, which the editor asks for its language.</summary>
        private sealed class Host : GALDELIO.Core.UI.UILogicController
        {
            public override GALDELIO.Core.Client.IContracts.Enumerations.Type.SystemConfigurationType SystemConfigurationToolLibrary { get { return default(GALDELIO.Core.Client.IContracts.Enumerations.Type.SystemConfigurationType); } }
            protected override void checkTemplates() { }
            protected override void createViewControllers() { }
            protected override bool setDocument(IDocument theNewDocument, bool isQuietMode) { return false; }
            public override ApplicationType GetApplicationType() { return ApplicationType.Pritalio; }
            public override void DisplayNewObjects(object theSender, ObjectCollectionEventArgs theArgs) { }
            public override void SetObjectsNames(IList<int> theObjectIDs, Dictionary<ObjectType, IList<int>> theTypeToObjs) { }
        }

        private static T field<T>(object theForm, string theName)
        {
            return (T)theForm.GetType().GetField(theName, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(theForm);
        }

        [Fact]
        public void ATemplateOpenedInTheEditorIsEditedAndSavedToItsFile()
        {
            string aDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(aDir);
            try
            {
                string aFile = Path.Combine(aDir, "t.xpf");
                Document aDocument = new Document();
                aDocument.New();
                TemplateObject aTemplate = new TemplateObject("Tools");
                // a code page that the editor's encoding list offers on every runtime
                aTemplate.Parameters.Encoding = Encoding.GetEncoding("iso-8859-1");
                aDocument.SetTemplates(new List<TemplateObject> { aTemplate });
                Assert.True(aDocument.SaveAs(aFile));

                new Host();
                using (FormMain aForm = new FormMain(aFile))
                {
                    new UIController(aForm);
                    aForm.Show();
                    Application.DoEvents();
                    TreeView aTree = field<TreeView>(aForm, "myTreeView");
                    Assert.Equal("t.xpf", aTree.Nodes[0].Text);
                    Assert.Equal("Tools", aTree.SelectedNode.Text);

                    field<CProNumericUpDown>(aForm, "myScale").Value = 4;
                    field<ToolStripMenuItem>(aForm, "mySaveMenuItem").PerformClick();
                }

                Document aSaved = new Document();
                Assert.True(aSaved.Load(aFile));
                Assert.Equal(4.0, aSaved.GetTemplates()[0].Parameters.Scale);
            }
            finally
            {
                Directory.Delete(aDir, true);
            }
        }

        /// <summary>
        /// The aperture list's line clicked and made the required one gets no tool; once the required string is cleared
        /// (a template without one shown), the tools serve that line again, as a click on it would give.
        /// </summary>
        [Fact]
        public void ToolsServeTheCurrentLineAgainOnceItsRequiredStringIsCleared()
        {
            using (Form aForm = new Form())
            {
                var anEditor = new GALDELIO.CPro2DBase.ATE.Controls.ApertureToolListEditor();
                aForm.Controls.Add(anEditor);
                aForm.Show();
                var aText = field<RichTextBox>(anEditor, "myTextBox");
                aText.Text = "APERTURE LIST\nD10 CIRCLE";
                aText.SelectionStart = aText.GetFirstCharIndexFromLine(1);
                typeof(Control).GetMethod("OnMouseClick", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(aText, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });
                var aCircle = field<ToolStripItem>(anEditor, "myCircleBtn");
                Assert.True(aCircle.Enabled);

                field<ToolStripItem>(anEditor, "myRequiredBtn").PerformClick();
                Assert.Equal("D10 CIRCLE", anEditor.RequiredString);
                Assert.False(aCircle.Enabled);

                anEditor.RequiredString = null;
                Assert.True(aCircle.Enabled);
            }
        }

        /// <summary>
        /// An argument and a description marked on the same text, both undone: the undo finds no entry left for the
        /// argument, and a description marked afterwards on other text of the line is taken as a new mark.
        /// </summary>
        [Fact]
        public void ADescriptionIsMarkedAfterUndoingAnArgumentAndADescriptionOnTheSameText()
        {
            using (Form aForm = new Form())
            {
                var anEditor = new GALDELIO.CPro2DBase.ATE.Controls.ApertureToolListEditor();
                aForm.Controls.Add(anEditor);
                aForm.Show();
                var aText = field<RichTextBox>(anEditor, "myTextBox");
                aText.Text = "APERTURE LIST\nD10 CIRCLE 0.25";
                int aLine = aText.SelectionStart = aText.GetFirstCharIndexFromLine(1);
                typeof(Control).GetMethod("OnMouseClick", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(aText, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });
                field<ToolStripItem>(anEditor, "myCircleBtn").PerformClick();
                var aMarks = field<System.Collections.IList>(anEditor, "myMarkedObjs");
                // Mono reports a selection made at once with its old length, so it is made twice as a drag ends
                Action<int, int> select = (theStart, theLength) => { aText.Select(aLine + theStart, theLength); aText.Select(aLine + theStart, theLength); };
                Action<string> click = theName => { var aButton = field<ToolStripItem>(anEditor, theName); Assert.True(aButton.Enabled, theName); aButton.PerformClick(); };

                select(11, 4);
                click("myAArgumentBtn");
                click("myTextBtn");
                click("myUndoBtn");
                click("myUndoBtn");
                select(4, 6);
                click("myTextBtn");
                Assert.Equal(2, aMarks.Count);
            }
        }
    }
}
