/*
 * Converts between a Rect2D and display text of the form "(( xMin; yMin ); ( xMax; yMax ))".
 * ConvertTo builds that text from the five delimiter strings. ConvertFrom splits text on the same
 * delimiters and writes the four numbers into the Rect2D that the property already holds, instead
 * of creating a new object. Any text, context or parse problem falls through to the base
 * converter.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Properties;

namespace GALDELIO.Machines.Pritalio
{
	[ComVisible(false)]
	internal class Rect2DConverter : PropertySorter
	{
		/// <summary>
		/// These are used both to build the text and to split it, so the two directions stay
		/// matched. Entries 1 and 3 are the same separator.
		/// </summary>
		private string[] myDelimeterStrings = new string[5] { "(( ", "; ", " ); ( ", "; ", " ))" };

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
				string valueText = theValue as string;
				// A null context or property descriptor throws here. The catch below swallows
				// that, and the call ends in the base conversion.
				Rect2D rect2D = theContext.PropertyDescriptor.GetValue(theContext.Instance) as Rect2D;
				if (!string.IsNullOrEmpty(valueText) && rect2D != null)
				{
					// Example: "(( 1; 2 ); ( 3; 4 ))" splits into "1", "2", "3", "4".
					// RemoveEmptyEntries drops the empty pieces around the outer brackets.
					string[] parts = valueText.Split(myDelimeterStrings, StringSplitOptions.RemoveEmptyEntries);
					// Parts beyond the fourth are ignored. The values are parsed with the current
					// culture, not with theCulture.
					if (parts != null && parts.Length >= 4 && double.TryParse(parts.ElementAt(0), out var xMin) && double.TryParse(parts.ElementAt(1), out var yMin) && double.TryParse(parts.ElementAt(2), out var xMax) && double.TryParse(parts.ElementAt(3), out var yMax))
					{
						rect2D.XMin = xMin;
						rect2D.YMin = yMin;
						rect2D.XMax = xMax;
						rect2D.YMax = yMax;
						return rect2D;
					}
				}
			}
			catch
			{
			}
			return base.ConvertFrom(theContext, theCulture, theValue);
		}

		public override object ConvertTo(ITypeDescriptorContext theContext, CultureInfo theCulture, object theValue, Type theDestinationType)
		{
			// A Rect3D value is formatted by Rect3DConverter's own string instead of the 2D
			// layout.
			if (theValue is Rect3D)
			{
				return Rect3DConverter.GetConversionString(theValue as Rect3D);
			}

			if (theValue is Rect2D)
			{
				Rect2D rect2D = theValue as Rect2D;
				// The destination type is not checked here. Any Rect2D becomes this string.
				return string.Format("{0}{1}{2}{3}{4}{5}{6}{7}{8}", myDelimeterStrings[0], rect2D.XMin, myDelimeterStrings[1], rect2D.YMin, myDelimeterStrings[2], rect2D.XMax, myDelimeterStrings[3], rect2D.YMax, myDelimeterStrings[4]);
			}

			return base.ConvertTo(theContext, theCulture, theValue, theDestinationType);
		}
	}
}
