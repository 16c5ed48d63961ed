/*
 * Choices hidden from COM; Cancel and Retry reuse the values of CANCEL and RETRY, so each pair
 * compares equal and converts to the same integer.
 */
namespace GALDELIO.Pritalio.Machines
{
    using GALDELIO.Core.Client;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public enum ConnectionFailed_ProceedingOptions
    {
        CANCEL,
        SEARCH_DEVICES,
        RETRY,
        PICK,
        // Names that the product UI layer (034) uses.
        Cancel = CANCEL,
        Retry = RETRY,
        None,
        CloseTryConnect
    }
}
