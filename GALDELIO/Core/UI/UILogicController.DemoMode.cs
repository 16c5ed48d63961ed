using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using GALDELIO.Core.Client;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;
using Microsoft.Win32;

namespace GALDELIO.Core.UI
{
	using System.Runtime.CompilerServices;

	public abstract partial class UILogicController
	{
		/// <summary>
		/// Reload the tool library file
		/// </summary>
		/// <param name="theSync">If <c>true</c>, the process is performed in synchronous mode</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void reloadToolLibraryFile(bool theSync)
		{
			// does the document keep its own copy of the tool library?

			var myUseDocumentLibrary = false;
			if (myPrefController.IsValueFound(null, (int)Parameter.ToolLibraryInDocument))
			{
				myUseDocumentLibrary = myPrefController.GetBoolValue(null, (int)Parameter.ToolLibraryInDocument);
			}

			// read the last used tool file

			var myPath = string.Empty;
			if (myPrefController.IsValueFound(null, (int)Parameter.LastToolFile))
			{
				myPath = myPrefController.GetStringValue(null, (int)Parameter.LastToolFile);
			}

			var myOpTools = myOperationStack.GetOperation((int)OperationID.ToolLibrary) as OperationTools;
			var myDefaultPath = Path.Combine(Application.UserAppDataPath, "ToolLibrary.dsrc");

			if (string.IsNullOrEmpty(myPath) || !File.Exists(myPath))
			{
				if (!string.IsNullOrEmpty(myPath))
				{
					// file does not exist
					myMessageViewController.AddMessage(MSG_TYPE.WARNING,
						TranslationController.format("UILogicController::Load/W_NoToolLibraryFile", this, myPath));
				}

				// fall back to the default tool library

				myPath = myDefaultPath;
				// The default path is stored so the warning about a missing file is not shown on
				// the next reload.
				myPrefController.SetValue(null, (int)Parameter.LastToolFile, myPath);

				if (!File.Exists(myPath))
				{
					// copy the tool library shipped with the program

					var myProgramFile = new FileInfo(Assembly.GetExecutingAssembly().Location);
					var mySourcePath = Path.Combine(myProgramFile.Directory.FullName, "ToolLibrary.dsrc");
					// The shipped library sits next to the executing assembly; an existing default
					// file is overwritten.
					File.Copy(mySourcePath, myPath, true);

					myMessageViewController.AddMessage(MSG_TYPE.WARNING,
						TranslationController.format("UILogicController::Load/W_DefaultToolLibraryCreated", this, myPath));
				}

				myMessageViewController.AddMessage(MSG_TYPE.WARNING,
					TranslationController.format("UILogicController::Load/W_DefaultToolLibraryUsed", this, myPath));
			}

			var myToolFile = string.Empty;
			if (myUseDocumentLibrary)
			{
				// Without an active document the tool file stays empty and document library mode
				// is left unchanged.
				if (myDocument != null)
				{
					myToolFile = (string)myDocument.GetAttachedFile(1);
					if (string.IsNullOrEmpty(myToolFile))
					{
						// create a copy of the tool library for the document

						myToolFile = Path.GetTempFileName();
						// Only a unique name is needed, so the temp file is removed before the
						// extension changes.
						File.Delete(myToolFile);
						myToolFile = Path.ChangeExtension(myToolFile, ".dsrc");

						// A file with the new extension may already exist and be read-only, so its
						// attributes are reset before deleting.
						if (File.Exists(myToolFile))
						{
							File.SetAttributes(myToolFile, FileAttributes.Normal);
							File.Delete(myToolFile);
						}

						// The fallback above only copies the shipped library when the default is
						// missing, so the source file is checked again before copying.
						if (!File.Exists(myPath))
						{
							var myText = TranslationController.format("UILogicController::Load/E_NoToolLibraryFile", this, myPath);
							myMessageViewController.AddMessage(MSG_TYPE.ERROR, myText);
							return;
						}

						File.Copy(myPath, myToolFile, true);
						// Attached file slot 1 holds the document's tool library; later reloads
						// reuse it instead of copying again.
						myDocument.SetAttachedFile(1, myToolFile);
					}

					myOpTools.OverrideOldFile(true);

					var myExit = OperationStack.GetOperation((int)OperationID.ApplicationExit) as OperationExit;
					myExit.AddTemporaryPath(myToolFile);
				}
			}
			else
			{
				myToolFile = myPath;

				// the document does not keep a tool library
				if (myDocument != null)
				{
					// Clearing slot 1 drops any copy attached while the document mode was on.
					myDocument.SetAttachedFile(1, null);
				}

				myOpTools.OverrideOldFile(false);
			}

			// loads the tool library
			myOpTools.UpdateToolLibrary(myToolFile, theSync);
		}

		#region "Demo Mode"

		/// <summary>
		/// Initialize the demo mode settings
		/// </summary>
		/// <param name="theIsDemoMode">Is the demo mode active?</param>
		/// <returns>Success flag</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool InitialiseDemoMode(bool theIsDemoMode)
		{
			// Leaving demo mode also unblocks tracking and tools, even after a previous demo
			// state.
			if (theIsDemoMode == false)
			{
				myIsDemoMode = demoModeState.NoDemo;

				Common.OperationTracker.SetDemoMode(false);
				OperationDocument.SaveForbidden = false;
				OperationAbout.IsDemoVersion = false;

				return true;
			}

			Common.OperationTracker.SetDemoMode(true);
			OperationDocument.SaveForbidden = true;
			OperationAbout.IsDemoVersion = true;

			// The registry timers are read only on the first switch into demo mode.
			if (myIsDemoMode == demoModeState.NoDemo)
			{
				prepareDemoMode();
			}

			// A negative value means expired; zero days left still starts the demo.
			if (DemoDaysLeft() < 0)
			{
				myIsDemoMode = demoModeState.DemoClosing;
				demoExpiredMessage();
				return false;
			}
			myIsDemoMode = demoModeState.DemoRunning;

			demoRunningMessage();

			return true;
		}

		/// <summary>
		/// check the demo state and initialise the close procedure, if the demo period has expired
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void CheckDemoMode()
		{
			if (!IsDemoMode)
			{
				return;
			}

			if (DemoDaysLeft() < 0)
			{
				// demo period has expired - close the application once

				if (myIsDemoMode != demoModeState.DemoClosing)
				{
					myIsDemoMode = demoModeState.DemoClosing;

					// Show message 
					demoExpiredMessage();

					// The exit saves neither the document nor the preferences.
					myOperationStack.StartOperation(1, OperationExit.ForceExitNoSaveDocNoSavePreferences);
				}
				return;
			}

			// keep the operations of the demo mode disabled

			foreach (var i in myOperationsDisabledInDemo)
			{
				myOperationTracker.SetBlockedState(false, i);
			}

			// add the time of this session to the used time stored in the registry

			var myTimeNow = DateTime.Now;
			// The full span since prepareDemoMode is added on every call, so repeated calls in one
			// session add the same stretch again.
			var myUsedTime = myTimeNow.Ticks - myProgStart;
			myUsedTime += (long)readDemoRegistryKey("Demo/Timer", "Used", 0L);
			writeDemoRegistryKey("Demo/Timer", "Used", myUsedTime, RegistryValueKind.QWord);

			// the used time reaches beyond the current time - end the demo period

			if (myDemoStart + myUsedTime > DateTime.Now.Ticks + 72000000000L)
			{
				myDemoStart = 4320000000000;
				writeDemoRegistryKey("Demo/Timer", "Cur", myDemoStart, RegistryValueKind.QWord);
			}
		}

		/// <summary>
		/// returns the days left in the demo mode
		/// 30 days are allowed
		/// -1 demo time has expired
		/// </summary>
		/// <returns>days left in the demo mode or -1</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int DemoDaysLeft()
		{
			// get current time
			var myTimeNow = DateTime.Now;

			// the session was not initialized - return -1
			if (myTimeNow.Ticks < myDemoStart)
			{
				return -1;
			}

			// calculate the number of days passed since install
			var myDaysPassed = (myTimeNow.Ticks - myDemoStart) / (864000000000);
			var myDaysLeft = 30 - (int)myDaysPassed;

			return myDaysLeft;
		}

		/// <summary>
		/// Current state of the application (demo mode)
		/// </summary>
		public bool IsDemoMode
		{
			// Both running and closing states count as demo mode.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return (myIsDemoMode != demoModeState.NoDemo); }
		}

		/// <summary>
		/// message box for demo mode enabled
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void demoRunningMessage()
		{
			var myTitle = TranslationController.format("UILogicController:DemoMode/Running_Title", this);
			var myText = TranslationController.format("UILogicController:DemoMode/Running_Text", this, DemoDaysLeft());

			MessageBox.Show(myText, myTitle, MessageBoxButtons.OK, MessageBoxIcon.None);
		}

		/// <summary>
		/// message box for expired demo mode
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void demoExpiredMessage()
		{
			var myTitle = TranslationController.format("UILogicController:DemoMode/Expired_Title", this);
			var myText = TranslationController.format("UILogicController:DemoMode/Expired_Text", this);

			MessageBox.Show(myText, myTitle, MessageBoxButtons.OK, MessageBoxIcon.None);
		}

		/// <summary>
		/// calculate the states and timers when in demo mode
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void prepareDemoMode()
		{
			// The list is built once; CheckDemoMode repeats the same blocking calls on every
			// check.
			if (myOperationsDisabledInDemo == null)
			{
				myOperationsDisabledInDemo = new List<int>
				{
					11,
					12,
					13,
					9
				};

				foreach (var i in myOperationsDisabledInDemo)
				{
					myOperationTracker.SetBlockedState(false, i);
				}
			}

			// first start of the demo mode - initialize the registry values

			if (readDemoRegistryKey("Demo/Timer", "Cur", null) == null)
			{
				writeDemoRegistryKey("Demo/Timer", "Cur", DateTime.Now.Ticks, RegistryValueKind.QWord);
				writeDemoRegistryKey("Demo/Timer", "Used", 0L, RegistryValueKind.QWord);
				writeDemoRegistryKey("Demo/Timer", "TimeLength", 864000000000L, RegistryValueKind.QWord);
				writeDemoRegistryKey("Demo/Timer", "Count", 0, RegistryValueKind.DWord);
			}

			myDemoStart = (long)readDemoRegistryKey("Demo/Timer", "Cur", 0L);

			// Session start used by CheckDemoMode to measure the time of this run.
			myProgStart = DateTime.Now.Ticks;
		}
		#endregion

		/// <summary>
		/// Reads a value of the program's key (theKey below it) in the registry of the current user;
		/// theDefault when the value is not set.
		/// </summary>
		private static object readDemoRegistryKey(string theKey, string theValueName, object theDefault)
		{
			return Registry.GetValue(demoRegistryKeyName(theKey), theValueName, theDefault) ?? theDefault;
		}

		private static void writeDemoRegistryKey(string theKey, string theValueName, object theValue, RegistryValueKind theKind)
		{
			Registry.SetValue(demoRegistryKeyName(theKey), theValueName, theValue, theKind);
		}

		private static string demoRegistryKeyName(string theKey)
		{
			return Registry.CurrentUser.Name + "\\Software\\" + (ApplicationInfo.ProductSubDirectory + "/" + theKey).Replace('/', '\\');
		}

		/// <summary>
		/// Gets the user level, that is currently used as a default
		/// </summary>
		/// <returns>The default user level</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual string getDefaultUserLevel()
		{
			return string.Empty;
		}
	}
}
