/*
 * Shows a LengthUnits value as its translated description followed by its unit notation in square
 * brackets, and strips that bracketed suffix again before the base enum converter parses text
 * back.
 */
#region Using

using System;
using System.ComponentModel;
using System.Globalization;

#endregion

namespace GALDELIO.Core.Utility.Localization
{
	///<summary>
	/// Localized lengt units converter used for translation of information texts given by the GALDELIO.Core.TranslationController class
	///</summary>
	public class LocalizedLengthUnitsConverter : LocalizedEnumConverter
	{
		#region Constructors

		public LocalizedLengthUnitsConverter(Type theType)
			: base(theType)
		{
		}

		#endregion

		#region Public Methods

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object theValue, Type destinationType)
		{
			if (theValue is LengthUnits)
			{
				// Result is description, " [", notation, "]" joined in this order, which
				// ConvertFrom relies on when cutting the suffix.
				object[] myStrings = new object[4];
				myStrings[0] = base.ConvertTo(context, culture, theValue, destinationType);
				myStrings[1] = " [";
				myStrings[2] = UnitSystem.GetUnitNotation((LengthUnits)theValue);
				myStrings[3] = "]";
				return string.Concat(myStrings);
			}
			return base.ConvertTo(context, culture, theValue, destinationType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object theValue)
		{
			if (theValue is string)
			{
				// The last " [" is used, e.g. "Abc [x]" gives index 3, so "Abc" goes to the base
				// description lookup; text without it is passed whole.
				int aIndex = ((string)theValue).LastIndexOf(" [");
				if (aIndex < 0)
					return base.ConvertFrom(context, culture, theValue);
				return base.ConvertFrom(context, culture, ((string)theValue).Substring(0, aIndex));
			}
			return base.ConvertFrom(context, culture, theValue);
		}

		#endregion
	}
}
