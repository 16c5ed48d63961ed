/*
 * Fills the fiducials list with the given objects and, when exactly one descriptor object is
 * passed, selects the combo entry with the same ID; the enum names the manual-centering
 * operations.
 */
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using GALDELIO.Core;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.Machines;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.CPro2DBase.ATE;
using BaseDescriptorObject = GALDELIO.Core.OCC.Common.BaseDescriptorObject;

namespace GALDELIO.CPro2DBase.UI
{
	public partial class FormAlignment : OperationView
	{
		public enum OperationsForManualCentering
		{
			AcceptPosition,
			SearchAndCenter,
			Retry,
			Abort
		}
		private void mySetData(params object[] theObjects)
		{
			// Cleared first, so null or empty input leaves the list empty.
			myFiducialsLst.Items.Clear();
			if (theObjects != null && theObjects.Length > 0)
			{
				myFiducialsLst.Items.AddRange(theObjects);
			}

			// With none or several objects, the combo selection is left unchanged.
			if (theObjects != null && theObjects.Length == 1)
			{
				if (theObjects[0] is BaseDescriptorObject)
				{
					foreach (var item in myFiducialsCombo.Items)
					{
						// Entries that are not descriptor objects have no ID to compare.
						if (!(item is BaseDescriptorObject)) {
							continue;
						}

						// The first matching entry is selected; if none match, the current
						// selection stays.
						if ((item as BaseDescriptorObject).ID == (theObjects[0] as BaseDescriptorObject).ID)
						{
							myFiducialsCombo.SelectedItem = item;
							break;
						}
					}
				}
			}

		}
    }
}
