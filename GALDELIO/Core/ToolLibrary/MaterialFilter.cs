/*
 * Holds the custom and available options used to filter materials. It merges another material
 * filter into itself using the option rule from the base filter class.
 */
namespace GALDELIO.Core.ToolLibrary
{
	using GALDELIO.Core.Client;
	using GALDELIO.Core.Client.IContracts.Enumerations.Type;

	public class MaterialFilter : ModelFilter
	{
		public FilterOption IsAvailable;
		public FilterOption IsCustom;

		public MaterialFilter()
		{
		}

		public MaterialFilter(FilterOption theIsCustom, FilterOption theIsAvailable)
		{
			IsCustom = theIsCustom;
			IsAvailable = theIsAvailable;
		}

		/// <summary>
		/// A null argument leaves this filter unchanged. Otherwise both options are replaced in
		/// place by their merged values.
		/// </summary>
		public void CombineWith(MaterialFilter theFiter)
		{
			if (theFiter != null)
			{
				this.IsAvailable = combineOptions(this.IsAvailable, theFiter.IsAvailable);
				this.IsCustom = combineOptions(this.IsCustom, theFiter.IsCustom);
			}
		}
	}
}
