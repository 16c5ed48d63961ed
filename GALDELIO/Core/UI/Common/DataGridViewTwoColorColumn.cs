/*
 * Column whose cells are DataGridViewTwoColorCell; LocalizeObject translates its header and
 * tooltip and reports whether the header key was translated.
 */
using System;
using System.Windows.Forms;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.UI.Common
{
  /// <summary>
  /// A column with two colored buttons to display in a data grid view
  /// </summary>
  public class DataGridViewTwoColorColumn : DataGridViewButtonColumn, ILocalizable
  {
    string myLocKey;
    string myLocKeyToolTip;

    public DataGridViewTwoColorColumn() : base()
    {
      myLocKey = string.Empty;
      myLocKeyToolTip = string.Empty;
      // Cells of this column are built from this template, so they get the two-color cell type.
      base.CellTemplate = new DataGridViewTwoColorCell();
    }

    public string LocKey
    {
      get { return myLocKey; }
      set { myLocKey = value; }
    }

    #region ILocalizable Members

    public bool LocalizeObject(object theContext)
    {
      bool result = true;

      // The first call keeps the header text as the key, so later calls translate from the key and
      // not from already translated text.
      if (this.LocKey.Equals(string.Empty))
        LocKey = base.HeaderText;

      if (!this.LocKey.Equals(string.Empty))
        base.HeaderText = TranslationController.tr(this.LocKey, theContext);

      if (base.ToolTipText != null && !base.ToolTipText.Equals(string.Empty))
      {
        // The tooltip key is built once from the header key, and only while a tooltip is set.
        if (myLocKeyToolTip.Equals(string.Empty) && !this.LocKey.Equals(string.Empty))
          myLocKeyToolTip = String.Format(CCStringParms.LOC_PLEASE_INSERT_ADDITIONAL_INFORMATION, this.LocKey);

        if (!myLocKeyToolTip.Equals(string.Empty))
        {
          string toolTip = TranslationController.tr(this.myLocKeyToolTip, theContext);
          // An untranslated tooltip falls back to the translated header text.
          if (TranslationController.IsTranslated(this.myLocKeyToolTip, toolTip))
            base.ToolTipText = toolTip;
          else
            base.ToolTipText = base.HeaderText;
        }
      }

      // Only the header key decides the result; the tooltip outcome does not change it.
      if (!TranslationController.IsTranslated(this.LocKey, base.HeaderText))
        result = false;

      return result;
    }

    #endregion
  }
}
