/*
 * Records serial traffic for display in a monitor form. AddSerialTransferText builds one list-view
 * row per transfer, holding a timestamp, the direction, the raw text and its hex codes, and queues
 * it. Each Application.Idle event moves at most one queued row into the form's list view through
 * UpdateSerialPortMonitor, which switches to the UI thread with Invoke when it is needed. The
 * constructor adds the four columns before queuing starts, and the column order matches the order
 * of the subitems in each row.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts;

namespace GALDELIO.Core.Client.UI
{
    /// <summary>
    /// Summary: Class for serial port monitor controller
    /// </summary>
    public class FormClientSerialPortMonitorController : FormClientViewController
    {
        /// <summary>
        /// Matches the signature of UpdateSerialPortMonitor so that method can be passed to
        /// Control.Invoke.
        /// </summary>
        private delegate void UpdateSerialPortMonitorCallback(ListViewItem theItem);

        private FormClientSerialPortMonitor m_FormClientSerialPortMonitor;

        /// <summary>
        /// Rows waiting for display; filled at the end and drained from the front, so rows appear
        /// in the order they were added.
        /// </summary>
        private IList<ListViewItem> m_ListViewItemList;

        public FormClientSerialPortMonitorController(FormClientSerialPortMonitor theForm)
            : base()
        {
            m_FormClientSerialPortMonitor = theForm;
            init();
            m_ListViewItemList = new List<ListViewItem>();
            // From here on each idle event adds at most one row, so five queued rows need five
            // idle events.
            Application.Idle += new EventHandler( Application_Idle);
        }

        ~FormClientSerialPortMonitorController()
        {
            Application.Idle -= new EventHandler( Application_Idle);
        }

        /// <summary>
        /// Displays the oldest queued row, then removes it from the queue.
        /// </summary>
        private void Application_Idle(object sender, System.EventArgs e)
        {
            if (m_ListViewItemList.Count > 0)
            {
                // The clone, not the queued instance, is what gets added to the list view.
                ListViewItem item = (ListViewItem)m_ListViewItemList[0].Clone();
                UpdateSerialPortMonitor( item);
                m_ListViewItemList.RemoveAt( 0);
            }
        }

        private void init()
        {
            // A width of -2 sizes each column to its header text.
            m_FormClientSerialPortMonitor.ListViewSerialComm.Columns.Add( "Date / Time", -2, HorizontalAlignment.Left);
            m_FormClientSerialPortMonitor.ListViewSerialComm.Columns.Add( "Direction", -2, HorizontalAlignment.Left);
            m_FormClientSerialPortMonitor.ListViewSerialComm.Columns.Add( "ASCII", -2, HorizontalAlignment.Left);
            m_FormClientSerialPortMonitor.ListViewSerialComm.Columns.Add( "HEX", -2, HorizontalAlignment.Left);
        }

        public void ClearSerialTransferView()
        {
            // Clears only the rows already shown; rows still queued appear on later idle events.
            m_FormClientSerialPortMonitor.ListViewSerialComm.Items.Clear();
        }

        /// <summary>
        /// Only queues the row, and the timestamp is taken now rather than when the row is shown.
        /// If the hex conversion fails, the HEX column is left empty.
        /// </summary>
        public void AddSerialTransferText(string theTransferText, CommDirection theCommDirection)
        {
            string	timeStr;
            GALDELIO.Core.Utility.Text.TimeDate	myTimeDate = new GALDELIO.Core.Utility.Text.TimeDate();
            myTimeDate.GetFormatted( GALDELIO.Core.Utility.Text.DateFormattingTokens.YEAR_MONTH_DAY_24H, out timeStr);

            string hexStr;
            convertStringToHexString( theTransferText, out hexStr);

            ListViewItem item = new ListViewItem();
            item.Text = timeStr;
            item.SubItems.Add( theCommDirection.ToString());
            item.SubItems.Add( theTransferText);
            item.SubItems.Add( hexStr);
            m_ListViewItemList.Add( item);
        }

        public void UpdateSerialPortMonitor(ListViewItem theItem)
        {
            // InvokeRequired coding pattern from .NET help documentation.  It ensures thread safee invocation of UpdateSerialPortMonitor
            if (m_FormClientSerialPortMonitor.InvokeRequired == true)
            {
                UpdateSerialPortMonitorCallback del = new UpdateSerialPortMonitorCallback( UpdateSerialPortMonitor);
                // Invoke blocks until the UI thread has run the delegate, and the re-entered call
                // then takes the direct path below.
                m_FormClientSerialPortMonitor.Invoke( del, new object[] { theItem});
                return;
            }

            m_FormClientSerialPortMonitor.ListViewSerialComm.Items.Add( theItem);

            // just making sure that the item is drawn
            m_FormClientSerialPortMonitor.ListViewSerialComm.Refresh();
            // Scrolls to the newest row at index Count - 1.
            m_FormClientSerialPortMonitor.ListViewSerialComm.EnsureVisible( m_FormClientSerialPortMonitor.ListViewSerialComm.Items.Count - 1);
        }

        /// <summary>
        /// Writes each character's UTF-16 code in hex without zero padding. For example, "AB\r"
        /// gives 41, 42 and d, which becomes "41 42 D" after uppercasing and trimming.
        /// </summary>
        private GALDELIO.Core.Client.IContracts.Enumerations.Result convertStringToHexString(string theString, out string theHexString)
        {
            theHexString = string.Empty;

            try
            {
                StringBuilder myBuilder = new StringBuilder();

                for (int i = 0; i < theString.Length; i++)
                {
                    myBuilder.Append(Convert.ToInt32(theString[i]).ToString("x") + " ");
                }

                // Trim drops the trailing separator, and an empty input gives an empty string.
                theHexString = myBuilder.ToString().ToUpper().Trim(); 

                return GALDELIO.Core.Client.IContracts.Enumerations.Result.NO_ERROR;
            }
            catch (Exception eException)
            {
                // A null input throws on Length and ends up here, so the caller gets an error code
                // and an empty hex string.
                string s;
                s = String.Format("Source:\n\t{0}\n\t{1}\n\nReason:\n\t{2}", eException.Source, eException.StackTrace, eException.Message);

                System.Windows.Forms.MessageBox.Show(s, "Exception", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

                return IContracts.Enumerations.Result.FUNCTION_EXCEPTION_OCCURED;
            }
        }
    }
}
