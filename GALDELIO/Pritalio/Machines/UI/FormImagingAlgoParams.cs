using System.Windows.Forms;

using GALDELIO.CPro2DBase.Machines.Controller;

namespace GALDELIO.Pritalio.Machines.UI
{
    /// <summary>
    /// Shows the search configuration of the machine camera's image processing.
    /// </summary>
    public class FormImagingAlgoParams : Form
    {
        public FormImagingAlgoParams(Machine2D theMachine)
        {
            Controls.Add(new PropertyGrid
            {
                Dock = DockStyle.Fill,
                SelectedObject = theMachine.Camera.SearchController.FiducialSearchConfig
            });
        }
    }
}
