using System;
using System.Windows.Forms;

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.Utility;
using GALDELIO.Core.UI.Common.CoreResources.Controls;

namespace GALDELIO.Core.FaultMonitor
{
	public partial class FaultMonitorView : DataGridView, ILocalizable
	{
		//key prefix of the client status descriptions
		private const string CLIENT_STATUS_KEY_PREFIX	= "ClientStatus_";

		//info key sent when the client is ready
		private const string CLIENT_READY_KEY			= "ClientReady";

		//info key sent when the client is not ready
		private const string CLIENT_NOT_READY_KEY		= "ClientNotReady";

		/// <summary>
		/// client descriptive text based on binary coded value
		/// </summary>
		/// <param name="theStatus">status</param>
		/// <returns>descriptive text</returns>
		private string getClientStatusDescription(Int64 theStatus)
		{
			String aInfoKey;
			// Negative statuses would put a '-' into the resource key, so it is replaced; -5 gives
			// the key "ClientStatus__5".
			aInfoKey = theStatus.ToString().Replace('-', '_');

			return TranslationController.tr(CLIENT_STATUS_KEY_PREFIX + aInfoKey, this);
		}

		/// <summary>
		/// sends client ready / in error events to Brain
		/// </summary>
		/// <param name="theIsReady">ready flag</param>
		private void sendClientReadyEvent(Boolean theIsReady)
		{
			Client.IContracts.Enumerations.ID.ModuleID aClientID;
			Client.IContracts.Enumerations.Type.InfoType anInfoType;

			aClientID = myCurrentSettings.ModuleID;
			anInfoType = Core.Client.IContracts.Enumerations.Type.InfoType.ClientInfo;

			String aStatus = string.Empty;
			// The status text is the current time in short format, not a readiness text; readiness
			// travels only in the info key.
			new GALDELIO.Core.Utility.Text.TimeDate().GetFormatted(GALDELIO.Core.Utility.Text.TimeDateFormat.Short, out aStatus);

			int aLine = 1;
			string anInfoKey = theIsReady ? CLIENT_READY_KEY : CLIENT_NOT_READY_KEY;

			// With no handler attached the event is dropped, so an early readiness report before
			// subscription is lost.
			if (OnInfoEventHandler != null)
			{
				OnInfoEventHandler(this,
						   new Client.InfoEventArgs(aClientID, aStatus, anInfoType, aLine, anInfoKey));

			}
		}

		/// <summary>
		/// rScrolls the DataGridView to show the last row in
		/// the first cell insread of the most left one
		/// </summary>
		public void ScrollLastRowToFirstCell()
		{
			//must scroll as LastRow, so fiddle here
			if (InvokeRequired)
			{
				// Calls from worker threads are queued back onto the UI thread without waiting for
				// the scroll to finish.
				BeginInvoke((MethodInvoker)this.ScrollLastRowToFirstCell);
			}
			else
			{
				lock (myLockObj)
				{
					// On an empty grid the index passed is -1.
					this.makeRowSelectedAndVisible(this.Rows.Count - 1);
				}
			}
		}

		/// <summary>
		/// return a value for a special cell
		/// </summary>
		/// <param name="theSender">datagrid</param>
		/// <param name="theArgs">data</param>
		private void onCellValueNeeded(object theSender, DataGridViewCellValueEventArgs theArgs)
		{
			//get the fault data
			FaultEntry aDataEntry = null;
			lock (myLockObj)
			{
				// The model can shrink between the grid's row count and this call, so rows past
				// its end are left blank instead of throwing.
				if (theArgs.RowIndex < myDataModel.FaultData.Count)
				{
					aDataEntry = myDataModel.ActualFaultEntry(theArgs.RowIndex);
				}
			}

			//no data found
			if (aDataEntry == null)
			{
				// The entry is read under the lock and used outside it, so the switch must not
				// touch the model again.
				return;
			}

			InfoType aFaultType = aDataEntry.FaultType;

			//set values
			switch (theArgs.ColumnIndex)
			{
			case 0:     //icon
				// Given as images: Mono's image cells cannot size a row from an icon value.
				// Information is checked before acceptance, so an accepted information entry keeps
				// the information icon.
				if (aFaultType == InfoType.ClientInfo ||
					aFaultType == InfoType.Information)
				{
					theArgs.Value = myInformationIcon.ToBitmap();
					break;
				}

				//check for accepted faults
				if (aDataEntry.IsAccepted)
				{
					theArgs.Value = myAcceptedIcon.ToBitmap();
					break;
				}

				// For types with a value of 20 or less only Error and FatalError get an icon, and
				// the branches below are never reached; Warning and ExternalStop are handled only
				// when their values are above 20.
				if ((int)(aFaultType) <= 20)
				{
					if (aFaultType == InfoType.Error ||
						aFaultType == InfoType.FatalError)
					{
						theArgs.Value = myFaultIcon.ToBitmap();
					}
					break;
				}
				else if (aFaultType == InfoType.Warning)
				{
					theArgs.Value = myWarningIcon.ToBitmap();
					break;
				}
				else if (aFaultType == InfoType.ExternalStop)
				{
					theArgs.Value = myFaultIcon.ToBitmap();
					break;
				}
				else
				{
					break;
				}

			case 1:     //client ID
				theArgs.Value = aDataEntry.ClientID;
				break;

			case 2:     //client description
				theArgs.Value = aDataEntry.ClientDescription;
				break;

			case 3:     //unit ID
				theArgs.Value = aDataEntry.UnitID;
				break;

			case 4:     //unit description
				theArgs.Value = aDataEntry.UnitDescription;
				break;

			case 5:     //fault id
				theArgs.Value = aDataEntry.FaultID;
				break;

			case 6:     //error type
				theArgs.Value = aDataEntry.FaultType;
				break;

			case 7:     //fault time
				theArgs.Value = aDataEntry.FaultTime;
				break;

			case 8:     //error code
				// The code is shown as its plain number, not as an enum name.
				theArgs.Value = (int)aDataEntry.FaultCode;
				break;

			case 9:     //error description
				theArgs.Value = aDataEntry.FaultDescription;
				break;

			case 10:    //accepted
				theArgs.Value = aDataEntry.IsAccepted;
				break;

			case 11:    //accept time
				theArgs.Value = aDataEntry.AcceptTime;
				break;

			}
		}

		/// <summary>
		/// set a value for a special cell
		/// </summary>
		/// <param name="theSender">datagrid</param>
		/// <param name="theArgs">data</param>
		private void onCellValuePushed(object theSender, DataGridViewCellValueEventArgs theArgs)
		{
		}

		public void SetSourceData(FaultMonitorView theSourceView)
		{
			lock (myLockObj)
			{
				if(theSourceView != null && theSourceView.myDataModel != null)
				{
					// Both views then share one model instance, and later changes through either
					// view show in both.
					myDataModel = theSourceView.myDataModel;
				}
			}
		}

		/// <summary>
		/// Raises the change event.
		/// </summary>
		private void raiseChangeEvent()
		{
			if (FaultDataChangedEvent != null)
			{
				FaultDataChangedEvent(this, new System.EventArgs());
			}
		}
		private void updateAndScrollView()
		{
			// The order matters: rows must be updated before scrolling to the last one, and
			// listeners are told only after the view is current.
			UpdateView(); 
			ScrollLastRowToFirstCell();
			raiseChangeEvent();
		}

		public bool LocalizeObject(object theContext)
		{
			bool aRetVal = true;

			foreach (DataGridViewColumn anItem in this.Columns)
			{
				if (!(anItem is ILocalizable))
				{
					continue;
				}

				if ((anItem as ILocalizable).LocalizeObject(theContext))
				{
					continue;
				}
				aRetVal = false;
			}

			if (aRetVal)
			{
				// Fonts are applied only when every localizable column succeeded, and their result
				// becomes the return value.
				aRetVal = myFaultMonitorFontSizer.ApplyFontSize(this);
			}
			return aRetVal;
		}
	}
}
