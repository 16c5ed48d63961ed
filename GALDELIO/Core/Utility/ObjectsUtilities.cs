/*
 * Groups, filters and subtracts lists of integer object IDs, asking the IDocument for each ID's
 * ObjectType. The two-argument SortObjectsByType calls the out-parameter overload and discards its
 * ID-to-type map. Sorting and filtering drop duplicate IDs. When the document or the list is null,
 * they return empty results rather than throwing.
 */
using System;
using System.Collections.Generic;
using GALDELIO.Core.IContracts;

namespace GALDELIO.Core.Utility
{
    public class ObjectsUtilities
    {
        public static IDictionary<ObjectType, IList<int>> SortObjectsByType(IDocument theDocument, IList<int> theObjectsToSort)
        {
            Dictionary<int, ObjectType> objToType;
            Dictionary<ObjectType, IList<int>> typeToObjs;
            SortObjectsByType(theDocument, theObjectsToSort, out objToType, out typeToObjs);
            return typeToObjs;
        }

        public static void SortObjectsByType(IDocument theDocument, IList<int> theObjectIDs, out Dictionary<int, ObjectType> theObjToType, out Dictionary<ObjectType, IList<int>> theTypeToObjs)
        {
            if ((theObjectIDs != null) && (theDocument != null))
            {
                theObjToType = new Dictionary<int, ObjectType>(theObjectIDs.Count);
                // The capacity hint allows one bucket per declared ObjectType value.
                theTypeToObjs = new Dictionary<ObjectType, IList<int>>(Enum.GetValues(typeof(ObjectType)).Length);
                ObjectType currentType;
                foreach (int curObj in theObjectIDs)
                {
                    // The ID-to-type map also serves as the set of IDs already seen, so each ID is
                    // looked up once and listed once. For example, [5,5,7] with types A,A,B gives
                    // A:[5] and B:[7].
                    if (!theObjToType.ContainsKey(curObj))
                    {
                        currentType = theDocument.GetObjectType(curObj);
                        theObjToType[curObj] = currentType;
                        if (!theTypeToObjs.ContainsKey(currentType))
                            theTypeToObjs[currentType] = new List<int>();
                        theTypeToObjs[currentType].Add(curObj);
                    }
                }
            }
            else
            {
                // Null input still yields non-null empty maps, so callers can read the out values
                // without checking for null.
                theObjToType = new Dictionary<int, ObjectType>(0);
                theTypeToObjs = new Dictionary<ObjectType, IList<int>>(0);
            }
        }

        public static IList<int> FilterObjectsOfType(IDocument theDocument, IEnumerable<int> theObjectsToFilter, ObjectType theType)
        {
            // The dictionary is used only as a set to drop duplicate IDs; its bool values carry
            // nothing.
            var result = new Dictionary<int, bool>();
            if ((theObjectsToFilter != null) && (theDocument != null))
            {
                foreach (int curObj in theObjectsToFilter)
                {
                    if (theDocument.GetObjectType(curObj) == theType)
                        result[curObj] = false;
                }
            }
            // Returns a new list, which is empty when either input is null.
            return new List<int>(result.Keys);
        }

        public static IList<int> Subtract(IList<int> theList1, IList<int> theList2)
        {
            if (theList1 == null)
            {
                // Unlike the other methods, a null first list yields null rather than an empty
                // list.
                return null;
            }
            if (theList2 == null)
            {
                // A null second list removes nothing, but a copy is still returned, so the caller
                // never shares theList1.
                return new List<int>(theList1);
            }
            IList<int> result = new List<int>(theList1.Count);
            foreach (int curVal in theList1)
            {
                // Duplicates in the first list are kept. For example, [1,1,2] minus [2] gives
                // [1,1].
                if (!theList2.Contains(curVal))
                {
                    result.Add(curVal);
                }
            }
            return result;
        }

    }
}
