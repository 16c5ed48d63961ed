using System;

namespace GALDELIO.Core.Utility.Properties
{
    /// <summary>
    /// This custom attribute is used to sort properties within a Category
    /// while displaying them in an instance of the System.Windows.Forms.PropertyGrid class.
    /// Additionally, this custom attribute is used by the PropertySorter class
    /// When sorting the properties of a class.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class CategoryOrderAttribute : Attribute
    {
        int myOrder;

        public CategoryOrderAttribute(int theOrder)
        {
            // Any int is accepted, including negative and repeated values; it is stored unchanged
            // and exposed read-only through Order.
            myOrder = theOrder;
        }

        public int Order
        {
            get { return myOrder; }
        }

    }
}
