using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GALDELIO.Core.OCC.Common;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Tests.CoreUI;
using Xunit;

namespace GALDELIO.Tests.CPro2DBaseUI
{
    public class ImportPreviewTests
    {
        private static ImportPreviewController open(OccDocument theDocument, FormImport theForm)
        {
            new Shell(theDocument);
            // the core's and the 2D base layer's settings, as their logic controllers register them
            var aPreferences = GALDELIO.Core.UI.UILogicController.PreferencesController;
            foreach (GALDELIO.Core.UI.UILogicController.Parameter aParameter in System.Enum.GetValues(typeof(GALDELIO.Core.UI.UILogicController.Parameter)))
                aPreferences.RegisterParameter((int)aParameter, aParameter.ToString(), aParameter.ToString(), GALDELIO.Core.UI.Common.ParameterScope.Global);
            foreach (Parameter2DBase aParameter in System.Enum.GetValues(typeof(Parameter2DBase)))
                aPreferences.RegisterParameter((int)aParameter, aParameter.ToString(), aParameter.ToString(), GALDELIO.Core.UI.Common.ParameterScope.Global);
            var aController = new ImportPreviewController(theForm);
            aController.Initialize(0);
            return aController;
        }

        // A Gerber file of one 10 mil line.
        private const string OneLineGerber = "%FSLAX24Y24*%\n%MOIN*%\n%ADD10C,0.010*%\nD10*\nX0Y0D02*\nX1000Y0D01*\nM02*\n";

        // Runs the body on a new, empty temporary folder and deletes the folder afterwards.
        private static void inNewDirectory(System.Action<string> theBody)
        {
            string aDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(aDir);
            try
            {
                theBody(aDir);
            }
            finally
            {
                Directory.Delete(aDir, true);
            }
        }

        [Fact]
        public void TheRunAteButtonOpensTheTemplateEditorOnTheUsersApertureTemplateFile()
        {
            using (var aDocument = new OccDocument())
            using (var aForm = new FormImport())
            {
                open(aDocument, aForm);
                string aOpened = null;
                var aTimer = new Timer { Interval = 200 };
                // closes the editor (and a box it shows) once it is up
                aTimer.Tick += (s, e) =>
                {
                    foreach (Form aOpen in Application.OpenForms.Cast<Form>().Where(f => f != aForm).ToArray())
                    {
                        var aEditor = aOpen as GALDELIO.CPro2DBase.ATE.FormMain;
                        if (aEditor != null) aOpened = aEditor.DefTemplateFile;
                        aOpen.Close();
                    }
                };
                aTimer.Start();
                Button aRunAte = (Button)typeof(FormImport).GetField("myRunATEBtn", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(aForm);
                typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(aRunAte, new object[] { System.EventArgs.Empty });
                aTimer.Dispose();
                Assert.Equal(ImportAssignmentsController.DefaultApertureTemplatesFile(), aOpened);
            }
        }

        [Fact]
        public void TheImportDialogRecognisesGerberAndExcellonFilesAndRefusesAFileOfNoKnownFormat()
        {
            inNewDirectory(aDir =>
            {
                string aGerber = Path.Combine(aDir, "top.gbr"), aDrill = Path.Combine(aDir, "holes.drl"), aText = Path.Combine(aDir, "notes.txt");
                File.WriteAllText(aGerber, OneLineGerber);
                File.WriteAllText(aDrill, "M48\nINCH\nT1C0.035\n%\nT1\nX01Y01\nM30\n");
                File.WriteAllText(aText, "no production data\n");
                using (var aDocument = new OccDocument())
                using (var aForm = new FormImport())
                {
                    var aController = open(aDocument, aForm);
                    var aLoaded = aController.LoadFiles(new[] { aGerber, aDrill, aText });

                    Assert.Contains(aGerber, aLoaded);
                    Assert.Contains(aDrill, aLoaded);
                    Assert.DoesNotContain(aText, aLoaded);
                    Assert.True(new FileDescriptor(aGerber, aForm.GetFileFormat(aGerber)).IsGerber);
                    Assert.True(new FileDescriptor(aDrill, aForm.GetFileFormat(aDrill)).IsExcellon);

                    // importing hands the file to the kernel, which brings its group and layer into the document
                    string aTime;
                    Assert.True(aController.ImportFile(new FileDescriptor(aGerber, aForm.GetFileFormat(aGerber)), out aTime));
                    Assert.Contains(aDocument.GetObjects(GALDELIO.Core.IContracts.ObjectType.GroupObject), anID => aDocument.GetObjectName(anID) == "top.gbr");
                    Assert.NotEmpty(aDocument.GetObjects(GALDELIO.Core.IContracts.ObjectType.LayerObject));
                }
            });
        }

        /// <summary>A file removed from the import list takes only its own data: a listed file whose name begins with the
        /// removed one's keeps its data.</summary>
        [Fact]
        public void RemovingAFileFromTheImportListKeepsAFileWhoseNameBeginsWithIt()
        {
            inNewDirectory(aDir =>
            {
                string aFirst = Path.Combine(aDir, "top.gbr"), aSecond = Path.Combine(aDir, "top.gbr.gbr");
                foreach (string aFile in new[] { aFirst, aSecond })
                    File.WriteAllText(aFile, OneLineGerber);
                using (var aDocument = new OccDocument())
                using (var aForm = new FormImport())
                {
                    var aController = open(aDocument, aForm);
                    Assert.Equal(2, aController.LoadFiles(new[] { aFirst, aSecond }).Count());
                    var aTable = (DataGridView)typeof(FormImport).GetField("myTableView", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(aForm);
                    // the first file's row ticked, and the list's remove button
                    foreach (DataGridViewRow aRow in aTable.Rows)
                        aRow.Cells[1].Value = aFirst.Equals(aRow.Cells[2].Value);
                    Button aRemove = (Button)typeof(FormImport).GetField("myRemoveBtn", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(aForm);
                    typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(aRemove, new object[] { System.EventArgs.Empty });

                    var aData = (System.Collections.IDictionary)typeof(ImportPreviewController).GetField("myData", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(aController);
                    Assert.Contains(aData.Keys.Cast<string>(), k => k.StartsWith(aSecond));
                }
            });
        }

        /// <summary>The import's tool conversion table: a format stored into a new table file is stored there alone, and the
        /// table read before gets none of it.</summary>
        [Fact]
        public void AFormatStoredIntoANewToolConversionTableIsStoredThereAlone()
        {
            inNewDirectory(aDir =>
            {
                string aOld = Path.Combine(aDir, "old.xml"), aNew = Path.Combine(aDir, "new.xml");
                File.WriteAllText(aOld, "<Format n=\"Gerber\"><ToolData OrigTool=\"D10\" ConvTool=\"End mill 1.0 mm\" /></Format>");
                Assert.NotNull(ImportedToolConverter.ReadConversionTable(aOld, "Gerber"));
                Assert.True(ImportedToolConverter.WriteConversionTable(aNew, "Excellon", new System.Collections.Generic.Dictionary<string, string> { { "T1", "Drill 0.8 mm" } }));
                Assert.Null(ImportedToolConverter.ReadConversionTable(aOld, "Excellon"));
                Assert.Null(ImportedToolConverter.ReadConversionTable(aNew, "Gerber"));
            });
        }

        [Fact]
        public void TheImportDialogListsAFilesApertureWithItsNameRotationAndSizes()
        {
            using (var aForm = new FormImport())
            {
                var aAperture = new GALDELIO.CPro2DBase.OCC.Algo.ApertureDescriptorObject(1, "D10", GALDELIO.CPro2DBase.OCC.Algo.ApertureType.RECTANGLE,
                    GALDELIO.CPro2DBase.OCC.Algo.ApertureMode.FLASH, false, 90.0, new System.Collections.Generic.List<double> { 2.0, 1.0 }, 1, null);
                aForm.DisplayApertures(new[] { aAperture });

                var aTable = (DataGridView)typeof(FormImport).GetField("myApertureTable", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(aForm);
                DataGridViewRow aRow = aTable.Rows[0];
                Assert.Equal("D10", aRow.Cells["myApertureNameColumn"].Value);
                Assert.Equal(GALDELIO.Core.Utility.NumberProvider.DoubleToString(90.0, GALDELIO.Core.Utility.MeasureType.Angle), aRow.Cells["myApertureRotateColumn"].Value);
                Assert.Equal(GALDELIO.Core.Utility.NumberProvider.DoubleToString(2.0, GALDELIO.Core.Utility.MeasureType.Length), aRow.Cells["myApertureDataColumn1"].Value);
                Assert.Equal(GALDELIO.Core.Utility.NumberProvider.DoubleToString(1.0, GALDELIO.Core.Utility.MeasureType.Length), aRow.Cells["myApertureDataColumn2"].Value);
                Assert.Equal(string.Empty, aRow.Cells["myApertureDataColumn3"].Value);
            }
        }

        /// <summary>A listed aperture is shown with its type's name and opens its page, and a change made there keeps that type.</summary>
        [Fact]
        public void AListedApertureOpensItsPageAndAChangeThereKeepsItsType()
        {
            using (var aForm = new FormImport())
            {
                var aAperture = new GALDELIO.CPro2DBase.OCC.Algo.ApertureDescriptorObject(1, "D10", GALDELIO.CPro2DBase.OCC.Algo.ApertureType.RECTANGLE,
                    GALDELIO.CPro2DBase.OCC.Algo.ApertureMode.FLASH, false, 90.0, new System.Collections.Generic.List<double> { 2.0, 1.0 }, 1, null);
                aForm.DisplayApertures(new[] { aAperture });

                var aTabs = (TabControl)typeof(FormImport).GetField("myParameterTabs", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(aForm);
                var aPage = (ApertureDefinitionPanel)typeof(FormImport).GetField("myAperturePage", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(aForm);
                Assert.Contains(aPage, aTabs.TabPages.Cast<TabPage>());
                Assert.Equal(90.0, aPage.Value.Rotate);

                // the page reports a change of its value
                typeof(FormImport).GetMethod("onApertureChanged", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(aForm, new object[] { aPage, System.EventArgs.Empty });
                Assert.Equal(GALDELIO.CPro2DBase.OCC.Algo.ApertureType.RECTANGLE, aAperture.Type);
                Assert.Equal(new[] { 2.0, 1.0 }, aAperture.Dimension);
            }
        }

        /// <summary>The layer asked for a loaded file is chosen in that file's layer cell.</summary>
        [Fact]
        public void TheCurrentLayerIsChosenInTheFilesLayerCell()
        {
            inNewDirectory(aDir =>
            {
                string aGerber = Path.Combine(aDir, "top.gbr");
                File.WriteAllText(aGerber, OneLineGerber);
                using (var aDocument = new OccDocument())
                using (var aForm = new FormImport())
                {
                    var aController = open(aDocument, aForm);
                    Assert.Contains(aGerber, aController.LoadFiles(new[] { aGerber }));
                    aForm.CurrentFile = aGerber;
                    aForm.DisplayFileLayers(aGerber, new[] { "Top", "Bottom" }, "Top", false, true, false);
                    // shown, as the import shows it
                    aForm.Show();

                    aForm.CurrentLayer = "Bottom";
                    var aTable = (DataGridView)typeof(FormImport).GetField("myTableView", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(aForm);
                    Assert.Equal("Bottom", aTable.Rows.Cast<DataGridViewRow>().Single(r => aGerber.Equals(r.Cells[2].Value)).Cells[6].Value);
                }
            });
        }

        [Fact]
        public void TheToolConversionTableKeepsEveryFormatWrittenToIt()
        {
            string aFile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            try
            {
                Assert.True(ImportedToolConverter.WriteConversionTable(aFile, "Gerber", new System.Collections.Generic.Dictionary<string, string> { { "D10", "T1" } }));
                Assert.True(ImportedToolConverter.WriteConversionTable(aFile, "Excellon", new System.Collections.Generic.Dictionary<string, string> { { "T1", "T2" } }));
                Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(File.ReadAllText(aFile), "<Format ").Count);
            }
            finally
            {
                File.Delete(aFile);
            }
        }
    }
}
