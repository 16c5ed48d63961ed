/*
 * Adds a hidden per-tool selection count and a category order to the common tool property object
 * shown in the grid.
 */
using System.Collections.Generic;
using System.ComponentModel;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility;

namespace GALDELIO.CPro2DBase.OCC.Algo
{
	[DefaultProperty("Diameter")]
	public class PropertyTool : global::GALDELIO.Core.OCC.Common.PropertyTool, ISortable
	{
		private int myCountObjectsTool;

		[Browsable(false)]
		public int SelectedCountGetter
		{
			get
			{
				return myCountObjectsTool;
			}
			set
			{
				myCountObjectsTool = value;
			}
		}

		/// <summary>
		/// Tool properties come before general ones, with tool mapped to true and general to false.
		/// Names are translated against the base classes' resource names.
		/// </summary>
		public virtual IDictionary<string, bool> GetSortedCategories()
		{
			IDictionary<string, bool> result = null;
			result = new Dictionary<string, bool>(2);
			result.Add(TranslationController.tr("CAT_TOOL_PROPERTIES", "GALDELIO.Core.OCC.Common.PropertyBasisTool"), true);
			result.Add(TranslationController.tr("CAT_GENERAL", "GALDELIO.Core.OCC.Common.PropertyIObject"), false);

			return result;
		}
	}
}
