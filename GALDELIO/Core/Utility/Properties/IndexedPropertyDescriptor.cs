/*
 * Exposes one element of _values as its own property through the PropertyDescriptor API, such as
 * for a property grid. Names, read-only state, component type, default value and serialization
 * come from the wrapped descriptor _prop. The value and its type come from element _index of
 * _values, whatever component is passed in.
 */
using System;
using System.ComponentModel;

namespace GALDELIO.Core.Utility.Properties
{
    public partial class IndexedPropertyDescriptor : PropertyDescriptor
    {
        public override string Name
        {
            get
            {
                // With a "*" present, the name itself is used as a composite format string with
                // the one-based index as its argument; otherwise the index is appended. For
                // example, "Item" with _index 2 gives "Item 3".
                if (_prop.Name.Contains("*"))
                {
                    return string.Format(_prop.Name, _index + 1);
                }
                else
                {
                    return string.Format("{0} {1}", _prop.Name, _index + 1);
                }
            }
        }

        public override string DisplayName
        {
            get
            {
                if (_prop.DisplayName.Contains("*"))
                {
                    return string.Format(_prop.DisplayName, _index + 1);
                }
                else
                {
                    return string.Format("{0} {1}", _prop.DisplayName, _index + 1);
                }
            }
        }

        public override string Description
        {
            get
            {
                if (_prop.Description.Contains("*"))
                {
                    return string.Format(_prop.Description, _index + 1);
                }
                else
                {
                    return string.Format("{0} {1}", _prop.Description, _index + 1);
                }
            }
        }

        public override Type ComponentType
        {
            get
            {
                return _prop.ComponentType;
            }
        }

        public override Type PropertyType
        {
            get
            {
                // Reports the runtime type of the element currently stored, so it can change after
                // SetValue.
                return _values.GetValue(_index).GetType();
            }
        }

        public override bool IsReadOnly
        {
            get
            {
                return _prop.IsReadOnly;
            }
        }

        public override object GetValue(object component)
        {
            return _values.GetValue(_index);
        }

        public override void SetValue(object component, object value)
        {
            // Writes into the shared _values at _index; the component argument plays no part.
            _values.SetValue(value, _index);
        }

        public override bool CanResetValue(object component)
        {
            DefaultValueAttribute attr = _prop.Attributes[typeof(DefaultValueAttribute)] as DefaultValueAttribute;
            // Resetting is offered only when the wrapped property declares a
            // DefaultValueAttribute.
            return attr != null;
        }

        public override void ResetValue(object component)
        {
            DefaultValueAttribute attr = _prop.Attributes[typeof(DefaultValueAttribute)] as DefaultValueAttribute;
            if (attr != null)
            {
                // The single default value is written into this element, not the whole collection.
                SetValue(component, attr.Value);
            }
        }

        public override bool ShouldSerializeValue(object component)
        {
            // Serialization is decided by the wrapped property for the whole component, not per
            // element.
            return _prop.ShouldSerializeValue(component);
        }
    }
}
