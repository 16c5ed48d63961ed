/*
 * Holds one error as a source, a numeric code and a text, all of which can be set freely. The
 * parameterless constructor gives a no-error value with code 0 and empty text; the other
 * constructor stores its three arguments as given.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace GALDELIO.Machines.Pritalio.StateControlling
{
    [ComVisible(false)]
    public class ErrorDescription
    {
        private string m_Description;
        public string Description
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_Description; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_Description = value; }
        }

        private int m_ErrorCode;
        public int ErrorCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_ErrorCode; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_ErrorCode = value; }
        }

        private ErrorSources m_Source;
        public ErrorSources ErrorSource
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_Source; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_Source = value; }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ErrorDescription()
        {
            // An empty string rather than null, so a default instance never has a null
            // Description.
            m_Description = "";
            m_ErrorCode = 0;
            m_Source = ErrorSources.NoError;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ErrorDescription(ErrorSources theSource, int theErrorCode, string theDescription)
        {
            m_Source = theSource;
            m_ErrorCode = theErrorCode;
            // A null description is stored as null, unlike in the default constructor.
            m_Description = theDescription;
        }
    }
}
