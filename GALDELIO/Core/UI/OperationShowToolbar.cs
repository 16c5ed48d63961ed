using System;
using System.Collections.Generic;

using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.Utility;
using GALDELIO.Core.IContracts;

namespace GALDELIO.Core.UI
{
	/// <summary>
	/// Adds specified toolbar to layout
	/// </summary>
 		public partial class OperationShowToolbar : OperationController, IParameterizable
	{
		/// <summary>
		/// The keys of the bars to toggle, as handed to SetParameter.
		/// </summary>
		private OperationParametersContainer myLayoutKeysContainer = new OperationParametersContainer();

		public OperationShowToolbar()
			: base((int)OperationID.ShowToolbar)
		{
		}

		/// <summary>
		/// set the granted to true for this operation.
		/// </summary>
		/// <returns>Toolbar is always granted.</returns>
		public override bool IsGranted()
		{
			return true;
		}

		/// <summary>
		/// Toggles the visibility of the requested toolbar or of the status bar.
		/// </summary>
		protected override void startOperation()
		{
			// Only the most recently added parameter selects the bar; earlier ones stay in the
			// container and are not read here.
			object toolbarKey = myLayoutKeysContainer.GetLastParameter();
			if (toolbarKey is string)
			{
				bool ok = true;
				// The status bar key is handled by the main frame, every other key is treated as a
				// toolstrip name.
				if (((string)toolbarKey).Equals(PreferenceKeys.SHOW_STATUSBAR))
				{
					UILogicController.MainFrame.ToggleStatusBarVisibility(ref ok);
					// The new visibility state is stored in the layout-specific preference layer,
					// so it follows the current layout.
					UILogicController.PreferencesController.SetValue(null, (int)UILogicController.Parameter.SHOW_STATUSBAR, ok);
				}
				else
					UILogicController.ToolStripCustomizer.ToggleToolstripVisibility((string)toolbarKey, ref ok);
				// The menu check mark takes the state returned through ok, keeping menu and bar in
				// step.
				UILogicController.MenuCustomizer.ToggleToolstripChecked((string)toolbarKey, ok);

				UILogicController.OperationTracker.UpdateAllOperationModes();
			}

			// Commit runs even when the parameter is not a string, so the operation always
			// finishes.
			Commit();
		}

		/// <summary>
		/// Not supported.
		/// </summary>
		protected override void abortOperation()
		{
		}

		/// <summary>
		/// Not supported.
		/// </summary>
		protected override void commitOperation()
		{
		}

		/// <summary>
		/// Stores the current layout name.
		/// </summary>
		protected override void stopOperation()
		{
			// The layout name goes to the global layer, unlike the status bar state above.
			UILogicController.PreferencesController.SetValue(
						null, (int)UILogicController.Parameter.CURRENT_LAYOUT, UICustomazationBase.CurrentLayoutName);
		}

		/// <summary>
		/// Not supported.
		/// </summary>
		protected override void resumeOperation()
		{
		}

		/// <summary>
		/// Not supported.
		/// </summary>
		protected override void suspendOperation()
		{
		}

		/// <summary>
		/// Sets the parameters
		/// </summary>
		public void SetParameter(object theParameter)
		{
			// Parameters accumulate, and startOperation reads only the last one.
			myLayoutKeysContainer.AddParameter(theParameter);
		}

		/// <summary>
		/// string representation of stack information
		/// </summary>
		/// <returns>Stack and toolbars dump.</returns>
		public override string ToString()
		{
			return OperationStack.ToString(this);
		}
	}
}
