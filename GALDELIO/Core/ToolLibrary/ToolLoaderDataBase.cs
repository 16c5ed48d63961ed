/*
 * Tool loader whose overrides do no work. Load sets its output to null and returns false, Save
 * returns false, and the XML helpers have empty bodies.
 */
namespace GALDELIO.Core.ToolLibrary
{
	using GALDELIO.Core.Client;
	using GALDELIO.Core.Client.IContracts.Enumerations.Mode;
	using GALDELIO.Core.Client.IContracts.Enumerations.Type;

	using GALDELIO.Core.ToolLibrary.Deprecated;

	public class ToolLoaderDataBase : ToolLoader
	{
		public ToolLoaderXML m_ToolLoaderXML = null;

		private void exportToXml(string filename)
		{
		}

		private void importFromXml(string fileName)
		{
		}

		public override bool Load( string theTooName, out ToolLibraryData theToolLibraryData )
		{
			// The out parameter must be assigned before returning, so callers always receive null
			// together with false.
			theToolLibraryData = null;
			return false;
		}

		public override bool Save( string theTooName, ToolLibraryData theToolLibraryData )
		{
			return false;
		}
	}
}
