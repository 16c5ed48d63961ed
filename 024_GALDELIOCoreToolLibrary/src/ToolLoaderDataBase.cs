namespace GALDELIO.Core.ToolLibrary
{
	using GALDELIO.Core.BCL.ToolLibrary;
	using GALDELIO.Core.Client;
	using GALDELIO.Core.Client.Contracts;
	using GALDELIO.Core.Client.Contracts.Implementation;
	using GALDELIO.Core.Client.BE_Extensions;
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

	using GALDELIO.Core.ToolLibrary.Deprecated;

	public class ToolLoaderDataBase : ToolLoader
	{
		public ToolLoaderXML m_ToolLoaderXML = null;

		/// <summary>
		/// Empty body, so calling it has no effect.
		/// </summary>
		private void exportToXml(string filename)
		{
		}

		/// <summary>
		/// Empty body, so calling it has no effect.
		/// </summary>
		private void importFromXml(string fileName)
		{
		}

		/// <summary>
		/// Always sets the out data to null and returns false, so callers see every load through
		/// this loader as failed.
		/// </summary>
		public override bool Load( string theTooName, out ToolLibraryData theToolLibraryData )
		{
			theToolLibraryData = null;
			return false;
		}

		/// <summary>
		/// Always returns false and ignores both arguments, so nothing is written.
		/// </summary>
		public override bool Save( string theTooName, ToolLibraryData theToolLibraryData )
		{
			return false;
		}
	}
}
