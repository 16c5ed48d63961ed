using System.Windows.Forms;

using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI.Common;

namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// The view of the milling width measurement: the tools to measure with, the wanted and the
    /// measured width.
    /// </summary>
    public class FormMeasureMillingWidth : OperationView
    {
        private ComboBox myToolList;
        private Label myShouldBeWidth;
        private Label myIsWidth;
        private ToolDescriptorObject[] myTools;

        public FormMeasureMillingWidth()
        {
            myToolList = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
            myShouldBeWidth = new Label { Dock = DockStyle.Top };
            myIsWidth = new Label { Dock = DockStyle.Top };
            myMainPanel.Controls.AddRange(new Control[] { myIsWidth, myShouldBeWidth, myToolList });
        }

        /// <summary>Fills the tool list; the first tool is selected.</summary>
        public void InitTools(ToolDescriptorObject[] theTools)
        {
            myTools = theTools;
            myToolList.Items.Clear();
            foreach (ToolDescriptorObject theTool in theTools)
                myToolList.Items.Add(theTool.Name);
            if (myToolList.Items.Count > 0)
                myToolList.SelectedIndex = 0;
        }

        /// <summary>The ID of the selected tool, or InvalidID when none is selected.</summary>
        public int GetCurrentTool()
        {
            if (myTools == null || myToolList.SelectedIndex < 0)
                return BaseModel.InvalidID;
            return myTools[myToolList.SelectedIndex].ID;
        }

        public void SetShouldBeWidth(double theWidth_mm)
        {
            myShouldBeWidth.Text = theWidth_mm.ToString("0.000");
        }

        public void SetIsWidth(double theWidth_mm)
        {
            myIsWidth.Text = theWidth_mm.ToString("0.000");
        }
    }
}
