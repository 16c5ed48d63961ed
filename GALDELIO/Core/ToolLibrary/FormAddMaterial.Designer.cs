using GALDELIO.Core.UI.Common.CoreResources;

namespace GALDELIO.Core.ToolLibrary
{
    partial class FormAddMaterial
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton myAddMateriaBtn;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton m_btnDone;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox myMaterialGroup;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox myExistingMaterialGroup;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton myDeleteBtn;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProListView myExistedMaterialsListView;
        internal GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox myCopyFromCheckBox;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox myMaterialsComboBox;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProTextBox myMaterialName;
        private System.Windows.Forms.ContextMenuStrip myContextMenu;
        private System.Windows.Forms.ToolStripMenuItem myRenameMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem myRemoveMenuItem;
    }
}
