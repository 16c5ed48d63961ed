/*
 * Attribute that sets a property's category in a property grid, and can replace that category with
 * one shared group when the setting does not apply to the current machine; isExcluded makes the
 * decision and ChoseInformation returns the text to use.
 */
using System;

using System.ComponentModel;
using System.Runtime.CompilerServices;
using GALDELIO.Machines.Pritalio.Machine;

namespace GALDELIO.Machines.Pritalio.SettingsManagement
{
  [AttributeUsage(AttributeTargets.Property)]
  public class DynamicCategory : CategoryAttribute
  {
    #region Methods - Internals
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static String ChoseInformation(PritalioController thePritalio, String theType, String theInformation)
    {
      if (isExcluded(thePritalio, theType))
      {
        // The leading "ZZZ" puts this category after the others when categories are sorted
        // alphabetically, so every non-applicable setting is grouped at the end.
        return @"ZZZ Settings that are not relevant for this machine type";
      }

      return theInformation;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static bool isExcluded(PritalioController thePritalio, String theType)
    {
      // Without a controller nothing can be checked, so each setting keeps its own category.
      if (thePritalio == null)
      {
        return false;
      }

      if (theType == @"S62" && !(thePritalio is S62Pritalio))
      {
        return true;
      }

      if (theType == @"ToolExchangeTopDown" && thePritalio.TypeOfToolExchange != ToolExchangeType.TOPDOWN)
      {
        return true;
      }

      if (theType == @"ToolExchangeNonManual" && thePritalio.TypeOfToolExchange == ToolExchangeType.MANUAL)
      {
        return true;
      }

      if (theType == @"ToolExchangeFromSide" && thePritalio.TypeOfToolExchange != ToolExchangeType.FROMSIDE)
      {
        return true;
      }

      if (theType == @"E33" && !(thePritalio is E33Pritalio))
      {
        return true;
      }

      if (theType == @"SMCU4" && !(thePritalio is Pritalio_SMCU4))
      {
        return true;
      }

      // A type string that matches none of the rules above is never excluded.
      return false;
    }
    #endregion
  }
}
