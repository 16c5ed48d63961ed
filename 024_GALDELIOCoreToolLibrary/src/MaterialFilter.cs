namespace GALDELIO.Core.ToolLibrary
{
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

	public class MaterialFilter : ModelFilter
	{
		public FilterOption IsAvailable;
		public FilterOption IsCustom;

		/// <summary>
		/// Merges another filter into this one in place, one option at a time through
		/// combineOptions. A null filter leaves this one unchanged. The other filter is only read,
		/// never changed.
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
