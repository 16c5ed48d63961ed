using System.Collections.Generic;
using GALDELIO.Core.ToolLibrary.Deprecated;

namespace GALDELIO.Core.ToolLibrary
{
    /// <summary>
    /// Keeps tool library data in memory by name: Load returns what Save stored under that name.
    /// </summary>
    internal class InMemoryLoader : ToolLoader
    {
        private readonly Dictionary<string, ToolLibraryData> myData = new Dictionary<string, ToolLibraryData>();

        public override bool Load(string theTooName, out ToolLibraryData theToolLibraryData)
        {
            return myData.TryGetValue(theTooName, out theToolLibraryData);
        }

        public override bool Save(string theTooName, ToolLibraryData theToolLibraryData)
        {
            myData[theTooName] = theToolLibraryData;
            return true;
        }
    }
}
