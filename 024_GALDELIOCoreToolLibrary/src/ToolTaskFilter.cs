namespace GALDELIO.Core.ToolLibrary
{
	using System.Collections.Generic;

	using GALDELIO.Core.Client;
	using GALDELIO.Core.Client.BE_Extensions;
	using GALDELIO.Core.Client.Contracts;
	using GALDELIO.Core.Client.IContracts.BE;
	using GALDELIO.Core.Client.IContracts.BE.Fields;
	using GALDELIO.Core.Client.IContracts.BEX;
	using GALDELIO.Core.Client.IContracts.DB;
	using GALDELIO.Core.Client.IContracts.DB.LocalDB;
	using GALDELIO.Core.Client.IContracts.DBEX;
	using GALDELIO.Core.Client.IContracts.Enumerations.Mode;
	using GALDELIO.Core.Client.IContracts.Enumerations.Type;
	using GALDELIO.Core.Client.IContracts.Service;
	using GALDELIO.Core.Client.Server;
	using GALDELIO.Core.Client.Utility.IContracts.Exceptions;
	using GALDELIO.Core.Client.Utility.IContracts.Logging;
	using GALDELIO.Core.Client.Utility.Services;

	public class ToolTaskFilter : ModelFilter
	{
		public List<ToolClass> ToolClassList;
		public List<SpindleType> SpindleTypeList;
		public List<Material> MaterialList;
		public List<ParameterSet> ParameterSetList;
		public FilterOption IsAvailable;
		public FilterOption IsEnabled;

		/// <summary>
		/// Merges another filter into this one in place. A null filter leaves this one unchanged,
		/// and the other filter is only read.
		/// </summary>
		public void CombineWith(ToolTaskFilter theFiter)
		{
			if (theFiter != null)
			{
				// Each list is appended without removing duplicates, and a null list in the other
				// filter adds nothing. The four lists are merged independently.
				if (theFiter.ToolClassList != null)
				{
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

				// Options follow the combineOptions rules, so two different defined values become
				// NotDefined.
				this.IsAvailable = combineOptions(this.IsAvailable, theFiter.IsAvailable);
				this.IsEnabled = combineOptions(this.IsEnabled, theFiter.IsEnabled);
			}
		}
	}
}
