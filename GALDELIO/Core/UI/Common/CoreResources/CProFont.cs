using System.Drawing;

namespace GALDELIO.Core.UI.Common.CoreResources
{
    /// <summary>Fonts of the kit.</summary>
    public static class CProFont
    {
        /// <summary>The font in the kit's font family, keeping size and style.</summary>
        public static Font ConvertFont(Font theFont) { return new Font(SystemFonts.MessageBoxFont.FontFamily, theFont.Size, theFont.Style); }
    }
}
