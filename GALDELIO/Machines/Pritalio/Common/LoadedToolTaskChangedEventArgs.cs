using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.ToolLibrary;

namespace GALDELIO.Machines.Pritalio.Common
{
	/// <summary>
	/// Event data naming the tool instance and tool task that are loaded now. Either may be null,
	/// because the constructor does not check them.
	/// </summary>
	public class LoadedToolTaskChangedEventArgs : EventArgs
	{
		#region Properties
		
		private ToolTask m_LoadedToolTask;		
		/// <summary>
		/// Returns the every time loaded ToolTask.
		/// </summary>
		public ToolTask LoadedToolTask
		{
			get
			{
				return m_LoadedToolTask;
			}
			set
			{
				m_LoadedToolTask = value;
			}
		}
		
		private ToolInstance m_LoadedTool;		
		/// <summary>
		/// Returns the loaded tool.
		/// </summary>
		public ToolInstance LoadedTool
		{
			get
			{
				return m_LoadedTool;
			}
			set
			{
				m_LoadedTool = value;
			}
		}
		#endregion

		#region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="theLoadedTool">theLoadedTool</param>
        /// <param name="theLoadedToolTask">theLoadedToolTask</param>
		public LoadedToolTaskChangedEventArgs(ToolInstance theLoadedTool, ToolTask theLoadedToolTask)
		{
			m_LoadedTool = theLoadedTool;
			m_LoadedToolTask = theLoadedToolTask;
		}
		#endregion
	}
}
