using System.IO;
using GALDELIO.Core.OCC.Common;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Tests.CoreUI;
using Xunit;

namespace GALDELIO.Tests.CPro2DBaseUI
{
    public class ImportPreviewTests
    {
        [Fact]
        public void TheImportDialogRecognisesGerberAndExcellonFilesAndRefusesAFileOfNoKnownFormat()
        {
            string aDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(aDir);
            try
            {
                string aGerber = Path.Combine(aDir, "top.gbr"), aDrill = Path.Combine(aDir, "holes.drl"), aText = Path.Combine(aDir, "notes.txt");
                File.WriteAllText(aGerber, "%FSLAX24Y24*%\n%MOIN*%\n%ADD10C,0.010*%\nD10*\nX0Y0D02*\nX1000Y0D01*\nM02*\n");
                File.WriteAllText(aDrill, "M48\nINCH\nT1C0.035\n%\nT1\nX01Y01\nM30\n");
                File.WriteAllText(aText, "no production data\n");
                using (var aDocument = new OccDocument())
                using (var aForm = new FormImport())
                {
                    new Shell(aDocument);
                    // the 2D base layer's settings, as its logic controller registers them
                    foreach (Parameter2DBase aParameter in System.Enum.GetValues(typeof(Parameter2DBase)))
                        GALDELIO.Core.UI.UILogicController.PreferencesController.RegisterParameter((int)aParameter, aParameter.ToString(), aParameter.ToString(), GALDELIO.Core.UI.Common.ParameterScope.Global);
                    var aController = new ImportPreviewController(aForm);
                    aController.Initialize(0);

                    var aLoaded = aController.LoadFiles(new[] { aGerber, aDrill, aText });

                    Assert.Contains(aGerber, aLoaded);
                    Assert.Contains(aDrill, aLoaded);
                    Assert.DoesNotContain(aText, aLoaded);
                    Assert.True(new FileDescriptor(aGerber, aForm.GetFileFormat(aGerber)).IsGerber);
                    Assert.True(new FileDescriptor(aDrill, aForm.GetFileFormat(aDrill)).IsExcellon);
                }
            }
            finally
            {
                Directory.Delete(aDir, true);
            }
        }
    }
}
