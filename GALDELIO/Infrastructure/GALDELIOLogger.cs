/*
 * Writes timestamped text lines to a numbered log file with a size limit, either directly or
 * through a queue that a low-priority worker thread drains. The LogFile setter builds the real
 * file name from a base name plus a four-digit counter. It test-opens that file to set the
 * writable flag and moves to the next number while the file is over MaxFileLength. Write appends
 * one line under the instance monitor; WriteAsync only enqueues and signals, and the worker
 * started by StartLogging dequeues and calls Write. The worker must be stopped before its events
 * are released, which Dispose(true) does through OnDestroy. Shared fields are read and written
 * under one reentrant Monitor, so the setter and Write can call each other while holding it.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DeviceError;
using System.Threading;

namespace Infrastructure
{
    public class GALDELIOLogger : IDisposable
    {
        #region Members
        /// <summary>
        /// Counter formatted as the four-digit suffix of the current file name; Init sets it to 0
        /// and each rollover adds one.
        /// </summary>
        private int m_nFileCounter;
        /// <summary>
        /// Full name actually written to, e.g. base C:\Logs\GALDELIOLog.txt with counter 3 gives
        /// C:\Logs\GALDELIOLog_0003.txt.
        /// </summary>
        private string m_strLogFile;
        /// <summary>
        /// Name as given to the LogFile setter, without the counter; a rollover passes it back to
        /// the setter.
        /// </summary>
        private string m_strLogFileBase;
        private int m_nMaxFileLen;
        /// <summary>
        /// Set from the last successful test-open in the LogFile setter; Write and StartLogging do
        /// nothing while it is false.
        /// </summary>
        private bool m_bCanWrite;

        // Condition object for thread-safety
        private System.ValueType m_lock;

        #region Async stuff
        private GALDELIOThread m_pThread;
        /// <summary>
        /// Manual-reset, so once set it stays visible to both stop checks in ThreadProc until
        /// StartLogging resets it.
        /// </summary>
        private System.Threading.EventWaitHandle m_evStop;
        /// <summary>
        /// Auto-reset: one wake-up can stand for several queued messages, which is why ThreadProc
        /// drains the queue in a loop.
        /// </summary>
        private System.Threading.EventWaitHandle m_evNewMsg;
        /// <summary>
        /// Shared between callers of WriteAsync and the worker thread; only touched under Lock.
        /// </summary>
        private Queue<string> m_queue;
        #endregion
        #endregion

        #region Private methods
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CanWrite() 
        {
            Lock();
            bool bRet = m_bCanWrite;
            Unlock();

            return bRet;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        private bool Init(System.String strLogFile)
        {
            // Initialize members
            m_nFileCounter = 0;
            m_nMaxFileLen = MAXLEN_DEFAULT; // 2 MByte

            // Initialize thread-safety condition object
            m_lock = new System.Int32();

            // Async stuff init
            // Thread object
            m_pThread = new GALDELIOThread();
            // assign logging proc
            m_pThread.OnThreadDelegateObjParam += new Infrastructure.GALDELIOThread.ThreadDelegateObjParam(ThreadProc);
            // Stored in GALDELIOThread and applied to its thread at each Start.
            m_pThread.SetPriority(ThreadPriority.Lowest);
            // condition objects
            m_evStop = new EventWaitHandle(false, EventResetMode.ManualReset);
            m_evNewMsg = new EventWaitHandle(false, EventResetMode.AutoReset);
            // Queue
            m_queue = new Queue<string>();

            // Set log-file name
            LogFile = strLogFile;

            return true;
        }
        #endregion

        /// <summary>
        /// 2097152 bytes is 2 x 1024 x 1024.
        /// </summary>
        private int MAXLEN_DEFAULT = 2097152;  // 2 MByte

        /// <summary>
        /// If the directory of the given name is missing, the setter returns early and CanWrite
        /// stays false.
        /// </summary>
        public GALDELIOLogger(string strLogFile)
        {
            Init(strLogFile);            
        }

        public GALDELIOLogger()
        {
            MAXLEN_DEFAULT = 2097152;  // 2 MByte

            // Get the Windows personal directory path (usualy inside the user's profile)
            String strPersonalDir = System.Environment.GetFolderPath( System.Environment.SpecialFolder.Personal );

            // The default file sits in the user's Personal folder, and the setter turns the name
            // into GALDELIOLog_0000.txt.
            Init(String.Format("{0}{1}", strPersonalDir, @"\GALDELIOLog.txt"));
        }

        /// <summary>
        /// Releases the worker wrapper and both events, drops any messages still queued, and clears
        /// the lock object and names.
        /// </summary>
        private void OnDelete()
        {
            // Clean up thread-safety condition object
            if (m_pThread != null)
                m_pThread.Dispose();
            m_pThread = null;
            if (m_evStop != null)
                m_evStop.Dispose();
            m_evStop = null;
            if (m_evNewMsg != null)
                m_evNewMsg.Dispose();
            m_evNewMsg = null;
            if (m_queue != null)
                m_queue.Clear();
            m_queue = null;

            // Clean up thread-safety condition object
            IDisposable pLockDisposable = m_lock as IDisposable;
            if (pLockDisposable != null)
                pLockDisposable.Dispose();
            m_lock = null;

            m_strLogFileBase = "";
            m_strLogFile = "";
        }

        /// <summary>
        /// The worker is stopped first, because OnDelete closes the events it waits on.
        /// </summary>
        private void OnDestroy()
        { StopLogging(); OnDelete(); }

        #region Public methods
        /// <summary>
        /// Property to get og set log-file name
        /// </summary>
        /// <value>Name of Logfile</value>
        public System.String LogFile
        {
            // Stores the base name and builds the numbered name. It then test-opens that file for
            // append, which creates it if absent, to set the writable flag, and rolls to the next
            // number if the file already exceeds MaxFileLength.
            set
            {
                FileInfo pInfo = null;
                pInfo = new FileInfo(value);
                // A missing directory leaves both names and the writable flag as they were.
                if (pInfo.Directory.Exists == false)
                {
                    System.Diagnostics.Debug.Assert(false, String.Format("GALDELIOLogger::LogFile::set: Directory for file {0} does not exist!", value));
                    return;
                }

                // Nach dem löschen des Inhalts soll es an der Stelle weiter gehen, 
                // wo die Dateinummer ist, damit diese nach dem löschen verwedent wird.
                this.Lock();
                this.m_strLogFileBase = value;

                this.Unlock();

                // Check if file exists and open it for writing append
                System.String strLF = System.String.Copy(value);

                // pos > 2 requires the extension to sit after at least three characters, and the
                // counter is then placed before it; otherwise the counter is appended to the whole
                // value.
                int pos = value.LastIndexOf(pInfo.Extension);
                if (pos > 2)
                {
                    System.String strNewValue = value.Substring(0, pos);
                    strLF = String.Format("{0}_{1:0000}{2}", strNewValue, m_nFileCounter, pInfo.Extension);
                }
                else
                {
                    strLF = String.Format("{0}_{1:0000}", value, m_nFileCounter);
                }
                this.Lock();
                this.m_strLogFile = System.String.Copy(strLF);
                this.Unlock();

                FileStream pStream = null;
                try
                {
                    // FileShare.None makes the open fail while another handle holds the file.
                    // IOException and UnauthorizedAccessException both end as a null stream,
                    // leaving m_bCanWrite unchanged.
                    pStream = System.IO.File.Open(strLF, FileMode.Append, FileAccess.Write, FileShare.None);
                }
                catch (IOException)
                {
                    pStream = null;
                }
                catch (UnauthorizedAccessException)
                {
                    pStream = null;
                }
                if (pStream != null)
                {
                    Lock();
                    m_bCanWrite = pStream.CanWrite;
                    Unlock();
                    // The stream is only a probe; Write opens its own writer for each line.
                    pStream.Close();
                    if (pStream != null)
                            pStream.Dispose();
                }
                else
                {
                    System.Diagnostics.Debug.Assert(false, System.String.Format("GALDELIOLogger::Init: File {0} could not be opened!", strLF));
                }

                // check filesize - if greater than specified maximum, create a new file
                if(CanWrite() != true)
                    return;

                FileInfo fInfo = new FileInfo(strLF);

                int nFileLen = (int)fInfo.Length;
                // Strictly greater: with the 2097152 default, a file of exactly 2097152 bytes is
                // kept and one of 2097153 moves to the next number.
                if (nFileLen > MaxFileLength)
                {
                    Lock();
                    m_nFileCounter++;
                    // A recursive call with the incremented counter, repeated until it reaches a
                    // file no larger than the limit or one that cannot be opened. Monitor is
                    // reentrant, so the setter's own Lock calls succeed while this lock is held.
                    LogFile = m_strLogFileBase;   // v 2.25
                    Unlock();
                }
            }

            get
            {
                System.String strRet = null;

                Lock();
                strRet = System.String.Copy(m_strLogFile);
                Unlock();

                return strRet;
            }
        }

        /// <summary>
        /// Property to set or get max. filesize
        /// </summary>
        /// <value>Max. filesize in bytes</value>
        public int MaxFileLength
        {
            set
            {
                Lock();
                m_nMaxFileLen = value;
                Unlock();
            }

            get
            {
                int nRet = -1;

                Lock();
                nRet = m_nMaxFileLen;
                Unlock();

                return nRet;
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool Write(System.String strMsg)
        {
            System.String strLogFile = null;
            StreamWriter pStreamWriter = null;
            FileInfo pInfo = null;

            // Returns false without writing when the last test-open failed.
            if (CanWrite() == false)
                return false;

            // check filesize
            // maybe file was created from another process/program
            Lock();
            // The whole check-and-append runs under the lock, so the worker and direct callers
            // cannot interleave lines or rollovers. The LogFile getter and CanWrite re-enter the
            // same monitor.
            try
            {
                strLogFile=this.LogFile;
                pInfo = new FileInfo(strLogFile);

                int nFileLen = (int)pInfo.Length;
                // Rechecked on each write because the file may have grown since the setter ran,
                // including by another process.
                if (nFileLen > MaxFileLength)
                {
                    m_nFileCounter ++;
                    LogFile = m_strLogFileBase;   // v 2.25
                }

                if (CanWrite() == false)
                    return false;

                // Opens in append mode with UTF-8 and writes one line as local time, a tab and the
                // message; the file is closed after every line.
                pStreamWriter = new StreamWriter(this.LogFile, true, System.Text.Encoding.UTF8);
                if (pStreamWriter != null)
                {
                    DateTime time = DateTime.Now;
                    pStreamWriter.WriteLine(System.String.Format("{0}\t{1}", time, strMsg));
                    pStreamWriter.Close();
                    if (pStreamWriter != null)
                        pStreamWriter.Dispose();
                }
            }
            finally
            {
                Unlock();
            }

            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool Write(DeviceError.IError error)
        {
            if (error == null)
                return false;

            // Fields are tab-separated; Write adds its own timestamp in front of the error's time.
            return Write(System.String.Format("{0}\t{1}\tCode:{2}\tFile:{3}\tLine:{4}\tLevel:{5}", 
                error.Time.ToLongTimeString(), error.Descr, error.Code.Code, error.File, error.Line, error.Level));
        }

        // async methods...
        [return: MarshalAs(UnmanagedType.U1)]
        public bool WriteAsync(System.String strMsg)
        {
            Lock();
            if (m_queue != null)
                m_queue.Enqueue(strMsg);
            Unlock();

            // Does not start the worker: messages stay queued until a running worker is woken.
            // Returns true whether or not the queue still exists.
            if (m_evNewMsg != null)
                m_evNewMsg.Set();

            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool WriteAsync(DeviceError.IError error)
        {
            if (error == null)
                return false;

            // Unlike the synchronous overload, the time and description fields carry labels.
            return WriteAsync(System.String.Format("Error time: {0}\tDescr: {1}\tCode:{2}\tFile:{3}\tLine:{4}\tLevel:{5}", 
                error.Time.ToLongTimeString(), error.Descr, error.Code.Code, error.File, error.Line, error.Level));
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool StartLogging()
        {
            // The file must have passed the setter's test-open, otherwise nothing is started.
            if (CanWrite() == false)
            {
                return false;
            }

            String strMsg = LogFile;

            if (IsThreadRunning() == false)
            {
                // The manual-reset stop event is still set after an earlier StopLogging and must
                // be cleared before the worker waits on it.
                m_evStop.Reset();
                // A zero timeout consumes a pending new-message signal without blocking.
                m_evNewMsg.WaitOne(0, false);
                // Run-once mode makes GALDELIOThread call ThreadProc once, and ThreadProc loops by
                // itself. UInt32.MaxValue becomes -1 when cast to int in GALDELIOThread.Start, so
                // the wait for the entered signal has no timeout.
                m_pThread.Start(true, System.UInt32.MaxValue, false, null);
            }

            return true;
        }

        public void StopLogging()
        {
            if (IsThreadRunning() == false)
                return;

            // Setting the manual-reset event lets ThreadProc see it both in WaitAny and in its
            // drain loop. The wait for the finish signal lasts at most 2000 ms and StopLogging
            // returns either way.
            if (m_evStop != null)
                m_evStop.Set();

            if (m_pThread != null)
                m_pThread.WaitForThreadFinish(2000);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsThreadRunning()
        {
            if (m_pThread == null)
           	    return false;
            
            return m_pThread.IsThreadRunning();
        }

        public void SetPriority(ThreadPriority priority)
        {
            if (m_pThread != null)
            	m_pThread.SetPriority(priority);
        }

        public ThreadPriority  GetPriority()
        {
            if (m_pThread != null)
            	return m_pThread.GetPriority();
            
            // Reported once the worker wrapper has been released.
            return ThreadPriority.Normal;
        }
        #endregion

        #region Private thread-proc for logging.....
        private void ThreadProc(System.UInt32 nTimeout, object pObj) 
        {
            // WaitAny reports the lowest signalled index, so with this order index 0 is a new
            // message and 1 is the stop request.
            System.Threading.WaitHandle[] handles = { m_evNewMsg, m_evStop };

            // Main-loop
            while (true) 
            {
                // Check if thread should terminate
                if (m_evStop.WaitOne(0, false) == true)
                    break;

                // Wait for a new message or thread-termiantion...
                int index = System.Threading.WaitHandle.WaitAny(handles, -1, false);

                if (index == 1)
                    return;

                if (index == 0)
                {
                    // New log-message...- get out of message-queue and write to log-file
                    while (true)
                    {
                        // Each pass dequeues one message under the lock and writes it while still
                        // holding it; Write's own Lock re-enters the monitor.
                        int n = 0;
                        System.String strMsg = null;
                        Lock();
                        if (m_queue != null)
                        {
                            n = m_queue.Count;
                            if (n > 0)
                            {
                                strMsg = System.String.Copy(m_queue.Dequeue());
                                Write(strMsg);
                            }
                            // The count after dequeueing decides whether to continue, so the loop
                            // ends once the queue is empty.
                            n = m_queue.Count;
                        }
                        Unlock();

                        // Between messages the stop event is checked, so stopping can leave
                        // messages queued, which OnDelete later discards.
                        if (n < 1)
                            break;

                        // Check if thread should terminate
                        if (m_evStop.WaitOne(0, false) == true)
                            return;
                    }
                }
                else if (index == System.Threading.WaitHandle.WaitTimeout)
                {
                    System.Diagnostics.Trace.TraceInformation("GALDELIOLogger::ThreadProc: Timeout ({0})", nTimeout);
                }
            }
        }
        #endregion

        #region Private helper functions
        private void Lock()
        {
            // After OnDelete sets m_lock to null, Lock and Unlock do nothing.
            if (m_lock != null)
                System.Threading.Monitor.Enter(m_lock);
        }

        private void Unlock()
        {
            if (m_lock != null)
                System.Threading.Monitor.Exit(m_lock);
        }
        #endregion

        #region Implemtation of IDisposable
        /// <summary>
        /// true, from Dispose, stops the worker before releasing resources; false only releases
        /// them.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]System.Boolean fDisposing)
        {
            // Freigeben
            if (fDisposing)
            {
                // Objekte auf Heap und Vererbte Objekte freigeben
                OnDestroy();
            }
            else
            {
                OnDelete();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }
        #endregion
    }
}
