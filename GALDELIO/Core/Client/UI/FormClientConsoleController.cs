/*
 * Ties a console form to a view controller by keeping the form passed to the constructor; it adds
 * no other behavior.
 */
using GALDELIO.Core.Client.IContracts.Enumerations;

namespace GALDELIO.Core.Client.UI
{
    public class FormClientConsoleController : FormClientViewController
    {
        private FormClientConsole m_FormClientConsole;

        public FormClientConsoleController(FormClientConsole theForm)
            : base()
        {
            m_FormClientConsole = theForm;
        }
    }
}
