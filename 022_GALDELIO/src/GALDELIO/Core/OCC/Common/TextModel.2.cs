namespace GALDELIO.Core.OCC.Common
{
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Text;

    public partial class TextModel
    {
        /// <summary>
        /// Fills the installed font families once. The font collection gives no pitch and family,
        /// so each family has the default value 0 (DEFAULT_PITCH, FF_DONTCARE).
        /// </summary>
        private static void FillInstalledFonts()
        {
            if (myFontFamilies != null)
                return;

            myFontFamilies = new Dictionary<string, int>();
            using (var fonts = new InstalledFontCollection())
            {
                foreach (FontFamily family in fonts.Families)
                {
                    myFontFamilies[family.Name] = 0;
                }
            }
        }
    }
}
