/*
 * Lets a property be edited through a modal open-file dialog limited to .exs files, returning the
 * picked path or, on cancel, the base editor's result.
 */
namespace GALDELIO.Core.ToolLibrary
{
    using System;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Windows.Forms;

    internal class FilteredFileNameEditor : UITypeEditor
    {
        /// <summary>
        /// Created once in the constructor and reused, so a FileName from an earlier edit stays
        /// set.
        /// </summary>
        private OpenFileDialog ofd;
        
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override Object EditValue(ITypeDescriptorContext context, IServiceProvider provider, Object value)
        {
            ofd.Filter = "eDrill script files (*.exs)|*.exs";

            // A null value skips this, so the dialog opens on the previous selection.
            if (value != null)
            {
                ofd.FileName = value.ToString();
            }

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                return ofd.FileName;
            }
            else
            {
                // Cancelling keeps the existing value, since the base editor returns it unchanged.
                return base.EditValue(context, provider, value);
            }
        }       
        
        public FilteredFileNameEditor()
        {
            Init();
        }

        private void Init()
        {
            this.ofd = new OpenFileDialog();            
        }
    }
}
