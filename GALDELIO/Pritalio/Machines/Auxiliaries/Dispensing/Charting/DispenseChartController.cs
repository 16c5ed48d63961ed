/*
 * Holds dispense chart data, saves it to an XML file and shows it in a modal FormDispenseChart.
 * SaveData() builds a file name stamped with the current date and time and lets the Pritalio
 * controller add the path, then calls SaveData(string). ShowDialog moves itself onto the given
 * control's UI thread when needed. It keeps one dialog instance until that form is disposed. Data
 * must be set before saving; both saving and showing read it.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using System.Resources;

using System.Windows.Forms;
using GALDELIO.CPro2DBase.Machines.Common;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;
using GALDELIO.Pritalio.Machines.Common;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.Dispensing.Charting
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DispenseChartController
    {
        #region private
        /// <summary>
        /// Same signature as ShowDialog, so the method can pass itself to Control.Invoke.
        /// </summary>
        private delegate GALDELIO.Core.Client.IContracts.Enumerations.Result delegate_ShowDialog(Control theControlToInvoke, IWin32Window theParent);

        /// <summary>
        /// Created on demand by ShowDialog and replaced once the form has been disposed.
        /// </summary>
        private FormDispenseChart m_Dialog;
        private GALDELIO.Pritalio.Machines.Machine.PritalioController m_Pritalio;
        #endregion

        public DispenseChartController(GALDELIO.Pritalio.Machines.Machine.PritalioController thePritalio)
        {
            m_Dialog = null;
            m_Pritalio = thePritalio;
        }

        private DispenseChartData m_Data;
        public DispenseChartData Data
        {
            get { return m_Data; }
            set { m_Data = value; }
        }

        public Result SaveData()
        {
            // The current date and time go into the output file name pattern, so saves made at
            // different moments get different names.
            string lFileName = string.Format(ApplicationInformation.FILE_OUTPUT_VALUE_CHART, Machines2DUtility.GetCurrentDateTime_Short(Machines2DUtility.DateTimeStringMode.FullDateAndTime));

            m_Pritalio.AddPathInformation(ref lFileName);
            
            return SaveData(lFileName);
        }

        public Result SaveData(string theFullPath)
        {

            FileStream lFilestream = null;

            // Null data and empty data both return eERR_NO_DATA_CURRENT, and no file is created.
            if (m_Data == null == true)
            {
                return Result.eERR_NO_DATA_CURRENT;
            }

            if (m_Data.IsEmpty == true)
            {
                return Result.eERR_NO_DATA_CURRENT;
            }

            try
            {
                // FileMode.Create overwrites any existing file with this name.
                lFilestream = new FileStream(theFullPath, FileMode.Create);

                XmlSerializer lSerializer = new XmlSerializer(typeof(DispenseChartData));

                lSerializer.Serialize(lFilestream, m_Data);

                return Result.eERR_SUCCESSFUL;
            }

            catch (Exception)
            {
                // Any failure while opening or serializing becomes eERR_CAN_NOT_WRITE_FILE; the
                // finally block still closes the stream.
                return Result.eERR_CAN_NOT_WRITE_FILE;
            }

            finally
            {
                if (lFilestream != null)
                {
                    lFilestream.Close();
                }
            }
        }

        public Result ShowDialog(Control theControlToInvoke, IWin32Window theParent)
        {
            object lInvokeResult;
            delegate_ShowDialog lDelegateShowDialog;

            // With a null control nothing is marshalled, and the dialog opens on the calling
            // thread.
            if (theControlToInvoke != null)
            {
                if (theControlToInvoke.InvokeRequired == true)
                {
                    lDelegateShowDialog = new delegate_ShowDialog(ShowDialog);

                    // The nested call runs on the control's thread, where InvokeRequired is false,
                    // so it shows the dialog and its Result comes back through Invoke.
                    lInvokeResult = theControlToInvoke.Invoke(lDelegateShowDialog, new object[] { theControlToInvoke, theParent });

                    if (lInvokeResult is Result)
                    {
                        return (Result)lInvokeResult;
                    }
                    else
                    {
                        return Result.eERR_HANDLE_INVALID;
                    }
                }
            }

            // A disposed form can't be shown again, so a new one is built.
            if (m_Dialog == null == true)
            {
                m_Dialog = new FormDispenseChart();
            }
            else if (m_Dialog.IsDisposed == true)
            {
                m_Dialog = new FormDispenseChart();
            }

            m_Dialog.ShowDialog(theParent, m_Data);

            return Result.eERR_SUCCESSFUL;
        }
    }
}
