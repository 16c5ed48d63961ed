/*
 * Serial port monitor controller that turns each transferred string into a four-cell list row and
 * shows it on the form. AddSerialTransferText builds the row (time stamp, direction, raw text, hex
 * dump) and only queues it in m_ListViewItemList. Application_Idle later takes one queued row per
 * call and hands it to UpdateSerialPortMonitor, which moves onto the form's thread when needed
 * before appending and scrolling. init sets up the four column headers that these rows fill in
 * order.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using GALDELIO.Core.Client.Contracts;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Text;


namespace GALDELIO.Core.Client.UI {
    /// <summary>
    /// Class is controller of the FormClientSerialPortMonitor.
    /// </summary>
    public class FormClientSerialPortMonitorController : FormClientViewController {
        // *****************************************************************************************
        #region Fields

        FormClientSerialPortMonitor m_FormClientSerialPortMonitor;             //  Reference to the serial port monitor form

        /// <summary>
        /// Queue of rows waiting for display, filled by AddSerialTransferText and drained one row
        /// at a time from the front by Application_Idle.
        /// </summary>
        IList<ListViewItem> m_ListViewItemList;

        #endregion  // Fields closed.
        // *****************************************************************************************
        #region Methods

        /// <summary>
        /// Handler to UpdateSerialPortMonitorCallback method.
        /// </summary>
        /// <param name="theItem">The list item to add to view</param>
        private delegate void UpdateSerialPortMonitorCallback(ListViewItem theItem);

        /// <summary>
        /// Handler to the OnIdle event.
        /// </summary>
        private void  Application_Idle (Object sender, EventArgs e) {
		    if (m_ListViewItemList.Count > 0)
		    {
                // A clone is displayed while the queued item is dropped, so the queue never holds
                // the instance that the list view now owns.
                ListViewItem listViewItem = (ListViewItem)m_ListViewItemList[0].Clone();

                UpdateSerialPortMonitor(listViewItem);

		        // Removal comes after display, so a row stays queued until UpdateSerialPortMonitor
		        // has returned.
		        m_ListViewItemList.RemoveAt(0);
		    }
        }

        /// <summary>
        /// Initializes the serial port monitor controller.
        /// </summary>
        private void  init () {
            // A width of -2 makes each column size itself to its header text; the four columns
            // match the item text plus the three subitems that AddSerialTransferText adds.
            m_FormClientSerialPortMonitor.ListViewSerialComm.Columns.Add(UI.ResourcesUI.m_RStrings.String27838, -2, HorizontalAlignment.Left);
            m_FormClientSerialPortMonitor.ListViewSerialComm.Columns.Add(UI.ResourcesUI.m_RStrings.String27864, -2, HorizontalAlignment.Left);
            m_FormClientSerialPortMonitor.ListViewSerialComm.Columns.Add(UI.ResourcesUI.m_RStrings.String27886, -2, HorizontalAlignment.Left);
            m_FormClientSerialPortMonitor.ListViewSerialComm.Columns.Add(UI.ResourcesUI.m_RStrings.String27900, -2, HorizontalAlignment.Left);
        }

        /// <summary>
        /// Clears the serial transfer view.
        /// </summary>
        public void  ClearSerialTransferView () {
            m_FormClientSerialPortMonitor.ListViewSerialComm.Items.Clear();
        }
        
        /// <summary>
        /// Adds transfered text to log view.
        /// </summary>
        /// <param name="theTransferText">transfered text</param>
        /// <param name="theCommDirection">communication direction</param>
        public void AddSerialTransferText(string theTransferText, CommDirection theCommDirection){
            string timeStamp = string.Empty;
            
            TimeDate time = new TimeDate();
            // The time stamp becomes the row's first cell.
            time.GetFormatted(5, out timeStamp);
            
            string textHexString;
            // The Result is not checked; if conversion fails, the hex cell stays empty.
            convertStringToHexString(theTransferText, out textHexString);

            ListViewItem viewItem = new ListViewItem();
            viewItem.Text = timeStamp;
            viewItem.SubItems.Add(theCommDirection.ToString());
            viewItem.SubItems.Add(theTransferText);
            viewItem.SubItems.Add(textHexString);

            // Queued rather than shown directly; the row appears only when Application_Idle
            // dequeues it.
            m_ListViewItemList.Add(viewItem);
        }

        /// <summary>
        /// Updates the serial port monitor.
        /// </summary>
        /// <param name="theItem">The list item to add to view</param>
        public void UpdateSerialPortMonitor(ListViewItem theItem) {
            // When called from a thread other than the form's, the same method is re-run on the
            // form's thread through a blocking Invoke. The return keeps this call from touching
            // the control.
            if (m_FormClientSerialPortMonitor.InvokeRequired) {
                UpdateSerialPortMonitorCallback f = new UpdateSerialPortMonitorCallback(UpdateSerialPortMonitor);
                m_FormClientSerialPortMonitor.Invoke(f, new object[] { theItem });
                return;
            }

            m_FormClientSerialPortMonitor.ListViewSerialComm.Items.Add(theItem);
            m_FormClientSerialPortMonitor.ListViewSerialComm.Refresh();
            // Runs after the add, so Count - 1 is the new row and the view scrolls to the latest
            // entry.
            m_FormClientSerialPortMonitor.ListViewSerialComm.EnsureVisible(m_FormClientSerialPortMonitor.ListViewSerialComm.Items.Count - 1);
        }


        /// <summary>
        /// convert ANSI String to HEX String
        /// </summary>
        private Result convertStringToHexString(string theString, out string theHexString) {
            Result result = Result.NoError;
            theHexString = string.Empty;
            try {
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < theString.Length; i++) {
                    // Each character's code value is formatted and followed by two spaces; with a
                    // plain hex format, "AB" yields "41  42" after the trim.
                    sb.Append(Convert.ToInt32(theString[i]).ToString(KernelFormatStrings.IntHexNoNewLine) + "  "); 
                }
                // Trim removes the trailing spaces after the last value, and an empty input string
                // gives an empty result.
                theHexString = sb.ToString().ToUpper().Trim();
                
            } catch (Exception ex) {
                string strErr = string.Format(UI.ResourcesUI.m_RStrings.String34418,ex.Source, ex.StackTrace, ex.Message);
                MessageBox.Show(strErr, UI.ResourcesUI.m_RStrings.String34419, MessageBoxButtons.OK, MessageBoxIcon.Error);
                result = Result.CommError;
            }
            return result;
        }

        #endregion Methods closed
        // *****************************************************************************************
    }
}
