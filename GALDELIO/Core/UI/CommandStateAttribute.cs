using System;

namespace GALDELIO.Core.UI
{
    public enum CommandStates { Geometry, Geometry3D }

    /// <summary>
    /// Names the command states in which a task can be started.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class CommandStateAttribute : Attribute
    {
        public CommandStateAttribute(params CommandStates[] theStates)
        {
            States = theStates;
        }

        public CommandStates[] States { get; private set; }
    }
}
