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

	public abstract class ModelFilter
	{
		/// <summary>
		/// Merges two options. Equal options stay as they are, and NotDefined gives way to the
		/// other value. Two different defined options cancel out to NotDefined. Example: NotDefined
		/// with X gives X, and X with a different defined Y gives NotDefined.
		/// </summary>
		protected FilterOption combineOptions( FilterOption theOpt1, FilterOption theOpt2 )
		{
			FilterOption lRetVal;

			if ( theOpt1 == theOpt2 )
			{
				lRetVal = theOpt1;
			}
			else if ( theOpt1 == FilterOption.NotDefined )
			{
				lRetVal = theOpt2;
			}
			else if ( theOpt2 == FilterOption.NotDefined )
			{
				lRetVal = theOpt1;
			}
			else
			{
				lRetVal = FilterOption.NotDefined;
			}
			return lRetVal;
		}
	}
}
