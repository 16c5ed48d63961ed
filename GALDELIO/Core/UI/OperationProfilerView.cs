/*
 * Ties the profiling view window to the operation framework: starting the operation shows the
 * window, stopping it hides the window, and closing the window commits the operation if it is
 * still running.
 */
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility.Profiler;
using System.Windows.Forms;

namespace GALDELIO.Core.UI
{
	/// <summary>
	/// This should be an operation
	/// </summary>
	public sealed class OperationProfilerView : OperationController
	{
		/// <summary>
		/// The handler is attached in the constructor, so each instance subscribes to the shared
		/// ProfilingController view's FormClosing event.
		/// </summary>
		public OperationProfilerView() : base((int)OperationID.ProfilerView) => ProfilingController.Instance.ProfilingView.FormClosing += OnFormClosing;

		private void OnFormClosing(object theSender, FormClosingEventArgs theArgs)
		{
			// Only a running operation is committed; closing the window while the operation is
			// idle does nothing here.
			if (IsRunning())
			{
				Commit();
			}
		}

		public override bool IsGranted() => true;

		/// <summary>
		/// Accepts any other operation ID without checking it.
		/// </summary>
		public override bool IsValid(int theOtherOperationID) => true;

        protected override void startOperation() => ProfilingController.Instance.ShowProfilingView(true);

        protected override void stopOperation() => ProfilingController.Instance.ShowProfilingView(false);

        public override string ToString() => OperationStack.ToString(this);

        /// <summary>
        /// These four overrides are empty, so abort, commit, suspend and resume add no behaviour of
        /// their own here.
        /// </summary>
        protected override void abortOperation()
		{
		}

		protected override void commitOperation()
		{
		}

		protected override void suspendOperation()
		{
		}

		protected override void resumeOperation()
		{
		}
	}
}
