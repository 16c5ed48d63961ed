/*
 * Groups object IDs under one layer name. AddObject appends to a list, so duplicates and insertion
 * order are kept.
 */
using System.Collections.Generic;
using System.Security.Permissions;

namespace GALDELIO.CPro2DBase.OCC.Algo
{
    #region Structs and Enums

    public class ObjectsByLayersInfo
    {
        public string Layer;
        public IList<int> Objects;

        /// <summary>
        /// The name is stored as given, including null or empty, and the list starts empty.
        /// </summary>
        public ObjectsByLayersInfo(string theLayer)
        {
            Layer = theLayer;
            Objects = new List<int>();
        }

        public void AddObject(int theObjectID)
        {
            Objects.Add(theObjectID);
        }
    }

    #endregion

}
