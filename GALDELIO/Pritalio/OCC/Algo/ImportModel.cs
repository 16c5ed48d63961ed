/*
 * Describes import formats as format/name pairs and provides an import model base that holds an
 * aperture template file setting. The base also translates aperture shapes and use modes between
 * the application enums (ApertureType, ApertureMode), the data-model shape type and the pen-format
 * enums. Each translation is a plain switch with a fallback default, so a value that is not listed
 * maps to UNKNOWN, NOT_USED or NONE instead of throwing. The mappings are not one-to-one: several
 * application types collapse to CUSTOM, and pen LINE does not survive a round trip, so converting
 * back and forth can change the value.
 */
using System;
using GALDELIO.Core.OCC.Common;

namespace GALDELIO.Pritalio.OCC.Algo
{
    /// <summary>
    /// Describes an import format by its format and display name.
    /// </summary>
    public class FormatDescriptor
    {
        /// <summary>
        /// The format identifier; together with Name it decides equality.
        /// </summary>
        public string Format { get; set; }

        public string Name { get; set; }
        #region public methods

        public FormatDescriptor(string theFormat, string theName)
        {
            Format = theFormat;
            Name = theName;
        }

        /// <summary>
        /// Returns the display name, so a descriptor converted to text shows Name rather than the
        /// type name; the result is null if Name is null.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        public override bool Equals(object theOther)
        {
            bool myResult = false;

            // The exact runtime type is compared, so a subclass instance never matches through
            // this branch and falls back to object.Equals, which compares references. Two
            // descriptors built from ("step", "STEP file") are equal; changing either string in
            // one of them makes them differ, and string == is case-sensitive.
            if ((null != theOther) && (typeof(FormatDescriptor) == theOther.GetType()))
            {
                FormatDescriptor myOTher = theOther as FormatDescriptor;
                if (this.Name == myOTher.Name && this.Format == myOTher.Format)
                    myResult = true;
                else
                    myResult = false;

            }
            else
            {
                // This branch also covers null and other types; object.Equals returns false for
                // both, since the references differ.
                myResult = base.Equals(theOther);
            }

            return myResult;
        }

        #endregion
    }

    /// <summary>
    /// The translation methods are protected, so only this class and types derived from it can call
    /// them.
    /// </summary>
    public class ImportModel : BaseModel
    {
        #region public methods

        /// <summary>
        /// Standard Constructor
        /// </summary>
        public ImportModel(OccDocument doc) :
            base(doc)
        {
            // myIsOK becomes true only after the body finishes; if anything before that throws,
            // the finally block calls Dispose(true) before the exception leaves the constructor.
            bool myIsOK = false;

            try
            {
                myApertureTemplateFile = string.Empty;
                myIsOK = true;
            }
            finally
            {
                if (false == myIsOK)
                    Dispose(true);
            }
        }

        /// <summary>
        /// Set the aperture template file to be used.
        /// </summary>
        public void SetApertureTemplateFile(string theApertureTemplateFile)
        {
            // Prefixes the path with TEMPLATE_TAG, so "apertures.tpl" becomes
            // "template.file:apertures.tpl"; a null argument yields just the tag, because string
            // concatenation treats null as empty.
            myApertureTemplateFile = TEMPLATE_TAG + theApertureTemplateFile;
        }

        protected ApertureType GetApertureType(PenFormatData_ApertureType theType)
        {
            // Pen RECTANGLE maps to SQUARE, RECTANGLE_VAR to RECTANGLE, THERMAL to BEVELRECTANGLE
            // and LINE to SEGMENT; any pen type not listed, NONE included, yields UNKNOWN.
            ApertureType myApType = ApertureType.UNKNOWN;

            switch (theType)
            {
                case PenFormatData_ApertureType.PenFormatData_ApertureType_CIRCLE:
                    myApType = ApertureType.CIRCLE;
                    break;
                case PenFormatData_ApertureType.PenFormatData_ApertureType_RECTANGLE:
                    myApType = ApertureType.SQUARE;
                    break;
                case PenFormatData_ApertureType.PenFormatData_ApertureType_RECTANGLE_VAR:
                    myApType = ApertureType.RECTANGLE;
                    break;
                case PenFormatData_ApertureType.PenFormatData_ApertureType_OVAL:
                    myApType = ApertureType.OVAL;
                    break;
                case PenFormatData_ApertureType.PenFormatData_ApertureType_REGULAR_POLYGON:
                    myApType = ApertureType.REGULARPOLYGON;
                    break;
                case PenFormatData_ApertureType.PenFormatData_ApertureType_CUSTOM:
                    myApType = ApertureType.CUSTOM;
                    break;
                case PenFormatData_ApertureType.PenFormatData_ApertureType_OCTAGON:
                    myApType = ApertureType.OCTAGON;
                    break;
                case PenFormatData_ApertureType.PenFormatData_ApertureType_ROUND_RECT:
                    myApType = ApertureType.ROUNDRECTANGLE;
                    break;
                case PenFormatData_ApertureType.PenFormatData_ApertureType_THERMAL:
                    myApType = ApertureType.BEVELRECTANGLE;
                    break;
                // This is the only pen type that maps to SEGMENT, and PenApertureType never
                // produces pen LINE from an ApertureType.
                case PenFormatData_ApertureType.PenFormatData_ApertureType_LINE:
                    myApType = ApertureType.SEGMENT;
                    break;
                default:
                    myApType = ApertureType.UNKNOWN;
                    break;
            }

            return myApType;
        }

        protected PenFormatData_ApertureUse GetApertureMode(ApertureMode theMode)
        {
            // Inverse of the overload below for the three active modes; NOT_USED and any unlisted
            // value give ApertureUse_NONE.
            PenFormatData_ApertureUse myAm = PenFormatData_ApertureUse.PenFormatData_ApertureUse_NONE;
            switch (theMode)
            {
                case ApertureMode.FLASH:
                    myAm = PenFormatData_ApertureUse.PenFormatData_ApertureUse_FLASH;
                    break;
                case ApertureMode.DRAW:
                    myAm = PenFormatData_ApertureUse.PenFormatData_ApertureUse_DRAW;
                    break;
                case ApertureMode.DRAW_AND_FLASH:
                    myAm = PenFormatData_ApertureUse.PenFormatData_ApertureUse_FLASH_AND_DRAW;
                    break;
                case ApertureMode.NOT_USED:
                default:
                    myAm = PenFormatData_ApertureUse.PenFormatData_ApertureUse_NONE;
                    break;
            }

            return myAm;
        }

        /// <summary>
        /// Overload on the pen enum: FLASH, DRAW and FLASH_AND_DRAW map to FLASH, DRAW and
        /// DRAW_AND_FLASH, while NONE and anything else map to NOT_USED. C# picks the overload by
        /// argument type, so both directions share one name.
        /// </summary>
        protected ApertureMode GetApertureMode(PenFormatData_ApertureUse theMode)
        {
            ApertureMode myAm = ApertureMode.NOT_USED;
            switch (theMode)
            {
                case PenFormatData_ApertureUse.PenFormatData_ApertureUse_FLASH:
                    myAm = ApertureMode.FLASH;
                    break;
                case PenFormatData_ApertureUse.PenFormatData_ApertureUse_DRAW:
                    myAm = ApertureMode.DRAW;
                    break;
                case PenFormatData_ApertureUse.PenFormatData_ApertureUse_FLASH_AND_DRAW:
                    myAm = ApertureMode.DRAW_AND_FLASH;
                    break;
                case PenFormatData_ApertureUse.PenFormatData_ApertureUse_NONE:
                default:
                    myAm = ApertureMode.NOT_USED;
                    break;
            }

            return myAm;
        }

        protected PenFormatData_ApertureType PenApertureType(ApertureType theType)
        {
            // The CUSTOM start value is always replaced, because every branch, default included,
            // assigns its own result.
            PenFormatData_ApertureType myPenApType = PenFormatData_ApertureType.PenFormatData_ApertureType_CUSTOM;

            switch (theType)
            {
                // UNKNOWN, like any unlisted value, gives NONE rather than CUSTOM.
                case ApertureType.UNKNOWN:   ///< Unknow type.
                    myPenApType = PenFormatData_ApertureType.PenFormatData_ApertureType_NONE;
                    break;
                case ApertureType.CIRCLE:    ///< Round aperture.
                    myPenApType = PenFormatData_ApertureType.PenFormatData_ApertureType_CIRCLE;
                    break;
                case ApertureType.SQUARE:   ///< Square Aperture.
                    myPenApType = PenFormatData_ApertureType.PenFormatData_ApertureType_RECTANGLE;
                    break;
                case ApertureType.RECTANGLE: ///< Rectangluar aperture.
                    myPenApType = PenFormatData_ApertureType.PenFormatData_ApertureType_RECTANGLE_VAR;
                    break;
                case ApertureType.OVAL:      ///< Oval aperture.
                    myPenApType = PenFormatData_ApertureType.PenFormatData_ApertureType_OVAL;
                    break;
                case ApertureType.REGULARPOLYGON: ///< Regular polygon aperture
                    myPenApType = PenFormatData_ApertureType.PenFormatData_ApertureType_REGULAR_POLYGON;
                    break;
                case ApertureType.OCTAGON:    ///< Octagon Aperture.
                    myPenApType = PenFormatData_ApertureType.PenFormatData_ApertureType_OCTAGON;
                    break;
                case ApertureType.ROUNDRECTANGLE: ///< Rectangular Aperture with rounded edges.
                    myPenApType = PenFormatData_ApertureType.PenFormatData_ApertureType_ROUND_RECT;
                    break;
                case ApertureType.BEVELRECTANGLE:    ///< Rectangular Aperture with beveled edges
                    myPenApType = PenFormatData_ApertureType.PenFormatData_ApertureType_THERMAL;
                    break;
                // CUSTOM, SEGMENT and FIDUCIAL all become pen CUSTOM, so a SEGMENT obtained from
                // pen LINE through GetApertureType comes back as CUSTOM, not LINE.
                case ApertureType.CUSTOM:     ///< Custom Path aperture.
                case ApertureType.SEGMENT:    ///< Line aperture.
                case ApertureType.FIDUCIAL:      ///< Fiducial Marker
                    myPenApType = PenFormatData_ApertureType.PenFormatData_ApertureType_CUSTOM;
                    break;
                default:
                    myPenApType = PenFormatData_ApertureType.PenFormatData_ApertureType_NONE;
                    break;
            }

            return myPenApType;
        }

        /// <summary>
        /// Maps the data-model shape type to the pen enum using the same pairing as the
        /// ApertureType overload. The difference is that shape LINE has its own branch here and
        /// yields pen LINE, while SEGMENT still yields CUSTOM.
        /// </summary>
        protected PenFormatData_ApertureType PenApertureType(DataModel_ShapeType theType)
        {
            PenFormatData_ApertureType myPenApType = PenFormatData_ApertureType.PenFormatData_ApertureType_CUSTOM;

            switch (theType)
            {
                case DataModel_ShapeType.DataModel_ShapeType_CIRCLE:    ///< Round aperture.
                    myPenApType = PenFormatData_ApertureType.PenFormatData_ApertureType_CIRCLE;
                    break;
                case DataModel_ShapeType.DataModel_ShapeType_SQUARE:   ///< Square Aperture.
                    myPenApType = PenFormatData_ApertureType.PenFormatData_ApertureType_RECTANGLE;
                    break;
                case DataModel_ShapeType.DataModel_ShapeType_RECTANGLE: ///< Rectangluar aperture.
                    myPenApType = PenFormatData_ApertureType.PenFormatData_ApertureType_RECTANGLE_VAR;
                    break;
                case DataModel_ShapeType.DataModel_ShapeType_OVAL:      ///< Oval aperture.
                    myPenApType = PenFormatData_ApertureType.PenFormatData_ApertureType_OVAL;
                    break;
                case DataModel_ShapeType.DataModel_ShapeType_POLYGON: ///< Regular polygon aperture
                    myPenApType = PenFormatData_ApertureType.PenFormatData_ApertureType_REGULAR_POLYGON;
                    break;
                case DataModel_ShapeType.DataModel_ShapeType_OCTAGON:    ///< Octagon Aperture.
                    myPenApType = PenFormatData_ApertureType.PenFormatData_ApertureType_OCTAGON;
                    break;
                case DataModel_ShapeType.DataModel_ShapeType_ROUNDRECTANGLE: ///< Rectangular Aperture with rounded edges.
                    myPenApType = PenFormatData_ApertureType.PenFormatData_ApertureType_ROUND_RECT;
                    break;
                case DataModel_ShapeType.DataModel_ShapeType_BEVELRECTANGLE:    ///< Rectangular Aperture with beveled edges
                    myPenApType = PenFormatData_ApertureType.PenFormatData_ApertureType_THERMAL;
                    break;
                case DataModel_ShapeType.DataModel_ShapeType_GENERIC_CONTOUR:     ///< Custom Path aperture.
                case DataModel_ShapeType.DataModel_ShapeType_SEGMENT:    ///< Line aperture.
                case DataModel_ShapeType.DataModel_ShapeType_FIDUCIAL:      ///< Fiducial Marker
                    myPenApType = PenFormatData_ApertureType.PenFormatData_ApertureType_CUSTOM;
                    break;
                // The only branch in either PenApertureType overload that returns pen LINE.
                case DataModel_ShapeType.DataModel_ShapeType_LINE:
                    myPenApType = PenFormatData_ApertureType.PenFormatData_ApertureType_LINE;
                    break;
                // Shape types without a branch yield NONE.
                default:
                    myPenApType = PenFormatData_ApertureType.PenFormatData_ApertureType_NONE;
                    break;
            }

            return myPenApType;
        }

        /// <summary>
        /// Prefix that SetApertureTemplateFile writes in front of the file name.
        /// </summary>
        private const string TEMPLATE_TAG = "template.file:";

        /// <summary>
        /// Empty after construction; only SetApertureTemplateFile changes it, and afterwards it
        /// always starts with TEMPLATE_TAG.
        /// </summary>
        private string myApertureTemplateFile;

        #endregion
    }
}
