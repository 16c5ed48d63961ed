/*
 * Appends each length unit's notation in square brackets to its localized enum text for display,
 * and strips that bracketed suffix again before parsing text back into a value.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Localization;

namespace GALDELIO.Core.UI
{
   public class LengthUnitsSettingsConverter : LocalizedEnumConverter
   {
      public LengthUnitsSettingsConverter(Type theType) : base(theType)
      {
      }

      public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object theValue, Type destinationType)
      {
         // Only LengthUnits values get the suffix; other values use the base conversion unchanged.
         if (theValue is LengthUnits)
            return string.Concat(base.ConvertTo(context, culture, theValue, destinationType), " [", UnitSystem.GetUnitNotation((LengthUnits)theValue), "]");

         return base.ConvertTo(context, culture, theValue, destinationType);
      }

      public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object theValue)
      {
         if (theValue is string)
         {
            // Searching for the last " [" keeps any earlier brackets in the localized name; text
            // without the marker is parsed as it stands.
            var pos = ((string)theValue).LastIndexOf(" [");
            if (pos < 0)
               return base.ConvertFrom(context, culture, theValue);

            return base.ConvertFrom(context, culture, ((string)theValue).Substring(0, pos));
         }
         return base.ConvertFrom(context, culture, theValue);
      }
   }
}
