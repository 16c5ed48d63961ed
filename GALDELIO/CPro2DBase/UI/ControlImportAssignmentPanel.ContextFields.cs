/*
 * Holds the panel's constructor-supplied parent container, configuration and application context,
 * together with the selected file and directory paths, a flag for the save button having been
 * clicked, and a zip flag that starts false.
 */
using System.Windows.Forms;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources.Controls;

namespace GALDELIO.CPro2DBase.UI
{
    public partial class ControlImportAssignmentPanel : CProUserControlPanel
    {
        /// <summary>
        /// Constructor values
        /// </summary>
        IContainerForCProUserControlPanels m_ParentForm;
        GALDELIO.Core.Configuration.IConfiguration m_Configuration;
        IAppContext m_AppContext;
        private string FilePath { get; set; }
        private string DiretoryPath { get; set; }
        private bool ButtonSaveClicked { get; set; }
        private bool isZip=false;
    }

}
