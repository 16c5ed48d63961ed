/*
 * Holds a tool ID together with a minimum and maximum diameter. The ID is fixed at construction,
 * while both bounds can still be changed afterwards.
 */
using System.Security.Permissions;

namespace GALDELIO.CPro2DBase.OCC.Algo
{
    #region Structs and Enums
    
    public class ToolDiameterInfo
    {
        private int myID ;
        private double myMinValue;
        private double myMaxValue;

        public int ID
        {
            get { return myID; }
        }

        public double DiameterMin
        { get { return myMinValue; } set { myMinValue = value; } }

        public double DiameterMax
        { get { return myMaxValue; } set { myMaxValue = value; } }

        /// <summary>
        /// Values are stored as given, with no check that the minimum is not above the maximum or
        /// that either one is positive.
        /// </summary>
        public ToolDiameterInfo(int theID, double theMinValue, double theMaxValue)
        {
            myID = theID;
            myMinValue = theMinValue;
            myMaxValue = theMaxValue;
        }

        /// <summary>
        /// The ID-only form sets both bounds to 0.
        /// </summary>
        public ToolDiameterInfo(int theID)
        {
            myID = theID;
            myMaxValue = 0;
            myMinValue = 0;
        }
    }

    #endregion

}
