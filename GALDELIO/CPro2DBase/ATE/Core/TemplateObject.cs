/*
 * Holds one template: a name, a set of parameters, and a list of aperture formats that pair draw
 * and flash shapes with a format string. The constructor fills each part with defaults so a new
 * template is usable at once. Parameters and formats are exposed as live objects through
 * read/write properties, and callers edit them in place. Two pairs of properties share one field
 * each, so a write through either alias is seen by both.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using GALDELIO.Core.Utility.Localization;

namespace GALDELIO.CPro2DBase.ATE.Core
{
    public class TemplateObject
    {
        private string m_Name;
        private TemplateParameters m_Params;
        private IList<TemplateApertureFormat> m_List;

        /// <summary>
        /// Each instance builds its own parameters and list, so two templates never share them
        /// unless a setter assigns the same object to both.
        /// </summary>
        public TemplateObject(string theTemplateName)
        {
            m_Name = theTemplateName;
            m_Params = new TemplateParameters();
            m_List = new List<TemplateApertureFormat>();
        }

        /// <summary>
        /// Read or set the template name
        /// </summary>
        public string Name
        {
            get { return this.m_Name; }
            set { this.m_Name = value; }
        }

        /// <summary>
        /// Read or set the template parameter list
        /// </summary>
        public TemplateParameters Parameters
        {
            get { return this.m_Params; }
            set { this.m_Params = value; }
        }

        /// <summary>
        /// Read or set the template format list
        /// </summary>
        public IList<TemplateApertureFormat> Formats
        {
            // Returns the stored list itself, so added or removed entries change the template
            // directly; the setter accepts any list, null included.
            get { return this.m_List; }
            set { this.m_List = value; }
        }

        /// <summary>
        /// The template shows by its name (the editor's tree node text).
        /// </summary>
        public override string ToString()
        {
            // The result is null when Name was set to null.
            return this.m_Name;
        }

        public class TemplateParameters
        {
            private Config m_Configuration;
            private Units m_ApertureUnits;
            private ViewMode m_ViewMode;
            private ViewZeros m_ViewZeros;
            private Units m_CoordsUnits;
            private IList<int> m_Digits;
            private double m_Scale;
            private string m_RequiredString;
            private string m_Comment;

            private Encoding m_Encoding;

            /// <summary>
            /// The defaults are Excellon, inches for both apertures and coordinates, absolute mode,
            /// decimal zeros, scale 1.0 and digits {2, 3}.
            /// </summary>
            public TemplateParameters()
            {
                this.ApertureUnits = Units.Inches;
                this.Configuration = Config.Excellon;
                this.CoordUnits = Units.Inches;
                // The first entry is M and the second N, as the Digits comment says; no property
                // checks that the list keeps two entries.
                this.Digits = new List<int>(new int[] { 2, 3 });
                this.Mode = ViewMode.Absolute;
                this.Scale = 1.0;
                this.Zeros = ViewZeros.Decimal;

                // Encoding.Default is the runtime's default encoding, so the same template can
                // read text differently on .NET Framework and on .NET Core.
                this.m_Encoding = Encoding.Default;
                
            }
            /// \brief Interpretation to gerber
            public Config Configuration
            {
                get { return this.m_Configuration; }
                set { this.m_Configuration = value; }
            }

            /// <summary>
            /// Config and Configuration both read and write m_Configuration, so setting Config to
            /// Gerber also makes Configuration return Gerber.
            /// </summary>
            public Config Config
            {
                get { return this.m_Configuration; }
                set { this.m_Configuration = value; }
            }

            /// \brief Specify units for aperture apertureSizes
            public Units ApertureUnits
            {
                get { return this.m_ApertureUnits; }
                set { this.m_ApertureUnits = value; }
            }

            /// \brief Specify to use incremental or absolute viewing
            public ViewMode Mode
            {
                get { return this.m_ViewMode; }
                set { this.m_ViewMode = value; }
            }

            /// \brief All zeros before or after viewing or decimal point
            public ViewZeros Zeros
            {
                get { return this.m_ViewZeros; }
                set { this.m_ViewZeros = value; }
            }

            /// \brief Specify units for coordinate data
            public Units CoordUnits
            {
                get { return this.m_CoordsUnits; }
                set { this.m_CoordsUnits = value; }
            }

            /// \brief Specify digits for coordinate M,N
            public IList<int> Digits
            {
                get { return this.m_Digits; }
                set { this.m_Digits = value; }
            }

            /// \brief Size multiplicator
            public double Scale
            {
                get { return this.m_Scale; }
                set { this.m_Scale = value; }
            }

            /// <summary>
            /// Shares m_Scale with Scale, so setting CoordStepWidth to 0.5 makes Scale return 0.5
            /// as well.
            /// </summary>
            public double CoordStepWidth
            {
                get { return this.m_Scale; }
                set { this.m_Scale = value; }
            }

            /// \brief Required string for template detection.
            public string RequiredString
            {
                get { return this.m_RequiredString; }
                set { this.m_RequiredString = value; }
            }

            /// \brief Comment
            public string Comment
            {
                get { return this.m_Comment; }
                set { this.m_Comment = value; }
            }

            public Encoding Encoding
            {
                get { return this.m_Encoding; }
                set { this.m_Encoding = value; }
            }
        }

        public class TemplateApertureFormat
        {
            private ApertureType m_DrawType;
            private ApertureType m_FlashType;
            private string m_Format;

            /// <summary>
            /// A new format draws with a circle, has no flash shape, and has an empty format
            /// string.
            /// </summary>
            public TemplateApertureFormat()
            {
                this.DrawType = ApertureType.Circle;
                // Undefined (-1) marks that no flash shape has been chosen.
                this.FlashType = ApertureType.Undefined;
                this.Format = "";
            }

            /// \brief Specify ApertureType when drawing
            public ApertureType DrawType
            {
                get { return this.m_DrawType; }
                set { this.m_DrawType = value; }
            }

            /// \brief Specify ApertureType when flashing
            public ApertureType FlashType
            {
                get { return this.m_FlashType; }
                set { this.m_FlashType = value; }
            }

            /// \brief RegEx format for aperture
            public string Format
            {
                get { return this.m_Format; }
                set { this.m_Format = value; }
            }

            /// <summary>
            /// Has the same effect as the Format setter.
            /// </summary>
            public void SetValue(string theFormat)
            {
                this.m_Format = theFormat;
            }
        }
    }
}
