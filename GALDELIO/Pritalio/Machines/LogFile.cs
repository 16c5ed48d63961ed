using System;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Diagnostics;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Client.IContracts.Enumerations;

namespace GALDELIO.Pritalio.Machines
{
	/// <summary>
	/// This class creates - by using the LOGFILELOGGING compile switch - a log file for arbitrary debugging purposes.
	/// If no path is given at its construction, the directory which stores the main executeable will be used to store
	/// logfile data.
	/// The class is to be used with the methods AddLine and Clear only. Since these methods are declared 'conditional'
	/// they will generate code if, and only if the LOGFILELOGGING compile switch is defined.
	/// </summary>
	[ComVisible( false )]
	public class LogFile
		:	IDisposable
	{
		/// <summary>
		/// the compile switch which enables the logging
		/// </summary>
		public const string CompileSwitch = "LOGFILELOGGING";

		// the file writer   
		private StreamWriter m_Log;

		// file name
		private string m_FileName;

		// in order to only gently report a cannot open a log file if explicitly asked for we need a flag here.
		private bool m_HasExeceptionOccured;

		// the default path
		private string m_DefaultPath;

		// disposed flag
		private bool isDisposed;

		#region disposing

		/// <summary>
		/// Release the log file
		/// </summary>
		/// <param name="disposing"></param>
		protected void Dispose( bool disposing )
		{
			if ( !isDisposed )
			{
				if ( disposing )
				{
					// Dispose any managed components or disposable objects
					if ( m_Log != null )
					{
						m_Log.Flush();
						m_Log.Close();
						m_Log = null;
					}
				}

				// set disposed flag
				isDisposed = true;
			}
		}
		
		/// <summary>
		/// Dispose managed and unmanaged objects
		/// </summary>
		public void Dispose()
		{
			Dispose( true );
			GC.SuppressFinalize( this );
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// get/set for m_DefaultPath
		/// </summary>
		public string DefaultPath
		{
			get { return m_DefaultPath; }
			set { m_DefaultPath = value; }
		}

		/// <summary>
		/// get: the current file name; set: resets the m_HasExceptionOccured flag.
		/// </summary>
		public string FileName
		{
			get { return m_FileName; }
			// The assigned value is thrown away and only the error flag is cleared; the file name
			// itself is set only by init.
			set { m_HasExeceptionOccured = false; }
		}
		#endregion
		#region construction/destruction

		/// <summary>
		/// Constructor. The default path is the directory of the main executable.
		/// </summary>
		/// <param name="theFilename">
		/// name of the LogFile.
		/// </param>
		public LogFile( string theFilename )
        {
			m_Log = null;
			m_DefaultPath = Application.StartupPath;
			m_HasExeceptionOccured = false;
			// init is conditional, so without LOGFILELOGGING no file is opened and m_Log stays
			// null, which turns AddLine into a no-op.
			this.init(theFilename);
		}


		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="theFilename">
		/// name of the LogFile.
		/// </param>
		/// <param name="theDefaultPath">the path the LogFile shall be written to</param>
		public LogFile( string theFilename, string theDefaultPath )
        {
			m_Log = null;
			m_DefaultPath = theDefaultPath;
			m_HasExeceptionOccured = false;
			// The path has to be stored before init runs, because init builds the output directory
			// from it.
			this.init(theFilename);
		}


		/// <summary>
		/// flag indicating that an exception has occured.
		/// As is, the LogFile is a permanent writer (once written to, objects of this type remain held in memory).
		/// It should be used single-shot.
		/// </summary>
		public bool HasExceptionOccured
		{
			get { return m_HasExeceptionOccured; }
		}
		#endregion
        #region open/write/close helper

        /// <summary>
        /// open the file for write
        /// </summary>
        [Conditional("LOGFILELOGGING")]
		private void init( string theFilename )
		{
            string outdir;

			try
			{
				// remove any old file stuff if present
				if ( m_Log != null )
				{
					// On a repeated init the earlier writer is flushed and closed before it is
					// replaced.
					m_Log.Flush();
					m_Log.Close();
				}

				// For a null or empty path the startup directory is used, and "Temp\" is appended
				// directly to it without a separator.
				if ( string.IsNullOrEmpty( m_DefaultPath ) )
				{
					// no path given: use the directory of the executable
					outdir = Application.StartupPath + @"Temp\";
				}
				else
				{
					// the default path may be terminated by \\
					m_DefaultPath = m_DefaultPath.TrimEnd().TrimStart().TrimEnd( new char[]{'\\'} );
					// Trailing backslashes are trimmed first, so "C:\Logs\" and "C:\Logs" both
					// give the same Temp folder.
					outdir = m_DefaultPath + @"Temp\";
				}

				// create the directory if need be
				if ( Directory.Exists( outdir ) == false )
				{
					Directory.CreateDirectory( outdir );
				}

				m_FileName = outdir + theFilename;

				// if file does not exist, create it, else open file for write
				if ( File.Exists( m_FileName ) == false )
				{
					m_Log = new StreamWriter( m_FileName );
				}
				else
				{
					// For an existing file, append mode keeps entries from earlier runs.
					m_Log = new StreamWriter( m_FileName, true );
				}
			}
			catch ( Exception )
			{
				// Any error here, such as a bad path or access being denied, leaves m_Log null, so
				// logging is quietly switched off instead of throwing.
				if ( m_Log != null )
				{
					m_Log.Flush();
					m_Log.Close();
					m_Log = null;
				}
			}
        }


		/// <summary>
		/// Closes the Logfile manually.
		/// </summary>
		[Conditional("LOGFILELOGGING")]
		private void Close()
		{
			if ( m_Log != null )
			{
				m_Log.Flush();
				m_Log.Close();

				m_Log = null;
			}
		}

		/// <summary>
		/// clears the file.
		/// </summary>
		[Conditional("LOGFILELOGGING")]
		public void Clear()
		{
			try
			{
				// close the open writer first, then create the file or overwrite it
				this.Close();
				m_Log = new StreamWriter( this.m_FileName, false );
			}
			catch
			{
				if ( m_Log != null )
				{
					m_Log.Flush();
					m_Log.Close();
					m_Log = null;
				}
			}
		}

		/// <summary>
		/// writes a line of text to the file
		/// </summary>
		[Conditional( "LOGFILELOGGING" )]
		public void AddLine( string theLine )
		{
			string logEntry;

			// write to the open log file as long as an execption has not occured
			if ( m_Log != null )
			{
				if ( !m_HasExeceptionOccured )
				{
					// prepare the log entry
					logEntry = string.Format( "[{0} {1}] {2}", DateTime.Now.ToShortDateString(), DateTime.Now.ToLongTimeString(), theLine );

					m_Log.WriteLine( logEntry );
					// Flushing after every line means the entries survive a crash, at the cost of
					// one write per call.
					m_Log.Flush();
				}
			}
		}
		#endregion
	} // class
} // namespace GALDELIO.Pritalio.Machines
