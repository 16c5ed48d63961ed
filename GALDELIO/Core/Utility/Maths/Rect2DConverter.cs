/*
 * Converts between a Rect2D and a multi-line text form with one labelled line per bound, such as a
 * property grid shows for a Rect2D property. ConvertTo writes the four bounds after the shared
 * labels. ConvertFrom splits on those same labels, parses four numbers and writes them into the
 * Rect2D the context's property already holds.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Globalization;
using GALDELIO.Core.Utility.Properties;

namespace GALDELIO.Core.Utility.Maths
{
    class Rect2DConverter : PropertySorter
    {
        /// <summary>
        /// These five strings are both the labels ConvertTo writes and the separators ConvertFrom
        /// splits on, so changing one side changes both.
        /// </summary>
        private object myDelimeterStrings = new string[] { "\r\n\tMinX=", "\r\n\tMinY=", "\r\n\tMaxX=", "\r\n\tMaxY=", "\r\n" };

        public override bool CanConvertTo(ITypeDescriptorContext theContext, Type theDestinationType)
        {
            return theDestinationType == typeof(Rect2D);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext theContext, Type theSourceType)
        {
            return theSourceType == typeof(string);
        }

        public override object ConvertFrom(ITypeDescriptorContext theContext, CultureInfo theCulture, object theValue)
        {
            try
            {

                string aWorkString = theValue as string;

                if (aWorkString != null)
                {
                    // With "\r\n\tMinX=0\r\n\tMinY=1\r\n\tMaxX=2\r\n\tMaxY=3\r\n" the split leaves
                    // "0", "1", "2", "3". Values are taken by position, not by label.
                    string[] aStringArray = aWorkString.Split((string[])myDelimeterStrings, StringSplitOptions.RemoveEmptyEntries);
                    // Entries past the fourth are ignored.
                    if (aStringArray.Length >= 4)
                    {
                        double aMinX;
                        double aMinY;
                        double aMaxX;
                        double aMaxY;

                        if (double.TryParse(aStringArray[0], out aMinX) &&
                            double.TryParse(aStringArray[1], out aMinY) &&
                            double.TryParse(aStringArray[2], out aMaxX) &&
                            double.TryParse(aStringArray[3], out aMaxY))
                        {
                            // No new Rect2D is made. The current value is read through the
                            // context's property descriptor and changed in place. A null context
                            // throws and is caught below.
                            Rect2D aRect2D = theContext.PropertyDescriptor.GetValue(theContext.Instance) as Rect2D;
                            if (aRect2D != null)
                            {
                                aRect2D.XMin = aMinX;
                                aRect2D.YMin = aMinY;
                                aRect2D.XMax = aMaxX;
                                aRect2D.YMax = aMaxY;
                                return aRect2D;
                            }
                        }
                    }
                }
            }
            catch { }

            // Too few parts, a failed parse, a missing Rect2D or any caught exception all end
            // here.
            return base.ConvertFrom(theContext, theCulture, theValue);
        }

        public override object ConvertTo(ITypeDescriptorContext theContext, CultureInfo theCulture,
                                   object theValue, Type theDestinationType)
        {
            Rect2D aRect2D = theValue as Rect2D;
            if (aRect2D == null)
            {
                return base.ConvertTo(theContext, theCulture, theValue, theDestinationType);
            }

            // The values appear in the order MinX, MinY, MaxX, MaxY, and the fifth delimiter ends
            // the text, which is the layout ConvertFrom expects.
            return string.Format("{0}{1}{2}{3}{4}{5}{6}{7}{8}",
                ((string[])myDelimeterStrings)[0], aRect2D.XMin,
                ((string[])myDelimeterStrings)[1], aRect2D.YMin,
                ((string[])myDelimeterStrings)[2], aRect2D.XMax,
                ((string[])myDelimeterStrings)[3], aRect2D.YMax,
                ((string[])myDelimeterStrings)[4]);
        }
    }
}
