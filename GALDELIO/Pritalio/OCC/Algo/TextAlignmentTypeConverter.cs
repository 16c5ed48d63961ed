using System;

using System.ComponentModel;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility;

namespace GALDELIO.Pritalio.OCC.Algo
{
  /// <summary>
  /// Offers the fixed list of fill and outline choices for text.
  /// </summary>
  public class TextModeTypeConverter : TypeConverter
  {
    public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
    {
      // Return the value indicating we support a list of values that to choose from.
      return true;
    }

    public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
    {
      int[] valArr = null;

      valArr = new int[2];
      valArr[0] = TextModel.MODE_FILLED;
      valArr[1] = TextModel.MODE_OUTLINE;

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

    public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, 
        object value)
    {
      // A null value throws here rather than falling back to the base converter.
      if (value.GetType() == typeof(String))
      {
        int retval = TextModel.GetModeValue(value as String);
        return retval;
      }
      else
      {
        return base.ConvertFrom(context, culture, value);
      }
    }
  }

  /// <summary>
  /// Offers the nine text alignments in reading order, top left to bottom right.
  /// </summary>
  public class TextAlignmentTypeConverter : TypeConverter
  {
    public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
    {
      // Return the value indicating we support a list of values that to choose from.
      return true;
    }

    public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
    {

      int[] valArr = null;

      valArr = new int[9];
      valArr[0] = TextModel.ALIGN_TOP_LEFT;
      valArr[1] = TextModel.ALIGN_TOP_CENTER;
      valArr[2] = TextModel.ALIGN_TOP_RIGHT;
      valArr[3] = TextModel.ALIGN_MIDDLE_LEFT;
      valArr[4] = TextModel.ALIGN_MIDDLE_CENTER;
      valArr[5] = TextModel.ALIGN_MIDDLE_RIGHT;
      valArr[6] = TextModel.ALIGN_BOTTOM_LEFT;
      valArr[7] = TextModel.ALIGN_BOTTOM_CENTER;
      valArr[8] = TextModel.ALIGN_BOTTOM_RIGHT;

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

    public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, 
        object value)
    {
      if (value.GetType() == typeof(String))
      {
        // Input is matched against the translated display strings, so the string converter and
        // this method must use the same translation keys and context.
        String strVal = value as String;
        int retval;

        //the value is compared with the translated display strings

        retval = TextModel.ALIGN_BOTTOM_LEFT;
        if (strVal == TranslationController.tr("IT_ALIGN_TOP_LEFT", "GALDELIO.Pritalio.OCC.Algo.PropertyText"))
        {
          retval = TextModel.ALIGN_TOP_LEFT;
        }
        else if (strVal == TranslationController.tr("IT_ALIGN_TOP_CENTER", "GALDELIO.Pritalio.OCC.Algo.PropertyText"))
        {
          retval = TextModel.ALIGN_TOP_CENTER;
        }
        else if (strVal == TranslationController.tr("IT_ALIGN_TOP_RIGHT", "GALDELIO.Pritalio.OCC.Algo.PropertyText"))
        {
          retval = TextModel.ALIGN_TOP_RIGHT;
        }
        else if (strVal == TranslationController.tr("IT_ALIGN_MIDDLE_LEFT", "GALDELIO.Pritalio.OCC.Algo.PropertyText"))
        {
          retval = TextModel.ALIGN_MIDDLE_LEFT;
        }
        else if (strVal == TranslationController.tr("IT_ALIGN_MIDDLE_CENTER", "GALDELIO.Pritalio.OCC.Algo.PropertyText"))
        {
          retval = TextModel.ALIGN_MIDDLE_CENTER;
        }
        else if (strVal == TranslationController.tr("IT_ALIGN_MIDDLE_RIGHT", "GALDELIO.Pritalio.OCC.Algo.PropertyText"))
        {
          retval = TextModel.ALIGN_MIDDLE_RIGHT;
        }
        else if (strVal == TranslationController.tr("IT_ALIGN_BOTTOM_LEFT", "GALDELIO.Pritalio.OCC.Algo.PropertyText"))
        {
          retval = TextModel.ALIGN_BOTTOM_LEFT;
        }
        else if (strVal == TranslationController.tr("IT_ALIGN_BOTTOM_CENTER", "GALDELIO.Pritalio.OCC.Algo.PropertyText"))
        {
          retval = TextModel.ALIGN_BOTTOM_CENTER;
        }
        else if (strVal == TranslationController.tr("IT_ALIGN_BOTTOM_RIGHT", "GALDELIO.Pritalio.OCC.Algo.PropertyText"))
        {
          retval = TextModel.ALIGN_BOTTOM_RIGHT;
        }

        return retval;
      }
      else
      {
        return base.ConvertFrom(context, culture, value);
      }
    }
  }

}
