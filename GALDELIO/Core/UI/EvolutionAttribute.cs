using System;

namespace GALDELIO.Core.UI
{
    /// <summary>
    /// Marker placed on operation classes and members; it carries no data.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public sealed class EvolutionAttribute : Attribute
    {
    }
}
