/*
 * Wraps an existing PropertyDescriptor so that editors see the same property with changed
 * metadata. Value access, reset, serialization and type queries go straight to the wrapped
 * descriptor. Description, Category and DisplayName are localized, and DisplayName and IsReadOnly
 * can be replaced by an entry stored under the property's Name.
 */
using System;
using System.ComponentModel;

namespace GALDELIO.Core.UI.Common {
  /// <summary>
  /// Encapsulates a <see cref="PropertyDescriptor"/>
  /// Using this class makes it possible to change existing PropertyDescriptors for editor classes
  /// without parent editor classes know about it.
  /// </summary>
  public partial class CustomPropertyDescriptor : PropertyDescriptor {
    /// <summary>
    /// see <see cref="PropertyDescriptor.CanResetValue"/>
    /// </summary>
    public override bool CanResetValue(object theObject) {
      return m_PropertyDescriptor.CanResetValue(theObject);
    }

    public override Type ComponentType {
      get {
        return m_PropertyDescriptor.ComponentType;
      }
    }

    public override object GetValue(object theObject) {
      return m_PropertyDescriptor.GetValue(theObject);
    }

    public override string Description {
      get {
        // Starts from the base class's description, not the wrapped descriptor's, then localizes
        // it; Category below works the same way.
        return (string)m_DynamicPropertyAttributs.GetLocalizedString(base.Description);
      }
    }

    public override string Category {
      get {
        return (string)m_DynamicPropertyAttributs.GetLocalizedString(base.Category);
      }
    }

    public override string DisplayName {
      get {
        PropertyAttributes lPropertyAttributes =
          m_DynamicPropertyAttributs.PropertyAttributes[Name] as PropertyAttributes;
        // The as cast yields null when nothing is stored under Name or the entry has another type.
        // Only an entry with a non-null DisplayName replaces the base name, and the result is
        // localized either way.
        if (lPropertyAttributes is object && lPropertyAttributes.DisplayName != null) {
          return (string)m_DynamicPropertyAttributs.GetLocalizedString(lPropertyAttributes.DisplayName);
        }

        return (string)m_DynamicPropertyAttributs.GetLocalizedString(base.DisplayName);
      }
    }

    public override bool IsReadOnly {
      get {
        PropertyAttributes lPropertyAttributes =
          m_DynamicPropertyAttributs.PropertyAttributes[Name] as PropertyAttributes;
        // Any entry found wins outright, so an entry with IsReadOnly false makes the property
        // editable even when the wrapped descriptor is read-only.
        if (lPropertyAttributes is object) {
          return lPropertyAttributes.IsReadOnly;
        }

        return m_PropertyDescriptor.IsReadOnly;
      }
    }

    public override Type PropertyType {
      get {
        return m_PropertyDescriptor.PropertyType;
      }
    }

    public override void ResetValue(object theObject) {
      m_PropertyDescriptor.ResetValue(theObject);
    }

    public override bool ShouldSerializeValue(object theObject) {
      return m_PropertyDescriptor.ShouldSerializeValue(theObject);
    }

    public override void SetValue(object theObject, object theObjectValue) {
      m_PropertyDescriptor.SetValue(theObject, theObjectValue);
    }
  }
}
