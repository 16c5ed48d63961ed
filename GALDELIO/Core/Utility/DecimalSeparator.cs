namespace GALDELIO.Core.Utility
{
  using System;
  using System.Collections.Generic;
  using System.Globalization;
  using System.Linq;

  /// <summary>
  /// Class that provides functionality for determining the desired decimal separator
  /// </summary>
  public class DecimalSeparator {
    /// <summary>
    /// Stores the current decimal separator
    /// </summary>
    private static string myDecimalSeparator;

    /// <summary>
    /// Stores all possible decimal separators
    /// </summary>
    private static List<string> myDecimalSeparatorValues;

    /// <summary>
    /// Indicator if field 'myDecimalSeparator' or field 'CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator' should be used as decimal separator.
    /// </summary>
    private static bool myIsUseOSCulture;

    /// <summary>
    /// Initializes static members of the DecimalSeparator class
    /// </summary>
    static DecimalSeparator() {
      // Initialize result list with known values
      myDecimalSeparatorValues = new List<string>(new string[] { ".", "," });

      // When the IsUsingOSCulture is set to 'true' it prohibits the use of the member value 'myDecimalSeparator'
      // Default: 'false' => Value that defines, if the 'myDecimalSeparator' property should be used
      myIsUseOSCulture = false;
    }

    /// <summary>
    /// Gets or sets the decimal separator string
    /// </summary>
    public static string Separator {
      get {
        return myDecimalSeparator;
      }

      set {
        myDecimalSeparator = value;
        // Every assigned separator is also offered in AllSeparatorValues. Values already listed
        // are not added twice.
        if (!myDecimalSeparatorValues.Contains(myDecimalSeparator)) {
          myDecimalSeparatorValues.Add(myDecimalSeparator);
        }
      }
    }

    /// <summary>
    /// Gets decimal separator values
    /// </summary>
    public static string[] AllSeparatorValues {
      get {
        // Returns a copy, so callers cannot change the stored list.
        return myDecimalSeparatorValues.ToArray();
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether is use OS culture
    /// </summary>
    public static bool IsUseOSCulture {
      get {
        return myIsUseOSCulture;
      }

      set {
        myIsUseOSCulture = value;
      }
    }

    /// <summary>
    /// Returns the current decimal separator
    /// </summary>
    /// <returns>Returns the current decimal separator which is the OS culture decimal separator or the value defined in 'myDecimalSeparator'</returns>
    public static string CurrentDecimalSeparator() {
      string result = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

      // The OS culture separator is used when IsUseOSCulture is set or no separator has been
      // assigned yet.
      if (!myIsUseOSCulture && myDecimalSeparator != null) {
        result = myDecimalSeparator;
      }

      return result;
    }

    /// <summary>
    /// Returns culture info for current decimal separator
    /// </summary>
    /// <returns>Returns CultureInfo object</returns>
    public static CultureInfo CurrentCultureInfo() {
      // A culture created from the LCID is writable, unlike CultureInfo.InvariantCulture itself.
      // Only the decimal separator differs from invariant formatting.
      CultureInfo result = new CultureInfo(CultureInfo.InvariantCulture.LCID);
      result.NumberFormat.NumberDecimalSeparator = CurrentDecimalSeparator();

      return result;
    }

    /// <summary>
    /// Returns number format info for current decimal separator
    /// </summary>
    /// <returns>Returns NumberFormatInfo object</returns>
    public static NumberFormatInfo CurrentNumberFormatInfo() {
      // A new NumberFormatInfo starts with invariant settings and is writable.
      NumberFormatInfo result = new NumberFormatInfo();
      result.NumberDecimalSeparator = CurrentDecimalSeparator();

      return result;
    }

    /// <summary>
    /// Replace dynamically in the given localized value OS-related number decimal separator 
    /// </summary>
    /// <param name="value">Localized value</param>
    /// <returns>Returns value where the OS-related number decimal separator was replaced by the user-defined value</returns>
    public static string SetNumberDecimalSeparator(string value) {
      // Every occurrence of the OS separator is replaced, not only the decimal one. Example: OS
      // "," with configured ".": "1,5" becomes "1.5". If both are equal the text is unchanged.
      string result = value.Replace(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator, CurrentDecimalSeparator());
      return result;
    }
  }
}
