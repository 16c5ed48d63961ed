namespace GALDELIO.Core.OCC.Common
{
	using System.Collections.Generic;

	public abstract partial class AlgoModel
	{
		/// <summary>
		/// Gets the toolpaths an algorithm object made in a document.
		/// </summary>
		public static IList<int> GetToolpaths(OccDocument theDocument, int theAlgoID)
		{
			return getLinked(theDocument, LinkAlgo, theAlgoID);
		}

		/// <summary>
		/// Gets the temporary objects an algorithm object made in a document.
		/// </summary>
		public static IList<int> GetTempObjects(OccDocument theDocument, int theAlgoID)
		{
			return getLinked(theDocument, LinkAlgoTemp, theAlgoID);
		}

		private static IList<int> getLinked(OccDocument theDocument, string theRole, int theAlgoID)
		{
			return theDocument == null || theDocument.Native == null ? new List<int>() : theDocument.Native.GetLinked(theRole, theAlgoID);
		}
	}
}
