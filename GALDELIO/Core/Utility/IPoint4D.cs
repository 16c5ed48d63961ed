using System.Runtime.InteropServices;

namespace GALDELIO.Core.Utility
{
    /// <summary>
    /// Punkt im vierdimensionalen Raum
    /// </summary>
    [ComVisible(false)]
    public interface IPoint4D
    {
        /// <summary>
        /// Eine exakte Kopie dieses Punktes in einem neuen Instanz zurückgeben
        /// </summary>
        /// <returns>Kopie der eigetlichen Instanz</returns>
        IPoint4D DeepCopy();

        /// <summary>
        /// <para>Zugriff auf den X-Wert in Millimeter</para>
        /// </summary>
        double X
        {
            get;
            set;
        }

        /// <summary>
        /// <para>Zugriff auf den Y-Wert in Millimeter</para>
        /// </summary>
        double Y
        {
            get;
            set;
        }

        /// <summary>
        /// <para>Zugriff auf den Z-Wert in Millimeter</para>
        /// </summary>
        double Z
        {
            get;
            set;
        }

        /// <summary>
        /// <para>Zugriff auf den zweiten Z-Wert in Millimeter</para>
        /// </summary>
        double Z2
        {
            // IPoint4D does not derive from IPoint3D and has no HashValue. A 4D point cannot be
            // passed where IPoint3D is expected, and it cannot use the hash shortcut for
            // comparisons.
            get;
            set;
        }
    }
}
