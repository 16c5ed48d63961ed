using System.Reflection;
using GALDELIO.Core.UI.Common.CoreResources.Controls;

namespace GALDELIO.Core.UI.Common.CoreResources
{
    /// <summary>Translates a key of the given assembly's texts.</summary>
    public static class CProTranslator
    {
        public static string Translate(string theKey, Assembly theAssembly) { return CoreTranslation.GetTranslation(theKey, theAssembly.GetName().Name); }
    }
}
