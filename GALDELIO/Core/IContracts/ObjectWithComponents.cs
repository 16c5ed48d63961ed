using System.Runtime.InteropServices;

namespace GALDELIO.Core.IContracts
{
    /// <summary>
    /// A document object with the curve and the element of it that are meant (-1: none).
    /// </summary>
    [ComVisible(false)]
    [StructLayout(LayoutKind.Sequential)]
    public struct ObjectWithComponents
    {
        public int ID;
        public int CurveIndex;
        public int ElementIndex;

        public static readonly ObjectWithComponents Empty = new ObjectWithComponents(-1, -1, -1);

        public ObjectWithComponents(int theID, int theCurveIndex, int theElementIndex)
        {
            ID = theID;
            CurveIndex = theCurveIndex;
            ElementIndex = theElementIndex;
        }

        public static bool operator ==(ObjectWithComponents theFirst, ObjectWithComponents theSecond)
        {
            return theFirst.ID == theSecond.ID && theFirst.CurveIndex == theSecond.CurveIndex && theFirst.ElementIndex == theSecond.ElementIndex;
        }

        public static bool operator !=(ObjectWithComponents theFirst, ObjectWithComponents theSecond)
        {
            return !(theFirst == theSecond);
        }

        public override bool Equals(object theOther)
        {
            return theOther is ObjectWithComponents && this == (ObjectWithComponents)theOther;
        }

        public override int GetHashCode()
        {
            return (ID * 397 ^ CurveIndex) * 397 ^ ElementIndex;
        }

        /// <summary>
        /// The object's ID, as the geometry editor (029) reads it.
        /// </summary>
        public static explicit operator int(ObjectWithComponents theObject)
        {
            return theObject.ID;
        }
    }
}
