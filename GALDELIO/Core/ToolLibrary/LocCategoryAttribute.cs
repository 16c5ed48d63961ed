#region Using Directives

using System;
using System.ComponentModel;
using System.Resources;
using System.Runtime.CompilerServices;

using System.Reflection;

#endregion
namespace GALDELIO.Core.ToolLibrary
{
	/// <summary>
	/// Category attribute to return localized strings.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class LocCategoryAttribute : CategoryAttribute
	{
		public LocCategoryAttribute(string theKey) : base(theKey) { }

		/// <summary>
		/// Searches the localized category text, from the current culture up to its parents.
		/// </summary>
		/// <param name="strKey">Resource key.</param>
		/// <returns>The localized text, or null if none was found.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override string GetLocalizedString(string strKey)
		{
			ResourceManager resourceManager = new ResourceManager(MyResource.resource, GetType().Assembly);
			string result = null;
			System.Globalization.CultureInfo cultureInfo = System.Globalization.CultureInfo.CurrentCulture;
			while (result == null && (object)cultureInfo != System.Globalization.CultureInfo.InvariantCulture)
			{
				result = (string)resourceManager.GetObject(strKey, cultureInfo);
				cultureInfo = cultureInfo.Parent;
			}
			return result;
		}
	}
}
