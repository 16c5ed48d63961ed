/*
 * Defines the calls a form must implement so that device code can push connection failures, record
 * and device lists, records, settings, fault messages and progress into the UI, and read back
 * which device the user has selected.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace GALDELIO.Core.Device.SyreDex
{
	#region Interface for Form1

	#region delegates

	#endregion

	public interface IGUI
	{
		void CommunicationFailed(Exception theException);

        void SetStartStopOptions(Settings.StartStopOptions theOptions);

		void SetRecordList(string[] theRecordItems);

        void SetDeviceListEvt(string[] thedevices);

		void SetDeserializedRecord(Record theRecord);

		void SetOnlineRecordDataSource(Record theRecord);

		void DisableControls(int theNotDisabledIndex);

		void EnableControls();

		void DisableRecordingControls(bool theIsRecording);

        void SetCurrentSettings(Settings.Setting theSettings);

		void AddFaultMessage(string theMessage);

		void ChangeFaultColor(byte theState);

		/// <summary>
		/// Receives the info strings along with two counts: the total expected and how many have
		/// been read.
		/// </summary>
		void SetDeviceInformation(string[] theinfos, int thetotalInfos, int thereadInfos);

		void SetProgressBar2(int theMax, int theActual);

		void SetDownloadRecordDataSource(Record theDataSource);

        string SelectedDevice { get;}
	}

	#endregion
}
