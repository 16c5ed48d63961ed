/*
 * Filters tool tasks by lists of tool classes, spindle types, materials and parameter sets, plus
 * the available and enabled options. Each convenience constructor seeds one or two of the lists.
 * CombineWith merges another filter into this one by appending its non-null lists and combining
 * the options through the base rule.
 */
namespace GALDELIO.Core.ToolLibrary
{
	using System.Collections.Generic;

	using GALDELIO.Core.Client;
	using GALDELIO.Core.Client.IContracts.Enumerations.Mode;
	using GALDELIO.Core.Client.IContracts.Enumerations.Type;

	public class ToolTaskFilter : ModelFilter
	{
		public List<ToolClass> ToolClassList;
		public List<SpindleType> SpindleTypeList;
		public List<Material> MaterialList;
		public List<ParameterSet> ParameterSetList;
		public FilterOption IsAvailable;
		public FilterOption IsEnabled;

		/// <summary>
		/// Empty lists and undefined options: every task passes.
		/// </summary>
		public ToolTaskFilter()
		{
			ToolClassList = new List<ToolClass>();
			SpindleTypeList = new List<SpindleType>();
			MaterialList = new List<Material>();
			ParameterSetList = new List<ParameterSet>();
		}

		public ToolTaskFilter(ToolClass theToolClass) : this()
		{
			ToolClassList.Add(theToolClass);
		}

		public ToolTaskFilter(SpindleType theSpindleType) : this()
		{
			SpindleTypeList.Add(theSpindleType);
		}

		/// <summary>
		/// This constructor chains through the tool-class constructor, so the class list and the
		/// material list each hold one entry.
		/// </summary>
		public ToolTaskFilter(ToolClass theToolClass, Material theMaterial) : this(theToolClass)
		{
			MaterialList.Add(theMaterial);
		}

		public ToolTaskFilter(Material theMaterial) : this()
		{
			MaterialList.Add(theMaterial);
		}

		public void CombineWith(ToolTaskFilter theFiter)
		{
			if (theFiter != null)
			{
				// A null list on the other filter is skipped rather than clearing this filter's
				// entries.
				if (theFiter.ToolClassList != null)
				{
					// Entries are appended without removing duplicates; merging two filters that
					// name the same class leaves it listed twice.
					this.ToolClassList.AddRange(theFiter.ToolClassList);
				}

				if (theFiter.SpindleTypeList != null)
				{
					this.SpindleTypeList.AddRange(theFiter.SpindleTypeList);
				}

				if (theFiter.MaterialList != null)
				{
					this.MaterialList.AddRange(theFiter.MaterialList);
				}

				if (theFiter.ParameterSetList != null)
				{
					this.ParameterSetList.AddRange(theFiter.ParameterSetList);
				}

				// Two different defined values become NotDefined, so that option then no longer
				// restricts the tasks.
				this.IsAvailable = combineOptions(this.IsAvailable, theFiter.IsAvailable);
				this.IsEnabled = combineOptions(this.IsEnabled, theFiter.IsEnabled);
			}
		}
	}
}
