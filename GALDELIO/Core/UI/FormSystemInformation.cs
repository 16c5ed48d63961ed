using System;
using System.Windows.Forms;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.UI.Common.CoreResources.Forms;

namespace GALDELIO.Core.UI
{
    /// <summary>
    /// Shows the system the program runs on: operating system, runtime, processors, memory and paths.
    /// </summary>
    public class FormSystemInformation : CProBaseForm
    {
        public FormSystemInformation()
        {
            Text = "SYSTEM_INFORMATION";
            LocKey = "SYSTEM_INFORMATION";
            CProListView aList = new CProListView { Name = "mySystemInfoLv", Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
            aList.Columns.Add("ITEM", 200);
            aList.Columns.Add("VALUE", 400);
            addItem(aList, "OS", Environment.OSVersion.ToString());
            addItem(aList, "RUNTIME", Environment.Version.ToString());
            addItem(aList, "64BIT_PROCESS", Environment.Is64BitProcess.ToString());
            addItem(aList, "PROCESSORS", Environment.ProcessorCount.ToString());
            addItem(aList, "WORKING_SET", Environment.WorkingSet.ToString());
            addItem(aList, "MACHINE", Environment.MachineName);
            addItem(aList, "USER", Environment.UserName);
            addItem(aList, "DIRECTORY", AppDomain.CurrentDomain.BaseDirectory);
            myBaseMainPanel.Controls.Add(aList);
            Size = new System.Drawing.Size(640, 400);
        }

        private static void addItem(ListView theList, string theKey, string theValue)
        {
            theList.Items.Add(new ListViewItem(new[] { theKey, theValue }));
        }
    }
}
