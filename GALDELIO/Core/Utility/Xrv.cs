/*
 * Bundles a return value with a validity flag and an error message, all fixed after construction.
 * The one-argument constructor marks success with an empty message; the two-argument one marks
 * failure.
 */
namespace GALDELIO.Core.Utility
{
    public class Xrv<T>
    {
        public T ReturnValue { get; private set; }

        public bool IsValid { get; private set; }

        public string ErrorMessage { get; private set; }

        public Xrv(T theReturnValue, bool theIsValid, string theErrorMessage)
        {
            ReturnValue = theReturnValue;
            IsValid = theIsValid;
            ErrorMessage = theErrorMessage;
        }

        public Xrv(T theReturnValue) : this(theReturnValue, true, "") { }

        public Xrv(T theReturnValue, string theErrorMessage) : this(theReturnValue, false, theErrorMessage) { }
    }
}
