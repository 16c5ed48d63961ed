using System;
using System.ComponentModel;
using System.Collections.Generic;
using GALDELIO.Core.Utility.Localization;
using System.Collections;

namespace GALDELIO.Core.ToolLibrary
{
    /// <summary>
    /// The GALDELIO.Core.ToolLibrary.MemberFilter which is used to hide
    /// unneeded properties when using ProperyGrid for tool settings. 
    /// </summary>
    public sealed class MemberFilter : ICustomTypeDescriptor, ILocalizedFilterTypeConverter
    {
        /// <summary>
        /// Whitelist of member names to show; a key maps to itself and only its presence matters.
        /// </summary>
        private readonly IDictionary<string, string> members;

        /// <summary>
        /// The filtered component.
        /// </summary>
        private readonly object component;

        /// <summary>
        /// Initializes a new instance of the MemberFilter 
        /// class without case sensitivity
        /// </summary>
        public MemberFilter(object component, params string[] members)
            : this(component, false, members)
        {
        }

        /// <summary>
        /// Initializes a new instance of the MemberFilter class.
        /// </summary>
        public MemberFilter(object component, bool caseSensitive, params string[] members)
        {
            if (component == null)
                throw new ArgumentNullException("component");
            if (members == null)
                throw new ArgumentNullException("members");

            this.component = component;
            // The comparer decides whether "Width" and "width" count as the same member; the
            // default constructor picks ignore-case.
            this.members = new Dictionary<string, string>(caseSensitive
                ? StringComparer.InvariantCulture : StringComparer.InvariantCultureIgnoreCase);
            // Duplicate names collapse into one entry instead of throwing, because the indexer
            // overwrites. An empty list hides every property and event.
            foreach (string member in members)
                this.members[member] = member;
        }

        /// <summary>
        /// Retrieves the fitlered component.
        /// </summary>
        /// <returns>The unfitlered component which has been passed to the constructor.</returns>
        public object getObject()
        {
            return component;
        }

        #region ICustomTypeDescriptor Members

        /// <summary>
        /// Retrieves the attributes from this type. For more details
        /// see ICustomTypeDescriptor.GetAttributes.
        /// </summary>
        AttributeCollection ICustomTypeDescriptor.GetAttributes()
        {
            return TypeDescriptor.GetAttributes(component);
        }

        /// <summary>
        /// Retrieves the type name from this component. For more details
        /// see ICustomTypeDescriptor.GetClassName.
        /// </summary>
        string ICustomTypeDescriptor.GetClassName()
        {
            return TypeDescriptor.GetClassName(component);
        }

        /// <summary>
        /// Retrieves the component name. For more details
        /// see ICustomTypeDescriptor.GetComponentName.
        /// </summary>
        string ICustomTypeDescriptor.GetComponentName()
        {
            return TypeDescriptor.GetComponentName(component);
        }

        /// <summary>
        /// Retrieves the type converter. For more details
        /// see ICustomTypeDescriptor.GetConverter.
        /// </summary>
        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(component);
        }

        /// <summary>
        /// Retrieves the default event if it is not filtered out. For more details
        /// see ICustomTypeDescriptor.GetDefaultEvent.
        /// </summary>
        EventDescriptor ICustomTypeDescriptor.GetDefaultEvent()
        {
            EventDescriptor descriptor = TypeDescriptor.GetDefaultEvent(component);
            // The component's default event is only reported when its name is whitelisted, so a
            // grid never focuses a hidden member.
            if (descriptor != null)
            {
                if (members.ContainsKey(descriptor.Name))
                    return descriptor;
            }
            return null;
        }

        /// <summary>
        /// Retrieves the default property if it is not filtered out. For more details
        /// see ICustomTypeDescriptor.GetDefaultProperty.
        /// </summary>
        PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty()
        {
            PropertyDescriptor descriptor = TypeDescriptor.GetDefaultProperty(component);
            if (descriptor != null)
            {
                // Same rule as the default event: a default property that is not whitelisted is
                // reported as none.
                if (members.ContainsKey(descriptor.Name))
                    return descriptor;
            }
            return null;
        }

        /// <summary>
        /// This method returns the editor of the component. For more details
        /// see ICustomTypeDescriptor.GetEditor.
        /// </summary>
        object ICustomTypeDescriptor.GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(component, editorBaseType);
        }

        /// <summary>
        /// Retrieves all events. For more details see ICustomTypeDescriptor.GetEvents
        /// </summary>
        EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes)
        {
            // The attribute filter passed in is ignored; events are filtered only by name.
            return GetEvents();
        }

        /// <summary>
        /// Retrieves all events. For more details see ICustomTypeDescriptor.GetEvents
        /// </summary>
        EventDescriptorCollection ICustomTypeDescriptor.GetEvents()
        {
            return GetEvents();
        }

        private EventDescriptorCollection GetEvents()
        {
            EventDescriptorCollection events = TypeDescriptor.GetEvents(component);
            // Preserves the component's own order, keeping only whitelisted events.
            List<EventDescriptor> ret = new List<EventDescriptor>(events.Count);

            foreach (EventDescriptor evnt in events)
            {
                if (!members.ContainsKey(evnt.Name))
                    continue;

                ret.Add(evnt);
            }

            return new EventDescriptorCollection(ret.ToArray());
        }

        /// <summary>
        /// Retrieves the properties which are visible. For more
        /// details see ICustomTypeDescriptor.GetProperties
        /// </summary>
        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes)
        {
            // The attribute array, such as the grid's Browsable filter, is not passed on.
            // Visibility depends only on the whitelist.
            return GetProperties();
        }

        /// <summary>
        /// Retrieves the properties which are visible. For more
        /// details see ICustomTypeDescriptor.GetProperties.
        /// </summary>
        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
        {
            return GetProperties();
        }

        /// <summary>
        /// For more details see ICustomTypeDescriptor.GetProperties.
        /// </summary>
        /// <returns> The properties which are visible</returns>
        public PropertyDescriptorCollection GetProperties()
        {
            // Descriptors come from the wrapped component, so getting and setting values acts on
            // it and not on this wrapper.
            PropertyDescriptorCollection props = TypeDescriptor.GetProperties(component);
            List<PropertyDescriptor> ret = new List<PropertyDescriptor>(props.Count);

            foreach (PropertyDescriptor prop in props)
            {
                if (!members.ContainsKey(prop.Name))
                    continue;

                ret.Add(prop);
            }

            // Names in the whitelist that the component lacks are skipped without error.
            return new PropertyDescriptorCollection(ret.ToArray());
        }

        /// <summary>
        /// For more details see ICustomTypeDescriptor.GetPropertyOwner
        /// </summary>
        object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd)
        {
            // If the component is itself a custom descriptor, it is asked for the owner, so nested
            // wrappers resolve to the real object.
            ICustomTypeDescriptor descriptor = component as ICustomTypeDescriptor;
            if (descriptor != null)
                return descriptor.GetPropertyOwner(pd);
            return component;
        }
        #endregion
    }
}
