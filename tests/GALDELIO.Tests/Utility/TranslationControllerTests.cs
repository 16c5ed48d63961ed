using System.IO;
using GALDELIO.Core.Utility;
using Xunit;

namespace GALDELIO.Tests.Utility
{
    public class TranslationControllerTests
    {
        [Fact]
        public void KeysAreLookedUpInTheirContextThenInTheSharedOne()
        {
            string aDir = Path.Combine(Path.GetTempPath(), "galdelio-lang-" + Path.GetRandomFileName());
            Directory.CreateDirectory(aDir);
            File.WriteAllText(Path.Combine(aDir, "Test-uilocal.xml"),
                "<translations>\n" +
                " <context name=\"System.String\">\n  <translate key=\"Open\"><message>Öffnen</message></translate>\n </context>\n" +
                " <context name=\"all\">\n  <translate key=\"Close\"><message>Schließen</message></translate>\n </context>\n" +
                "</translations>\n");

            TranslationController.GetCultureFilesMap(aDir);
            TranslationController.InitTranslation(TranslationController.DefaultCultureInfo.NativeName);
            // the program's start may have scanned its own language folder first: the file is added by name
            TranslationController.AddTranslation("Test");

            Assert.Equal("Öffnen", TranslationController.tr("&Open", typeof(string)));
            Assert.Equal("Schließen", TranslationController.tr("Close", typeof(string)));
            Assert.Equal("Schließen", TranslationController.tr("Close"));
            string aMissing = TranslationController.tr("Nowhere", "System.String");
            Assert.False(TranslationController.IsTranslated("Nowhere", aMissing));
            Assert.Contains("Nowhere", aMissing);
            Assert.Equal("Open 2 of 3", TranslationController.format("Open {0} of {1}", "System.String", 2, 3).Replace("#!#", ""));

            // a current language whose files were never loaded shows the keys untranslated
            string aLoaded = TranslationController.GetCurentLanguage();
            TranslationController.SetCurentLanguage("Klingon");
            try
            {
                Assert.False(TranslationController.IsTranslated("Close", TranslationController.tr("Close")));
            }
            finally
            {
                TranslationController.SetCurentLanguage(aLoaded);
            }
        }
    }
}
