/*
 * Property object for a single element of a 2D toolpath curve. It adds the element's type text and
 * length under an element category, next to the inherited tool name. Reset empties both and then
 * calls the base Reset.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Properties;

namespace GALDELIO.CPro2DBase.OCC.Algo
{
	[TypeConverter(typeof(RuntimePropertyConverter))]
	public class PropertyToolpathElement : PropertyToolpathComponents, ISortable
	{
		private int mySelectedCount;
		private string myElementType;
		private double myLenght;

		public PropertyToolpathElement()
		{
			bool isConstructed = false;
			try
			{
				myElementType = string.Empty;
				myLenght = 0.0;
				isConstructed = true;
			}
			finally
			{
				if (!isConstructed)
				{
					Dispose(true);
				}
			}
		}
		/// <summary>
		/// Lists the toolpath, element and general categories in that order, translated with the
		/// same resource names as the attributes; only general maps to false.
		/// </summary>
		public virtual IDictionary<string, bool> GetSortedCategories()
		{

			IDictionary<string, bool> result= null;
			result = new Dictionary<string, bool>(3);
			result.Add(TranslationController.tr("CAT_TOOLPATH_PROPERTIES", typeof(PropertyToolpathComponents).Name), true);
			result.Add(TranslationController.tr("CAT_ELEMENT", typeof(PropertyToolpathElement).Name), true);
			result.Add(TranslationController.tr("CAT_GENERAL", typeof(PropertyIObject).FullName), false);
			return result;
		}

		/// <summary>
		/// Kept out of the grid by Browsable(false) and left untouched by Reset.
		/// </summary>
		[Browsable(false)]
		public int SelectedCountGetter
		{
			get
			{
				return mySelectedCount;
			}
			set
			{
				mySelectedCount = value;
			}
		}

		[LocalizedDescription("PR_TYPE_OF_THE_ELEMENT_DESCR", "PropertyToolpathElement")]
		[LocalizedCategory("CAT_ELEMENT", "PropertyToolpathElement")]
		public string Type
		{
			get
			{
				return myElementType;
			}
		}

		[LocalizedDescription("PR_LENGHT_OF_THE_CURRENT_ELEMENT_DESCR", "PropertyToolpathElement")]
		[TypeConverter(typeof(DoubleTypeConverter))]
		[LocalizedCategory("CAT_ELEMENT", "PropertyToolpathElement")]
		[MeasureType(MeasureType.Length)]
		public double Length
		{
			get
			{
				return myLenght;
			}
		}

		/// <summary>
		/// Own fields are cleared before the base clears the tool name; Detach reaches this through
		/// the override.
		/// </summary>
		protected override void Reset()
		{
			myElementType = string.Empty;
			myLenght = 0.0;
			base.Reset();
		}
	}
}
