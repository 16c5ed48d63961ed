/*
 * Tags enum fields with a GUID string and, by reflection, reads it back for a StandardMaterials
 * value, returning an empty string when the field has no tag.
 */
using System;
using System.Reflection;

namespace GALDELIO.Core.ToolLibrary.Enumerations
{
    public class GUIDAttribute : Attribute
    {
        public string GUIDValue { get; protected set; }

        public GUIDAttribute(string value)
        {
            GUIDValue = value;
        }

        /// <summary>
        /// Returns the related GUID as a string.
        /// </summary>
        public static string GetGUID(StandardMaterials theValue)
        {
            string guidToReturn = string.Empty;

            Type type = theValue.GetType();

            // The field is looked up by the enum value's name.
            FieldInfo fi = type.GetField(theValue.ToString());

            GUIDAttribute[] GUIDArray = fi.GetCustomAttributes(typeof(GUIDAttribute), false) as GUIDAttribute[];

            // With several GUIDAttribute tags, only the first one found is used.
            if (GUIDArray != null && GUIDArray.Length > 0)
            {
                guidToReturn = GUIDArray[0].GUIDValue;
            }

            return guidToReturn;
        }
    }
}
