using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;

namespace GALDELIO.Core.UI.Common.CoreResources
{
    /// <summary>Colours and fonts of the themes, and the places and sizes of the forms kept between runs.</summary>
    public static class CProStyleManager
    {
        private static readonly Dictionary<string, Rectangle> ourGeometries = new Dictionary<string, Rectangle>();

        public static Font ListViewFontSubItem { get { return SystemFonts.DefaultFont; } }

        public static Color BackColorTheme(StyleTheme theTheme)
        {
            switch (theTheme)
            {
                case StyleTheme.Dark: case StyleTheme.DARK: case StyleTheme.DarkTheme: case StyleTheme.Black: return Color.FromArgb(45, 45, 48);
                case StyleTheme.Blue: case StyleTheme.LightBlue: return Color.FromArgb(204, 217, 230);
                case StyleTheme.White: case StyleTheme.Flat_White: return Color.White;
                default: return SystemColors.Control;
            }
        }

        /// <summary>Remembers the form's place and size, and gives it the ones remembered under its name.</summary>
        public static void RegisterForm(Form theForm)
        {
            Rectangle aBounds;
            if (ourGeometries.TryGetValue(theForm.Name, out aBounds))
            {
                theForm.StartPosition = FormStartPosition.Manual;
                theForm.Bounds = aBounds;
            }
            theForm.FormClosing += (s, e) => { if (theForm.WindowState == FormWindowState.Normal) ourGeometries[theForm.Name] = theForm.Bounds; };
        }

        public static string SerializeFormGeometries()
        {
            StringBuilder aText = new StringBuilder();
            foreach (KeyValuePair<string, Rectangle> aPair in ourGeometries)
                aText.AppendFormat(CultureInfo.InvariantCulture, "{0}={1},{2},{3},{4};", aPair.Key, aPair.Value.X, aPair.Value.Y, aPair.Value.Width, aPair.Value.Height);
            return aText.ToString();
        }

        public static void DeserializeFormGeometries(string theGeometries)
        {
            ourGeometries.Clear();
            foreach (string anEntry in (theGeometries ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] aParts = anEntry.Split('=');
                if (aParts.Length != 2) continue;
                int[] aValues = Array.ConvertAll(aParts[1].Split(','), s => int.Parse(s, CultureInfo.InvariantCulture));
                if (aValues.Length == 4) ourGeometries[aParts[0]] = new Rectangle(aValues[0], aValues[1], aValues[2], aValues[3]);
            }
        }
    }
}
