/*
 * Type converters that tell a property grid to offer a fixed drop-down list for certain
 * properties. TechnicalDescriptorConverter and PhaseTypeConverter only report that a list exists
 * and is exclusive. DisplayModeConverter also builds the list by translating the display-mode keys
 * held by the PropertyPhase being edited. PhaseTypeConverter offers its list only when the edited
 * object is a PropertyIObject, and it also lets values convert to and from text.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using GALDELIO.Core.IContracts;
using GALDELIO.CAM;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility;

namespace GALDELIO.Pritalio.OCC.Algo
{
  /// <summary>
  /// The Editor of the Tool Properties.
  /// </summary
  /// <remarks>
  /// Provides the possibility to do custom drawing, custom editing, etc...
  /// </remarks>
  public class TechnicalDescriptorConverter : TypeConverter
  {
    /// <summary>
    /// Reports a list for every context, with no check on the edited object.
    /// </summary>
    public override Boolean GetStandardValuesSupported(ITypeDescriptorContext context)
    {
      return true;
    }

    public override Boolean GetStandardValuesExclusive(ITypeDescriptorContext context)
    {
      return true;
    }
  } // TechnicalDescriptorConverter

  public class DisplayModeConverter : TypeConverter
  {
    public override Boolean GetStandardValuesSupported(ITypeDescriptorContext context)
    {
      return true;
    }

    /// <summary>
    /// Exclusive means the user can pick only from the offered names and cannot type free text.
    /// </summary>
    public override Boolean GetStandardValuesExclusive(ITypeDescriptorContext context)
    {
      return true;
    }
    public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
    {
      PropertyPhase current = null;
      String[] displayModes = null;
      // This is an exact type match, so a subclass of PropertyPhase takes the else branch and gets
      // no values.
      if (context != null &&
        context.Instance != null &&
        context.Instance.GetType() == typeof(PropertyPhase))
      {
        current = context.Instance as PropertyPhase;
        displayModes = new String[current.myDisplayModesKeys.Count];
        // Reads keys 1 through Count and stores key i at slot i - 1, e.g. with three keys the
        // names of keys 1, 2 and 3 fill slots 0, 1 and 2; each name is translated in the context
        // of the phase instance.
        for (Int32 i = 1; i <= current.myDisplayModesKeys.Count; i++)
        {
          displayModes[i - 1] = TranslationController.tr(current.myDisplayModesKeys[i], current);
        }
        return new StandardValuesCollection(displayModes);

      }
      else
      {
        // Any other edited object gets a collection built from null.
        return new StandardValuesCollection(null);
      }
    }

  } // DisplayModeConverter
  /// <summary>
  /// The Editor of the Tool Properties.
  /// </summary
  /// <remarks>
  /// Provides the possibility to do custom drawing, custom editing, etc...
  /// </remarks>
  public class PhaseTypeConverter : TypeConverter
  {
    /// <summary>
    /// Unlike the exact type check in DisplayModeConverter, this accepts any PropertyIObject,
    /// subclasses included.
    /// </summary>
    public override Boolean GetStandardValuesSupported(ITypeDescriptorContext context)
    {
      return (context != null &&
        context.Instance != null &&
        typeof(PropertyIObject).IsInstanceOfType(context.Instance)) ?
        true :
        false;
    }

    public override Boolean GetStandardValuesExclusive(ITypeDescriptorContext context)
    {
      return true;
    }

    /// <summary>
    /// Strings are accepted in both directions; other types fall back to the base converter.
    /// </summary>
    public override Boolean CanConvertTo(ITypeDescriptorContext context, Type destinationType)
    {
      return destinationType == typeof(String) ?
        true :
        base.CanConvertTo(context, destinationType);
    }

    public override Boolean CanConvertFrom(ITypeDescriptorContext context, Type destinationType)
    {
      return destinationType == typeof(String) ?
        true :
        base.CanConvertFrom(context, destinationType);
    }
  } // PhaseTypeConverter
}
