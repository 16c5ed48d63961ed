using System;
using System.Globalization;

using System.ComponentModel;
using GALDELIO.Core.OCC.Common;

using GALDELIO.Core.Utility;
using System.Windows.Forms;

namespace GALDELIO.Pritalio.OCC.Algo
{
  /// <summary>
  /// Offers the fixed list of text mirroring choices, with no free text entry.
  /// </summary>
  public class MirrorTypeConverter : TypeConverter
  {
    public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
    {
      // Return the value indicating we support a list of values that to choose from.
      return true;
    }

    public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
    {

      int[] valArr = null;

      valArr = new int[3];
      valArr[0] = TextModel.NO_MIRROR;
      valArr[1] = TextModel.MIRROR_X;
      valArr[2] = TextModel.MIRROR_Y;

      //always the same values - doesn't matter about context -> always return same values
      StandardValuesCollection retCollection = new StandardValuesCollection(valArr);

      return retCollection;
    }

    public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
    {
      // Return the value to indicate that the list is exclusive and the user can't simply type in a custom value.
      return true;
    }

    public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
    {
      if (destinationType == typeof(String))
      {
        // Derived converters support all properties that are strings.
        return true;
      }
      else
      {
        return base.CanConvertTo(context, destinationType);
      }
    }

    public override bool CanConvertFrom(ITypeDescriptorContext context, Type destinationType)
    {
      if (destinationType == typeof(String))
      {
        // Derived converters support all properties that are strings.
        return true;
      }
      else
      {
        return base.CanConvertFrom(context, destinationType);
      }
    }

    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
    {
      if (value.GetType() == typeof(String))
      {
        // Maps the string through TextModel. A null value throws in GetType before this line is
        // reached.
        int retval = TextModel.GetMirrorValue(value as String);
        return retval;
      }
      else
      {
        return base.ConvertFrom(context, culture, value);
      }
    }

    /// <summary>
    /// Any value is accepted. The list restricts what can be chosen, not what is stored.
    /// </summary>
    public override bool IsValid(ITypeDescriptorContext context, Object value)
    {
      // return always true 
      return true;
    }
  }
}
