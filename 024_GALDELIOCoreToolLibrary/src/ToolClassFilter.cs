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
	using GALDELIO.Core.Client.IContracts.Enumerations.Type;
	using GALDELIO.Core.Client.IContracts.Service;
	using GALDELIO.Core.Client.Server;
	using GALDELIO.Core.Client.Utility.IContracts.Exceptions;
	using GALDELIO.Core.Client.Utility.IContracts.Logging;
	using GALDELIO.Core.Client.Utility.Services;

	public class ToolClassFilter : ModelFilter
	{
		public List<ToolType> ToolTypeList;
		public FilterOption IsAvailable;
		public FilterOption IsCustom;

		/// <summary>
		/// Merges another filter into this one in place. A null filter leaves this one unchanged,
		/// and the other filter is only read.
		/// </summary>
		public void CombineWith(ToolClassFilter theFiter)
		{
			if (theFiter != null)
			{
				// Tool types are appended without removing duplicates. A null list in the other
				// filter adds nothing.
				if (theFiter.ToolTypeList != null)
				{
					this.ToolTypeList.AddRange(theFiter.ToolTypeList);
				}

				// Options follow the combineOptions rules, so two different defined values become
				// NotDefined.
				this.IsAvailable = combineOptions(this.IsAvailable, theFiter.IsAvailable);
				this.IsCustom = combineOptions(this.IsCustom, theFiter.IsCustom);
			}
		}
	}
}
