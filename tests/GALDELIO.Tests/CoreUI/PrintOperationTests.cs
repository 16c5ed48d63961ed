using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.View3D;
using Xunit;

namespace GALDELIO.Tests.CoreUI
{
    public class PrintOperationTests
    {
        [Fact]
        public void TheViewIsWrittenToTheImageFileChosenInTheSaveDialog()
        {
            string aFile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".png");
            using (var aDocument = new OccDocument())
            {
                new Shell(aDocument);
                var aView = new ViewController(new ViewPort2D(), ViewType.View2D);
                aView.CreateContexts(false, false);
                UILogicController.DisplayController.InstallDisplayView(aView);
                // The save dialog (with the view and area to export) is answered with the file name as a user types it and confirms.
                var aTimer = new Timer { Interval = 200 };
                aTimer.Tick += (s, e) =>
                {
                    Form aForm = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                    if (aForm == null) return;
                    aTimer.Stop();
                    aForm.Controls.Find("myFileName", true).Single().Text = aFile;
                    aForm.AcceptButton.PerformClick();
                };
                aTimer.Start();
                UILogicController.OperationStack.StartOperation((int)OperationID.ExportToImage);
                aTimer.Dispose();
                Assert.True(File.Exists(aFile));
                using (var anImage = Image.FromFile(aFile))
                    Assert.True(anImage.Width > 0);
                File.Delete(aFile);
            }
        }
    
        [Fact]
        public void ThePreviewShowsThePageExportedFromTheView()
        {
            using (var aDocument = new OccDocument())
            {
                new Shell(aDocument);
                var aView = new ViewController(new ViewPort2D(), ViewType.View2D);
                aView.CreateContexts(false, false);
                UILogicController.DisplayController.InstallDisplayView(aView);
                string aPage = null;
                var aTimer = new Timer { Interval = 200 };
                aTimer.Tick += (s, e) =>
                {
                    var aForm = Application.OpenForms.OfType<GALDELIO.Core.UI.Print.FormPrintPreview>().FirstOrDefault(f => f.Visible);
                    if (aForm == null) return;
                    aTimer.Stop();
                    aPage = aForm.Document.FileToPrint;
                    Assert.True(new FileInfo(aPage).Length > 0);
                    aForm.Close();
                };
                aTimer.Start();
                UILogicController.OperationStack.StartOperation((int)OperationID.PrintPreview);
                aTimer.Dispose();
                Assert.NotNull(aPage);
                Assert.False(File.Exists(aPage));
            }
        }
    }
}
