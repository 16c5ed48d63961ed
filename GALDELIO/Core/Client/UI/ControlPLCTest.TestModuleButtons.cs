/*
 * Click handlers for the test module's buttons forward the sender and event arguments to a
 * matching member, and do nothing when that member is null. The wait-target-position button also
 * saves the text box contents first. A controller subclass with an empty constructor follows.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using GALDELIO.Core.UI.Common.CoreResources;

namespace GALDELIO.Core.Client.UI
{
	/// <summary>
	/// Test module if client works
	/// </summary>
	public partial class ControlPLCTest : ControlClient
    {
        #region Control events

        #region Buttons on the test module
		/// <summary>
		/// Each handler checks its member for null before calling it, so a click with nothing
		/// attached is ignored instead of throwing.
		/// </summary>
		void buttonGetQuickStopState_Click(object sender, EventArgs e)
		{
			if (at != null)
				at(sender, e);
		}
		void buttonSetQuickStopState_Click(object sender, EventArgs e)
		{
			if (au != null)
				au(sender, e);
		}
		void buttonGetSystemConfigurationType_Click(object sender, EventArgs e)
		{
			if (az != null)
				az(sender, e);
		}
		void buttonSetSystemConfigurationType_Click(object sender, EventArgs e)
		{
			if (ba != null)
				ba(sender, e);
		}
		void buttonReferenceAxis_Click(object sender, EventArgs e)
		{
			if (av != null)
				av(sender, e);
		}
		void buttonStoreReferenceOffset_Click(object sender, EventArgs e)
		{
			if (aw != null)
				aw(sender, e);
		}
        void buttonResetPLC_Click(object sender, EventArgs e)
        {
            if (ax != null)
                ax(sender, e);
        }
        void buttonWaitTargetPositionReached_Click(object sender, EventArgs e)
        {
            if (ay != null)
            {
                // Set before invoking ay, so the field already holds the typed text during that
                // call; when ay is null the field keeps its old value.
                m_WaitTargetPositionReached = textBoxWaitTargetPositionReached.Text;
                ay(sender, e);
            }
        }
		#endregion
		#endregion
		}



	/// <summary>
	/// THe client test controller
	/// </summary>
	public class ControlClientTestController : ControlClientController
	{
		/// <summary>
		/// The constructor
		/// </summary>
		public ControlClientTestController()
		{

		}
	}
}
