using System;
using System.Collections.Generic;

namespace GALDELIO.Core.Utility
{
    /// <summary>
    /// Defines a interface for string-dependent objects.
    /// </summary>
    /// <remarks>
    /// This interface is mainly used to publish the localization id of some 
    /// objects.
    /// </remarks>
    public interface ILocalizable
    {
        /// <summary>
        /// Localization support for all custom classes.
        /// </summary>
        /// <param name="theContext">
        /// Additional parameter, point out the localizable application context 
        /// of the query.
        /// </param>
        /// <returns>
        /// True, if any object was changed; otherwise false.
        /// </returns>
        /// <remarks>
        /// Only the main dialogs and persistent user objects (commands, tools 
        /// and so on) should use this method. Query all strings of the objects 
        /// used by this object directly by the GuiDomainPlugin and FormFactory 
        /// interfaces.
        /// </remarks>
        bool LocalizeObject(object theContext);
    }

    /// <summary>
    /// Defines a interface of localizable GUI dialogs.
    /// </summary>
    public interface ILocalizableForm
    {
        /// <summary>
        /// This is the parameterless counterpart of ILocalizable.LocalizeObject for dialogs. No
        /// context object is passed, so anything a form needs for localization must come from the
        /// form itself. Unlike ILocalizable, the meaning of the bool result is not documented here,
        /// so callers should not assume it reports a change.
        /// </summary>
        bool LocalizeObject();
    }

    //------------------------------------------------------------------------------------

    /// <summary>
    /// Interface to support indepedently localization for custom controls.
    /// </summary>
    /// <remarks>
    /// <para>
    /// All known keys of strings used by an object will be passed by a dialog to the 
    /// translator object, if for the dialog type was defined a translator object.
    /// </para>
    /// <para>
    /// Object without a context object will be localize itself. Localization dictionaries 
    /// has to attached to the application resources. For all custom controls any code 
    /// is necessary, because all strings will be localized completely independently  
    /// by a common translator object.
    /// </para>
    /// </remarks>
    public interface ILocalizableObject
    {
        /// <summary>
        /// Returns all keys of translations, used by the object.
        /// </summary>
        ///<returns>
        /// List of keys of string they will be translated by the object.
        /// </returns>
        /// <remarks>
        /// <para>
        /// If an object would be localize itself the keys list can be empty or null, 
        /// because there is no special translator object.
        /// </para>
        /// </remarks>
        /// <example>
        /// <code lang="C#">
        /// public IEnumerable&lt;string&gt; LocalizedKeys
        /// {
        ///		get
        ///		{
        ///			// no context object = no localized keys
        ///			return null;
        ///		}
        /// }
        /// </code>
        /// </example>
        /// <example>
        /// <code lang="C#">
        /// public IEnumerable&lt;string&gt; LocalizedKeys
        /// {
        ///		get
        ///		{
        ///			// list of all localized keys
        ///			LinkedList&lt;string&gt; localizer = new LinkedList&lt;string&gt;();
        /// 
        ///			if (m_cbAction.ToolTipText.StartsWith(LocalizationKeys.KEY_TTP))
        ///			{
        ///				localizer.AddFirst(m_cbAction.ToolTipText);
        ///			}
        ///			return localizer;
        ///		}
        /// }
        /// </code>
        /// </example>
        IEnumerable<string> LocalizedKeys
        {
            // Callers must handle both null and an empty sequence, since the remarks allow either
            // for objects that localize themselves. Enumerating a null result with foreach throws
            // a NullReferenceException, so test for null first.
            get;
        }

        ///<summary>
        /// Sets the passed translations dictionary.
        ///</summary>
        /// <param name="theLocalizationMap">
        /// Localization dictionary with id key and the translated string.
        /// </param>
        /// <remarks>
        /// <para>
        /// Only the GUI designer can know, how many strings are used by the object and how 
        /// they has to be displayed in the GUI. Each object can be independent of the global 
        /// localization concept without special load functions.
        /// </para>
        /// <para>
        /// Every control has only to provided dictionaries for all the strings needed 
        /// in the dialog. Here more than one string can be located.
        /// </para>
        /// </remarks>
        /// <example>
        /// <code lang="C#">
        /// public void LocalizeObject(IDictionary&lt;string, string&gt; theLocalizationMap)
        /// {
        ///		try
        ///		{
        ///			// update the list of children in the context object
        ///			object obj = ResourceHandler[this.Tag];
        ///
        ///			if (null != obj)
        ///			{
        ///				BindingListMenustrip items = (BindingListMenustrip)obj;
        ///
        /// 			foreach (MenustripItem item in items)
        /// 			{
        /// 				if (null != item.Text)
        ///					item.Text = LocalizationService.TranslateString(item.Text, theLocalizationMap);
        /// 				if (null != item.ToolTipText)
        ///					item.ToolTipText = LocalizationService.TranslateString(item.ToolTipText, theLocalizationMap);
        /// 
        ///				this.LocalizeMenuItem(item, theLocalizationMap);
        /// 			}
        ///		}
        ///}
        /// </code>
        /// </example>
        void LocalizeObject(IDictionary<string, string> theLocalizationMap);       
        

        /// <summary>
        /// This property is read-only. The interface offers no setter, so whether an object has its
        /// own context is fixed by the implementing class and cannot be switched by a dialog or
        /// translator.
        /// </summary>
        bool HasOwnContext
        {
            get;
        }
    }
}
