/*
 * Holds one error report as three writable values: the source category, a numeric code and a text
 * description. They are filled either by a constructor or later through the property setters.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace GALDELIO.Pritalio.Machines.StateControlling
{
    /// <summary>
    /// ComVisible(false) keeps this type hidden from COM clients of the assembly.
    /// </summary>
    [ComVisible(false)]
    public class ErrorDescription
    {
        #region Variables, Properties

        private string m_Description;
        public string Description
        {
            get
            {
                return m_Description;
            }
            set
            {
                m_Description = value;
            }
        }

        private int m_ErrorCode;
        public int ErrorCode
        {
            get
            {
                return m_ErrorCode;
            }
            set
            {
                m_ErrorCode = value;
            }
        }

        private ErrorSources m_Source;

        public ErrorSources ErrorSource
        {
            get
            {
                return m_Source;
            }
            set
            {
                m_Source = value;
            }
        }

        #endregion

        #region Construction

        /// <summary>
        /// The default state means no error: source NoError, code 0 and an empty rather than null
        /// description, so Description can be read without a null check.
        /// </summary>
        public ErrorDescription()
        {
            m_Source = ErrorSources.NoError;

            m_ErrorCode = 0;

            m_Description = "";
        }

        /// <summary>
        /// Values are stored exactly as given, with no checks, so a null description passes
        /// through.
        /// </summary>
        public ErrorDescription(ErrorSources theSource, int theErrorCode, string theDescription)
        {
            m_Source = theSource;

            m_ErrorCode = theErrorCode;

            m_Description = theDescription;
        }

        #endregion
    }
}
