/*
 * Tracks repetition, depth-step and temporary speed state for the loaded tool, and maps
 * transaction IDs back to toolpath elements and tool use. A repeat run starts with
 * setToolRepetitionCount and counts down through prepareNextToolRepetition. Each step pushes a
 * laser feed speed through syncLaserRepetitionSpeed, which saves the first feed in
 * RepetitionSpeedOld so that setDefaultLaserFeedSpeed can restore it. setTempFastSpeed works the
 * same way, keeping its saved feed in myContourSpeed, with -1 meaning nothing is saved.
 * iniToolpathLinkNumbers must run before setToolpathElementInfo and the lookups, because it
 * allocates the arrays they index.
 */
namespace GALDELIO.Pritalio.UI
{
	using System;
	using System.Windows.Forms;

	using GALDELIO.Core;
	using GALDELIO.Core.Client;
	using GALDELIO.Core.Client.IContracts.Enumerations;
	using GALDELIO.Core.OCC.Common;
	using GALDELIO.Core.Utility;
	using GALDELIO.Core.Utility.EventArgs;
	using GALDELIO.CPro2DBase;
	using GALDELIO.CPro2DBase.Machines;
	using GALDELIO.Pritalio.Machines.Common;
	using GALDELIO.CPro2DBase.UI;
	using GALDELIO.Core.IContracts;
	using GALDELIO.Core.UI.Common;
	using GALDELIO.Core.UI.View3D;
	using GALDELIO.Pritalio.Machines;
	using GALDELIO.Pritalio.Machines.ToolControlling;

	/// <summary>
	/// A MachineLogicController that handles the user menue requests and the transaction events.
	/// </summary>
	public partial class MachineLogicController : CPro2DBase.UI.MachineLogicController
	{
		#region Private Methods

		/// <summary>
		/// Turns off loop and step modes, which negative values mark as off. Sets the count to 1 so
		/// isDoToolRepetition is false, and undoes any fast or repetition speed.
		/// </summary>
		private void resetToolpathRepeatMode()
		{
			myCurrentDepth = -1;
			myDepthSteps = -1;
			myDoDustBuster = false;
			myToolRepetitionCount = 1;
			setTempFastSpeed(false);
			setDefaultLaserFeedSpeed();
		}

		/// <summary>
		/// A depth of 0 still counts as loop mode; only negative values switch it off.
		/// </summary>
		private bool isMillingLoopMode { get { return myCurrentDepth >= 0; } }

		private bool isDoDustBuster { get { return myDoDustBuster; } }

		private bool isDoToolRepetition { get { return myToolRepetitionCount > 1; } }

		/// <summary>
		/// Requires a loaded tool with a task. The argument is the number of passes done: with
		/// Repetition 3, the count goes 3 to 2 and pass 1 is synced, then 2 to 1 and pass 2 is
		/// synced.
		/// </summary>
		private void prepareNextToolRepetition()
		{
			myToolRepetitionCount--;
			if (myToolRepetitionCount < 1)
			{
				myToolRepetitionCount = 1;
			}
			syncLaserRepetitionSpeed(this.Pritalio.ToolController.CurrentlyLoadedTool.CurrentToolTask.Repetition - myToolRepetitionCount);
		}

		/// <summary>
		/// A zero or negative task repetition is clamped to 1. A null tool leaves the count
		/// unchanged and returns false.
		/// </summary>
		private bool setToolRepetitionCount(GALDELIO.Core.ToolLibrary.ToolInstance theTool)
		{
			if (theTool != null)
			{
                myToolRepetitionCount = theTool.CurrentToolTask.Repetition;
                if (myToolRepetitionCount < 1)
                    myToolRepetitionCount = 1;
                return true;
            }
            return false;
		}

		private double millingLoopModeCurrentDepth { get { return myCurrentDepth; } }

		private bool isDrillingStepMode { get { return myDepthSteps >= 0; } }

		private double drillingStepModeMaxDepth { get { return myDepthToolpath; } }

		/// <summary>
		/// With step mode off, this gives a step just deeper than the whole toolpath depth, e.g. a
		/// depth of 2.0 gives 2.001.
		/// </summary>
		private double drillingStepModeStepDepth { get { return myDepthSteps < 0 ? myDepthToolpath + 0.001 : myDepthSteps; } }

		/// <summary>
		/// A fast request saves the feed and multiplies it by 10, e.g. 50 becomes 500. The
		/// myContourSpeed &lt; 0 guard turns a repeated request into a no-op, so the saved value is
		/// not overwritten by the raised speed.
		/// </summary>
		private void setTempFastSpeed(bool isFastSpeed)
		{
			GALDELIO.Core.ToolLibrary.ToolInstance oTool;
			oTool = this.Pritalio.ToolController.CurrentlyLoadedTool;
			if ((oTool != null) && (oTool.CurrentToolTask != null))
			{
				if (isFastSpeed)
				{
					if (myContourSpeed < 0)
					{
						myContourSpeed = oTool.CurrentToolTask.FeedSpeed;
						oTool.CurrentToolTask.FeedSpeed = oTool.CurrentToolTask.FeedSpeed * 10;
						this.Pritalio.ToolController.SyncToolParameters(oTool);
					}
					return;
				}
				else if (myContourSpeed > 0)
				{
					// Restores only when a speed was saved; the -1 reset below then marks it as
					// consumed.
					oTool.CurrentToolTask.FeedSpeed = myContourSpeed;
					this.Pritalio.ToolController.SyncToolParameters(oTool);
				}
			}
			// Reached on every path except a fast-speed request, so the saved speed is cleared
			// only after a restore or a no-op.
			myContourSpeed = -1;
		}

		private bool isTempFastSpeed { get { return myContourSpeed > 0; } }

		/// <summary>
		/// Yields -1 unless a loaded laser tool has a positive speed for the pass. Pass 0 maps to
		/// FeedSpeed and passes 1 to 3 map to RepetitionSpeed1 to 3; any other pass stays -1.
		/// </summary>
		private void getLaserRepetitionSpeed(int theRepetition, out double theSpeed_mms)
		{
			GALDELIO.Core.ToolLibrary.ToolInstance oTool;
			theSpeed_mms = -1;
            oTool = this.Pritalio.ToolController.CurrentlyLoadedTool;
			if ((oTool == null) || (oTool.CurrentToolTask == null))
                return;
            if (!oTool.ToolClass.Type.IsLaserTool())
                return;
            if (theRepetition == 3)
            {
                if (oTool.CurrentToolTask.RepetitionSpeed3 > 0)
                    theSpeed_mms = oTool.CurrentToolTask.RepetitionSpeed3;
                return;
            }
            if (theRepetition == 0)
            {
                if (oTool.CurrentToolTask.FeedSpeed > 0)
                    theSpeed_mms = oTool.CurrentToolTask.FeedSpeed;
                return;
            }
            if (theRepetition == 2)
            {
                if (oTool.CurrentToolTask.RepetitionSpeed2 > 0)
                    theSpeed_mms = oTool.CurrentToolTask.RepetitionSpeed2;
                return;
            }
            if (theRepetition == 1)
            {
                if (oTool.CurrentToolTask.RepetitionSpeed1 > 0)
                    theSpeed_mms = oTool.CurrentToolTask.RepetitionSpeed1;
            }
        }

		private GALDELIO.Core.Client.IContracts.Enumerations.Result syncLaserRepetitionSpeed(int theRepetition)
		{
			double speed_mms;
			GALDELIO.Core.ToolLibrary.ToolInstance oTool;
            oTool = this.Pritalio.ToolController.CurrentlyLoadedTool;
            if ((oTool == null) || (oTool.CurrentToolTask == null))
                return GALDELIO.Core.Client.IContracts.Enumerations.Result.ToolNotFound;
            // Pass 0, or a task with more than 4 repetitions, restores the saved default instead
            // of choosing a pass speed.
            if ((theRepetition == 0) || (oTool.CurrentToolTask.Repetition > 4))
            {
                setDefaultLaserFeedSpeed();
                return GALDELIO.Core.Client.IContracts.Enumerations.Result.OK;
            }
            getLaserRepetitionSpeed(theRepetition, out speed_mms);
            // A missing pass speed falls back to the current feed. For non-laser tools this always
            // happens, and the next check then returns OK without changing anything.
            if (speed_mms < 0)
                speed_mms = oTool.CurrentToolTask.FeedSpeed;
            if (!oTool.ToolClass.Type.IsLaserTool())
                return GALDELIO.Core.Client.IContracts.Enumerations.Result.OK;
            // The original feed is saved only while no value is held, so later passes keep the
            // first feed rather than an earlier pass speed.
            if (oTool.CurrentToolTask.RepetitionSpeedOld <= 0)
                oTool.CurrentToolTask.RepetitionSpeedOld = oTool.CurrentToolTask.FeedSpeed;
            oTool.CurrentToolTask.FeedSpeed = speed_mms;
            return this.Pritalio.ToolController.SyncToolParameters(oTool);
        }

		/// <summary>
		/// Tests the exact Laser type rather than IsLaserTool. A RepetitionSpeedOld of 0 or more is
		/// restored and then marked -1, so a second call does nothing.
		/// </summary>
		private void setDefaultLaserFeedSpeed()
		{
			GALDELIO.Core.ToolLibrary.ToolInstance oTool;
			oTool = this.Pritalio.ToolController.CurrentlyLoadedTool;
			if ((oTool == null) || (oTool.CurrentToolTask == null))
                return;
            if (oTool.ToolClass.Type != GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType.Laser)
                return;
            if (oTool.CurrentToolTask.RepetitionSpeedOld >= 0)
            {
                oTool.CurrentToolTask.FeedSpeed = oTool.CurrentToolTask.RepetitionSpeedOld;
                oTool.CurrentToolTask.RepetitionSpeedOld = -1;
                this.Pritalio.ToolController.SyncToolParameters(oTool);
                UpdateToolInfo();
            }
        }

		#endregion Private Methods

		#region Methods

		private void iniToolpathLinkNumbers()
		{
			int i;
			myTransactionID = myOldTransactionID = 0;
			// Both arrays are indexed by transaction ID and sized at five slots per element. -2
			// marks an unused slot, which is distinct from the -1 that getToolpathElementNumber
			// returns for IDs out of range.
			myToolpathTransactionLink = new int[this.myToolpathElements.Count * 5];
			myToolpathElementLength = new double[this.myToolpathElements.Count * 5];
			for (i = 0; i < myToolpathTransactionLink.Length; i++)
			{
                myToolpathTransactionLink[i] = -2;
                myToolpathElementLength[i] = 0;
			}
            // Slot 0 holds the tool-use value at start as a baseline.
            if (this.myToolpathElements.Count > 0)
                myToolpathElementLength[0] = myToolInUseCycle;
        }

		private void setToolpathElementInfo(int theElementNumber, uint theTransactionID, double theElementLength)
		{
            // Tool life grows even when the ID is out of range and nothing is recorded.
            increaseCurrentLifeCycle(theElementLength);
			if (theTransactionID >= myToolpathTransactionLink.Length)
                return;
            myToolpathTransactionLink[theTransactionID] = theElementNumber;
            // Stores the running myToolInUseCycle as read after the increase, not
            // theElementLength.
            myToolpathElementLength[theTransactionID] = myToolInUseCycle;
            myProcessTransactionID = theTransactionID;
        }

		private int getToolpathElementNumber(uint theTransactionID)
		{
			if (theTransactionID >= myToolpathTransactionLink.Length)
                return -1;
            return myToolpathTransactionLink[theTransactionID];
        }

		private double getToolpathElementLength(uint theTransactionID)
		{
			// IDs beyond the array report the current running tool-use value.
			if (theTransactionID >= myToolpathElementLength.Length)
                return myToolInUseCycle;
            return myToolpathElementLength[theTransactionID];
        }

		public void UpdateToolHolderView()
		{
			iniToolHolder();
			// Passing true also invalidates child controls, so the rebuilt holder view is redrawn.
			UILogicController.MainFrame.Invalidate(true);
		}

		public void UpdateToolMagazine()
		{
			GALDELIO.Pritalio.Machines.ToolControlling.ToolController theController;
			if (this.Pritalio == null)
                return;
			// Only a null result is handled.
			theController = this.Pritalio.ToolController;
            if (theController != null)
            {
                // Settings are reloaded before the update event fires, so listeners read the new
                // magazine data.
                theController.LoadToolHolderMagazineSettings();
                theController.fireToolHolderMagazineUpdated();
            }
        }

        /// <summary>
        /// Handles a tool library notification: refreshes the magazine and tool holder views and
        /// selects the first tool instance of the current tool class, creating one if none exists.
        /// </summary>
        /// <param name="theSender">Event source.</param>
        /// <param name="theArgs">Event arguments.</param>
        private void onToolLibraryInfo(object theSender, IdEventArgs theArgs)
        {
            GALDELIO.Core.ToolLibrary.ToolInstance newTool;
            System.Collections.Generic.List<GALDELIO.Core.ToolLibrary.ToolInstance> toolInstances;
            UpdateToolMagazine();
            UpdateToolHolderView();
            // With no loaded tool there is no class to look up, but both views have already been
            // refreshed.
            if (Pritalio.ToolController.CurrentlyLoadedTool == null)
                return;
            toolInstances = Pritalio.ToolLibrary.ToolDataHandler.FindToolInstancesByClass
                (Pritalio.ToolController.CurrentlyLoadedTool.ToolClass);
            // Takes the first instance of the class, whichever instance was loaded before; an
            // empty or null result leads to a new instance being created.
            if (toolInstances != null && toolInstances.Count >= 1)
            {
                newTool = toolInstances[0];
            }
            else
            {
                Pritalio.ToolLibrary.ToolDataHandler.CreateToolInstance
                    (Pritalio.ToolController.CurrentlyLoadedTool.ToolClass, out newTool);
            }
            Pritalio.ToolController.CurrentlyLoadedTool = newTool;
        }

		#endregion Methods
    }
}
