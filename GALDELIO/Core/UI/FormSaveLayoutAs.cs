namespace GALDELIO.Core.UI
{
    /// <summary>
    /// Form to enter the name a layout is saved under; the name is checked as on renaming.
    /// </summary>
    public class FormSaveLayoutAs : FormRenameLayout
    {
        public FormSaveLayoutAs(IsLayoutNameOk theIsLayoutNameOkMethod, string theLayoutName)
            : base(theIsLayoutNameOkMethod, theLayoutName)
        {
            this.Name = "FormSaveLayoutAs";
            this.LocKey = "FormSaveLayoutAs";
        }
    }
}
