using System;

using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.InteropServices;


namespace GALDELIO.Machines.Pritalio
{
    [ComVisible(false)]
    public class LogFile : IDisposable
    {
        /// <summary>
        /// Conditional compilation symbol which enables the writing of the log file.
        /// </summary>
        public const string CompileSwitch = "LOGFILELOGGING";
        /// <summary>
        /// Null while logging is off, after a failed open, or after Close or Dispose.
        /// </summary>
        StreamWriter m_Log;
        private bool isDisposed = false;

        /// <summary>
        /// contains the the path,in which the log-file is saved,
        /// if it is not working set
        /// </summary>
        private string m_DefaultPath;
        /// <summary>
        /// contains the complete filename of the Logfile
        /// </summary>
        private string m_FileName;
        /// <summary>
        /// Once true, AddLine writes nothing; only the FileName setter clears it.
        /// </summary>
        private bool m_HasExeceptionOccured;

        ~LogFile() 
        {
            Dispose(false);
        }
        /// <summary>
        /// The writer is only closed when called from Dispose, not from the finalizer, since it may
        /// already be finalized by then.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (isDisposed)
            {
                return;
            }
            if (disposing)
            {
                if (m_Log != null)
                {
                    m_Log.Flush();
                    m_Log.Close();
                    m_Log = null;
                }
            }
            isDisposed = true;
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }


        #region properties

        /// <remarks>
        /// This property has to be set before the logging is started.
        /// </remarks>
        public string DefaultPath
        {
            get
            {
                return m_DefaultPath;
            }
            set
            {
                m_DefaultPath = value;
            }
        }
        public string FileName
        {
            get
            {
                return m_FileName;
            }
            set
            {
                // The setter only clears the error flag; the value given is not stored.
                m_HasExeceptionOccured = false;
            }
        }

        #endregion

        /// <summary>
        /// constructor
        /// </summary>
        public LogFile(string theFilename)
        {
            m_Log = null;
            // The file name argument is passed to init once the default path is set.
            DefaultPath = Application.StartupPath;

            m_HasExeceptionOccured = false;
            init(theFilename);
        }

        public LogFile(string theFilename, string theDefaultPath)
        {
            m_Log = null;
            DefaultPath = theDefaultPath;

            m_HasExeceptionOccured = false;
            init(theFilename);
        }

        public bool HasExceptionOccured
        {
            get
            {
                return m_HasExeceptionOccured;
            }
        }
        /// <summary>
        /// initializes the "file-writing-object"
        /// </summary>
        /// <param name="theFilename">contains the filename without path</param>
        [Conditional(CompileSwitch)]
        private void init(string theFilename)
        {
            // Log files always go in a Logs subfolder of the default path, or of the application
            // folder when no default path is set.
            string thePath = string.Empty;

            try
            {
                // A writer that is already open is closed first so the file is not left locked.
                if (m_Log != null)
                {
                    m_Log.Flush();
                    m_Log.Close();
                }
                if (!String.IsNullOrEmpty(m_DefaultPath))
                {
                    // Surrounding spaces and trailing backslashes are removed so the path has
                    // exactly one separator before Logs.
                    m_DefaultPath = m_DefaultPath.TrimEnd().TrimStart().TrimEnd('\\');
                    thePath = m_DefaultPath + "\\Logs\\";
                }
                else
                {
                    thePath = Application.StartupPath + "\\Logs\\";
                }
                if (!System.IO.Directory.Exists(thePath))
                {
                    System.IO.Directory.CreateDirectory(thePath);
                }

                m_FileName = thePath + theFilename;

                // An existing file gets new lines appended; a missing one is created.
                if (System.IO.File.Exists(m_FileName))
                {
                    m_Log = new StreamWriter(m_FileName, true);  // append
                }
                else
                {
                    m_Log = new StreamWriter(m_FileName);
                }

            }
            catch (Exception)
            {
                // If opening fails, the log stays null, so later AddLine calls write nothing.
                if (m_Log != null)
                {
                    m_Log.Flush();
                    m_Log.Close();
                    m_Log = null;
                }
            }
        }

        /// <summary>
        /// close the file, so that ist no more available in write-mode
        /// </summary>
        [Conditional(CompileSwitch)]
        private void Close()
        {
            if (m_Log != null)
            {
                m_Log.Flush();
                m_Log.Close();
                m_Log = null;
            }
        }

        /// <summary>
        /// Closes the old writer, then replaces it and sets it to null if the file cannot
        /// be opened.
        /// </summary>
        [Conditional(CompileSwitch)]
        public void Clear()
        {
            try
            {
                Close();
                m_Log = new StreamWriter(m_FileName, false);  // not append
            }
            catch
            {
                if (m_Log != null)
                {
                    m_Log.Flush();
                    m_Log.Close();
                    m_Log = null;
                }
            }
        }
        /// <summary>
        /// Write a line to the log.
        /// </summary>
        [Conditional(CompileSwitch)]
        public void AddLine(string theLine)
        {
            if (m_Log == null)
            {
                // log file is disabled
                return;
            }

            if (!m_HasExeceptionOccured && m_Log != null)
            {
                // Each line starts with the local short date and long time.
                string theString = string.Format("{0} {1}: {2}", DateTime.Now.ToShortDateString(), DateTime.Now.ToLongTimeString(), theLine);
                m_Log.WriteLine(theString);
                // Flushing every line keeps the file complete if the process stops abruptly.
                m_Log.Flush();
            }
            
        }


    }
}
