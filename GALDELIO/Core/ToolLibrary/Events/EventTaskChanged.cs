namespace GALDELIO.Core.ToolLibrary.Events
{
	using System;

	/// <summary>
	/// event type for task changed events.
	/// </summary>
	public class EventTaskChanged : IContracts.EventArgs.EventArgs
	{
		/// <summary>
		/// Assigned only in the constructor and never reassigned, so every listener sees the task
		/// the event was raised with.
		/// </summary>
		private ToolTask myToolTask;

		/// <summary>
		/// Returns whatever was passed to the constructor, including null.
		/// </summary>
		public ToolTask ChangedTask
		{
			get { return this.myToolTask; }
		}
		
		#region ---------------- constructor ----------------

		/// <summary>
		/// Creates a new instance of EventTaskChanged.
		/// </summary>
		/// <param name="aChangedTask">The Task that was changed.</param>
		internal EventTaskChanged(ToolTask aChangedTask)
		{
			this.myToolTask = aChangedTask;
		}

		#endregion
	}
}
