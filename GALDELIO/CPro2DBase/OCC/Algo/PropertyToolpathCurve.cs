/*
 * Property object for a single curve of a 2D toolpath. It adds the curve's element count and
 * length, under their own category, to the tool name inherited from PropertyToolpathComponents.
 * Reset clears both values and then the inherited ones, so a Detach leaves the object empty.
 */
using System.Collections.Generic;
using System.ComponentModel;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Properties;

namespace GALDELIO.CPro2DBase.OCC.Algo
{
	[TypeConverter(typeof(RuntimePropertyConverter))]
	public class PropertyToolpathCurve : PropertyToolpathComponents, ISortable
	{
		private int myElementsCount;
		private double myCurveLenght;
		private int mySelectedCount;

		/// <summary>
		/// The base constructor has already set the tool name to empty before these fields are set.
		/// </summary>
		public PropertyToolpathCurve()
		{
			bool isConstructed = false;
			try
			{
				myElementsCount = 0;
				myCurveLenght = 0.0;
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
		/// Categories are translated with the type names as resource names, matching the attribute
		/// arguments. The toolpath and curve groups map to true and the general group to false.
		/// </summary>
		public virtual IDictionary<string, bool> GetSortedCategories()
		{
			IDictionary<string, bool> result= null;
			result = new Dictionary<string, bool>(3);
			result.Add(TranslationController.tr("CAT_TOOLPATH_PROPERTIES", typeof(PropertyToolpathComponents).Name), true);
			result.Add(TranslationController.tr("CAT_CHILD_CURVE", typeof(PropertyToolpathCurve).Name), true);
			result.Add(TranslationController.tr("CAT_GENERAL", typeof(PropertyIObject).FullName), false);
			return result;
		}

		/// <summary>
		/// Hidden from the grid; Reset does not clear it, so it keeps its value across Detach.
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

		[LocalizedDescription("PR_NUMBER_OF_ELEMENTS_IN_THE_CURVE_DESCR", "PropertyToolpathCurve")]
		[LocalizedDisplayName("PR_NUMBER_OF_ELEMENTS_NAME", "PropertyToolpathCurve")]
		[LocalizedCategory("CAT_CHILD_CURVE", "PropertyToolpathCurve")]
		public int ElementsCount
		{
			get
			{
				return myElementsCount;
			}
		}

		[LocalizedDisplayName("PR_LENGHT_OF_THE_CURVE", "PropertyToolpathCurve")]
		[MeasureType(Core.Utility.MeasureType.Length)]
		[LocalizedCategory("CAT_CHILD_CURVE", "PropertyToolpathCurve")]
		[LocalizedDescription("PR_LENGHT_OF_THE_CURVE_DESCR", "PropertyToolpathCurve")]
		[TypeConverter(typeof(DoubleTypeConverter))]
		public double Length
		{
			get
			{
				return myCurveLenght;
			}
		}

		protected override void Reset()
		{
			myElementsCount = 0;
			myCurveLenght = 0.0;
			base.Reset();
		}
	}
}
