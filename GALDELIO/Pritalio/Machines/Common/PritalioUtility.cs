/*
 * Static helpers for the Pritalio machine code: debug-only hooks, ISO 8601 week numbers, rewriting
 * of machine-config keywords, default spindle rotations, a seconds-based checksum, a median,
 * pruning of old files and finishing of asynchronous delegate calls. The central piece is
 * RepeatWhileCoverOpenOrPressureLowOrTableOpen. It runs a caller's operation, and while that
 * reports an open cover, low pressure or a table that must be moved, it keeps a Retry/Cancel
 * dialog open on a worker thread. Meanwhile it polls the cover, pressure and table state on the
 * calling thread and reruns the operation once all are good. Before returning, it switches fast
 * stop back on if it was on at entry and is now off.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Mode;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.UI;
using GALDELIO.Pritalio.Machines.Auxiliaries.CoverSwitches;
using GALDELIO.Pritalio.Machines.Machine;

namespace GALDELIO.Pritalio.Machines.Common
{
	public static class PritalioUtility
	{
		#region // Conditional Method

		/// <summary>
		/// With Conditional("DEBUG"), calls to these methods, including evaluation of their
		/// arguments, are removed from callers compiled without DEBUG; NoInlining keeps every
		/// method here as its own stack frame.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Conditional("DEBUG")]
		public static void WriteTraceWithSpecificName(object theCaller, string theCallingFunctionName, string theMessage)
		{
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		[Conditional("DEBUG")]
		internal static void TraceException(object theCaller, Exception theException, string theAdditionalMessage, params object[] theObjectsForStringFormat)
		{
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		[Conditional("DEBUG")]
		public static void WriteTrace(object theCaller, string theMessage, params object[] theObjectsForStringFormat)
		{
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		[Conditional("DEBUG")]
		public static void WriteTraceWithStack(object theCaller, string theMessage, params object[] theObjectsForStringFormat)
		{
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		[Conditional("DEBUG")]
		public static void ShowDebugMessage(Control theControlToInvoke, IWin32Window theHostWindow, string theCaption, string theMessageString, params object[] theObjectsForStringFormat)
		{
			// The format string is applied inside the lambda, so a format error appears only when
			// the box is about to be shown; theHostWindow becomes the owner of the box.
			theControlToInvoke.InvokeIfRequired(() => MessageBox.Show(theHostWindow, string.Format(theMessageString, theObjectsForStringFormat), theCaption));
		}

		#endregion



		#region // Time

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void GetIso8601CalendarWeekAndYear(DateTime theDate, out int theYear, out int theWeek)
		{
			/*
				Downloaded from the Microsoft .NET site from: https://msdn.microsoft.com/en-us/library/windows/desktop/ee890442
				This sample shows how to get year and calendar week number for a given date with ISO 8601 conformance
				Find this sample (C#) on MSDN: http://msdn.microsoft.com/en-us/library/windows/desktop/ee890442.aspx
			*/

			var calenderUnderMonday = CultureInfo.InvariantCulture.Calendar;
			var myDate = theDate;

			// Moves the date to the Thursday of its Monday-based week, because under ISO 8601 that
			// Thursday always lies in the week's own year; a Sunday early in January whose
			// Thursday falls in December therefore reports the previous year's last week.
			switch (myDate.DayOfWeek)
			{
				case DayOfWeek.Sunday:
					myDate = myDate.AddDays(-3.0);
					break;
				case DayOfWeek.Thursday:
					break;
				case DayOfWeek.Saturday:
					myDate = myDate.AddDays(-2.0);
					break;
				case DayOfWeek.Friday:
					myDate = myDate.AddDays(-1.0);
					break;
				case DayOfWeek.Wednesday:
					myDate = myDate.AddDays(1.0);
					break;
				case DayOfWeek.Monday:
					myDate = myDate.AddDays(3.0);
					break;
				case DayOfWeek.Tuesday:
					myDate = myDate.AddDays(2.0);
					break;
			}

			// Only the last two digits of the Thursday's year are returned, so year 2005 yields 5.
			theYear = calenderUnderMonday.GetYear(myDate) % 100;
			theWeek = calenderUnderMonday.GetWeekOfYear(myDate, System.Globalization.CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);

		}

		#endregion


		#region // Conversion

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool IsFinite(double theValue)
		{
			return (!double.IsNaN(theValue) && !double.IsNegativeInfinity(theValue) && !double.IsPositiveInfinity(theValue));
		}

		#endregion

		#region // Data Management

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string ConvertStringToMachineConfig(string theText)
		{
			string resultStr = theText;

			// Plain literal patterns, matched case-sensitively and applied in order: the first
			// step already turns the "value" inside "value_type" into "VALUE", and the last step
			// deletes every "VALUE", so "value_type" ends as "_type".
			resultStr = Regex.Replace(resultStr, "value", "VALUE");
			resultStr = Regex.Replace(resultStr, "parking", "PARKING");
			resultStr = Regex.Replace(resultStr, "undefined", "UNDEFINED");
			resultStr = Regex.Replace(resultStr, "close_down", "CLOSE_DOWN");
			resultStr = Regex.Replace(resultStr, "table", "TABLE");
			resultStr = Regex.Replace(resultStr, "value_type", "VALUE_TYPE");
			resultStr = Regex.Replace(resultStr, "reference_cross", "REFERENCE_CROSS");
			resultStr = Regex.Replace(resultStr, "speed_control", "SPEED_CONTROL");
			resultStr = Regex.Replace(resultStr, "democheck", "DEMOCHECK");
			resultStr = Regex.Replace(resultStr, "cancelation", "CANCELATION");
			resultStr = Regex.Replace(resultStr, "VALUE", "");


			return resultStr;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string ConvertMachineConfigToText(string theText)
		{
			String resultStr = theText;

			resultStr = Regex.Replace(resultStr, "undefined", "UNDEFINED");
			resultStr = Regex.Replace(resultStr, "table", "TABLE");
			resultStr = Regex.Replace(resultStr, "cancelation", "CANCELATION");
			resultStr = Regex.Replace(resultStr, "democheck", "DEMOCHECK");
			resultStr = Regex.Replace(resultStr, "close_down", "CLOSE_DOWN");
			// Each "value_type" becomes a line break, so "table_value_type" yields "TABLE_"
			// followed by a newline.
			resultStr = Regex.Replace(resultStr, "value_type", Environment.NewLine);
			resultStr = Regex.Replace(resultStr, "reference_cross", "REFERENCE_CROSS");
			resultStr = Regex.Replace(resultStr, "speed_control", "SPEED_CONTROL");

			// Only underscores at the very end are removed, e.g. "close_down__" gives
			// "CLOSE_DOWN"; text ending in a newline keeps its underscores.
			resultStr = resultStr.TrimEnd('_');

			return resultStr;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetDefaultRotationForSpindleType(SpindleType theSpindleType)
		{
			switch (theSpindleType)
			{
				case SpindleType.None:
					return 0;

				case SpindleType.Spindle30:
					return 30000;

				case SpindleType.Spindle40:
					return 40000;

				case SpindleType.Spindle60:
					return 50000;

				case SpindleType.Spindle100:
					return 80000;
			}

			// Any SpindleType value not listed above falls back to 10000.
			return 10000;
		}

		#endregion

		#region // Passwords

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ulong GetChecksumFromDateTime()
		{
			var utcNow = DateTime.UtcNow;
			// Fixed reference point; the result counts whole seconds from it, e.g. 900,000,000
			// ticks later gives 90.
			var localNow = new DateTime(2009, 1, 1);
			var difference = utcNow.Ticks - localNow.Ticks;
			// If the clock is before the reference, the seconds since DateTime.MinValue are used
			// instead, and a clock at zero ticks gets a random non-negative number.
			if (difference < 0L)
			{
				if (utcNow.Ticks <= 0L)
				{
					var rand = new Random();
					return (ulong)Math.Abs(rand.Next());
				}

				difference = utcNow.Ticks;
			}

			return (ulong)(difference / 10000000L);
		}

		#endregion



		/// <summary>
		/// Returns theFunction's result once it is no longer one of the three wait results, or
		/// Machine_E_PrsDoorsAndTablesClosedCoverTimeout when the user cancels the dialog.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Result RepeatWhileCoverOpenOrPressureLowOrTableOpen(Func<Result> theFunction, PritalioController thePritalio, Control theControlToInvokeForMessage, string theMessageText, string theMessageHeader)
		{
			var savedMessageHeader = theMessageHeader;
			var savedMessageText = theMessageText;

			var tableMessageHeader = TranslationController.tr("WARNING_TABLE_OPEN", "Warning: table open");
			var tableMessageText = TranslationController.tr("MESSAGE_TABLE_OPEN", "The periphery fitting has to be closed for carrying out the next step. Or the function 'after closing, then automatically continue' has to be activated.");

			var tableMoveHeader = TranslationController.tr("WARNING_TABLE_HAS_TO_BE_MOVED", "Warning: table has to be moved");
			var tableMoveText = TranslationController.tr("MESSAGE_TABLE_HAS_TO_BE_MOVED", "Please move the table manually before the next step (next to the laser).");

			TableCover_ProtoWeld tableCover = null;
			var tableState = Result.Ok;
			// Only PW104 machines have a table cover; for other types tableState stays Ok and
			// never blocks the loop.
			if (thePritalio.MachineType == PritalioTypes.PW104)
			{
				tableCover = new TableCover_ProtoWeld(thePritalio);
				tableState = tableCover.GetCoverState();
			}

			var isFastStopActive = thePritalio.Cover.IsFastStopActive; // save initial state
			var operationResult = Result.Ok;

			if (thePritalio.MachineType == PritalioTypes.PW104 && tableState == Result.Machine_E_TableMoveRequired)
			{
				if (isFastStopActive)
				{
					thePritalio.Cover.SwitchFastStop(false);
				}
				operationResult = Result.Ok;
			}
			else
			{
				operationResult = theFunction();
			}

			// A successful operation still waits if the table is not ready, so the table state
			// takes over the result.
			if (operationResult == Result.Ok && tableState != Result.Ok)
			{
				operationResult = tableState;
			}

			var coverState = default(CoverState);
			Func<DialogResult> showTextMessageFunction = null;

			// Each pass of this loop handles one failed attempt; the inner loop waits until the
			// cause is cleared (then reruns theFunction), a sensor query fails, or the user
			// cancels.
			while (operationResult == Result.Machine_E_PressureLow ||
				operationResult == Result.Machine_E_CoverOpen ||
				operationResult == Result.Machine_E_TableMoveRequired)
			{
				IAsyncResult asyncMessageResult;
				bool isWaitLoop = true;
				Func<DialogResult> showTextMessageFunctionPointer = null;
				asyncMessageResult = null;
				var dialogResult = DialogResult.None;

				do
				{
					// Picks the dialog texts by cause; low pressure is shown with the table-open
					// texts.
					if (operationResult == Result.Machine_E_CoverOpen)
					{
						theMessageHeader = savedMessageHeader;
						theMessageText = savedMessageText;
					}

					if (operationResult == Result.Machine_E_TableMoveRequired)
					{
						theMessageHeader = tableMoveHeader;
						theMessageText = tableMoveText;
					}

					if (operationResult == Result.Machine_E_PressureLow)
					{
						theMessageHeader = tableMessageHeader;
						theMessageText = tableMessageText;
					}

					if (showTextMessageFunctionPointer == null)
					{
						if (showTextMessageFunction == null)
						{
							// The delegate captures theMessageText and theMessageHeader as
							// variables, so it shows whatever values they hold when it runs, not
							// when it was created.
							showTextMessageFunction = new Func<DialogResult>(
								delegate
								{
									return thePritalio.EventsAndMessages.ShowMessage(theControlToInvokeForMessage, theControlToInvokeForMessage,
										theMessageText, theMessageHeader, MessageBoxButtons.RetryCancel, MessageBoxIcon.Exclamation);
								});
						}

						showTextMessageFunctionPointer = showTextMessageFunction;
						// The dialog runs on a thread-pool thread so this thread can keep polling;
						// a new dialog is started only after the previous one has returned.
						asyncMessageResult = showTextMessageFunctionPointer.BeginInvoke(null, null);
					}

					// Pumps window messages and polls about four times a second while the dialog
					// is open.
					Application.DoEvents();
					Thread.Sleep(250);

					var rechecking = false;
					if (asyncMessageResult != null && asyncMessageResult.IsCompleted)
					{
						dialogResult = showTextMessageFunctionPointer.EndInvoke(asyncMessageResult);
						asyncMessageResult = null;
						// Cancel switches fast stop back on if it was on at entry and returns at
						// once, without rerunning the operation.
						if (dialogResult == DialogResult.Cancel)
						{
							isWaitLoop = false;
							if (isFastStopActive && !thePritalio.Cover.IsFastStopActive)
							{
								thePritalio.Cover.SwitchFastStop(true);
							}
							return Result.Machine_E_PrsDoorsAndTablesClosedCoverTimeout;
						}

						showTextMessageFunctionPointer = null;
						// Retry asks the sensor queries below to check again instead of a plain
						// read.
						if (dialogResult == DialogResult.Retry)
						{
							rechecking = true;
						}
					}

					// Must be at least one time after the messagebox was closed and no other form was
					// in focus.
					Application.DoEvents();

					var pressureWasOk = false;

					// ReSharper disable RedundantAssignment
					var coverResult = thePritalio.Cover.GetCoverState(ref coverState, rechecking);
					var pressureResult = thePritalio.Cover.GetPressureState(ref pressureWasOk, rechecking);
					if (thePritalio.MachineType == PritalioTypes.PW104 && tableCover != null)
					{
						tableState = tableCover.GetCoverState();
					}

					// ReSharper restore RedundantAssignment

					// Testing one more time is important because the OK result could also be produced when the cover was not checked.
					if (rechecking)
					{
						if (coverResult != Result.Ok)
						{
							coverResult = thePritalio.Cover.GetCoverState(ref coverState, false);
						}

						if (pressureResult != Result.Ok)
						{
							pressureResult = thePritalio.Cover.GetPressureState(ref pressureWasOk, false);
						}
					}

					// All conditions good: the dialog is closed, fast stop is switched on if it
					// was on at entry, and the operation is rerun; its result decides whether the
					// outer loop continues.
					if ((coverResult == Result.Ok) &&
						(coverState == CoverState.Closed) &&
						(pressureResult == Result.Ok) &&
						(pressureWasOk == true) &&
						(tableState == Result.Ok))
					{
						CProMessageBox.CloseMessage();
						if (isFastStopActive)
						{
							thePritalio.Cover.SwitchFastStop(true);
						}
						operationResult = theFunction();
						isWaitLoop = false;
					}
					else
					{
						// A failed pressure query wins over a failed cover query; either ends the
						// wait with that result, which ends the outer loop too unless it is one of
						// the three wait results.
						if (pressureResult != Result.Ok)
						{
							CProMessageBox.CloseMessage();
							operationResult = pressureResult;
							isWaitLoop = false;
						}
						else
						{
							if (coverResult != Result.Ok)
							{
								CProMessageBox.CloseMessage();
								operationResult = coverResult;
								isWaitLoop = false;
							}
							else
							{
								if (!pressureWasOk)
								{
									operationResult = Result.Machine_E_PressureLow;
								}
								
								// An open cover overrides low pressure; the table state is used
								// only when the cover is closed, and the inner loop keeps polling.
								if (coverState != CoverState.Closed)
								{
									operationResult = Result.Machine_E_CoverOpen;
								}
								else
								{
									if (tableState != Result.Ok)
									{
										operationResult = tableState;
									}
								}
							}
						}
					}

					Application.DoEvents();

					// When waiting ends while a dialog call is still running, EndInvoke blocks
					// until that call returns after CloseMessage.
					if ((!isWaitLoop) && (asyncMessageResult != null))
					{
						showTextMessageFunctionPointer.EndInvoke(asyncMessageResult);
						asyncMessageResult = null;
						showTextMessageFunctionPointer = null;
					}
				} while (isWaitLoop);
			}

			// Reached after a normal finish; makes sure fast stop ends in the state found on
			// entry.
			if (isFastStopActive && !thePritalio.Cover.IsFastStopActive)
			{
				thePritalio.Cover.SwitchFastStop(true);
			}

			return operationResult;
		}

	#region // Calculations

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static double GetMedian(double[] theValues)
		{
			if (theValues == null)
			{
				return double.NaN;
			}

			var specialValues = new List<double>();

			// The values are copied, so Sort leaves the caller's array unchanged.
			for (var i = 0; i < theValues.Length; i++)
			{
				var item = theValues[i];
				specialValues.Add(item);
			}

			if (specialValues.Count == 0)
			{
				return double.NaN;
			}

			specialValues.Sort();
			// For an even count the lower of the two middle values is returned, e.g. {4, 1, 3, 2}
			// sorts to 1, 2, 3, 4 and index (4 - 1) / 2 = 1 gives 2; null or empty input gives
			// NaN.
			return specialValues[(specialValues.Count - 1)/2];
		}

		#endregion

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DeleteOldestFiles(string thePath, int theNumberFilesToKeep)
		{
			if (Directory.Exists(thePath))
			{
				var allFiles = Directory.GetFiles(thePath);

				if (allFiles.Length > (theNumberFilesToKeep))
				{
					// Sorted by UTC creation time, oldest first.
					var dicSortedByDate = new SortedList<DateTime, string>();
					foreach (var filepath in allFiles)
					{
						var fileCreationDate = File.GetCreationTimeUtc(filepath);
						// Files with the same creation time are moved one tick later until the key
						// is unique, because SortedList rejects duplicate keys.
						while (dicSortedByDate.ContainsKey(fileCreationDate))
						{
							fileCreationDate = fileCreationDate.Add(new TimeSpan(1));
						}

						dicSortedByDate.Add(fileCreationDate, filepath);
					}

					// Deletes the oldest entries until theNumberFilesToKeep remain, e.g. 5 files
					// with 3 to keep deletes the first 2; a missing directory or too few files
					// deletes nothing.
					for (var i = 0; i < (allFiles.Length - theNumberFilesToKeep); i++)
					{
						File.Delete(dicSortedByDate.Values[i]);
					}
				}
			}
		}

		#region // A. Sync

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void CallEndInvokeAction(IAsyncResult theAsyncResult)
		{
			try
			{
				// Expects the async state passed to BeginInvoke to be the Action itself; any other
				// state skips EndInvoke.
				var action = theAsyncResult.AsyncState as Action;

				// ReSharper disable once ConditionIsAlwaysTrueOrFalse
				if (action != null)
				{
					// EndInvoke completes the asynchronous call and rethrows any exception raised
					// in it, which the catch below swallows.
					action.EndInvoke(theAsyncResult); // !IMPORTANT
				}
			}
			catch (Exception e)
			{
				// Only references the exception; nothing is logged or rethrown.
				e.Equals(e); // quiet
			}
		}


		#endregion


	}
}
