using GALDELIO.Core.IContracts;

namespace GALDELIO.Core.UI.Common
{
	public sealed partial class ControlMessageView
	{
		/// <summary>
		/// Runs the operations of the selected task messages that are still executable: each one gets
		/// the parameters it was posted with and is started again; the message is then marked done.
		/// </summary>
		public void ExecuteOperation()
		{
			foreach (int anIndex in SelectedIndices)
			{
				MessageListViewItem anItem = Items[anIndex] as MessageListViewItem;
				if (anItem == null || anItem.OperationInitiator == null || anItem.MessageStatus != 0)
					continue;
				IParameterizable aParameterizable = anItem.OperationInitiator as IParameterizable;
				if (aParameterizable != null && anItem.OperationParametersContainer != null)
					aParameterizable.SetParameter(anItem.OperationParametersContainer);
				anItem.OperationInitiator.Start();
				anItem.MarkAsDone();
				anItem.SubItems[3].Text = anItem.GetMessageStatusString();
			}
		}
	}
}
