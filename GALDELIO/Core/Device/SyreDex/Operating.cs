using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using GALDELIO.Core.Device.SyreDex.Settings;

namespace GALDELIO.Core.Device.SyreDex
{
    /// <summary>
    /// Carries out what the user asks for in the data-logger window: it drives the selected
    /// logger and saves and opens records (the serialized Record, the logger's file format).
    /// Without a logger on this machine the device list stays empty and the device requests
    /// have no device to act on.
    /// </summary>
    public class Operating
    {
        private readonly IGUI myGUI;
        private ILogger myLogger;

        public Operating(IGUI theGUI)
        {
            myGUI = theGUI;
            Refresh();
        }

        /// <summary>Looks for loggers again and hands the list to the window.</summary>
        public void Refresh()
        {
            myGUI.SetDeviceListEvt(myLogger != null && myLogger.IsConnected() ? new[] { myLogger.GetName() } : new string[0]);
        }

        public void SelectDevice(string theDevice)
        {
            if (myLogger != null && myLogger.InitConnection(myLogger.PortName, theDevice))
            {
                myGUI.SetCurrentSettings(myLogger.GetCurrentSettings());
                myGUI.SetStartStopOptions(myLogger.GetCurrentStartStopOptions());
            }
        }

        public void UserDisconnectsDeviceHandle()
        {
            if (myLogger != null) myLogger.Close();
            myLogger = null;
            Refresh();
        }

        public void ReadButtonPressed() => RequestRecordList();

        public void RequestRecordList()
        {
            if (myLogger != null && myLogger.LoadRecordsList()) myGUI.SetRecordList(myLogger.GetRecordItemsList());
        }

        public void StartClick(double theRate, Setting theSettings)
        {
            if (myLogger == null) return;
            myLogger.SetChannelLimits(new[] { theSettings.AccXLimit, theSettings.AccYLimit, theSettings.AccZLimit, theSettings.HumidityLimit, theSettings.TemperatureRhLimit, theSettings.TemperatureLimit });
            if (myLogger.StartOnlineMeasuring(theRate)) myGUI.SetOnlineRecordDataSource(myLogger.CurrentRecord);
        }

        public void StopClick()
        {
            if (myLogger != null) myLogger.StopOnlineMeasuring();
        }

        public void DownloadClick(int theRecordNumber)
        {
            if (myLogger != null && myLogger.GetRecord(theRecordNumber)) myGUI.SetDownloadRecordDataSource(myLogger.CurrentRecord);
        }

        public void AbortClick()
        {
            if (myLogger != null) myLogger.StopReading();
        }

        public void DeviceFormat()
        {
            if (myLogger != null) myLogger.FormatFlashMem();
            myGUI.EnableControls();
        }

        public void StartRecord(Setting theSettings, StartStopOptions theOptions)
        {
            if (myLogger != null) myGUI.DisableRecordingControls(myLogger.StartRecord(theSettings, theOptions));
        }

        public void StopRecord()
        {
            if (myLogger == null) return;
            myLogger.StopRecord();
            myGUI.DisableRecordingControls(false);
        }

        public void ReadSettings()
        {
            if (myLogger != null) myGUI.SetCurrentSettings(myLogger.GetCurrentSettings());
        }

        public void SerializeRecord(Record theRecord, string theFile)
        {
            using (FileStream stream = File.Create(theFile))
            {
                new BinaryFormatter().Serialize(stream, theRecord);
            }
        }

        public void DeserializeRecord(string theFile)
        {
            try
            {
                using (FileStream stream = File.OpenRead(theFile))
                {
                    myGUI.SetDeserializedRecord((Record)new BinaryFormatter().Deserialize(stream));
                }
            }
            catch (Exception theException)
            {
                myGUI.CommunicationFailed(theException);
            }
        }
    }
}
