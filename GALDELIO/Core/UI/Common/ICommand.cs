using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.IContracts;

namespace GALDELIO.Core.UI.Common
{
    /// <summary>A command shared by menu and toolbar items: its look, its operation and how it is bound to it.</summary>
    public interface ICommand
    {
        String Category { get; set; }
        Boolean Enabled { get; set; }
        Image Image { get; }
        String ImageKey { set; }
        IList<ToolStripItem> MenuItems { get; }
        String Name { get; set; }
        Int32 OperationID { get; set; }
        String PersistentData { get; set; }
        String PersistentKey { get; set; }
        String ShortCut { get; set; }
        IList<ToolStripItem> ToolStripItems { get; }
        String ToolTipText { get; set; }
        CommandBinding BindingInfo { get; set; }
        Boolean IsToggleCommand { get; set; }
        Boolean IsSeparator { get; set; }
        String Tag { get; set; }
    }
}
