/*
 * Constructs the test form by building its designer-defined tabs and status log.
 */
namespace GALDELIO.Core.Client.ClientDevicePLC
{
    public partial class FormClientDevicePLCTest : GALDELIO.Core.Client.UI.FormClientView
    {
        public FormClientDevicePLCTest()
        {
            InitializeComponent();
        }
    }
}
