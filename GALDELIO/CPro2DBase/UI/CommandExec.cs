using System.Collections.Generic;

namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>
    /// Holds the handlers that carry out commands: those of the views and those of the data view.
    /// </summary>
    public static class CommandExec
    {
        private static readonly List<object> ourHandlers = new List<object>();
        private static readonly List<object> ourDataviewHandlers = new List<object>();

        /// <summary>Registers a handler of the views' commands; a handler is held once.</summary>
        public static void RegisterHandler(object theHandler)
        {
            if (!ourHandlers.Contains(theHandler))
                ourHandlers.Add(theHandler);
        }

        /// <summary>Registers a handler of the data view's commands; a handler is held once.</summary>
        public static void RegisterDataviewHandler(object theHandler)
        {
            if (!ourDataviewHandlers.Contains(theHandler))
                ourDataviewHandlers.Add(theHandler);
        }
    }
}
