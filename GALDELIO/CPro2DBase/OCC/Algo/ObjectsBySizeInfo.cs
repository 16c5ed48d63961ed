/*
 * Groups object IDs under one diameter and keeps a running count next to the list.
 */
using System.Collections.Generic;
using System.Security.Permissions;

namespace GALDELIO.CPro2DBase.OCC.Algo
{
    #region Structs and Enums

    public class ObjectsBySizeInfo
    {
        public double Diameter;
        public IList<int> Objects;

        /// <summary>
        /// Equals Objects.Count only while objects are added through AddObject, because both fields
        /// are public and can be changed on their own.
        /// </summary>
        public int NumberOfObjects;

        public ObjectsBySizeInfo(double theDiameter)
        {
            Diameter = theDiameter;
            Objects = new List<int>();
            NumberOfObjects = 0;
        }

        public void AddObject(int theObjectID)
        {
            Objects.Add(theObjectID);
            NumberOfObjects++;
        }
    }

    #endregion

}
