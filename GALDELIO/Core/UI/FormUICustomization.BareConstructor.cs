/*
 * Parameterless constructor that builds the user-interface customization dialog from its designer
 * layout.
 */
using System.Windows.Forms;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Data;


namespace GALDELIO.Core.UI {
	public partial class FormUICustomization:OperationView {
		public FormUICustomization() {
			// Creates the group boxes and their controls, and attaches their event handlers.
			InitializeComponent();
        }
	}
}
