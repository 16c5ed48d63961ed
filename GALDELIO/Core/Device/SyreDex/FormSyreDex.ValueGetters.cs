/*
 * Static helpers that cast untyped object arguments to WinForms, charting or settings types and
 * then read one member, set one property or dispose the object. Callers can therefore work through
 * plain object values while the type knowledge stays here. A null or wrongly typed argument makes
 * a helper throw rather than return a default.
 */
#nullable disable

using GALDELIO.Core.Device.SyreDex.Settings;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace GALDELIO.Core.Device.SyreDex
{
  public partial class FormSyreDex : Form, IGUI
  {
    internal static byte GetStopOption(object options)
    {
      return ((StartStopOptions) options).StopOption;
    }

    /// <summary>
    /// SelectedText is the highlighted part of the combo box's edit field, not the text of the
    /// selected item, so it can be empty while an item is selected.
    /// </summary>
    internal static object GetSelectedText(object comboBox)
    {
      return ((ComboBox) comboBox).SelectedText;
    }

    internal static object GetAccXLimit(object setting)
    {
      return ((Setting) setting).AccXLimit;
    }

    internal static byte GetLimitOption(object limit)
    {
      return ((Limit) limit).Option;
    }

    internal static double GetLimit1(object limit)
    {
      return ((Limit) limit).Limit1;
    }

    /// <summary>
    /// The explicit conversion throws OverflowException for NaN, infinity or values beyond
    /// decimal's range: 1e30 overflows, while 2.5 becomes 2.5m.
    /// </summary>
    internal static decimal ToDecimal(double value)
    {
      return (decimal) value;
    }

    internal static double GetLimit2(object limit)
    {
      return ((Limit) limit).Limit2;
    }

    internal static object GetAccYLimit(object setting)
    {
      return ((Setting) setting).AccYLimit;
    }

    internal static object GetAccZLimit(object setting)
    {
      return ((Setting) setting).AccZLimit;
    }

    internal static object GetHumidityLimit(object setting)
    {
      return ((Setting) setting).HumidityLimit;
    }

    internal static object GetTemperatureRhLimit(object setting)
    {
      return ((Setting) setting).TemperatureRhLimit;
    }

    internal static object GetTemperatureLimit(object setting)
    {
      return ((Setting) setting).TemperatureLimit;
    }

    internal static double GetAccelarationRate(object setting)
    {
      return ((Setting) setting).AccelarationRate;
    }

    internal static bool ContainsItem(object items, object item)
    {
      // Contains matches items through Equals, so an equal value counts even if it is a different
      // instance.
      return ((ComboBox.ObjectCollection) items).Contains(item);
    }

    internal static void SetSelectedItem(object comboBox, object item)
    {
      ((ComboBox) comboBox).SelectedItem = item;
    }

    internal static double GetRhRate(object setting)
    {
      return ((Setting) setting).RhRate;
    }

    internal static double GetTRate(object setting)
    {
      return ((Setting) setting).TRate;
    }

    internal static double GetOnlineInterval(object setting)
    {
      return ((Setting) setting).OnlineInterval;
    }

    internal static bool GetIsTwoG(object setting)
    {
      return ((Setting) setting).IsTwoG;
    }

    internal static bool IsControlEnabled(object control)
    {
      return ((Control) control).Enabled;
    }

    /// <summary>
    /// Empty entries are kept, so "a,,b" split on ',' gives three parts: "a", "", "b".
    /// </summary>
    internal static object SplitString(object text, object separators)
    {
      return ((string) text).Split((char[]) separators);
    }

    /// <summary>
    /// Convert.ToInt32 returns 0 for a null string, throws FormatException for non-numeric text
    /// such as "4a", and throws OverflowException beyond the int range.
    /// </summary>
    internal static int ParseInt(object text)
    {
      return Convert.ToInt32((string) text);
    }

    internal static object GetControlAt(object controls, int index)
    {
      // An index outside the collection throws instead of returning null.
      return ((Control.ControlCollection) controls)[index];
    }

    internal static void DisposeComponent(object component)
    {
      ((Component) component).Dispose();
    }

    /// <summary>
    /// Control.ControlCollection derives from ArrangedElementCollection, so a form's Controls can
    /// be passed here.
    /// </summary>
    internal static int GetElementCount(object elements)
    {
      return ((System.Windows.Forms.Layout.ArrangedElementCollection) elements).Count;
    }

    internal static void SetCursorInterval(object cursor, double interval)
    {
      ((System.Windows.Forms.DataVisualization.Charting.Cursor) cursor).Interval = interval;
    }

    /// <summary>
    /// The value is the local date with its time set to midnight.
    /// </summary>
    internal static DateTime GetToday()
    {
      return DateTime.Today;
    }
  }
}
