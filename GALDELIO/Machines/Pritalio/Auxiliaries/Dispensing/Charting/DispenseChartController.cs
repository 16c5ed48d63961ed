/*
 * Keeps dispense chart data, writes it as XML to a file and shows it in a modal chart dialog.
 * SaveData without arguments builds a timestamped file name, lets the Pritalio controller add path
 * information to it by reference, and hands it to the path overload. ShowDialog first moves itself
 * onto the UI thread of the given control, then creates or reuses the dialog. Data must be
 * assigned before either call has anything to save or show.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Serialization;

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Machines.Pritalio.Common;
using GALDELIO.Machines.Pritalio.Machine;

namespace GALDELIO.Machines.Pritalio.Auxiliaries.Dispensing.Charting
{
    [ComVisible(false)]
    public class DispenseChartController
    {
        private FormDispenseChart m_Dialog;
        private PritalioController m_Pritalio;

        private DispenseChartData m_Data;

        public DispenseChartController(PritalioController thePritalio)
        {
            m_Pritalio = thePritalio;
            m_Dialog = null;
        }

        public DispenseChartData Data
        {
            get { return m_Data; }
            set { m_Data = value; }
        }

        public Result SaveData()
        {
            String theFullPath = String.Format("DispenseData_{0}.xml", PritalioUtility.GetCurrentDateTime_Short(PritalioUtility.DateTimeStringMode.FullDateAndTime));
            m_Pritalio.AddPathInformation(ref theFullPath);

            return SaveData(theFullPath);
        }

        public Result SaveData(String theFullPath)
        {
            if (m_Data == null || m_Data.IsEmpty)
            {
                return Result.NoValidData;
            }

            // FileMode.Create overwrites an existing file of the same name. The finally block
            // closes the stream even when serialization throws, and any exception is reported as
            // PritalioWasNotSwitchedOn.
            FileStream theStream = null;
            try
            {
                Result theResult = Result.NoError;
                theStream = new FileStream(theFullPath, FileMode.Create);

                XmlSerializer theSerializer = new XmlSerializer(typeof(DispenseChartData));
                theSerializer.Serialize(theStream, m_Data);

                return theResult;
            }
            catch (Exception)
            {
                return Result.PritalioWasNotSwitchedOn;
            }
            finally
            {
                if (theStream != null) { theStream.Close(); }
            }
        }

        private delegate Result delegate_ShowDialog(Control theControlToInvoke, IWin32Window theParent);

        public Result ShowDialog(Control theControlToInvoke, IWin32Window theParent)
        {
            if (theControlToInvoke != null && theControlToInvoke.InvokeRequired)
            {
                // Invoke runs this same method on the control's thread, where InvokeRequired is
                // false, so the call recurses only once. Anything other than a Result coming back
                // maps to MotionIOIsNull_Error.
                delegate_ShowDialog theDelegate = new delegate_ShowDialog(this.ShowDialog);
                Object theReturnValue = theControlToInvoke.Invoke(theDelegate, new Object[] { theControlToInvoke, theParent });
                if (theReturnValue is Result)
                {
                    return (Result)theReturnValue;
                }

                return Result.MotionIOIsNull_Error;
            }

            // The dialog instance is reused between calls and is only recreated after it has been
            // disposed.
            if (m_Dialog == null || m_Dialog.IsDisposed)
            {
                m_Dialog = new FormDispenseChart();
            }
            m_Dialog.ShowDialog(theParent, m_Data);

            return Result.NoError;
        }
    }
}
