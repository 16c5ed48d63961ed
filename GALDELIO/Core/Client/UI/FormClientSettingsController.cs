/*
 * Controller that keeps the settings form it was constructed with, inheriting client and device
 * tracking from FormClientViewController.
 */
using System.Windows.Forms;

using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations.Mode;

namespace GALDELIO.Core.Client.UI
{
    public class FormClientSettingsController : FormClientViewController
    {
        private FormClientSettings m_FormClientSettings;
        public FormClientSettingsController(FormClientSettings theForm)
        {
            
            m_FormClientSettings = theForm;
        }
    }
}
