namespace GALDELIO.Core.UI.Common.CoreResources.Forms
{
    /// <summary>Form of the kit that lists the progress of a machine job.</summary>
    public class CProProgressBox : CProBaseForm
    {
    }
}
