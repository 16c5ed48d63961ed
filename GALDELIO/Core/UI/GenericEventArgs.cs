using System;

namespace GALDELIO.Core.UI
{
    /// <summary>
    /// Event arguments that carry one value, such as the new state of a check box.
    /// </summary>
    public class GenericEventArgs<T> : EventArgs
    {
        public GenericEventArgs(T theValue)
        {
            Value = theValue;
        }

        public T Value { get; private set; }
    }
}
