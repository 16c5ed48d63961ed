using System;

namespace GALDELIO.Core.Utility.Properties
{
    /// <summary>
    /// This custom attribute is used to sort properties while displaying
    /// them in an instance of the System.Windows.Forms.PropertyGrid class.
    /// Additionally, this custom attribute is used by the PropertySorter class
    /// When sorting the properties of a class.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class PropertyOrderAttribute : Attribute
    {
        // private members.
        int myOrder;

        // Use this attribute on properties to set custom sorting order.
        public PropertyOrderAttribute(int theOrder)
        {
            // Any int is accepted, including negatives; unmarked properties sort as 0, so a
            // negative order places a property ahead of them.
            myOrder = theOrder;
        }

        // Read-only access to the sorting order.
        public int Order
        {
            get { return myOrder; }
        }
    }
}
