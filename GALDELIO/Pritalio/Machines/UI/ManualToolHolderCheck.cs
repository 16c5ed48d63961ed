/*
 * Turns clicks on three buttons into one event whose id is the chosen operation, cast to int.
 * Subscribers read the holder position separately through SelectedHolderId, which reads and writes
 * the numeric up-down control.
 */
using System;
using System.Windows.Forms;
using EventArgs = GALDELIO.Core.Utility.EventArgs;

namespace GALDELIO.Pritalio.Machines.UI
{
	public partial class ManualToolHolderCheck : UserControl
	{
		public ManualToolHolderCheck()
		{
			InitializeComponent();
		}

		public event EventHandler<EventArgs.IdEventArgs> ManualToolHolderCheckOperationCalled;

		void fireManualToolHolderCheckOperationCalled(ManualToolHolderCheckOperations theOperation)
		{
			// With no subscribers, a click does nothing.
			if (ManualToolHolderCheckOperationCalled != null)
			{
                // The id carries the operation's underlying enum value, not the holder number.
                ManualToolHolderCheckOperationCalled(this, new EventArgs.IdEventArgs((int)theOperation));
			}
		}
		
		public int SelectedHolderId
		{
			// Value is a decimal, so the cast drops any fractional part.
			get { return (int)numericUpDownPosition.Value; }
            // Values outside the control's Minimum and Maximum throw ArgumentOutOfRangeException.
            set { numericUpDownPosition.Value = value; }
		}

		void buttonMoveToPos_Click(object sender, System.EventArgs e)
		{
			fireManualToolHolderCheckOperationCalled(ManualToolHolderCheckOperations.MoveToPos);
		}

        void buttonSetCurrentPosAsHolder_Click(object sender, System.EventArgs e)
		{
            fireManualToolHolderCheckOperationCalled(ManualToolHolderCheckOperations.SetCurrentPosAsHolder);
		}

		void buttonInterpolate_Click(object sender, System.EventArgs e)
		{
			fireManualToolHolderCheckOperationCalled(ManualToolHolderCheckOperations.Interpolate);
		}
	}
}
