/*
 * Hides the Key and ForeColor properties from design-time browsing by rewrapping each descriptor
 * with an added Browsable(false) attribute before the designer shows the property set.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace GALDELIO.Core.ToolLibrary;

public class MyControlDesigner : ComponentDesigner
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void PreFilterProperties(IDictionary properties)
    {
        string[] array = new string[2]
        {
            "Key",
            "ForeColor"
        };
        foreach (string name in array)
        {
            PropertyDescriptor propertyDescriptor = (PropertyDescriptor)properties[name];
            // A component lacking either property is skipped, so the loop works on types that
            // define only one or neither.
            if (propertyDescriptor != null)
            {
                AttributeCollection attributes = propertyDescriptor.Attributes;
                Attribute[] array2 = new Attribute[attributes.Count + 1];
                attributes.CopyTo(array2, 0);
                // The new attribute fills the extra last slot, so every copied attribute is kept
                // alongside it.
                array2[attributes.Count] = new BrowsableAttribute(browsable: false);
                properties[name] = TypeDescriptor.CreateProperty(propertyDescriptor.ComponentType, propertyDescriptor, array2);
            }
        }
    }
}
