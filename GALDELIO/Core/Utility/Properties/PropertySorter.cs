using System;
using System.ComponentModel;
using System.Collections;

namespace GALDELIO.Core.Utility.Properties
{
    /// <summary>
    /// This class extends the ExpandableObjectConveter and is used to sort
    /// properties of a class in the instance of a TypeConverter class.
    /// </summary>
    public class PropertySorter : ExpandableObjectConverter
    {
        #region IDescriptorMembers

        /// <summary>
        /// This method is overriden just to indicate that properties
        /// ordering in this class will happen.
        /// </summary>
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            // Returning true makes the grid call GetProperties for the child list.
            return true;
        }

        /// <summary>
        /// Method which orders all the properties of this class by their
        /// PropertyOrderAttribute. Called by property grid internally.
        /// </summary>
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(value, attributes);

            ArrayList orderedProperties = new ArrayList();

            foreach (PropertyDescriptor pd in properties)
            {
                Attribute attribute = pd.Attributes[typeof(PropertyOrderAttribute)];
                // A missing attribute casts to null without throwing, so the cast can come before
                // the check.
                PropertyOrderAttribute poa = (PropertyOrderAttribute)attribute;
                if (attribute == null)
                {
                    // Unmarked properties sort as order 0, alongside any marked with 0.
                    orderedProperties.Add(new PropertyOrderPair(pd.Name, 0));
                }
                else
                {
                    orderedProperties.Add(new PropertyOrderPair(pd.Name, poa.Order));
                }
            }

            // The resulting order depends on how PropertyOrderPair compares entries.
            orderedProperties.Sort();

            ArrayList propertyNames = new ArrayList();

            foreach (PropertyOrderPair pop in orderedProperties)
            {
                propertyNames.Add(pop.Name);
            }

            string[] names = (string[])propertyNames.ToArray(typeof(string));

            // Every property name is listed, so the result follows this order exactly instead of
            // falling back to alphabetical.
            return properties.Sort(names);
        }

        #endregion
    }
}
