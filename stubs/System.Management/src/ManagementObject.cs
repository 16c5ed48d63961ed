// Stands in for WMI's ManagementObject (System.Management): one result row, read by property name.
using System.Collections.Generic;

namespace System.Management
{
    public class ManagementObject
    {
        readonly Dictionary<string, object> properties;

        internal ManagementObject(Dictionary<string, object> properties)
        {
            this.properties = properties;
        }

        public object this[string propertyName]
        {
            get { return properties[propertyName]; }
        }
    }
}
