using System;

namespace GALDELIO.Core.UI
{
    /// <summary>
    /// Names an operation view as a task, with its key names and a description of its parameters.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class TaskAttribute : Attribute
    {
        public TaskAttribute(string theName)
        {
            Name = theName;
        }

        public string Name { get; private set; }
        public string AssemblyKeyName { get; set; }
        public string DefaultKeyName { get; set; }
        public string Description { get; set; }
    }
}
