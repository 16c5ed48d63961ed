/*
 * Turns the tool magazine form's button clicks into three public events (reset lifetime, discard,
 * drop), keeps the machine hint label and the tool-holder check boxes in step, and draws each
 * spot's lifetime bar, percentage label and status marker. UpdateLifeTime finds the listed tool
 * items whose GUID matches, copies in the new LifeCycle and redraws that spot through
 * updateLifeTime. The lifetime bars, lifetime labels and markers are parallel lists read at the
 * same zero-based spot index. The private setters at the end each assign one property.
 */
using System.Runtime.CompilerServices;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.UI.Common;
using GALDELIO.Pritalio.Machines.ToolControlling;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.Client.IContracts.Enumerations.State;

namespace GALDELIO.Pritalio.UI
{
	public partial class FormToolMagazin : OperationView
	{
		/// <summary>
		/// Backing delegates for the three events; null means no subscribers, and each click
		/// handler checks for that before raising.
		/// </summary>
		private EventHandler myResetLifetimeCalled;
		private EventHandler myDiscardToolCalled;
		private EventHandler myDropToolCalled;

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void onResetLifetimeButtonClick(object sender, EventArgs e)
		{
			// With no subscriber the confirmation dialog is not shown at all.
			if (myResetLifetimeCalled == null)
			{
				return;
			}

			// Only an explicit No cancels; Yes goes on to raise the event.
			if (MessageBox.Show(this, CoreTranslation.GetTranslation("UIResetToolLifeTimeMessageText", this), CoreTranslation.GetTranslation("UIResetToolLifeTimeCaption", this),
				MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
			{
				return;
			}

			myResetLifetimeCalled(this, new EventArgs());
		}

		public event EventHandler ResetLifetimeCalled
		{
			// Synchronized makes add and remove lock on the instance, so concurrent subscriptions
			// cannot lose a handler between Combine and the field write.
			[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
			add
			{
				myResetLifetimeCalled = (EventHandler)Delegate.Combine(myResetLifetimeCalled, value);
			}
			[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
			remove
			{
				myResetLifetimeCalled = (EventHandler)Delegate.Remove(myResetLifetimeCalled, value);
			}
		}

		public event EventHandler DiscardToolCalled
		{
			[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
			add
			{
				myDiscardToolCalled = (EventHandler)Delegate.Combine(myDiscardToolCalled, value);
			}
			[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
			remove
			{
				myDiscardToolCalled = (EventHandler)Delegate.Remove(myDiscardToolCalled, value);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void onDiscardToolClick(object sender, EventArgs e)
		{
			if (myDiscardToolCalled != null)
			{
				myDiscardToolCalled(this, new EventArgs());
			}
		}

		public event EventHandler DropToolCalled
		{
			[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
			add
			{
				myDropToolCalled = (EventHandler)Delegate.Combine(myDropToolCalled, value);
			}
			[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
			remove
			{
				myDropToolCalled = (EventHandler)Delegate.Remove(myDropToolCalled, value);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void onDropToolClick(object sender, EventArgs e)
		{
			if (myDropToolCalled != null)
			{
				myDropToolCalled(this, new EventArgs());
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void refreshHint()
		{
			// Controls must be touched on their creating thread; Invoke runs this same method
			// there, waits for it to finish, and the return stops a second run on the calling
			// thread.
			if (InvokeRequired)
			{
				Action del = refreshHint;
				Invoke(del);
				return;
			}

			// Default text when no machine box is checked; otherwise the first checked box wins
			// and its 1-based position is appended, so index 2 gives number 3.
			string text = CoreTranslation.GetTranslation("ToolMagazinAllMachines", this);
			for (int i = 0; i < myListMachineCheckBox.Count; ++i)
			{
				if (myListMachineCheckBox[i].Checked)
				{
					text = CoreTranslation.GetTranslation("ToolMagazinMachine", this) + " " + (i + 1);
					break;
				}
			}

			myMachineInfoLbl.LabelText = text;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void onCheckAllChanged(object sender, EventArgs e)
		{
			CProCheckBox checkAllCheckBox = sender as CProCheckBox;
			if (null == checkAllCheckBox)
			{
				return;
			}

			// Disabled holder boxes keep their current state.
			foreach (CProCheckBox checkBox in myListToolHolders)
			{
				if (!checkBox.Enabled)
				{
					continue;
				}

				checkBox.Checked = checkAllCheckBox.Checked;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void UpdateLifeTime(int theSpot, ToolInstance theTool)
		{
			// Every item with a matching GUID is updated, not only the first; the 1-based spot
			// becomes a zero-based index and Unknown selects the neutral colours.
			foreach (ToolInstanceItem tool in myToolInstancesList)
			{
				if (tool.ToolInstance.GUID != theTool.GUID)
				{
					continue;
				}

				tool.ToolInstance.LifeCycle = theTool.LifeCycle;

				updateLifeTime(theSpot - 1, TripleState.Unknown, tool);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void updateLifeTime(int theIndex, TripleState theState, ToolInstanceItem theToolItem)
		{
			// An index outside the bar list is silently ignored; the label and marker lists are
			// read at the same index, so they must be at least as long.
			if (null == myListToolLifeTime ||
				theIndex < 0 ||
				theIndex >= myListToolLifeTime.Count)
			{
				return;
			}

			CProProgressBar bar = myListToolLifeTime[theIndex];
			CProLabel lifeTimeLbl = myListToolLifeTimeLbl[theIndex];

			double percent;
			Bitmap marker = null;

			if (null != theToolItem)
			{
				// LifeCycle is a fraction, clamped to 0..100 after scaling; for 0.457 the bar gets
				// (int)45.7 = 45 and the label shows 45.7 % with the current culture's decimal
				// separator.
				percent = theToolItem.ToolInstance.LifeCycle * 100.0;
				if (percent > 99.99 && percent < 100.0)
				{
					percent = 99.99;
				}

				percent = Math.Min(100.0, percent);
				percent = Math.Max(0.0, percent);

				bar.ProgressValue = (int)percent;
				lifeTimeLbl.LabelText = $"{percent.ToString("F1")} %";
			}
			else
			{
				bar.ProgressValue = 0;
				lifeTimeLbl.LabelText = string.Empty;
			}

			TripleState state = theState;

			// False paints green with the OK marker and True paints red with the error marker.
			// Unknown uses neutral colours and shows the warning marker only when the tool has no
			// current task or its task's material differs from CurrentMaterialGUID.
			switch (state)
			{
				case TripleState.False:
					bar.ColorBorder = myGreenColorBorder;
					bar.ColorCenter = myGreenColorCenter;
					marker = myOKMarker;
					break;

				case TripleState.True:
					bar.ColorBorder = myRedColorBorder;
					bar.ColorCenter = myRedColorCenter;
					marker = myErrorMarker;
					break;

				case TripleState.Unknown:
					if (null != theToolItem)
					{
						if (null == theToolItem.ToolInstance.CurrentToolTask ||
							theToolItem.ToolInstance.CurrentToolTask.Material.GUID != CurrentMaterialGUID)
						{
							marker = myWarnMarker;
						}
					}

					bar.ColorBorder = myUnknownColorBorder;
					bar.ColorCenter = myUnknownColorCenter;
					break;
			}

			// A null marker clears any image left from an earlier update.
			myListToolMarkers[theIndex].Image = marker;

			// Only the warning marker gets a tooltip text; every other case clears it.
			myMainToolTip.SetToolTip(myListToolMarkers[theIndex], (marker == myWarnMarker) ?
				"e3x7c3l5eHx4e3h3e3V3dnt7c3l1eHx4e3h3e3V3dnt1eHN3eHJsICcfGB41OjEQDBAaHA4aE3MaHhwQHg8QG3MPHw==" :
				string.Empty);
			// Without a tool item the bar and label are hidden after being reset to zero and empty
			// text.
			bar.Visible = (null != theToolItem);
			lifeTimeLbl.Visible = (null != theToolItem);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void onListToolMarkersFocused(object sender, EventArgs e)
		{
			// Switching Active off and back on hides any tooltip currently shown while keeping the
			// tooltip enabled.
			this.myMainToolTip.Active = false;
			this.myMainToolTip.Active = true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void onButtonOkClick(object sender, EventArgs e)
		{
			SelectedTools = null;
		}

		/// <summary>
		/// Each setter below only assigns the matching property; any further effect comes from that
		/// property's setter.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void setToolPickEnabled(bool theValue)
		{
			ToolPickEnabled = theValue;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void setActiveToolId(int theValue)
		{
			this.ActiveToolId = theValue;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void setAvailableTools(IList<ToolInstance> theValue)
		{
			AvailableTools = theValue;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void setAvailableToolClasses(IList<ToolClass> theValue)
		{
			AvailableToolClasses = theValue;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void setToolHolder(ToolHolderMagazine theValue)
		{
			ToolHolder = theValue;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void setCheckMillingWidthVisible(bool theValue)
		{
			CheckMillingWidthVisible = theValue;
		}
	}
}
