using System;
using System.ComponentModel;

namespace GALDELIO.Core.UI.Common
{
	/// <summary>
	/// Summary description for CustomPropertyDescriptor.
	/// </summary>
	public class CustomPropertyDescriptor : PropertyDescriptor
	{
		/// <summary>
		/// NonSerialized keeps the wrapped descriptor and the settings object out of any
		/// serialization of this descriptor.
		/// </summary>
		[NonSerialized] 
		private PropertyDescriptor m_PropertyDescriptor;
		[NonSerialized] 
		private SettingsObjectBase m_DynamicPropertyAttributs;

		/// <summary>
		/// Passing the wrapped descriptor to the base copies its name and attributes, so
		/// base.Description, base.Category and base.DisplayName hold the untranslated texts.
		/// </summary>
		public CustomPropertyDescriptor(SettingsObjectBase theDynamicPropertyAttributs, PropertyDescriptor thePropertyDescriptor): base (thePropertyDescriptor)
		{
			m_DynamicPropertyAttributs = theDynamicPropertyAttributs;
			m_PropertyDescriptor = thePropertyDescriptor;
		}

		public override bool CanResetValue(object theObject)
		{
			return m_PropertyDescriptor.CanResetValue(theObject);
		}

		public override Type ComponentType
		{
			get { return m_PropertyDescriptor.ComponentType; }
		}

		public override object GetValue(object theObject)
		{
			return m_PropertyDescriptor.GetValue(theObject);
		}

		public override string Description
		{
			// Every read translates the raw attribute text again, so a language change shows on
			// the next grid refresh.
			get { return m_DynamicPropertyAttributs.GetLocalizedString(base.Description); }
		}

		public override string Category
		{
			get { return m_DynamicPropertyAttributs.GetLocalizedString(base.Category); }
		}

		public override string DisplayName
		{
			get 
			{  
				// Die Attribute der PropertyDescriptor Klasse haben vorrang vor den Attribute
				// der PropertyAttributes Klasse
				PropertyAttributes myPropAttribs = m_DynamicPropertyAttributs.PropertyAttributes[this.Name] as PropertyAttributes;
				// A PropertyAttributes entry for this name replaces the display name only when its
				// DisplayName is set; a null DisplayName falls back to the attribute text.
				if (myPropAttribs != null)  // Sind Attribute für diese Property in der PropertyAttributes Klasse vorhanden
				{
					if (myPropAttribs.DisplayName != null)  // Ist ein anderer Displaywert forgegeben
					{
						return m_DynamicPropertyAttributs.GetLocalizedString(myPropAttribs.DisplayName);
					}
				}
				// The fallback is translated too, so both paths hand back localized text.
				return m_DynamicPropertyAttributs.GetLocalizedString(base.DisplayName); 

			}
		}

		public override bool IsReadOnly
		{
			get 
			{
				// Die Attribute der PropertyDescriptor Klasse haben vorrang vor den Attribute
				// der PropertyAttributes Klasse
				PropertyAttributes myPropAttribs = m_DynamicPropertyAttributs.PropertyAttributes[this.Name] as PropertyAttributes;
				// Any entry for this name decides read-only on its own, even when it sets no
				// display name and even when the wrapped property is writable.
				if (myPropAttribs != null)  // Sind Attribute für diese Property in der PropertyAttributes Klasse vorhanden
				{
					return myPropAttribs.IsReadOnly;
				}
				// With no entry the wrapped descriptor decides.
				return m_PropertyDescriptor.IsReadOnly; 

			}
		}

		public override Type PropertyType
		{
			get { return m_PropertyDescriptor.PropertyType; }
		}

		public override void ResetValue(object theObject)
		{
			m_PropertyDescriptor.ResetValue(theObject);
		}

		public override bool ShouldSerializeValue(object theObject)
		{
			return m_PropertyDescriptor.ShouldSerializeValue(theObject);
		}

		/// <summary>
		/// Writes go straight to the wrapped descriptor; the read-only override here only controls
		/// what the grid offers.
		/// </summary>
		public override void SetValue(object theObject, object theObjectValue)
		{
			m_PropertyDescriptor.SetValue(theObject, theObjectValue);
		}

	}
}
