using System.Windows.Forms;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources.Controls;

namespace GALDELIO.Core.UI
{
    /// <summary>
    /// The dialog that picks the real tool of the library to take the place of a virtual tool.
    /// </summary>
    public class FormAssignTool : OperationView
    {
        private CProLabel myVirtualToolLbl;
        private ListBox myRealToolsLb;

        public FormAssignTool()
        {
            Text = "ASSIGN_TOOL";
            LocKey = "ASSIGN_TOOL";
            myVirtualToolLbl = new CProLabel { Name = "myVirtualToolLbl", Dock = DockStyle.Top, Height = 24 };
            myRealToolsLb = new ListBox { Name = "myRealToolsLb", Dock = DockStyle.Fill };
            myMainPanel.Controls.Add(myRealToolsLb);
            myMainPanel.Controls.Add(myVirtualToolLbl);
            ShowDialogButtons = "Ok Cancel";
            Size = new System.Drawing.Size(360, 420);
        }

        /// <summary>The name of the virtual tool to be replaced.</summary>
        public void SetVirtualTool(string theName)
        {
            myVirtualToolLbl.Text = theName;
        }

        /// <summary>The tools to choose from; the first is chosen.</summary>
        public void SetRealTools(object[] theTools)
        {
            myRealToolsLb.Items.Clear();
            myRealToolsLb.Items.AddRange(theTools);
            if (theTools.Length > 0)
                myRealToolsLb.SelectedIndex = 0;
        }

        /// <summary>The chosen tool; null when none is chosen.</summary>
        public object GetSelectedRealTool()
        {
            return myRealToolsLb.SelectedItem;
        }
    }
}
