using System;
using System.ComponentModel;

namespace GALDELIO.Core.Utility.Properties {
  /// <summary>
  /// Wraps an indexed property of an array.
  /// It is useful for the development of two dimensional properties in data managers.
  /// </summary>
  public class IndexedPropertyDescriptor : PropertyDescriptor {

    private PropertyDescriptor _prop;
    private Array _values;
    private int _index;

    /// <summary>
    /// Constructs the object
    /// </summary>
    /// <param name="prop">Property descriptor which is a descriptor of the object containing the array</param>
    /// <param name="values">Array containing the values</param>
    /// <param name="index">Index of the value</param>
    public IndexedPropertyDescriptor(PropertyDescriptor prop, Array values, Int32 index)
      : base(prop) {
      _prop = prop;
      _values = values;
      _index = index;
    }

    /// <summary>
    /// Name of the item described by the indexed property descriptor
    /// </summary>
    public override String Name {
      get {
        // A name containing "{0}" is used as a format pattern. Otherwise a number is appended.
        // Numbering starts at 1: index 0 of "Axis" gives "Axis 1".
        if (_prop.Name.Contains("{0}")) {
          return String.Format(_prop.Name, _index + 1);
        }
        return String.Format("{0} {1}", _prop.Name, _index + 1);
      }
    }

    /// <summary>
    /// Display name of the item described by the indexed property descriptor
    /// </summary>
    public override String DisplayName {
      get {
        if (_prop.DisplayName.Contains("{0}")) {
          return String.Format(_prop.DisplayName, _index + 1);
        }
        return String.Format("{0} {1}", _prop.DisplayName, _index + 1);
      }
    }

    /// <summary>
    /// Description of the item described by the indexed property descriptor
    /// </summary>
    public override String Description {
      get {
        if (_prop.Description.Contains("{0}")) {
          return String.Format(_prop.Description, _index + 1);
        }
        return String.Format("{0} {1}", _prop.Description, _index + 1);
      }
    }

    /// <summary>
    /// Type of the component the property descriptor operates on
    /// </summary>
    public override Type ComponentType {
      get { return _prop.ComponentType; }
    }

    /// <summary>
    /// Type of the target item described by the property descriptor
    /// </summary>
    public override Type PropertyType {
      // Uses the runtime type of the stored element, when one is set, rather than the array's element type, so
      // elements of an object array can get different editors.
      get { Object value = _values.GetValue(_index); return value != null ? value.GetType() : _values.GetType().GetElementType(); }
    }

    /// <summary>
    /// Is true if the target item described by the property descriptor can be modified
    /// </summary>
    public override Boolean IsReadOnly {
      get { return _prop.IsReadOnly; }
    }

    /// <summary>
    /// Gets the target item value described by the property descriptor
    /// </summary>
    /// <param name="component">Component the property belongs to</param>
    /// <returns>The value</returns>
    public override Object GetValue(Object component) {
      // The component is ignored. The value comes from the array captured at construction, even if
      // the owning property later returns a different array.
      return _values.GetValue(_index);
    }

    /// <summary>
    /// Sets the target item value described by the property descriptor
    /// </summary>
    /// <param name="component">Component the property belongs to</param>
    /// <param name="value">Target value</param>
    public override void SetValue(Object component, Object value) {
      // Writes into the captured array in place. The owning property's setter is never called.
      _values.SetValue(value, _index);
    }

    /// <summary>
    /// Indicates if the target item's initial value can be reset
    /// </summary>
    /// <param name="component">Component the property belongs to</param>
    /// <returns>True if the value can be reset</returns>
    public override Boolean CanResetValue(Object component) {
      // Reset is possible only when the array property has a DefaultValueAttribute. That one
      // default applies to every element.
      DefaultValueAttribute attr = _prop.Attributes[typeof(DefaultValueAttribute)] as DefaultValueAttribute;
      return (attr != null);
    }

    /// <summary>
    /// Resets the target item value described by the property descriptor
    /// </summary>
    /// <param name="component">Component the property belongs to</param>
    public override void ResetValue(Object component) {
      DefaultValueAttribute attr = _prop.Attributes[typeof(DefaultValueAttribute)] as DefaultValueAttribute;
      if (attr != null) {
        SetValue(component, attr.Value);
      }
    }

    /// <summary>
    /// Indicated decides wether a value of the target item described by the property descriptor should be serialized
    /// </summary>
    /// <param name="component">Component the property belongs to</param>
    /// <returns>True if the value should be serialized</returns>
    public override Boolean ShouldSerializeValue(Object component) {
      // Whether to serialize is decided for the whole array property, not per element.
      return _prop.ShouldSerializeValue(component);
    }
  }
}
