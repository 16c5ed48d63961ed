using System;

namespace JallaNex
{
    /// <summary>
    /// An imaging plug-in: hands out the interfaces it implements.
    /// </summary>
    public interface IImagingPlugin
    {
        object GetInterface(Type type);
    }
}
