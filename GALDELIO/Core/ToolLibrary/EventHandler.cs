/*
 * Declares the delegate signatures the tool library uses: a public one that maps a tool class to
 * an integer toolpath, and internal handlers for material and task events that each take a sender
 * and a typed event argument.
 */
using GALDELIO.Core.ToolLibrary.Events;
using GALDELIO.Core.Client;

namespace GALDELIO.Core.ToolLibrary
{
    /// <summary>
    /// Returns the toolpath assigned to the given tool class.
    /// </summary>
    public delegate int AssignedToolpathDelegate(ToolClass theToolClass);

    internal delegate void DelegateMaterialAdded(object theSender, EventMaterialAdded theArgs);

    internal delegate void DelegateAddTask(object theSender, EventAddTask theArgs);

    internal delegate void DelegateDeleteTask(object theSender, EventDeleteTask theArgs);

    internal delegate void DelegateCopyPasteTask(object theSender, CopyPasteTaskEventArgs theArgs);

    internal delegate void DelegateEnableTask(object theSender, EventEnableTask theArgs);
}
