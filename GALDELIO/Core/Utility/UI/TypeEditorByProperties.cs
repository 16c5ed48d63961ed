namespace GALDELIO.Core.Utility.UI
{
    using System;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Windows.Forms.Design;

    /// <summary>
    /// This Class is a standard type editor that overrides the EditValue and GetEditStyle methods
    /// to provide an editor dialog. The standard property gird CollectionEditor control must be
    /// overridden, because it didn't call the type editor properly. We use a PropertyGrid to display
    /// the properties of an object until we programmed a good collection editor.
    /// </summary>
    public class TypeEditorByProperties : System.Drawing.Design.UITypeEditor
    {
        /// <summary>Edits the value of the specified object using the editor style indicated by GetEditStyle.</summary>
        /// <returns>The new value of the object. If the value of the object has not changed, this should return the same object it was passed.</returns>
        /// <param name="theContext">An ITypeDescriptorContext that can be used to gain additional context information. </param>
        /// <param name="theProvider">An IServiceProvider that this editor can use to obtain services.</param>
        /// <param name="theObjectToChange">The object to edit. </param>
        public override object EditValue(ITypeDescriptorContext theContext, IServiceProvider theProvider, object theObjectToChange)
        {
            //// Only when a service provider exists an editor is available.
            if ((null != theProvider) && (null != theContext))
            {
                // The grid supplies this service only while hosting an editor; without it no modal
                // dialog can be shown, so the base editor handles the value instead.
                IWindowsFormsEditorService wfes = (IWindowsFormsEditorService)theProvider.GetService(typeof(IWindowsFormsEditorService));

                if (null != wfes)
                {
                    //// Create a form with a PropertyGrid inside
                    PropertyGridHost form = new PropertyGridHost();

                    //// Setup the PropertyGrid
                    form.SetPropertyGridContent(theObjectToChange);
                    wfes.ShowDialog(form);
                    // The grid edits the passed object in place, so the value is read back only
                    // after the modal dialog closes.
                    wfes.ShowDialog(form);                                             //// Shows the form as a modal dialog box
                    // The same reference is returned, so for a reference type the grid sees the
                    // changes made inside the dialog; a copied value type would lose them.
                    return theObjectToChange;
                }
            }

            // Reached when either argument is null or the service is missing; the base editor
            // returns the value unchanged.
            return base.EditValue(theContext, theProvider, theObjectToChange);
        }

        /// <summary>Gets the editor style used by the UITypeEditor.EditValue(System.IServiceProvider,System.Object) method. </summary>
        /// <returns>A UITypeEditorEditStyle value that indicates the style of editor used by the UITypeEditor.EditValue(System.IServiceProvider,System.Object) method. If the UITypeEditor does not support this method, then UITypeEditor.GetEditStyle() will return UITypeEditorEditStyle.None.</returns>
        /// <param name="theContext">An ITypeDescriptorContext that can be used to gain additional context information. </param>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext theContext)
        {
            // Without a context the editor is not being used from a property grid, so no dropdown
            // button for the dialog is offered.
            if (null != theContext)
            {
                // Modal makes the grid show an ellipsis button that calls EditValue.
                return UITypeEditorEditStyle.Modal;
            }
            else
            {
                // The base style is None, matching the base EditValue fallback.
                return base.GetEditStyle(theContext);
            }
        }
    }
}
