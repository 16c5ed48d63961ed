using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GALDELIO.Core.UI.Common;

namespace GALDELIO.Core.UI
{
    /// <summary>
    /// The macro dialog: the operations to run one after the other, checked in a list.
    /// </summary>
    public class FormMacroOperation : OperationView
    {
        private CheckedListBox myOperationsLb;

        public FormMacroOperation()
        {
            Text = "MACRO";
            LocKey = "MACRO";
            myOperationsLb = new CheckedListBox { Name = "myOperationsLb", Dock = DockStyle.Fill, CheckOnClick = true };
            foreach (OperationID anID in Enum.GetValues(typeof(OperationID)))
            {
                if (!myOperationsLb.Items.Contains(anID))
                    myOperationsLb.Items.Add(anID);
            }
            myMainPanel.Controls.Add(myOperationsLb);
            ShowDialogButtons = "Ok Cancel";
            Size = new System.Drawing.Size(320, 480);
        }

        /// <summary>The IDs of the checked operations, in the order of the list.</summary>
        public int[] GetSelectedOperations()
        {
            List<int> aResult = new List<int>();
            foreach (OperationID anID in myOperationsLb.CheckedItems)
                aResult.Add((int)anID);
            return aResult.ToArray();
        }
    }
}
