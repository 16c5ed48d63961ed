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

        private const string KeyText = "Text";
        private const string KeyFont = "Font";
        private const string KeySize = "Size";
        private const string KeyX = "X";
        private const string KeyY = "Y";

        /// <summary>
        /// Creates a text object at a position.
        /// </summary>
        /// <returns>ID of the text, InvalidID without a valid document.</returns>
        public int CreateTextObject(string theText, FontParameters theFont, double theX, double theY)
        {
            if (!checkModelValidity() || theFont == null)
            {
                return InvalidID;
            }
            int id = Document.CreateObject(GALDELIO.Core.IContracts.ObjectType.TextObject, theText);
            UpdateTextObject(id, theText, theFont);
            SetTextPosition(id, theX, theY);
            return id;
        }

        /// <summary>
        /// Sets the text and font of a text object.
        /// </summary>
        public bool UpdateTextObject(int theObjectID, string theText, FontParameters theFont)
        {
            GALDELIO.Core.OCC.UnmanagedCommon.NativeObject text = getObject(theObjectID, GALDELIO.Core.IContracts.ObjectType.TextObject);
            if (text == null || theFont == null)
            {
                return false;
            }
            setValue(text, KeyText, theText);
            setValue(text, KeyFont, theFont.FontName);
            setValue(text, KeySize, theFont.Size);
            return true;
        }

        /// <summary>
        /// Moves a text object.
        /// </summary>
        public bool SetTextPosition(int theObjectID, double theX, double theY)
        {
            GALDELIO.Core.OCC.UnmanagedCommon.NativeObject text = getObject(theObjectID, GALDELIO.Core.IContracts.ObjectType.TextObject);
            if (text == null)
            {
                return false;
            }
            setValue(text, KeyX, theX);
            setValue(text, KeyY, theY);
            return true;
        }

        public string GetTextString(int theObjectID)
        {
            string value;
            GALDELIO.Core.OCC.UnmanagedCommon.NativeObject text = getObject(theObjectID, GALDELIO.Core.IContracts.ObjectType.TextObject);
            return text != null && text.Values.TryGetValue(KeyText, out value) ? value : string.Empty;
        }

        public FontParameters GetFontParameters(int theObjectID)
        {
            string name, size;
            GALDELIO.Core.OCC.UnmanagedCommon.NativeObject text = getObject(theObjectID, GALDELIO.Core.IContracts.ObjectType.TextObject);
            if (text == null || !text.Values.TryGetValue(KeyFont, out name))
            {
                return null;
            }
            FontParameters font = new FontParameters(name);
            if (text.Values.TryGetValue(KeySize, out size))
            {
                font.Size = double.Parse(size, System.Globalization.CultureInfo.InvariantCulture);
            }
            return font;
        }

        public bool GetTextPosition(int theObjectID, out double theX, out double theY)
        {
            string x, y;
            GALDELIO.Core.OCC.UnmanagedCommon.NativeObject text = getObject(theObjectID, GALDELIO.Core.IContracts.ObjectType.TextObject);
            theX = theY = 0.0;
            if (text == null || !text.Values.TryGetValue(KeyX, out x) || !text.Values.TryGetValue(KeyY, out y))
            {
                return false;
            }
            theX = double.Parse(x, System.Globalization.CultureInfo.InvariantCulture);
            theY = double.Parse(y, System.Globalization.CultureInfo.InvariantCulture);
            return true;
        }

        /// <summary>
        /// Measures a text in a font; the box starts at the origin.
        /// </summary>
        public bool ComputeTextMetrics(string theText, FontParameters theFont, out double theWidth, out double theHeight, out GALDELIO.Core.Utility.Maths.Rect2D theBox)
        {
            theWidth = theHeight = 0.0;
            theBox = null;
            if (string.IsNullOrEmpty(theText) || theFont == null || theFont.Size <= 0.0)
            {
                return false;
            }
            using (Bitmap bitmap = new Bitmap(1, 1))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            using (Font font = new Font(theFont.FontName, (float)theFont.Size, GraphicsUnit.Pixel))
            {
                SizeF size = graphics.MeasureString(theText, font);
                theWidth = size.Width;
                theHeight = size.Height;
            }
            theBox = new GALDELIO.Core.Utility.Maths.Rect2D(0.0, theWidth, 0.0, theHeight);
            return true;
        }
    }
}
