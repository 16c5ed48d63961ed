/*
 * Orders point lists by the dot product of each list's first point with a fixed direction,
 * ascending. Lists that are null, empty or start with a null point sort first and tie with each
 * other.
 */
using System.Collections.Generic;
using GALDELIO.Core.Utility;

public class ComparerListsByDirection : IComparer<List<Point3D>>
{
    private Point3D myDirection = null;

    public ComparerListsByDirection(Point3D theDirection)
    {
        // Copies the coordinates, so later changes to the caller's point cannot alter the
        // ordering; a null argument leaves the direction at the origin.
        myDirection = new Point3D(0, 0, 0);
        if (theDirection != null)
        {
            myDirection.SetCoords(theDirection.X, theDirection.Y, theDirection.Z);
        }
    }

    #region IComparer<List<Point3D>> Members

    public virtual int Compare(List<Point3D> theFirstList, List<Point3D> theSecondList)
    {
        int returnValue;

        if ((theFirstList == null) || (theFirstList.Count == 0) || (theFirstList[0] == null))
        {
            if ((theSecondList == null) || (theSecondList.Count == 0) || (theSecondList[0] == null))
            {
                returnValue = 0;
            }
            else
            {
                returnValue = -1;
            }
        }
        else if ((theSecondList == null) || (theSecondList.Count == 0) || (theSecondList[0] == null))
        {
            returnValue = 1;
        }
        else
        {
            double firstListValue = myDirection.Dot(theFirstList[0]);

            returnValue = firstListValue.CompareTo(myDirection.Dot(theSecondList[0]));
        }

        return returnValue;
    }

    #endregion
}
