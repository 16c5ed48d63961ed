using System.Collections.Generic;
using System.Text;
using GALDELIO.Core.IContracts;

namespace GALDELIO.Core.UI.Common
{
	/// <summary>
	/// Controller to manage access rights for users.
	/// </summary>
	public class AccessController
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="AccessController" /> class.
		/// </summary>
		/// <param name="thePrefCtrl">The <see cref="PreferencesController"/></param>
		public AccessController (PreferencesController thePrefCtrl)
		{
			myPrefCtrl = thePrefCtrl;
		}

		#region Attributes

		private PreferencesController myPrefCtrl;

		#endregion

		#region Methods

		#region Public

		/// <summary>
		/// Determines whether the specified view is valid.
		/// </summary>
		/// <param name="theViewType">Type of the view.</param>
		/// <returns><c>true</c> if this instance is view valid the specified view type; otherwise, <c>false</c>.</returns>
		public virtual bool IsViewValid (ViewType theViewType)
		{
			// Without a current access level under parameter 1, every view is denied.
			return myPrefCtrl.IsValueFound (
				null,
				1)
				&& IsViewValid (
				theViewType,
				myPrefCtrl.GetStringValue
				(
					null,
					1));
		}

		/// <summary>
		/// Determines whether the specified view is valid.
		/// </summary>
		/// <param name="theViewType">Type of the view.</param>
		/// <param name="theUserLevel">The user level.</param>
		/// <returns><c>true</c> if this instance is view valid the specified view type; otherwise, <c>false</c>.</returns>
		public virtual bool IsViewValid (ViewType theViewType, string theUserLevel)
		{
			// Views are stored by the numeric value of the enum, so renumbering ViewType members
			// changes which stored entries they match.
			return isParameterFound (((int)theViewType).ToString (), theUserLevel, 22);
		}

		/// <summary>
		/// Determines whether the specified operation is valid.
		/// </summary>
		/// <param name="theOperationID">ID of the operation.</param>
		/// <returns><c>true</c> if this instance is operation valid the specified operation; otherwise, <c>false</c>.</returns>
		public virtual bool IsOperationValid (int theOperationID)
		{
			// Without a current access level under parameter 1, every operation is denied.
			return myPrefCtrl.IsValueFound (
				null,
				1)
				&& IsOperationValid (
				theOperationID,
				myPrefCtrl.GetStringValue (
					null,
					1));
		}

		/// <summary>
		/// Determines whether the specified operaion is valid.
		/// </summary>
		/// <param name="theOperationID">ID of the operation.</param>
		/// <param name="theUserLevel">The user level.</param>
		/// <returns><c>true</c> if this instance is operation valid the specified view type; otherwise, <c>false</c>.</returns>
		public virtual bool IsOperationValid (int theOperationID, string theUserLevel)
		{
			// Operation IDs are compared as their decimal text against the list under parameter
			// 23.
			return isParameterFound (theOperationID.ToString (), theUserLevel, 23);
		}

		/// <summary>
		/// Sets the specified view valid.
		/// </summary>
		/// <param name="theViewType">Type of the view.</param>
		/// <param name="theIsValid">If set to <c>true</c> [the is valid].</param>
		/// <param name="theUserLevel">The user level.</param>
		public virtual void SetViewValid (ViewType theViewType, bool theIsValid, string theUserLevel)
		{
			addOrRemoveValue (theIsValid, ((int)theViewType).ToString (), theUserLevel,
				22);
		}

		/// <summary>
		/// Sets the specified view valid.
		/// </summary>
		/// <param name="theViewType">Type of the view.</param>
		/// <param name="theIsValid">If set to <c>true</c> [the is valid].</param>
		public virtual void SetViewValid (ViewType theViewType, bool theIsValid)
		{
			// When no current access level is stored, the call does nothing and reports nothing.
			if (myPrefCtrl.IsValueFound (
				null,
				1))
			{
				SetViewValid (
					theViewType,
					theIsValid,
					myPrefCtrl.GetStringValue
					(
						null,
						1));
			}
		}

		/// <summary>
		/// Sets the specified operation valid.
		/// </summary>
		/// <param name="theOperationId">The operation id.</param>
		/// <param name="theIsValid">If set to <c>true</c> [the is valid].</param>
		/// <param name="theUserLevel">The user level.</param>
		public virtual void SetOperationValid (int theOperationId, bool theIsValid, string theUserLevel)
		{
			addOrRemoveValue (theIsValid, theOperationId.ToString (), theUserLevel,
				23);
		}

		/// <summary>
		/// Sets the specified operation valid.
		/// </summary>
		/// <param name="theOperationId">The operation id.</param>
		/// <param name="theIsValid">If set to <c>true</c> [the is valid].</param>
		public virtual void SetOperationValid (int theOperationId, bool theIsValid)
		{
			// When no current access level is stored, the call does nothing and reports nothing.
			if (myPrefCtrl.IsValueFound (
				null,
				1))
			{
				SetOperationValid (
					theOperationId,
					theIsValid,
					myPrefCtrl.GetStringValue (
						null,
						1));
			}
		}

		#endregion

		#region Private

		/// <summary>
		/// Determines whether [is parameter found] [the specified the value].
		/// </summary>
		/// <param name="theValue">The value.</param>
		/// <param name="theUserLevel">The user level.</param>
		/// <param name="theViewsOrOperationsParameterId">The views or operations parameter id.</param>
		/// <returns><c>true</c> if [is parameter found] [the specified the value]; otherwise, <c>false</c>.</returns>
		private bool isParameterFound (string theValue, string theUserLevel, int theViewsOrOperationsParameterId)
		{
			string aSplitString;
			List<string> aSplitValuesList;

			// A level with no stored list for this parameter is denied rather than treated as
			// unrestricted.
			if (myPrefCtrl.IsValueFound (theUserLevel, theViewsOrOperationsParameterId))
			{
				aSplitString = myPrefCtrl.GetStringValue (theUserLevel, theViewsOrOperationsParameterId);
				// An empty stored list grants nothing.
				if (!string.IsNullOrEmpty (aSplitString))
				{
					// Matches whole entries only, so "1" is not found in "12:31".
					aSplitValuesList = new List<string> (aSplitString.Split (new [] { ':' }));
					return aSplitValuesList.Contains (theValue);
				}
				else
				{
					return false;
				}
			}

			return false;
		}

		/// <summary>
		/// Adds theValue to, or removes it from, the ':'-separated list stored under theUserLevel
		/// and the given parameter ID (22 for views, 23 for operations). The order of existing
		/// entries is kept and new entries go at the end.
		/// </summary>
		private void addOrRemoveValue (bool theIsAddParameter, string theValue, string theUserLevel,
			int theViewsOrOperationsParameterId)
		{
			string aCurrentValue;
			List<string> aCurrentValueSplitted;
			bool aIsValueContained;
			StringBuilder aNewValueStrBuilder;
			int i, aValuesCount;

			aCurrentValue = string.Empty;
			if (myPrefCtrl.IsValueFound (theUserLevel, theViewsOrOperationsParameterId))
			{
				aCurrentValue = myPrefCtrl.GetStringValue (theUserLevel, theViewsOrOperationsParameterId);
			}

			// An unset or empty stored value splits into one empty entry, so adding to it stores
			// ":" plus the ID. A lookup of the empty string would then match that entry, which ID
			// strings never equal.
			aCurrentValueSplitted = new List<string> (aCurrentValue.Split (new [] { ':' }));
			aIsValueContained = aCurrentValueSplitted.Contains (theValue);

			if (theIsAddParameter)
			{
				if (aIsValueContained == false)
				{
					aCurrentValueSplitted.Add (theValue);
				}
			}
			else
			{
				if (aIsValueContained)
				{
					// Remove drops only the first match. Adding never creates a duplicate, but one
					// already stored would stay and keep the ID valid.
					aCurrentValueSplitted.Remove (theValue);
				}
			}

			aNewValueStrBuilder = new StringBuilder ();
			aValuesCount = aCurrentValueSplitted.Count;
			// Rejoins with ':' and no trailing separator, e.g. entries "3", "7", "12" become
			// "3:7:12". The list is written back even when nothing changed.
			for (i = 0; i < aValuesCount; i++)
			{
				aNewValueStrBuilder.Append (aCurrentValueSplitted[i]);
				if (i < aValuesCount - 1)
				{
					aNewValueStrBuilder.Append (':');
				}
			}

			myPrefCtrl.SetValue (theUserLevel, theViewsOrOperationsParameterId, aNewValueStrBuilder.ToString ());
		}

		#endregion

		#endregion

		/// <summary>Raised when the access rights in force change (a virtual access controller is installed or removed).</summary>
		public event System.EventHandler AccessChanged;

		public void NotifyAccessChangedEvent ()
		{
			AccessChanged?.Invoke (this, System.EventArgs.Empty);
		}
	}
}
