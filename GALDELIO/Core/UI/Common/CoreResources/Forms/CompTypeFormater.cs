using System.Windows.Forms;

namespace GALDELIO.Core.UI.Common.CoreResources.Forms
{
    /// <summary>Finds the control that has the focus in the active form (the component being described).</summary>
    public static class CompTypeFormater
    {
        public static Control GetCurrentlyActiveComponent()
        {
            Form aForm = Form.ActiveForm;
            return aForm == null ? null : aForm.ActiveControl ?? aForm;
        }
    }
}
