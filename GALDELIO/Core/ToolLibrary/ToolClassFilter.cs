/*
 * Filters tool classes by a list of tool types plus the available and custom options. Merging
 * appends the type lists and combines the options through the base rule.
 */
namespace GALDELIO.Core.ToolLibrary
{
	using System.Collections.Generic;

	using GALDELIO.Core.Client;
	using GALDELIO.Core.Client.IContracts.Enumerations.Type;

	public class ToolClassFilter : ModelFilter
	{
		/// <summary>
		/// The field is public and can be set to null, so CombineWith recreates it before
		/// appending.
		/// </summary>
		public List<ToolType> ToolTypeList;
		public FilterOption IsAvailable;
		public FilterOption IsCustom;

		/// <summary>
		/// No type list and undefined options: every tool passes.
		/// </summary>
		public ToolClassFilter()
		{
			ToolTypeList = new List<ToolType>();
		}

		public ToolClassFilter(ToolType theToolType) : this()
		{
			ToolTypeList.Add(theToolType);
		}

		/// <summary>
		/// The type list stays empty, so only the two options constrain the result.
		/// </summary>
		public ToolClassFilter(FilterOption theIsCustom, FilterOption theIsAvailable) : this()
		{
			IsCustom = theIsCustom;
			IsAvailable = theIsAvailable;
		}

		public void CombineWith(ToolClassFilter theFiter)
		{
			if (theFiter != null)
			{
				if (theFiter.ToolTypeList != null)
				{
					if (this.ToolTypeList == null)
					{
						this.ToolTypeList = new List<ToolType>();
					}
					// Types are appended without removing duplicates, so merging a filter with
					// itself lists each type twice.
					this.ToolTypeList.AddRange(theFiter.ToolTypeList);
				}

				// Options merge as in ModelFilter; for example, NotDefined combined with a defined
				// value takes that value.
				this.IsAvailable = combineOptions(this.IsAvailable, theFiter.IsAvailable);
				this.IsCustom = combineOptions(this.IsCustom, theFiter.IsCustom);
			}
		}
	}
}
