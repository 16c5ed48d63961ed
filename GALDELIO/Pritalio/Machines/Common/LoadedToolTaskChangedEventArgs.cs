namespace GALDELIO.Pritalio.Machines.Common;

using System.Runtime.CompilerServices;

/// <summary>
///     Event arguments for the loaded tool task changed event.
/// </summary>
public class LoadedToolTaskChangedEventArgs : GALDELIO.Core.IContracts.EventArgs.EventArgs
{
    #region private members

    #region fields

    /// <summary>
    ///     The loaded tool task.
    /// </summary>
    private GALDELIO.Core.ToolLibrary.ToolTask m_LoadedToolTask;

    /// <summary>
    ///     The loaded tool.
    /// </summary>
    private GALDELIO.Core.ToolLibrary.ToolInstance m_LoadedTool;

    #endregion fields

    #endregion private members

    #region properties

    #region public properties

    /// <summary>
    ///     Gets or sets the loaded tool task.
    /// </summary>
    public GALDELIO.Core.ToolLibrary.ToolTask LoadedToolTask
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return this.m_LoadedToolTask;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            // Settable after construction, so a handler may see a different task than the one the
            // event was raised with.
            this.m_LoadedToolTask = value;
        }
    }

    /// <summary>
    ///     Gets or sets the loaded tool.
    /// </summary>
    public GALDELIO.Core.ToolLibrary.ToolInstance LoadedTool
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return this.m_LoadedTool;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            this.m_LoadedTool = value;
        }
    }

    #endregion public properties

    #endregion properties

    #region construction and destruction

    /// <summary>
    ///     Initializes a new instance of the LoadedToolTaskChangedEventArgs class.
    /// </summary>
    /// <param name="theLoadedTool">The loaded tool.</param>
    /// <param name="theLoadedToolTask">The loaded tool task.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public LoadedToolTaskChangedEventArgs(GALDELIO.Core.ToolLibrary.ToolInstance theLoadedTool, GALDELIO.Core.ToolLibrary.ToolTask theLoadedToolTask)
    {
        // Both references are stored as given, with no null check. Handlers must allow for a
        // missing tool or tool task.
        this.m_LoadedToolTask = theLoadedToolTask;
        this.m_LoadedTool = theLoadedTool;
    }

    #endregion construction and destruction
}
