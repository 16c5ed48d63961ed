using System;

namespace GALDELIO.Core.UI
{
    public enum TaskGroup { Draw }

    public enum TaskType { Edit }

    /// <summary>
    /// Places a task in its group, with its type and its position in the group.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class TaskGroupAttribute : Attribute
    {
        public TaskGroupAttribute(TaskGroup theGroup, TaskType theType, int thePosition)
        {
            Group = theGroup;
            Type = theType;
            Position = thePosition;
        }

        public TaskGroup Group { get; private set; }
        public TaskType Type { get; private set; }
        public int Position { get; private set; }
    }
}
