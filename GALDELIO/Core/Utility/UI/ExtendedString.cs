using System.Drawing;

namespace GALDELIO.Core.Utility.UI
{
    /// <summary>
    /// The <see cref="ExtendedString"/> represents a string of text with a <see cref="Font"/> and a <see cref="Color"/> associated with it.
    /// </summary>
    public class ExtendedString
    {
        /// <summary>
        /// Values are stored as given with no null check; the font is kept by reference, not
        /// copied.
        /// </summary>
        public ExtendedString(string theText, Font theFont, Color theColor)
        {
            Text = theText;
            Font = theFont;
            Color = theColor;
        }

        private string m_Text;

        public string Text
        {
            get { return m_Text; }
            set { m_Text = value; }
        }

        Font m_Font;
        public Font Font
        {
            get { return m_Font; }
            set { m_Font = value; }
        }

        /// <summary>
        /// Color is a value type, so later changes to the caller's variable do not affect this.
        /// </summary>
        Color m_Color;
        public Color Color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

    }
}
