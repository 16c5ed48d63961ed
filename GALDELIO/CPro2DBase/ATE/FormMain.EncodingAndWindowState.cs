using System.Text;

namespace GALDELIO.CPro2DBase.ATE
{
    public partial class FormMain
    {
        /// <summary>The encoding a new template reads its aperture list with.</summary>
        private static readonly Encoding DefaultTemplateEncoding = new Core.TemplateObject.TemplateParameters().Encoding;

        public bool PersistWindowState { get; set; }
    }
}
