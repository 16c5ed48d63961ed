using System.Reflection;
using System.Windows.Forms;
using GALDELIO.Core.UI.Common.CoreResources.Forms;

namespace GALDELIO.CPro2DBase.ATE
{
    /// <summary>The editor's about box: the program's name and version.</summary>
    public class FormAbout : CProBaseForm
    {
        public FormAbout()
        {
            AssemblyName aName = Assembly.GetExecutingAssembly().GetName();
            Text = aName.Name;
            Controls.Add(new Label { Dock = DockStyle.Fill, Text = aName.Name + " " + aName.Version });
        }
    }
}
