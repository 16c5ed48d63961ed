/**
 * \file IPoint3D.cs
 * \brief Basistyp fuer die Behandlung von Punkten im dreidimensionalen Raum
 **/

using System.Runtime.InteropServices;


namespace GALDELIO.Core.Utility
{
    /// <summary>
    /// Punkt im dreidimensionalen Raum
    /// </summary>
    [ComVisible(false)]
    public interface IPoint3D
    {
        /// <summary>
        /// Eine exakte Kopie dieses Punktes in einem neuen Instanz zurückgeben
        /// </summary>
        /// <returns>Kopie der eigetlichen Instanz</returns>
        IPoint3D DeepCopy();

        /// <summary>
        /// Kennzahl für die Geschwindigkeitsoptimierung bei Vergleichsoperationen
        /// </summary>
        /// <returns>X,Y,Z-Parameter, jeweils skaliert in Hundertstel Millimeter und gemischt in 64Bit Integer</returns>
        ulong HashValue();

        /// <summary>
        /// <para>Zugriff auf den X-Wert in Millimeter</para>
        /// </summary>
        double X
        {
            // Values are in millimetres. HashValue works in hundredths of a millimetre, so nearby
            // points can share a hash. For example, X 1.004 and 1.001 both become 100. Equal
            // hashes therefore do not prove equal points.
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
    }
}
