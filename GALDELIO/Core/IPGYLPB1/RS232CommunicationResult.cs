using GALDELIO.Core.Client.IContracts.Enumerations;

namespace GALDELIO.Core.IPGYLPB1
{
    /// <summary>
    /// The results of building an RS232 request, as the laser hands them on (cast to Result).
    /// </summary>
    internal enum RS232CommunicationResult
    {
        NotSupportedError = (int)Result.NOTSUPPORTED,
        UnknownError = (int)Result.UnknownError,
    }
}
