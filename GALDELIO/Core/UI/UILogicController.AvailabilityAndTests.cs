using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;

using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.Utility;
using GALDELIO.Core.FaultMonitor;
using GALDELIO.Core.Client;

namespace GALDELIO.Core.UI
{
	/// <summary>
	/// Singleton, that interacts between contoller and main window. 
	/// </summary>
	public abstract partial class UILogicController
	{
		#region update operations
		/// <summary>
		/// Update the states of operations
		/// </summary>		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void updateAvailablityOfViewsAndOperations()
		{
			string aDefaultCulture = myPrefController.GetStringValue(null, (int)GALDELIO.Core.UI.Common.Parameter.Language);
			
			// An empty stored language counts as unset as well as null, so a blank preference is
			// replaced by getDefaultLanguage().
			if (string.IsNullOrEmpty(aDefaultCulture))
			{
				// no culture is set, so use the default language
				myPrefController.SetValue(null, (int)GALDELIO.Core.UI.Common.Parameter.Language, TranslationController.GetOSLanguage());
			}

			foreach (int anOpID in myOperationStack.GetAllOperationIDs())
			{
				// Operation ID 7 is skipped, so its availability is never changed here.
				if (7 == anOpID)
				{
					continue;
				} 

				bool aNewAvailability = AccessController.IsOperationValid(anOpID);
				bool aCommandAvailability = myCommandAvailabilityController.IsAvailable(anOpID);

				// An operation is enabled only when both the update manager and the command
				// availability controller allow it; the ternary equals aNewAvailability &&
				// aCommandAvailability.
				myOperationTracker.SetAvailabilityByID(!aNewAvailability ? false : aCommandAvailability, anOpID);
			}

			// Called after the per-operation pass and before the per-view pass, so whatever it
			// sets can still be overridden by the view updates and the command controller update
			// below.
			CheckDemoMode();

			// Every value of ViewType is visited, including any that no display view uses, so the
			// main frame gets an availability call for each enum member.
			System.Collections.IEnumerator aViewTypeEnumerator = Enum.GetValues(typeof(ViewType)).GetEnumerator();

			while (aViewTypeEnumerator.MoveNext())
			{
				ViewType aViewType = ((ViewType)aViewTypeEnumerator.Current);
				bool aViewAvailability = AccessController.IsViewValid(aViewType);
				myMainFrame.UpdateOperationsInView(aViewAvailability, aViewType);
			}

			myCommandAvailabilityController.UpdateCommandAvailability();

			updateToolbarStates();
		}
		#endregion

		/// <summary>
		/// Hides the separators of the menus that no longer separate available items.
		/// </summary>
		private void updateToolbarStates()
		{
			if (myMainFrame.MainMenuStrip == null)
			{
				return;
			}
			foreach (ToolStripItem anItem in myMainFrame.MainMenuStrip.Items)
			{
				cleanSeparators(anItem);
			}
		}

		#region application common methods
		/// <summary>
		/// Returns the applications name.
		/// </summary>
		/// <returns>application name</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual string GetApplicationName()
		{
			return ApplicationInfo.ProductName;
		}

		/// <summary>
		/// Delete the selected Operation.
		/// </summary>
		/// <param name="sender">object which fired the event</param>
		/// <param name="e">EventArgs</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected void DeleteOperationHandler(object sender, EventArgs e)
		{
			myOperationStack.StartOperation((int)OperationID.Delete);
		}

		#endregion	//application common methods

		#region common menu event handler

		/// <summary>
		/// Handles the click on the polygonal selection menu item. The check state of the item
		/// is applied to all visible 2D and 3D views that support the selection mode.
		/// </summary>
		/// <param name="theSender">The object which has initiated the event.</param>
		/// <param name="theArgs"><see cref="EventArgs"/> arguments for this event.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void onPolygonalSelectionModeChanged(object theSender, EventArgs theArgs)
		{
			// mySyncSelectionMode stops the loop between this handler and
			// onViewSelectionModeChanged: setting a view's SelectionMode can raise that handler,
			// which writes back to the menu item and could fire this one again.
			if (mySyncSelectionMode)
			{
				return;
			}

			// The flag is cleared only on a normal return; an exception thrown inside the loops
			// leaves it set, and every later sync is then ignored.
			mySyncSelectionMode = true;

			if (theSender is ToolStripMenuItem)
			{
				bool aSelectionStatus = (theSender as ToolStripMenuItem).Checked;

				foreach (IDisplayView aCurrentView in myDisplayController.DisplayViews(ViewType.View2D))
				{
					// The cast assumes every display view is a ViewController; any other
					// IDisplayView gives null and throws on the next line.
					ViewController aViewController = aCurrentView as ViewController;

					// Only visible views that support the mode are changed; hidden views keep
					// their previous selection mode.
					if (aViewController.VPort.Visible && aViewController.IsSupportPolygonSelection())
					{
						aViewController.ActivatePolygonSelection(aSelectionStatus);
					}
				}

				foreach (IDisplayView aCurrentView in myDisplayController.DisplayViews(ViewType.View3D))
				{
					ViewController aViewController = aCurrentView as ViewController;

					if (aViewController.VPort.Visible && aViewController.IsSupportPolygonSelection())
					{
						aViewController.ActivatePolygonSelection(aSelectionStatus);
					}
				}
			}

			mySyncSelectionMode = false;
		}

		/// <summary>
		/// If the view is activated, the button selection of this view has to be activated also.
		/// </summary>
		/// <param name="theSender">The object which raised the event.</param>
		/// <param name="theArgs"><see cref="EventArgs"/> arguments for this event.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void onGraphicViewActivated(object theSender, EventArgs theArgs)
		{
			// Activation of a hidden control leaves the menu item untouched.
			if (!(theSender as Control).Visible)
			{
				return;
			}

			// Both stay false unless the active tab's controller is found, so a sender other than
			// a TabWindow, or an unmatched viewport, disables and unchecks the menu item.
			bool aSelectionEnabled = false;
			bool aSelectionStatus = false;

			if (theSender is GALDELIO.Core.UI.View3D.TabWindow)
			{
				ViewPort anActiveViewPort = (theSender as GALDELIO.Core.UI.View3D.TabWindow).View.GetViewPort();

				IList<IDisplayView> aViews;
				// Any viewport that is not 2D is looked up among the 3D views.
				if (anActiveViewPort is ViewPort2D)
				{
					aViews = UILogicController.DisplayController.DisplayViews(ViewType.View2D);
				}
				else
				{
					aViews = UILogicController.DisplayController.DisplayViews(ViewType.View3D);
				}

				ViewController anActiveViewController = null;

				foreach (IDisplayView aView in aViews)
				{
					// Matched by reference: the controller whose ViewPort is the selected tab's
					// control.
					if ((aView as ViewController).VPort == anActiveViewPort)
					{
						anActiveViewController = aView as ViewController;
						break;
					}
				}

				if (anActiveViewController != null)
				{
					aSelectionEnabled = anActiveViewController.IsSupportPolygonSelection();
					aSelectionStatus = anActiveViewController.IsPolygonSelectionActive();
				}
			}

			// enable the button of active view's selection mode
			mySyncSelectionMode = true;

			ToolStripMenuItem anItem = myUiMenuCustomizer.GetMenuItem((int)OperationID.SelectByPolygon);
					
			if (anItem != null)
			{
				anItem.Checked = aSelectionStatus;
				anItem.Enabled = aSelectionEnabled;
			}

			mySyncSelectionMode = false;
		}
		/// <summary>
		/// Handles a change of a view's selection mode. Synchronizes the selection menu item with the view.
		/// </summary>
		/// <param name="theSender">The object which has initiated the event.</param>
		/// <param name="theArgs"><see cref="EventArgs"/> arguments for this event.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected void onViewSelectionModeChanged(object theSender, EventArgs theArgs)
		{
			if (mySyncSelectionMode)
			{
				return;
			}

			ViewController aViewController = theSender as ViewController;
				
			if (aViewController != null)
			{
				mySyncSelectionMode = true;
				ToolStripMenuItem anItem = myUiMenuCustomizer.GetMenuItem((int)OperationID.SelectByPolygon);

				if (anItem != null)
				{
					// Only the check state follows the view; Enabled is left as
					// onGraphicViewActivated set it.
					anItem.Checked = aViewController.IsPolygonSelectionActive();
				}

				mySyncSelectionMode = false;
			}
		}
		#endregion common event handler

		#region about box
		/// <summary>
		/// Updates the about box with the given string.
		/// </summary>
		/// <param name="theName">name to be showed in the about box.</param>
		/// <param name="theVersion">version to be showed in the about box.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void UpdateInfoToAboutBox(string theName, string theVersion)
		{
			// The as-cast gives null if the About operation is not an OperationAbout, and the next
			// call then throws.
			OperationAbout anAbout = OperationStack.GetOperation((int)OperationID.About) as OperationAbout;

			anAbout.UpdateInfoLine(theName, theVersion);
		}
		#endregion

		#region tests

		private void testingThreadMethod()
		{
			// Waits five seconds before doTests runs, presumably giving the application time to
			// start.
			Thread.Sleep(5000);
			doTests();
		}

		/// <summary>
		/// Initiate automatic tests.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void StartTests()
		{
			// A foreground thread, so while it runs it keeps the process alive even after the main
			// window closes.
			Thread aTestingThread = new Thread(testingThreadMethod);
			aTestingThread.Start();
		}

		/// <summary>
		/// Saves the messages quietly to the unit test file and closes the application.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void UnitTestCloseApplication()
		{
			string aFilename = System.IO.Path.Combine(UnitTestsOutputDirectory, "GALDELIO.MessageLog.txt");
			OperationSaveMessages.QuiteModeParameter aParameter = new OperationSaveMessages.QuiteModeParameter(MessageScope.All, aFilename);
			
			OperationStack aStack = UILogicController.OperationStack;
			// Messages are saved before Exit runs, so the unit test file is written before the
			// application closes.
			aStack.StartOperation((int)OperationID.SaveMessages, aParameter);
			aStack.StartOperation((int)OperationID.ApplicationExit, OperationDocument.QuiteModeParameter);
		}
		
		/// <summary>
		/// Given test entry point.
		/// </summary>
		private void doTests()
		{
		}
		#endregion


	}
}
