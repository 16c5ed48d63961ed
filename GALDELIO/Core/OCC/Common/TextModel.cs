/*
 * Maps the integer codes stored for text (charsets, mirror, mode, alignment, font flags) to what
 * Windows and the UI use. The charset, code-page, mirror and mode lookups each fill a shared
 * static dictionary on their first call and reuse it after that, so translated labels are fixed at
 * first use. Three ConvertFontFlags overloads move font style between a bit mask (bold 1,
 * underline 2, italic 4, strike-out 8) and FontStyle or booleans, and FontParameters stores that
 * same mask. GetDeviceFont builds a GDI font from a managed Font and reads it back through a
 * window's device context.
 */
using System;
using System.Collections.Generic;
using System.Text;
using GALDELIO.Core.Utility;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace GALDELIO.Core.OCC.Common
{
    public partial class TextModel : BaseModel
    {
        #region Constructor/Destructor

        public TextModel(OccDocument theDocument)
            : base(theDocument)
        {
        }

        #endregion

        #region Text parameters
        /// <summary>
        /// No mirroring
        /// </summary>
        public static int NO_MIRROR = 0;
        /// <summary>
        /// Left-right mirroring
        /// </summary>
        public static int MIRROR_Y = 1;
        /// <summary>
        /// Top-bottom mirroring
        /// </summary>
        public static int MIRROR_X = 2;

        /// <summary>
        /// MODE_UNDEFINED gets no label in FillModeStrings, so GetModeString(0) returns null.
        /// </summary>
        public static int MODE_UNDEFINED = 0;
        public static int MODE_FILLED = 2;
        public static int MODE_OUTLINE = 1;

        /// <summary>
        /// Alignments run row by row from 1 to 9: value = row * 3 + column + 1, with rows top,
        /// middle, bottom and columns left, center, right. For example, middle-right is 1 * 3 + 2 +
        /// 1 = 6. These are const, unlike the mirror and mode fields above.
        /// </summary>
        public const int ALIGN_TOP_LEFT = 1;
        public const int ALIGN_TOP_CENTER = 2;
        public const int ALIGN_TOP_RIGHT = 3;
        public const int ALIGN_MIDDLE_LEFT = 4;
        public const int ALIGN_MIDDLE_CENTER = 5;
        public const int ALIGN_MIDDLE_RIGHT = 6;
        public const int ALIGN_BOTTOM_LEFT = 7;
        public const int ALIGN_BOTTOM_CENTER = 8;
        public const int ALIGN_BOTTOM_RIGHT = 9;


        /// <summary>
        /// Returns 0 when the name is not a key of myFontFamilies after FillInstalledFonts has run,
        /// and GetDeviceFont passes that 0 straight to CreateFontW as the family.
        /// </summary>
        public static int GetFontFamily(string theFontName)
        {
            FillInstalledFonts();
            if (myFontFamilies.ContainsKey(theFontName))
            {
                return myFontFamilies[theFontName];
            }
            return 0;
        }

        /// <summary>
        /// Returns the translated label for a GDI charset id, or null for an id not among the
        /// nineteen filled in FillEncodings.
        /// </summary>
        public static string GetEncodingString(int theValue)
        {
            FillEncodings();
            if (myEncodings.ContainsKey(theValue))
            {
                return myEncodings[theValue];
            }
            return null;
        }

        /// <summary>
        /// The labels are copied in dictionary enumeration order, and the array carries no charset
        /// ids, so a caller needs GetEncodingString to pair a label with its id.
        /// </summary>
        public static string[] GetEncodingStrings()
        {
            string[] strs = null;
            FillEncodings();
            strs = new string[myEncodings.Count];
            myEncodings.Values.CopyTo(strs, 0);
            return strs;
        }

        /// <summary>
        /// Returns 0 both for an unknown charset and for DEFAULT, SYMBOL and OEM, so a 0 result
        /// can't tell those cases apart. The call to FillEncodings matters because myCodePages is
        /// only ever built there.
        /// </summary>
        public static int GetCodePage(int theCharset)
        {
            FillEncodings();
            if (myCodePages.ContainsKey(theCharset))
            {
                return myCodePages[theCharset];
            }
            return 0;
        }


        /// <summary>
        /// Keys are the current values of NO_MIRROR, MIRROR_X and MIRROR_Y. Because those are
        /// assignable statics, the keys are taken when the first lookup fills the table.
        /// </summary>
        public static string GetMirrorString(int theValue)
        {
            FillMirrorStrings();
            if (myMirrors.ContainsKey(theValue))
            {
                return myMirrors[theValue];
            }
            return null;
        }

        public static string[] GetMirrorStrings()
        {
            string[] strs = null;
            FillMirrorStrings();
            strs = new string[myMirrors.Count];
            myMirrors.Values.CopyTo(strs, 0);
            return strs;
        }

        /// <summary>
        /// Only the filled (2) and outline (1) modes have labels.
        /// </summary>
        public static string GetModeString(int theValue)
        {
            FillModeStrings();
            if (myModes.ContainsKey(theValue))
            {
                return myModes[theValue];
            }
            return null;
        }

        public static string[] GetModeStrings()
        {
            string[] strs = null;
            FillModeStrings();
            strs = new string[myModes.Count];
            myModes.Values.CopyTo(strs, 0);
            return strs;
        }


        /// <summary>
        /// The mask bits differ from FontStyle's own values (Italic 2, Underline 4), so each flag
        /// is tested and set one at a time. For example, flags 6 (underline 2 plus italic 4) give
        /// Italic | Underline, and bits above 8 are ignored.
        /// </summary>
        public static FontStyle ConvertFontFlags(int theFontFlags)
        {
            int FBOLD = 1;
            int FITALIC = 4;
            int FUNDERLINE = 2;
            int FSTRIKEOUT = 8;

            FontStyle style = FontStyle.Regular;
            if ((theFontFlags & FBOLD) != 0)
            {
                style |= FontStyle.Bold;
            }

            if ((theFontFlags & FITALIC) != 0)
            {
                style |= FontStyle.Italic;
            }

            if ((theFontFlags & FUNDERLINE) != 0)
            {
                style |= FontStyle.Underline;
            }

            if ((theFontFlags & FSTRIKEOUT) != 0)
            {
                style |= FontStyle.Strikeout;
            }

            return style;
        }

        /// <summary>
        /// Inverse of the overload above, using the same bit layout. For example, Bold | Italic
        /// gives 1 | 4 = 5, and Regular gives 0.
        /// </summary>
        public static int ConvertFontFlags(FontStyle theFontStyle)
        {
            int FBOLD = 1;
            int FITALIC = 4;
            int FUNDERLINE = 2;
            int FSTRIKEOUT = 8;

            int flags;
            flags = 0;
            if ((theFontStyle & FontStyle.Bold) == FontStyle.Bold)
            {
                flags |= FBOLD;
            }

            if ((theFontStyle & FontStyle.Italic) == FontStyle.Italic)
            {
                flags |= FITALIC;
            }

            if ((theFontStyle & FontStyle.Underline) == FontStyle.Underline)
            {
                flags |= FUNDERLINE;
            }

            if ((theFontStyle & FontStyle.Strikeout) == FontStyle.Strikeout)
            {
                flags |= FSTRIKEOUT;
            }

            return flags;
        }

        /// <summary>
        /// Produces the same mask from separate booleans. For example, bold plus strike-out gives 1
        /// | 8 = 9.
        /// </summary>
        public static int ConvertFontFlags(bool isBold, bool isItalic, bool isUnderline, bool isStrikethough)
        {
            int FBOLD = 1;
            int FITALIC = 4;
            int FUNDERLINE = 2;
            int FSTRIKEOUT = 8;


            int flags;
            flags = 0;
            if (isBold)
            {
                flags |= FBOLD;
            }

            if (isItalic)
            {
                flags |= FITALIC;
            }

            if (isUnderline)
            {
                flags |= FUNDERLINE;
            }

            if (isStrikethough)
            {
                flags |= FSTRIKEOUT;
            }

            return flags;
        }

        /// <summary>
        /// Returns a device font adjusted for encoding, height and attributes. The encoding must be defined with Encoding property
        /// </summary>
        /// <param name="theOriginal">Font to convert to device font</param>
        /// <param name="theWindowHandle">Windows handle that the font shall be associated to</param>
        /// <returns>The device font</returns>
        public unsafe static Font GetDeviceFont(Font theOriginal, IntPtr theWindowHandle)
        {
            string fontname;
            IntPtr oldFont;
            IntPtr myFont;
            // Prefers the name the font was requested with, and falls back to the resolved Name
            // when that is null or empty.
            fontname = theOriginal.OriginalFontName;
            if (String.IsNullOrEmpty(fontname))
            {
                fontname = theOriginal.Name;
            }
            // One extra char holds the terminating null that CreateFontW reads from lpszFace.
            char* txt = stackalloc char[fontname.Length + 1];
            // If the name can't be converted into the buffer, the original font is returned before
            // any device context is taken.
            if (Util.ConvertToUni(fontname, fontname.Length + 1, txt) == false)
            {
                return theOriginal;
            }
            int family = TextModel.GetFontFamily(fontname);
            // Converts points by 4/3 and then adds 3. For example, a 12 pt font gives (int)16 + 3
            // = 19.
            int height = (int)(theOriginal.SizeInPoints * 4.0f / 3.0f) + 3;
            Font deviceFont;
            deviceFont = theOriginal;
            IntPtr win = theWindowHandle;
            IntPtr dc = GetDC(win);
            int strikeout;
            if (theOriginal.Strikeout)
            {
                strikeout = 1;
            }
            else
            {
                strikeout = 0;
            }
            int underline;
            if (theOriginal.Underline)
            {
                underline = 1;
            }
            else
            {
                underline = 0;
            }
            int italic;
            if (theOriginal.Italic)
            {
                italic = 1;
            }
            else
            {
                italic = 0;
            }
            int weight;
            if (theOriginal.Bold)
            {
                // GDI weights: 700 for bold, 400 otherwise.
                weight = 700;
            }
            else
            {
                weight = 400;
            }
            // The charset comes from the original font's GdiCharSet, and the family comes from
            // GetFontFamily.
            myFont = CreateFontW(height, 0, 0, 0, weight, (uint)italic, (uint)underline, (uint)strikeout, theOriginal.GdiCharSet,
                4U, 0U, 3U, (uint)family, txt);
            if (myFont != IntPtr.Zero)
            {

                // Font.FromHdc reads whatever font is selected in the DC, so the new font must be
                // selected first.
                oldFont = SelectObject(dc, myFont);

                IntPtr dcptr = dc;
                deviceFont = Font.FromHdc(dcptr);

                // The previous font is restored before DeleteObject, because GDI should not delete
                // an object while it is still selected into a DC.
                SelectObject(dc, oldFont);
                DeleteObject(myFont);

            }
            // The DC is released whether or not CreateFontW succeeded. On failure the original
            // font is returned unchanged.
            ReleaseDC(win, dc);
            return deviceFont;
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Early return makes this a one-time fill: the labels are translated once and kept for the
        /// process. It also builds myCodePages, which GetCodePage depends on.
        /// </summary>
        private static void FillEncodings()
        {
            if (myEncodings != null)
                return;

            // Fill encodings
            myEncodings = new System.Collections.Generic.Dictionary<int, string>();
            myEncodings[ANSI_CHARSET] = TranslationController.tr("IT_CHARSET_ANSI", "GALDELIO.Core.OCC.Common.TextModel");
            myEncodings[DEFAULT_CHARSET] = TranslationController.tr("IT_CHARSET_DEFAULT", "GALDELIO.Core.OCC.Common.TextModel");
            myEncodings[SYMBOL_CHARSET] = TranslationController.tr("IT_CHARSET_SYMBOL", "GALDELIO.Core.OCC.Common.TextModel");
            myEncodings[SHIFTJIS_CHARSET] = TranslationController.tr("IT_CHARSET_SHIFTJIS", "GALDELIO.Core.OCC.Common.TextModel");
            myEncodings[HANGEUL_CHARSET] = TranslationController.tr("IT_CHARSET_HANGEUL", "GALDELIO.Core.OCC.Common.TextModel");
            myEncodings[GB2312_CHARSET] = TranslationController.tr("IT_CHARSET_GB2312", "GALDELIO.Core.OCC.Common.TextModel");
            myEncodings[CHINESEBIG5_CHARSET] = TranslationController.tr("IT_CHARSET_CHINESEBIG5", "GALDELIO.Core.OCC.Common.TextModel");
            myEncodings[OEM_CHARSET] = TranslationController.tr("IT_CHARSET_OEM", "GALDELIO.Core.OCC.Common.TextModel");
            myEncodings[JOHAB_CHARSET] = TranslationController.tr("IT_CHARSET_JOHAB", "GALDELIO.Core.OCC.Common.TextModel");
            myEncodings[HEBREW_CHARSET] = TranslationController.tr("IT_CHARSET_HEBREW", "GALDELIO.Core.OCC.Common.TextModel");
            myEncodings[ARABIC_CHARSET] = TranslationController.tr("IT_CHARSET_ARABIC", "GALDELIO.Core.OCC.Common.TextModel");
            myEncodings[GREEK_CHARSET] = TranslationController.tr("IT_CHARSET_GREEK", "GALDELIO.Core.OCC.Common.TextModel");
            myEncodings[TURKISH_CHARSET] = TranslationController.tr("IT_CHARSET_TURKISH", "GALDELIO.Core.OCC.Common.TextModel");
            myEncodings[VIETNAMESE_CHARSET] = TranslationController.tr("IT_CHARSET_VIETNAMESE", "GALDELIO.Core.OCC.Common.TextModel");
            myEncodings[THAI_CHARSET] = TranslationController.tr("IT_CHARSET_THAI", "GALDELIO.Core.OCC.Common.TextModel");
            myEncodings[EASTEUROPE_CHARSET] = TranslationController.tr("IT_CHARSET_EASTEUROPE", "GALDELIO.Core.OCC.Common.TextModel");
            myEncodings[RUSSIAN_CHARSET] = TranslationController.tr("IT_CHARSET_RUSSIAN", "GALDELIO.Core.OCC.Common.TextModel");
            myEncodings[MAC_CHARSET] = TranslationController.tr("IT_CHARSET_MAC", "GALDELIO.Core.OCC.Common.TextModel");
            myEncodings[BALTIC_CHARSET] = TranslationController.tr("IT_CHARSET_BALTIC", "GALDELIO.Core.OCC.Common.TextModel");
            // Code pages are built only on the same first pass, because the early return above
            // skips this block on every later call.
            if (myCodePages == null)
            {
                myCodePages = new System.Collections.Generic.Dictionary<int, int>();

                myCodePages[ANSI_CHARSET] = 1252;			// Win ANSI-Codepage
                myCodePages[DEFAULT_CHARSET] = 0;			// no codepage needed
                myCodePages[SYMBOL_CHARSET] = 0;			// no codepage needed
                myCodePages[SHIFTJIS_CHARSET] = 932;
                myCodePages[HANGEUL_CHARSET] = 949;		// Kore
                myCodePages[GB2312_CHARSET] = 936;
                myCodePages[CHINESEBIG5_CHARSET] = 950;
                myCodePages[OEM_CHARSET] = 0;				// no codepage needed
                myCodePages[JOHAB_CHARSET] = 1361;		// Kore
                myCodePages[HEBREW_CHARSET] = 1255;
                myCodePages[ARABIC_CHARSET] = 1256;
                myCodePages[GREEK_CHARSET] = 1253;
                myCodePages[TURKISH_CHARSET] = 1254;
                myCodePages[VIETNAMESE_CHARSET] = 1258;
                myCodePages[THAI_CHARSET] = 874;
                myCodePages[EASTEUROPE_CHARSET] = 1250;
                myCodePages[RUSSIAN_CHARSET] = 1251;
                myCodePages[MAC_CHARSET] = 10000;
                myCodePages[BALTIC_CHARSET] = 1257;
            }

        }

        /// <summary>
        /// Builds the label table once, with one entry per mirror value.
        /// </summary>
        private static void FillMirrorStrings()
        {
            if (myMirrors != null)
                return;
            myMirrors = new System.Collections.Generic.Dictionary<int, string>();
            myMirrors[NO_MIRROR] = TranslationController.tr("IT_NO_MIRROR", "GALDELIO.Core.OCC.Common.TextModel");
            myMirrors[MIRROR_X] = TranslationController.tr("IT_MIRROR_X", "GALDELIO.Core.OCC.Common.TextModel");
            myMirrors[MIRROR_Y] = TranslationController.tr("IT_MIRROR_Y", "GALDELIO.Core.OCC.Common.TextModel");
        }

        /// <summary>
        /// Builds the label table once, with labels only for the filled and outline modes.
        /// </summary>
        private static void FillModeStrings()
        {
            if (myModes != null)
                return;
            myModes = new System.Collections.Generic.Dictionary<int, string>();
            myModes[MODE_FILLED] = TranslationController.tr("IT_MODE_FILLED", "GALDELIO.Core.OCC.Common.TextModel");
            myModes[MODE_OUTLINE] = TranslationController.tr("IT_MODE_OUTLINE", "GALDELIO.Core.OCC.Common.TextModel");
        }

        #endregion

        #region Native methods

        /// <summary>
        /// GetDC in GetDeviceFont is always paired with ReleaseDC on the same window handle.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern IntPtr GetDC(IntPtr hWnd);

        [DllImport("user32.dll")]
        private static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        [DllImport("gdi32.dll")]
        private static extern IntPtr SelectObject(IntPtr hdc, IntPtr hgdiobj);

        [DllImport("gdi32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool DeleteObject(IntPtr hObject);

        /// <summary>
        /// CharSet.Unicode selects the wide entry point, so lpszFace must point to a
        /// null-terminated UTF-16 buffer.
        /// </summary>
        [DllImport("gdi32.dll", CharSet = CharSet.Unicode)]
        private static extern unsafe IntPtr CreateFontW(int nHeight, int nWidth, int nEscapement, int nOrientation, int fnWeight,
            uint fdwItalic, uint fdwUnderline, uint fdwStrikeOut, uint fdwCharSet, uint fdwOutputPrecision,
            uint fdwClipPrecision, uint fdwQuality, uint fdwPitchAndFamily, char* lpszFace);

        #endregion

        #region Character sets

        /// <summary>
        /// Windows GDI character-set identifiers, of the same kind as Font.GdiCharSet. They serve
        /// as keys of both myEncodings and myCodePages.
        /// </summary>
        private const int ANSI_CHARSET = 0;
        private const int DEFAULT_CHARSET = 1;
        private const int SYMBOL_CHARSET = 2;
        private const int SHIFTJIS_CHARSET = 128;
        private const int HANGEUL_CHARSET = 129;
        private const int GB2312_CHARSET = 134;
        private const int CHINESEBIG5_CHARSET = 136;
        private const int OEM_CHARSET = 255;
        private const int JOHAB_CHARSET = 130;
        private const int HEBREW_CHARSET = 177;
        private const int ARABIC_CHARSET = 178;
        private const int GREEK_CHARSET = 161;
        private const int TURKISH_CHARSET = 162;
        private const int VIETNAMESE_CHARSET = 163;
        private const int THAI_CHARSET = 222;
        private const int EASTEUROPE_CHARSET = 238;
        private const int RUSSIAN_CHARSET = 204;
        private const int MAC_CHARSET = 77;
        private const int BALTIC_CHARSET = 186;

        #endregion

        #region Private memebers

        /// <summary>
        /// All five tables are shared by every instance and stay null until their Fill method first
        /// runs.
        /// </summary>
        private static Dictionary<int, string> myModes;
        /// <summary>
        /// Keyed by font name, and read by GetFontFamily only after FillInstalledFonts has run.
        /// </summary>
        private static Dictionary<string, int> myFontFamilies;
        private static Dictionary<int, string> myEncodings;
        private static Dictionary<int, int> myCodePages;
        private static Dictionary<int, string> myMirrors;

        #endregion
    }

    /// <summary>
    /// This class contains the characteristic paramenters of a font. They define the design and the size of the font to be used for text rendering.
    /// </summary>
    public class FontParameters
    {
        #region Constructor/Destructor

        /// <summary>
        /// Defaults: no style flags, size 10, charset 1 (the DEFAULT_CHARSET value in TextModel),
        /// filled, no mirror, angle 0, bottom-left alignment (7).
        /// </summary>
        public FontParameters(string theFontName)
        {
            myFontName = theFontName;
            myFontFlags = 0;
            mySize = 10.0;
            myCharSpacing = 0.1;
            myLineSpacing = 2.5;
            myEncoding = 1;
            myFillArea = true;
            myMirror = TextModel.NO_MIRROR;
            myAngle = 0.0;
            myAlignment = TextModel.ALIGN_BOTTOM_LEFT;
        }
        #endregion

        #region Public properties

        /// <summary>
        /// Font name.
        /// </summary>
        public string FontName
        {
            get { return myFontName; }
            set { myFontName = value; }
        }

        /// <summary>
        /// Font family. How the font is organized within the font data base.
        /// </summary>
        public int FontFamily
        {
            // Looked up on each read, so it follows the current FontName and is 0 for a name not
            // found.
            get { return TextModel.GetFontFamily(myFontName); }
        }

        /// <summary>
        /// Character encoding used for the font.
        /// </summary>
        public int Encoding
        {
            get { return myEncoding; }
            set { myEncoding = value; }
        }

        /// <summary>
        /// Checks whether the font is bold (boldness is applied).
        /// </summary>
        public bool IsBold
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                int FBOLD = 1;
                // Each Is* getter tests one bit of the same mask that ConvertFontFlags uses.
                return (myFontFlags & FBOLD) != 0 ? true : false;
            }
        }

        /// <summary>
        /// Checks whether the font is drafted italic.
        /// </summary>
        public bool IsItalic
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                int FITALIC = 4;
                return (myFontFlags & FITALIC) != 0 ? true : false;
            }
        }

        /// <summary>
        /// Checks whether the font is underlined
        /// </summary>
        public bool IsUnderline
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                int FUNDERLINE = 2;
                return (myFontFlags & FUNDERLINE) != 0 ? true : false;
            }
        }

        /// <summary>
        /// Checks whether the font is strike-through.
        /// </summary>
        public bool IsStrikethrough
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                int FSTRIKEOUT = 8;
                return ((myFontFlags & FSTRIKEOUT)) != 0 ? true : false;
            }
        }

        /// <summary>
        /// Bit flags to make the font be bold, italic, underlined and/or strike-through.
        /// </summary>
        public int FontFlags
        {
            // Raw mask with no range check. Any bits other than 1, 2, 4 and 8 are kept here but
            // ignored by the Is* getters and Style.
            get { return myFontFlags; }
            set { myFontFlags = value; }
        }

        /// <summary>
        /// Size of the font character in per cent of the font size
        /// </summary>
        public double Size
        {
            get { return mySize; }
            set { mySize = value; }
        }

        /// <summary>
        /// Character spacing.
        /// </summary>
        public double CharSpacing
        {
            get { return myCharSpacing; }
            set { myCharSpacing = value; }
        }

        /// <summary>
        /// Line spacing.
        /// </summary>
        public double LineSpacing
        {
            get { return myLineSpacing; }
            set { myLineSpacing = value; }
        }

        /// <summary>
        /// Text alignment.
        /// </summary>
        public int Alignment
        {
            get { return myAlignment; }
            set { myAlignment = value; }
        }

        /// <summary>
        /// Mirroring of the text.
        /// </summary>
        public int Mirror
        {
            get { return myMirror; }
            set { myMirror = value; }
        }

        /// <summary>
        /// Rotation angle of the text.
        /// </summary>
        public double Angle
        {
            get { return myAngle; }
            set { myAngle = value; }
        }

        /// <summary>
        /// Filling the font characters.
        /// </summary>
        public bool FillArea
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return myFillArea; }
            [param: MarshalAs(UnmanagedType.U1)]
            set { myFillArea = value; }
        }

        #endregion

        #region Private memebers

        private string myFontName;
        private bool myFillArea;
        private int myEncoding;

        private int myFontFlags;
        private double mySize;
        private double myCharSpacing;
        private double myLineSpacing;
        private int myAlignment;
        private int myMirror;
        private double myAngle;

        #endregion

        /// <summary>
        /// The encoding under the name the text editor (029) gives it.
        /// </summary>
        public int Charset
        {
            // An alias: reads and writes go to myEncoding through Encoding.
            get { return Encoding; }
            set { Encoding = value; }
        }

        /// <summary>
        /// The font flags as a drawing font style (bold 1, underline 2, italic 4, strike-through 8).
        /// </summary>
        public FontStyle Style
        {
            get
            {
                // Builds the FontStyle from the four Is* bits, so the result is Regular when none
                // is set.
                return (IsBold ? FontStyle.Bold : FontStyle.Regular) | (IsItalic ? FontStyle.Italic : FontStyle.Regular)
                    | (IsUnderline ? FontStyle.Underline : FontStyle.Regular) | (IsStrikethrough ? FontStyle.Strikeout : FontStyle.Regular);
            }
            set
            {
                // Replaces the whole mask, so bits outside 1, 2, 4 and 8 are dropped. For example,
                // FontStyle.Underline gives 2, and IsUnderline then reads true.
                myFontFlags = ((value & FontStyle.Bold) != 0 ? 1 : 0) | ((value & FontStyle.Underline) != 0 ? 2 : 0)
                    | ((value & FontStyle.Italic) != 0 ? 4 : 0) | ((value & FontStyle.Strikeout) != 0 ? 8 : 0);
            }
        }
    }
}
