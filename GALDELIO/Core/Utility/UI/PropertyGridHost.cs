using System.Windows.Forms;

namespace GALDELIO.Core.Utility.UI
{
    /// <summary>
    /// A dialog that shows an object in a property grid, where the user edits it in place.
    /// </summary>
    public class PropertyGridHost : Form
    {
        private readonly PropertyGrid myPropertyGrid;

        public PropertyGridHost()
        {
            myPropertyGrid = new PropertyGrid();
            myPropertyGrid.Dock = DockStyle.Fill;
            Controls.Add(myPropertyGrid);
            StartPosition = FormStartPosition.CenterParent;
        }

        public void SetPropertyGridContent(object theObject)
        {
            myPropertyGrid.SelectedObject = theObject;
        }

        public void SetPropertyGridContent(object theObject, string theTitle)
        {
            SetPropertyGridContent(theObject);
            Text = theTitle;
        }
    }
}
