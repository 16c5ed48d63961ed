using System.ComponentModel;
using System.Windows.Forms;
using GALDELIO.Core.Device.SyreDex.Settings;

namespace GALDELIO.Core.Device.SyreDex
{
    /// <summary>
    /// The requests that the window hands to its operator, and the small helpers its handlers use.
    /// </summary>
    public partial class FormSyreDex
    {
        private const string MSGTEXT_DISCONNECTED = "MSGTEXT_DISCONNECTED";
        private const string MSGTEXT_DISCONNECTED_TITLE = "MSGTEXT_DISCONNECTED_TITLE";

        /// <summary>
        /// A list change of the online record, kept so that the window can handle it again on
        /// its own thread.
        /// </summary>
        private class ListChangedContext
        {
            public object sender;
            public ListChangedEventArgs e;
            public FormSyreDex form;

            public void Execute() => form.myOnlineRecord_ListChanged(sender, e);
        }

        private void ShowMessage(string theMessage) => MessageBox.Show(theMessage);

        private static MessageContainer GetRecordMessages(Record theRecord) => theRecord.Messages;

        private static int GetLimitCount(BindingList<LimitInformation> theMessages) => theMessages.Count;

        private static string GetLimitMessage(LimitInformation theMessage) => theMessage.ToString();

        private static void RequestRecordList(Operating theOperator) => theOperator.RequestRecordList();

        private static void InvokeDeviceFormat(Operating theOperator) => theOperator.DeviceFormat();

        private static void InvokeStopRecord(Operating theOperator) => theOperator.StopRecord();

        private static void InvokeStartRecord(Operating theOperator, Setting theSettings, StartStopOptions theOptions) => theOperator.StartRecord(theSettings, theOptions);

        private static void InvokeReadSettings(Operating theOperator) => theOperator.ReadSettings();

        private static void InvokeSerializeRecord(Operating theOperator, Record theRecord, string theFile) => theOperator.SerializeRecord(theRecord, theFile);

        private static void InvokeDeserializeRecord(Operating theOperator, string theFile) => theOperator.DeserializeRecord(theFile);
    }
}
