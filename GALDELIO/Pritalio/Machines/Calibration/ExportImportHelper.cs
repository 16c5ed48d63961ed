using System.IO;

namespace GALDELIO.Pritalio.Machines.Calibration
{
    /// <summary>
    /// Reads what a stored machine file holds from its name ("&lt;data type&gt;_&lt;machine type&gt;...").
    /// </summary>
    internal static class ExportImportHelper
    {
        internal const string PERSISTDATATYPE_MACHINENAME = "MachineName";

        /// <summary>The data type: the file name's part before the first underscore (the machine type it was stored for follows it).</summary>
        internal static string DeterminePersistDataType(string thePath)
        {
            return Path.GetFileNameWithoutExtension(thePath).Split('_')[0];
        }

        /// <summary>0 when the machine type named in the file is this machine's type, else non-zero.</summary>
        internal static int AssertTypeMatch(PritalioTypes theMachineType, string theTypeInFile, bool theIgnoreCase)
        {
            return string.Compare(theMachineType.ToString(), theTypeInFile, theIgnoreCase);
        }
    }
}
