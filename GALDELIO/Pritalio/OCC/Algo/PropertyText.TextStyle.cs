/*
 * Exposes a text object to a property grid. The class attributes choose the runtime converter and
 * the default property, and each property's attributes set its order, translated name, description
 * and category. GetSortedCategories sets which categories come first and which are expanded. The
 * style properties are write-only and pass a single font flag bit to setFontAttr. updateTextObject
 * raises an object-modified notification for the graph view and then for the 3D view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Properties;
using ViewType = GALDELIO.Core.IContracts.ViewType;

namespace GALDELIO.Pritalio.OCC.Algo
{
	#region PropertyText

    /// <summary>
    /// Property interface for text geometry object
    /// </summary>
    [TypeConverter(typeof(RuntimePropertyConverter))]
    [DefaultProperty("Type")]
    public partial class PropertyText : PropertyIObject, ISortable
    {
        /// <summary>
        /// The flag values are distinct powers of two (1, 2, 4, 8), so each style has its own bit;
        /// for example, bold plus italic combine to 5.
        /// </summary>
        private const int FONT_FLAGS_BOLD = 1;
        private const int FONT_FLAGS_UNDERLINE = 2;
        private const int FONT_FLAGS_ITALIC = 4;
        private const int FONT_FLAGS_STRIKE_THROUGH = 8;

        private int mySelectedCount = 0;

        public PropertyText()
            : base(ViewType.ViewText)
        {
        }

        /// <summary>
        /// Override this method to provide property categories in your defined order. The bool value shows if the category is default expanded or not.
        /// </summary>
        /// <returns></returns>
        public virtual IDictionary<string, bool> GetSortedCategories() 
	     {
             // Entries are added in the order object data, location, style, orientation, general,
             // and true marks only the first two as expanded by default. Dictionary.Add throws if
             // two translated titles are equal. The orientation and general titles are looked up
             // under different translation contexts from the other three.
             IDictionary<String, bool> result = null;
             result = new Dictionary<String, bool>(5);
             result.Add(TranslationController.tr("CAT_OBJECT_DATA", "GALDELIO.Pritalio.OCC.Algo.PropertyText"), true);//object data
             result.Add(TranslationController.tr("CAT_LOCATION", "GALDELIO.Pritalio.OCC.Algo.PropertyText"), true);//location
             result.Add(TranslationController.tr("CAT_STYLE", "GALDELIO.Pritalio.OCC.Algo.PropertyText"), false);//style
             result.Add(TranslationController.tr("CAT_ORIENTATION", "PropertyText"), false);//orientation
             result.Add(TranslationController.tr("CAT_GENERAL", "GALDELIO.Core.OCC.Common.PropertyIObject"), false);//general
             return result;
	     }

        /// <summary>
        /// Hidden from the grid by Browsable(false); it only stores the count assigned to it.
        /// </summary>
        [Browsable(false)]
        public int SelectedCountGetter
        {
            get { return mySelectedCount; }
            set { mySelectedCount = value; }
        }

        [PropertyOrderAttribute(11)]
        [LocalizedDisplayNameAttribute("PR_TYPE_NAME", "GALDELIO.Pritalio.OCC.Algo.PropertyText"), LocalizedDescriptionAttribute("PR_TYPE_DESCR", "GALDELIO.Pritalio.OCC.Algo.PropertyText"), LocalizedCategory("CAT_OBJECT_DATA", "GALDELIO.Pritalio.OCC.Algo.PropertyText")]
        public string Type
        {
            // Read-only display value: every instance returns the same translated text-type label.
            get
            {
                return TranslationController.tr("LBL_TEXT_TYPE", this);
            }
        }

        [PropertyOrderAttribute(32)]
        [LocalizedDisplayNameAttribute("PR_BOLD_NAME", "PropertyText"), LocalizedDescriptionAttribute("PR_FONT_FLAGS7_DESCR", "PropertyText")]
        [LocalizedCategory("CAT_STYLE", "GALDELIO.Pritalio.OCC.Algo.PropertyText"), DefaultValue(false)]
        public bool Bold
        {
            // Write-only: the value goes straight to setFontAttr with the bold bit (1), and this
            // class keeps no copy to read back.
            set 
            {
                setFontAttr(value, FONT_FLAGS_BOLD);
            }
        }

        [PropertyOrderAttribute(33)]
        [LocalizedDisplayNameAttribute("PR_ITALIC_NAME", "PropertyText"), LocalizedDescriptionAttribute("PR_FONT_FLAGS9_DESCR", "PropertyText"), LocalizedCategory("CAT_STYLE", "GALDELIO.Pritalio.OCC.Algo.PropertyText"), DefaultValue(false)]
        public bool Italic
        {
            set
            {
                setFontAttr(value, FONT_FLAGS_ITALIC);
            }
        }

        [PropertyOrderAttribute(34)]
        [LocalizedDisplayNameAttribute("PR_UNDERLINE_NAME", "PropertyText"), LocalizedDescriptionAttribute("PR_FONT_FLAGS8_DESCR", "PropertyText"), LocalizedCategory("CAT_STYLE", "GALDELIO.Pritalio.OCC.Algo.PropertyText"), DefaultValue(false)]
        public bool Underline
        {
            set
            {
                setFontAttr(value, FONT_FLAGS_UNDERLINE);
            }
        }

        [PropertyOrderAttribute(35)]
        [LocalizedDisplayNameAttribute("PR_STRIKE_THROUGH_NAME", "GALDELIO.Pritalio.OCC.Algo.PropertyText"), LocalizedDescriptionAttribute("PR_STRIKE_THROUGH_DESCR", "GALDELIO.Pritalio.OCC.Algo.PropertyText"), LocalizedCategory("CAT_STYLE", "GALDELIO.Pritalio.OCC.Algo.PropertyText"), DefaultValue(false)]
        public bool StrikeThrough
        {
            set
            {
                setFontAttr(value, FONT_FLAGS_STRIKE_THROUGH);
            }
        }

        /// <summary>
        /// Notifies the graph view and then the 3D view that the object changed.
        /// </summary>
        private void updateTextObject()
        {
            RaiseObjectModified(ViewType.Graph);
            RaiseObjectModified(ViewType.View3D);
        }
    }

    #endregion
}
