using System.Runtime.InteropServices;

namespace GALDELIO.Core.IContracts
{
    /// <summary>
    /// Brings a loaded document of an older version up to date.
    /// </summary>
    [ComVisible(false)]
    public interface IDocumentUpdater
    {
        bool IsBackupNeeded(IDocument theDocument);
        bool Update(IDocument theDocument);
    }
}
