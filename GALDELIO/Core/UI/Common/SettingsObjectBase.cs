/*
 * Base class for settings objects shown in a property grid. It implements ICustomTypeDescriptor by
 * passing most queries to TypeDescriptor, but GetProperties wraps each property in a
 * CustomPropertyDescriptor and drops any property whose per-name PropertyAttributes entry is not
 * browsable. Subclasses supply readSettings and writeSettings. ReadSettings runs readSettings and
 * then records every property's string value, which IsValuesChangedByUser later compares against.
 * WriteSettings goes through Interceptor when one is set. Both GetProperties overloads share the
 * m_CustomProperties cache, so the parameterless overload returns whatever list was built last,
 * filtered or not.
 */
namespace GALDELIO.Core.UI.Common
{
    using System;
    using System.ComponentModel;
    using System.Reflection;
    using System.Resources;
    using System.Xml.Serialization;
    using System.Collections;
    using System.Globalization;
    using System.Windows.Forms;
    using System.Collections.Generic;
    using GALDELIO.Core.Utility;

    public abstract class SettingsObjectBase : ICustomTypeDescriptor
    {
        #region Protected Data Members

        /// <summary>
        /// Used by refresh, which calls it without a null check, so a subclass must pass a real
        /// controller before calling refresh.
        /// </summary>
        [NonSerialized, Browsable(false), XmlIgnore] protected SettingsPanelController m_SettingsController = null;
        /// <summary>
        /// Cache of wrapped descriptors. The filtered overload replaces it on each call outside
        /// design mode, and the parameterless overload only fills it when it is still null.
        /// </summary>
        [NonSerialized, XmlIgnore]                   protected PropertyDescriptorCollection m_CustomProperties = null;
        /// <summary>
        /// Static, so one instance is shared by every settings object. The static constructor
        /// creates it from the assembly that contains this class.
        /// </summary>
        [NonSerialized, Browsable(false)]            protected static ResourceManager m_ResourceManager = null;

        #endregion

        #region Private Data Members

        /// <summary>
        /// Maps a property name to its PropertyAttributes. Entries are created by
        /// GetPropertyAttribute and read by GetProperties(Attribute[]) to hide properties.
        /// </summary>
        [NonSerialized]
        protected Hashtable m_PropertyAttributes = null;

        [NonSerialized] protected Control m_CustomPanel = null;

        /// <summary>
        /// Holds one string per property, in GetProperties() order, with null for null values. It
        /// stays null until ReadSettings has run.
        /// </summary>
        private List<string> myInitialSettings;

        private SettingsCustomUpdater interceptor;

        #endregion

        #region Constructors...

        protected SettingsObjectBase(SettingsPanelController theController)
        {
            m_SettingsController = theController;
            m_PropertyAttributes = new Hashtable();
        }


        static SettingsObjectBase()
        {
            m_ResourceManager = new ResourceManager("SettingsResources", Assembly.GetExecutingAssembly());
        }

        #endregion

        #region Properties...


        [Browsable(false), XmlIgnore()]
        public Hashtable PropertyAttributes
        {
            get
            {
                return this.m_PropertyAttributes;
            }
        }

        [Browsable(false), XmlIgnore()]
        public Control CustomPanel
        {
            get
            {
                return this.m_CustomPanel;
            }
        }

        [Browsable(false), XmlIgnore()]
        public SettingsCustomUpdater Interceptor { get => this.interceptor; set => this.interceptor = value; }

        #endregion

        #region Public Methods

        public string GetClassName()
        {
            // Passing true makes TypeDescriptor ignore this object's own ICustomTypeDescriptor, so
            // these calls do not loop back into this class.
            return TypeDescriptor.GetClassName(this, true);
        }

        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        public string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        public object GetEditor(Type theEditorBaseType)
        {
            return TypeDescriptor.GetEditor(this, theEditorBaseType, true);
        }

        public EventDescriptorCollection GetEvents(Attribute[] theAttributes)
        {
            return TypeDescriptor.GetEvents(this, theAttributes, true);
        }

        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        public PropertyDescriptorCollection GetProperties(Attribute[] theAttributes)
        {
            PropertyDescriptorCollection theProperties = TypeDescriptor.GetProperties(this, theAttributes, true);

            // In design mode the unfiltered reflection list is returned, and the cache is left
            // untouched.
            if (SettingsObjectBase.IsInDesignMode() == true)
            {
                return theProperties;
            }


            // Create a new collection and copy theProperties into it
            m_CustomProperties = new PropertyDescriptorCollection(null);


            foreach (PropertyDescriptor theProperty in theProperties)
            {
                // A property is kept if it has no entry, or if its entry has IsBrowsable set to
                // true.
                PropertyAttributes theAttributesToModify = m_PropertyAttributes[theProperty.Name] as PropertyAttributes;

                if (theAttributesToModify != null && theAttributesToModify.IsBrowsable == false)
                {
                    continue;
                }

                AttributeCollection theCollection = theProperty.Attributes;
                // Each attribute fills exactly one slot, so the array is always full. With no
                // attributes it stays empty.
                Attribute[] theNewAttributes = new Attribute[theCollection.Count];

                if (theCollection != null && (theCollection.Count > 0))
                {
                    int i = 0;

                    foreach (Attribute theAttribute in theCollection)
                    {
                        // stupid hack because localizing the category attribute doesn't always work,
                        // so at this point we localize it
                        if (theAttribute is LocalizedCategoryAttribute)
                        {
                            LocalizedCategoryAttribute theCategory = (LocalizedCategoryAttribute)theAttribute;

                            // A fresh instance is built with the same key and context, so the
                            // category text is resolved now under the current culture.
                            theNewAttributes[i++] = new LocalizedCategoryAttribute(theCategory.myLocalizationKey, theCategory.myContext);

                            continue;
                        }

                        theNewAttributes[i++] = theAttribute;
                    }
                }

                // Creates a copy of the descriptor that carries the rebuilt attribute list, which
                // keeps the localized category.
                PropertyDescriptor theNewProperty = TypeDescriptor.CreateProperty(theProperty.ComponentType, theProperty, theNewAttributes);
                m_CustomProperties.Add(new CustomPropertyDescriptor(this, theNewProperty));
            }

            return m_CustomProperties;
        }

        public PropertyDescriptorCollection GetProperties()
        {
            // Only create a new collection the first time through
            if (m_CustomProperties == null)
            {
                // Uses no attribute filter and no browsable filtering. If the filtered overload
                // already set the cache, this block is skipped and that list is reused.
                PropertyDescriptorCollection theProperties = TypeDescriptor.GetProperties(this, true);

                // Create a new collection and copy theProperties into it
                m_CustomProperties = new PropertyDescriptorCollection(null);

                foreach (PropertyDescriptor theProperty in theProperties)
                {
                    m_CustomProperties.Add(new CustomPropertyDescriptor(this, theProperty));
                }
            }

            return m_CustomProperties;
        }


        public object GetPropertyOwner(PropertyDescriptor thePropertyDescriptor)
        {
            return this;
        }

        public virtual string GetLocalizedString(string theKey)
        {
            // By default the key is returned unchanged, so a subclass overrides this to supply
            // translated text.
            return theKey;
        }

        public PropertyAttributes GetPropertyAttribute(string thePropertyName)
        {
            PropertyAttributes theAttributes;

            // A null or empty name returns null, and no entry is added.
            if (String.IsNullOrEmpty(thePropertyName) == true)
            {
                return null;
            }

            theAttributes = m_PropertyAttributes[thePropertyName] as PropertyAttributes;

            // The entry is created on first request so callers can set flags on it, for example
            // IsBrowsable false. The next GetProperties(Attribute[]) call then applies those
            // flags.
            if (theAttributes == null)
            {
                theAttributes = new PropertyAttributes(thePropertyName);
                m_PropertyAttributes.Add(thePropertyName, theAttributes);
            }

            return theAttributes;
        }

        #endregion Public methods

        #region Helpers

        public static bool IsInDesignMode()
        {
            // A missing entry assembly becomes an empty string, which makes the result false. The
            // match is a lower-case substring search on the assembly's full name.
            string appPath = Assembly.GetEntryAssembly()?.FullName.ToLower(CultureInfo.InvariantCulture) ?? string.Empty;
            return appPath.IndexOf("devenv.exe") > -1;
        }

        #endregion Helpers

        #region Protected methods

        protected abstract void readSettings(PreferencesController thePreferencesController);

        protected abstract void writeSettings(PreferencesController thePreferencesController);

        protected void refresh()
        {
            // Asks the owning controller to refresh its display after a subclass changes values.
            m_SettingsController.Refresh();
        }

        public virtual bool IsCriticalValuesChanged()
        {
            return false;
        }

        /// <summary>
        /// Returns true only when some non-null current value's string differs from the snapshot at
        /// the same index. Example: snapshot "1","a" and current values 1 and "b" match at index 0
        /// and differ at index 1, so the loop breaks at 1 and 1 &lt; 2 gives true.
        /// </summary>
        public virtual bool IsValuesChangedByUser()
        {
            if (myInitialSettings == null)
            {
                return false;
            }

            PropertyDescriptorCollection allProperties = GetProperties();
            // A property count different from the snapshot's makes the index comparison
            // meaningless, so this reports no change.
            if (myInitialSettings.Count != allProperties.Count)
            {
                return false;
            }

            int idx = 0;
            for (; idx < allProperties.Count; idx++)
            {
                object parameter = allProperties[idx].GetValue(this);
                // A value that is now null is skipped, so a change to null is never reported.
                if (parameter == null)
                {
                    continue;
                }

                string paramValue = parameter.ToString();
                if (paramValue != myInitialSettings[idx])
                {
                    break;
                }
            }
            // Reaching the end of the loop means no difference was found.
            return idx < allProperties.Count;
        }

        #region Settings Default Values serialization
        public void ReadSettings(PreferencesController thePreferencesController)
        {
            readSettings(thePreferencesController);

            // Taking the snapshot right after reading makes the freshly loaded values the baseline
            // for IsValuesChangedByUser.
            keepSettings();
        }

        private void keepSettings()
        {
            myInitialSettings = new List<string>();
            // Uses the same GetProperties() list and order that IsValuesChangedByUser compares
            // against.
            foreach (PropertyDescriptor propertyDescriptor in GetProperties())
            {
                object prop = propertyDescriptor.GetValue(this);
                myInitialSettings.Add(prop?.ToString());
            }
        }

        public virtual void WriteSettings(PreferencesController thePreferencesController)
        {
            if ( this.Interceptor != null )
            {
                // Perform receives only the writeSettings method, not thePreferencesController.
                // The interceptor decides whether to call it and with what argument.
                Interceptor.Perform(writeSettings);
                return;
            }
            // With no interceptor, the subclass writes straight to the given controller.
            writeSettings(thePreferencesController); // default inplementation
        }

        #endregion of settings default values serialization
        #endregion Protected Methods
    }

}
