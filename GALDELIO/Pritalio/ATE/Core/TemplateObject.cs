/*
 * Holds a named template made of a header of TemplateParameters and a list of
 * TemplateApertureFormat entries, each filled with defaults by its own constructor. The header
 * starts as Excellon configuration, inch units for coordinates and apertures, absolute mode,
 * decimal zeros, scale 1, digits {2, 3} and the default encoding. Each aperture format starts with
 * a Circle draw type, an Undefined flash type and an empty format string. The properties store and
 * return values with no checks, so any of them can be set to null.
 */
using System.Collections.Generic;
using System.Text;

namespace GALDELIO.Pritalio.ATE.Core
{
    /// <summary>
    /// Template structure definition
    /// </summary>
    public class TemplateObject
    {
        private string name;
        private TemplateParameters parameters;
        private IList<TemplateApertureFormat> formats;

        /// <summary>
        /// Only the name comes from the caller; the header and an empty format list are built here,
        /// so neither is null until a setter replaces it.
        /// </summary>
        public TemplateObject(string theTemplateName)
        {
            name = theTemplateName;
            parameters = new TemplateParameters();
            formats = new List<TemplateApertureFormat>();
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public TemplateParameters Parameters
        {
            get { return parameters; }
            set { parameters = value; }
        }

        /// <summary>
        /// The getter returns the stored list itself, so adding or removing entries through it
        /// changes this template.
        /// </summary>
        public IList<TemplateApertureFormat> Formats
        {
            get { return formats; }
            set { formats = value; }
        }

        /// <summary>
        /// Template header data
        /// </summary>
        public class TemplateParameters
        {
            private Config configuration;
            private Units apertureUnits;
            private ViewMode mode;
            private ViewZeros zeros;
            private Units coordUnits;
            /// <summary>
            /// The default list holds two entries, 2 then 3; nothing here checks its length or
            /// values.
            /// </summary>
            private IList<int> digits;
            private double scale;
            /// <summary>
            /// RequiredString and Comment are not set by the constructor, so both stay null until
            /// assigned.
            /// </summary>
            private string requiredString;
            private string comment;
            private Encoding encoding;

            public TemplateParameters()
            {
                apertureUnits = Units.inch;
                configuration = Config.Excellon;
                coordUnits = Units.inch;
                digits = new List<int> { 2, 3 };
                mode = ViewMode.Absolute;
                scale = 1;
                zeros = ViewZeros.Decimal;
                // Encoding.Default depends on the runtime: it is the system ANSI code page on .NET
                // Framework and UTF-8 on .NET Core and later.
                encoding = Encoding.Default;
            }

            public Config Configuration
            {
                get { return configuration; }
                set { configuration = value; }
            }

            public Units ApertureUnits
            {
                get { return apertureUnits; }
                set { apertureUnits = value; }
            }

            public ViewMode Mode
            {
                get { return mode; }
                set { mode = value; }
            }

            public ViewZeros Zeros
            {
                get { return zeros; }
                set { zeros = value; }
            }

            public Units CoordUnits
            {
                get { return coordUnits; }
                set { coordUnits = value; }
            }

            /// <summary>
            /// Returns the live list, so a caller that edits it changes this header directly.
            /// </summary>
            public IList<int> Digits
            {
                get { return digits; }
                set { digits = value; }
            }

            public double Scale
            {
                get { return scale; }
                set { scale = value; }
            }

            public string RequiredString
            {
                get { return requiredString; }
                set { requiredString = value; }
            }

            public string Comment
            {
                get { return comment; }
                set { comment = value; }
            }

            public Encoding Encoding
            {
                get { return encoding; }
                set { encoding = value; }
            }
        }

        public class TemplateApertureFormat
        {
            private ApertureType drawType;
            private ApertureType flashType;
            private string format;

            public TemplateApertureFormat()
            {
                drawType = ApertureType.Circle;
                // The flash type starts as Undefined (-1), while the draw type defaults to Circle
                // (0).
                flashType = ApertureType.Undefined;
                // Starts empty rather than null, so Format is null only if a caller sets it so.
                format = "";
            }

            public ApertureType DrawType
            {
                get { return drawType; }
                set { drawType = value; }
            }

            public ApertureType FlashType
            {
                get { return flashType; }
                set { flashType = value; }
            }

            public string Format
            {
                get { return format; }
                set { format = value; }
            }
        }
    }
}
