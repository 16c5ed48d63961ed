using System;
using System.Diagnostics;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.UI;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.CoverSwitches;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.VacuumCleaner;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.CPro2DBase.Machines.Enumerations;

namespace GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication
{
    /// <summary>
    /// Base of the machine's events and messages: tells the listeners what the machine reports and
    /// is the central point for showing information, warnings, errors and exceptions (moved from
    /// 033's EventsAndMessages).
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class CommunicationController
    {
        protected Machine2D m_Machine;

        protected CommunicationController(Machine2D theMachine)
        {
            m_Machine = theMachine;
        }

        public abstract DialogResult ExecuteMessageWithDataNeeded(object theCaller, Control theControlToInvoke, InfoType theInfoType, MessageWithDataType theType, params object[] theParameters);

        internal abstract DialogResult ExecuteMessageNeeded(object theCaller, MessageEventType theType, InfoType theInfoType);

        protected abstract DialogResult ShowTemporaryMessage(TemporaryMessageEventArgs.Type theType, TemporaryMessageEventArgs.Status theStatus);

        public event EventHandler<CoverStateEventArgs> CoverStateChanged;

        internal void fireCoverEvent(CoverState theState)
        {
            if (CoverStateChanged != null)
            {
                CoverStateChanged(this, new CoverStateEventArgs(theState));
            }
        }

        public event EventHandler<VacuumTimeEventArgs> VacuumTimeExceeded;

        /// <summary>
        /// The vacuum cleaner has run as long as its filter may.
        /// </summary>
        internal void fireVacuumTimeExceeded(int theCurrentVacuumTime_s, int theMaxVacuumTime_s)
        {
            if (VacuumTimeExceeded != null)
                VacuumTimeExceeded(this, new VacuumTimeEventArgs(theCurrentVacuumTime_s, theMaxVacuumTime_s));
        }

        /// <summary>
        /// A null sender falls back to the machine and then to this object, so subscribers never
        /// receive a null sender.
        /// </summary>
        protected object initEventSender(object theSender)
        {
            return theSender ?? (object)m_Machine ?? this;
        }

        public event EventHandler<TemporaryMessageEventArgs> TemporaryMessageNeeded;

        /// <summary>
        /// Executes the TemporaryMessageNeeded event; without subscribers the machine shows the
        /// temporary message itself.
        /// </summary>
        public DialogResult ExecuteTemporaryMessageNeeded(object theSender, TemporaryMessageEventArgs.Type theType, TemporaryMessageEventArgs.Status theStatus)
        {
            if (TemporaryMessageNeeded != null)
            {
                TemporaryMessageEventArgs args = new TemporaryMessageEventArgs(theType, theStatus);
                TemporaryMessageNeeded(initEventSender(theSender), args);
                return args.MessageResult;
            }
            return ShowTemporaryMessage(theType, theStatus);
        }

        private bool isCircuitPro
        {
            get { return m_Machine != null && m_Machine.Host == HostApplication.CircuitPro; }
        }

        internal string Title_Info { get { return TranslationController.tr("FRM_INFO", this); } }

        internal string Title_Error { get { return TranslationController.tr("FRM_ERROR", this); } }

        internal string Title_Warning { get { return TranslationController.tr("FRM_WARNING", this); } }

        internal DialogResult ShowInfo(Control theParent, string theTitle, string theText)
        {
            if (isCircuitPro)
                return CProMessageBox.ShowInformationOn(theParent, theTitle, theText);
            return MessageBox.Show(theParent, theText, theTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        internal DialogResult ShowInfo(Control theParent, string theText)
        {
            return ShowInfo(theParent, Title_Info, theText);
        }

        internal DialogResult ShowError(Control theParent, string theTitle, string theText)
        {
            if (isCircuitPro)
                return CProMessageBox.ShowErrorOn(theParent, theText, theTitle);
            return MessageBox.Show(theParent, theText, theTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        internal DialogResult ShowError(Control theParent, string theText)
        {
            return ShowError(theParent, Title_Error, theText);
        }

        internal DialogResult ShowWarning(Control theParent, string theTitle, string theText)
        {
            if (isCircuitPro)
                return CProMessageBox.ShowWarningOn(theParent, theTitle, theText);
            return MessageBox.Show(theParent, theText, theTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        internal DialogResult ShowWarning(Control theParent, string theText)
        {
            return ShowWarning(theParent, Title_Warning, theText);
        }

        /// <summary>
        /// Shows the message on theParent's thread.
        /// </summary>
        internal DialogResult ShowMessage(Control theParent, IWin32Window theWindowOwner, string theMessage, string theTitle, MessageBoxButtons theButtons, MessageBoxIcon theIcon)
        {
            DialogResult aResult = DialogResult.None;
            theParent.InvokeIfRequired(delegate
            {
                aResult = isCircuitPro
                    ? CProMessageBox.ShowDialogOn(theParent, theMessage, theTitle, theButtons, theIcon)
                    : MessageBox.Show(theWindowOwner, theMessage, theTitle, theButtons, theIcon);
            });
            return aResult;
        }

        /// <summary>
        /// Shows the message without blocking the user interface; the caller waits for the answer
        /// while the interface keeps processing events.
        /// </summary>
        internal DialogResult ShowNonModal(Control theParent, IWin32Window theWindowOwner, string theMessage, string theTitle, MessageBoxButtons theButtons, MessageBoxIcon theIcon)
        {
            if (!isCircuitPro)
                return ShowMessage(theParent, theWindowOwner, theMessage, theTitle, theButtons, theIcon);

            DialogResult aResult = DialogResult.None;
            theParent.InvokeIfRequired(delegate
            {
                CProMessageBox aDialog = new CProMessageBox();
                aDialog.InfoText = theMessage;
                aDialog.HeaderText = theTitle;
                aDialog.UpdateButtons(theButtons);
                aDialog.UpdateIcon(theIcon);
                if (theParent is Form)
                    aDialog.Owner = (Form)theParent;
                aDialog.ShowSafe(theParent);
                while (aDialog.DialogResult == DialogResult.None)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(100);
                }
                aResult = aDialog.DialogResult;
                aDialog.HideSafe();
                aDialog.Close();
            });
            return aResult;
        }

        /// <summary>
        /// Shows the exception with the calling method, its location, the messages of the exception and
        /// two levels of inner exceptions, the stack trace and the additional message formatted with its
        /// objects.
        /// </summary>
        internal void ShowException(Control theParent, IWin32Window theWindowOwner, Exception theException, string theAdditionalMessage, params object[] theObjectsForStringFormat)
        {
            if (isCircuitPro)
            {
                CProMessageBox.ShowException(theException);
                return;
            }

            StackTrace aTrace = new StackTrace();
            string aMessage = TranslationController.tr("MSG_EXCEPTION", this) + Environment.NewLine;
            string aMethod = string.Empty;
            string aFileLocation = string.Empty;
            // Frame 1 is the caller of ShowException.
            if (1 < aTrace.FrameCount)
            {
                aMethod = aTrace.GetFrame(1).GetMethod().Name;
                string aFilePath = aTrace.GetFrame(1).GetFileName();
                int aLine = aTrace.GetFrame(1).GetFileLineNumber();
                if (!(string.IsNullOrEmpty(aFilePath) && 0 == aLine))
                    aFileLocation = string.Format(TranslationController.tr("MSG_{0}_{1}_EXC_LOCATION", this), aFilePath, aLine);
            }
            string anExceptionName = theException == null ? "Unknown" : theException.GetType().ToString();
            aMessage += string.Format(TranslationController.tr("MSG_{0}_{1}_EXC_LOCATION_TYPE", this), anExceptionName, aMethod);
            aMessage += Environment.NewLine + aFileLocation;
            if (theException != null)
            {
                aMessage += Environment.NewLine + Environment.NewLine + string.Format(TranslationController.tr("MSG_{0}_EXC_MESSAGE", this), theException.Message);
                Exception anInner = theException.InnerException;
                for (int aLevel = 0; aLevel < 2 && anInner != null; aLevel++, anInner = anInner.InnerException)
                    aMessage += Environment.NewLine + string.Format(TranslationController.tr("MSG_{0}_IEXC_MESSAGE", this), anInner.Message);
            }
            aMessage += Environment.NewLine + (theException != null && !string.IsNullOrEmpty(theException.StackTrace) ? theException.StackTrace : aTrace.ToString());
            if (!string.IsNullOrEmpty(theAdditionalMessage))
                aMessage += Environment.NewLine + string.Format(theAdditionalMessage, theObjectsForStringFormat);

            CProMessageBox.ShowDialogTopMost(aMessage, TranslationController.tr("FRM_UNHANDLED_EXCEPTION", this), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        #region vacuum state
        public event EventHandler VacuumStateChanged;

        /// <summary>
        /// The vacuum cleaner was switched on or off.
        /// </summary>
        internal void fireVacuumStateChanged()
        {
            if (VacuumStateChanged != null)
                VacuumStateChanged(this, EventArgs.Empty);
        }
        #endregion

        #region camera info
        /// <summary>
        /// The camera's connection state changed.
        /// </summary>
        public event EventHandler<GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera.CameraInfoEventArgs> CameraInfo;
        #endregion

        #region output before a process start
        /// <summary>The controller hands every message on at once and keeps no output: nothing to clear.</summary>
        public void ClearOutputCache()
        {
        }
        #endregion
    }
}
