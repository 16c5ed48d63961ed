using System.IO;
using System.Linq;
using GALDELIO.CPro2DBase.ATE;
using GALDELIO.CPro2DBase.ATE.Core;
using Xunit;

namespace GALDELIO.Tests.ATE
{
    /// <summary>
    /// An aperture template saved to its file, loaded back, and matched against an aperture list.
    /// </summary>
    public class TemplateDocumentTests
    {
        [Fact]
        public void SavedTemplateLoadsBackAndMatchesTheApertureLines()
        {
            string aDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(aDir);
            try
            {
                TemplateObject aTemplate = new TemplateObject("Tools");
                aTemplate.Parameters.Configuration = Config.Gerber;
                aTemplate.Parameters.Digits = new[] { 3, 4 };
                TemplateObject.TemplateApertureFormat aFormat = new TemplateObject.TemplateApertureFormat();
                aFormat.FlashType = ApertureType.Rectangle;
                aFormat.SetValue("\"D" + LocalizableStrings.D_CODE_FORMAT + LocalizableStrings.WORD_SEPARATOR + "RECT" + LocalizableStrings.WORD_SEPARATOR + LocalizableStrings.A_FORMAT + "[x]" + LocalizableStrings.B_FORMAT + "\"");
                aTemplate.Formats.Add(aFormat);

                Document aDocument = new Document();
                aDocument.New();
                aDocument.SetTemplates(new[] { aTemplate }.ToList());
                string aFile = Path.Combine(aDir, "t.xpf");
                Assert.True(aDocument.SaveAs(aFile));
                Assert.True(aDocument.IsSaved());

                Document aLoaded = new Document();
                Assert.True(aLoaded.Load(aFile));
                TemplateObject aBack = aLoaded.GetTemplates()[0];
                Assert.Equal(Config.Gerber, aLoaded.GetTemplateParameters("Tools").Configuration);
                Assert.Equal(new[] { 3, 4 }, aBack.Parameters.Digits);
                Assert.Equal(ApertureType.Rectangle, aBack.Formats[0].FlashType);

                string aList = Path.Combine(aDir, "apertures.txt");
                File.WriteAllLines(aList, new[] { "APERTURE LIST", "D10 RECT 0.5x1.2", "D11 ROUND 0.3", "D12 RECT 2x3" });
                Assert.Equal(new[] { 1, 3 }, aLoaded.FindMatched(aBack, aList));

                Assert.False(new Document().Load(aList));
            }
            finally
            {
                Directory.Delete(aDir, true);
            }
        }
    }
}
