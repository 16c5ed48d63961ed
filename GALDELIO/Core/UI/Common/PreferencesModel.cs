/*
 * Keeps preferences in memory as a three-level tree: a named settings entry, its named sections,
 * and key-value pairs whose values are stored as plain objects. A settings entry must be made with
 * CreateSettings before any value can be written, because SetVal adds missing sections and keys
 * but reports settings_dont_exist for an unknown settings name. Each typed getter reads through
 * GetVal and unboxes or casts the stored object, turning a type mismatch into wrong_type. Each
 * typed setter passes its value to SetVal as it is, except string lists, which are joined into one
 * backslash-divided string. The legacy accessors wrap these calls and turn a failed lookup into
 * the NothingFound constants, and RollBackModified copies another model's entries into this one
 * through the same public calls.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Runtime.CompilerServices;

using GALDELIO.Core.IContracts;
using System.Data;
using System.Windows.Forms;
using System.Xml;

namespace GALDELIO.Core.UI.Common {
	/// <summary>
	/// Implements the <see cref="IPreferencesModelBase"/>-Interface.
	/// </summary>
	public class PreferencesModel : IPreferencesModelBase, IDisposable {
		#region Sub Classes
		/// <summary>
		/// Hold detail for one settings.
		/// </summary>
		internal class SettingsData {

			/// <summary>
			/// CreateSettings replaces this with its own copy of the caller's list, and
			/// GetSettingsUsers hands out a copy, so callers of those two methods never share this
			/// list.
			/// </summary>
			private List<string> myUsers;
			private SettingsSerializerOptions myOptions;
			/// <summary>
			/// Held as object but only ever assigned through the String-typed Version setter or the
			/// empty-string initializer, so the cast in the getter holds.
			/// </summary>
			private object myVersion;
			/// <summary>
			/// Section name to a dictionary of key to stored value; a section is created by SetVal
			/// the first time a key is written to it.
			/// </summary>
			private Dictionary<string, Dictionary<string, object>> mySsections;
			/// <summary>
			/// Initializes a new instance of the <see cref="T:SettingsData"/> class.
			/// </summary>
			public SettingsData() {
				myUsers = new List<string>();
				// Starts as an empty string, so a new entry reports an empty version rather than
				// null.
				myVersion = String.Empty;
				mySsections = new Dictionary<string, Dictionary<string, object>>();
			}

			/// <summary>
			/// Gets or sets the users.
			/// </summary>
			/// <value>The users.</value>
			public List<string> Users {
				get { return myUsers; }
				set { myUsers = value; }
			}

			/// <summary>
			/// Gets or sets the serializer options.
			/// </summary>
			/// <value>The options.</value>
			public SettingsSerializerOptions Options {
				get { return myOptions; }
				set { myOptions = value; }
			}

			/// <summary>
			/// Gets or sets the version.
			/// </summary>
			/// <value>The version.</value>
			public String Version {
				get {return (String)myVersion;}
				set {myVersion = value;}
			}

			/// <summary>
			/// Gets or sets the sections.
			/// </summary>
			/// <value>The sections.</value>
			public Dictionary<string, Dictionary<string, object>> Sections {
				get { return mySsections; }
				set { mySsections = value; }
			}
		}
		#endregion Sub Classes

		#region Fields
		/// <summary>
		/// Static, so it is one lock for every PreferencesModel instance: GetVal and SetVal on any
		/// two models exclude each other, not just on the same model.
		/// </summary>
		private static object myLockObj = new Object();

		/// <summary>
		/// Root of the tree, mapping a settings name to its SettingsData; a null name throws
		/// ArgumentNullException in every dictionary lookup on it.
		/// </summary>
		private Dictionary<string, SettingsData> myData;
		private XmlNode myMenuNode;

		/// <summary>
		/// Interger not found.
		/// </summary>
		public const int NothingFoundInt = Int32.MinValue;
		/// <summary>
		/// Double not found.
		/// </summary>
		public const double NothingFoundDouble = Double.NaN;
		/// <summary>
		/// String not found.
		/// </summary>
		public static String NothingFoundString = String.Empty;
		/// <summary>
		/// Color not found.
		/// </summary>
		public Color NothingFoundColor = Color.Empty;

		private String myErrorMessage;
		private bool myIsDisposed;
		/// <summary>
		/// Assigned once in the constructor and shared by SetStringList, which writes it, and
		/// GetStringList, which splits on it.
		/// </summary>
		private readonly String DividerForStringList;
		#endregion Fields

		#region Properties
		/// <summary>
		/// Gets or sets the menu node.
		/// </summary>
		/// <value>The menu node.</value>
		public XmlNode MenuNode {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return myMenuNode; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { myMenuNode = value; }
		}

		public String ErrorMessage {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return myErrorMessage; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { myErrorMessage = value; }
		}
		#endregion Properties

		#region Interface IPreferencesModelBase
		#region Methods
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SettingsResult CreateSettings(String theSettingsName,
																				 String theVersion,
																				 SettingsSerializerOptions theOptions,
																				 List<String> theUsers) {
			SettingsData settingsData = null;

			// Calling this again for an existing name keeps all its sections and values and only
			// replaces users, options and version; for example, a second call with version "2"
			// changes the version but every stored key survives.
			if (SettingsExist(theSettingsName)) {
				settingsData = myData[theSettingsName];

			} else  {
				settingsData = new SettingsData();
				myData.Add(theSettingsName, settingsData);
			}

			// A fresh list filled by InsertRange copies the caller's users, so later changes to
			// theUsers don't reach the stored entry; a null theUsers throws ArgumentNullException
			// here.
			settingsData.Users = new List<String>();
			settingsData.Users.InsertRange(0, theUsers);

			settingsData.Options = theOptions;

			settingsData.Version = theVersion;

			return SettingsResult.ok;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SettingsResult RemoveSettings(String theSettingsName) {
			// Removing a settings entry drops all of its sections and keys with it.
			if (SettingsExist(theSettingsName)) {
				myData.Remove(theSettingsName);

				return SettingsResult.ok;

			} else {
				return SettingsResult.settings_dont_exist;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SettingsResult RemoveSection(String theSettingsName, String theSectionName) {
			// SectionExists is also false when the settings name is unknown, so a missing settings
			// entry is reported here as section_doesnt_exist.
			if (SectionExists(theSettingsName, theSectionName)) {
				myData[theSettingsName].Sections.Remove(theSectionName);

				return SettingsResult.ok;

			} else {
				return SettingsResult.section_doesnt_exist;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SettingsResult RemoveKey(String theSettingsName, String theSectionName, String theKey) {
			// KeyExists is false for a missing settings entry or section as well, so all three
			// cases report key_doesnt_exist.
			if (KeyExists(theSettingsName, theSectionName, theKey)) {
				myData[theSettingsName].Sections[theSectionName].Remove(theKey);

				return SettingsResult.ok;

			} else {
				return SettingsResult.key_doesnt_exist;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RemoveParameter(String theGroupName, String theParameterName) {
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Boolean SettingsExist(String theSettingsName) {
			return myData.ContainsKey(theSettingsName);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Boolean SectionExists(String theSettingsName, String theSectionName) {
			// The && stops before the indexer when the settings name is absent, which keeps
			// myData[...] from throwing KeyNotFoundException.
			return
						SettingsExist(theSettingsName) &&
						myData[theSettingsName].Sections.ContainsKey(theSectionName);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Boolean KeyExists(String theSettingsName, String theSectionName, String theKey) {
			if(SectionExists(theSettingsName, theSectionName)) {
				return myData[theSettingsName].Sections[theSectionName].ContainsKey(theKey);
			}
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SettingsResult GetVal(String theSettingsName, String theSectionName, String theKey, out object theObj) {
			SettingsResult retResult = SettingsResult.ok;
			lock (myLockObj) {
				// Cleared before any check so every failure path leaves theObj null.
				theObj = null;

				// Levels are checked from the outside in and the first missing one is reported;
				// for example, an existing settings entry with no such section gives
				// section_doesnt_exist whatever the key is.
				if (myData.ContainsKey(theSettingsName)) {
					if (myData[theSettingsName].Sections.ContainsKey(theSectionName)) {
						if (myData[theSettingsName].Sections[theSectionName].ContainsKey(theKey)) {
							theObj = myData[theSettingsName].Sections[theSectionName][theKey];
						} else {
							retResult = SettingsResult.key_doesnt_exist;
						}
					} else {
						retResult = SettingsResult.section_doesnt_exist;
					}
				} else {
					retResult = SettingsResult.settings_dont_exist;
				}
				return retResult;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SettingsResult GetBool(String theSettingsName, String theSection, String theKey, out Boolean theBool) {
			Object storedValue = null;
			SettingsResult settingsResult;

			settingsResult = GetVal(theSettingsName, theSection, theKey, out storedValue);

			// Set before the result is examined so any failure leaves the out value at false.
			theBool = false;

			if (settingsResult == SettingsResult.ok) {
				try {
					// Unboxing needs the exact stored type: a key written with SetInt(1) read here
					// gives wrong_type, not true.
					theBool = (Boolean)storedValue;						//The conversion!
				} catch (InvalidCastException) {
					return SettingsResult.wrong_type;
				}
			}
			return settingsResult;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SettingsResult GetInt(String theSettingsName, String theSection, String theKey, out int theInt) {
			Object storedValue = null;
			SettingsResult settingsResult;

			settingsResult = GetVal(theSettingsName, theSection, theKey, out storedValue);

			theInt = 0;

			if (settingsResult == SettingsResult.ok) {
				try {
					// No numeric conversion happens: a value stored by SetFloat, SetDouble or as
					// an Int16 through SetObject fails the unbox and yields wrong_type.
					theInt = (Int32)storedValue; //The conversion!
				} catch (InvalidCastException) {
					return SettingsResult.wrong_type;
				}
			}
			return settingsResult;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SettingsResult GetFloat(String theSettingsName, String theSection, String theKey, out Single theFloat) {
			Object storedValue = null;
			SettingsResult settingsResult;

			settingsResult = GetVal(theSettingsName, theSection, theKey, out storedValue);

			theFloat = 0.0f;

			if (settingsResult == SettingsResult.ok) {
				try {
					// A value written by SetDouble is a boxed Double, so reading it here gives
					// wrong_type rather than a narrowed float.
					theFloat = (Single)storedValue; //The conversion!
				} catch (InvalidCastException) {
					return SettingsResult.wrong_type;
				}
			}
			return settingsResult;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SettingsResult GetDouble(String theSettingsName, String theSection, String theKey, out Double theDouble) {
			Object storedValue = null;
			SettingsResult settingsResult;

			settingsResult = GetVal(theSettingsName, theSection, theKey, out storedValue);

			theDouble = 0.0d;

			if (settingsResult == SettingsResult.ok) {
				try {
					// SetInt(5) stores a boxed Int32, and unboxing that as Double throws, so this
					// returns wrong_type instead of 5.0.
					theDouble = (Double)storedValue; //The conversion!
				} catch (InvalidCastException) {
					return SettingsResult.wrong_type;
				}
			}
			return settingsResult;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SettingsResult GetString(String theSettingsName, String theSection, String theKey, out String theString) {
			Object storedValue = null;
			SettingsResult settingsResult;

			settingsResult = GetVal(theSettingsName, theSection, theKey, out storedValue);

			theString = null;

			if (settingsResult == SettingsResult.ok) {
				try {
					// A reference cast: a stored null passes and comes back as null with ok, while
					// a boxed number gives wrong_type.
					theString = (String)storedValue; //The conversion!
				} catch (InvalidCastException) {
					return SettingsResult.wrong_type;
				}
			}
			return settingsResult;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SettingsResult GetStringList(String theSettingsName, String theSection, String theKey, out List<String> theList) {
			Object storedValue = null;
			SettingsResult settingsResult;

			settingsResult = GetVal(theSettingsName, theSection, theKey, out storedValue);

			theList = null;

			if (settingsResult == SettingsResult.ok) {
				try {
					// Only a list stored through SetObject or SetVal lands here, and it is
					// returned as the same instance, so changes the caller makes to it change the
					// stored value.
					if (storedValue is List<String>) {
						theList = (List<String>)storedValue; //The conversion!

					} else if (storedValue is String) {
						// Splits on the single backslash, so "a\b" gives ["a", "b"]. With
						// StringSplitOptions.None, empty pieces are kept.
						// One trailing divider, as SetStringList writes it, is dropped first, and an
						// empty string gives an empty list.
						String text = (String)storedValue;
						// Worked through with SetStringList: ["a","b"] is stored as "a\b\",
						// trimmed to "a\b" and split back to ["a","b"]; a single empty item [""]
						// is stored as "\" and reads back as an empty list, and an item "x\y"
						// reads back as two items.
						if (text.EndsWith(DividerForStringList, StringComparison.Ordinal)) {
							text = text.Substring(0, text.Length - DividerForStringList.Length);
						}
						String[] strings = text.Length == 0 ? new String[0] : text.Split(new String[] { DividerForStringList }, StringSplitOptions.None);

						theList = new List<String>(strings);
					}
				} catch (InvalidCastException) {
					return SettingsResult.wrong_type;
				}
			}
			return settingsResult;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SettingsResult GetColor(String theSettingsName, String theSection, String theKey, out Color theColor) {
			Object storedValue = null;
			SettingsResult settingsResult;

			settingsResult = GetVal(theSettingsName, theSection, theKey, out storedValue);

			theColor = Color.Empty;

			if (settingsResult == SettingsResult.ok) {
				try {
					// Color is a struct, so this is an exact unbox; Color.Empty stays in theColor
					// on every failure.
					theColor = (Color)storedValue; //The conversion!
				} catch (InvalidCastException) {
					return SettingsResult.wrong_type;
				}
			}
			return settingsResult;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SettingsResult GetDataTable(String theSettingsName, String theSection,
		                                   String theKey, out DataTable theDataTable) {
			Object storedValue = null;
			SettingsResult settingsResult;

			settingsResult = GetVal(theSettingsName, theSection, theKey, out storedValue);

			theDataTable = null;

			if (settingsResult == SettingsResult.ok) {
				try {
					// Returns the stored DataTable instance itself, not a copy; a stored null
					// comes back as null with ok.
					theDataTable = (DataTable)storedValue;		//The conversion!

				} catch (InvalidCastException) {
					return SettingsResult.wrong_type;
				}
			}
			return settingsResult;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SettingsResult GetObject(String theSettingsName, String theSection, String theKey, out Object theObject) {
			// No type check is made, so this returns whatever object is stored and fails only for
			// missing settings, section or key.
			SettingsResult settingsResult = GetVal(theSettingsName, theSection, theKey, out theObject);

			return settingsResult;
		}

		//-------------------------------------------------------------------
		// legacy
		//-------------------------------------------------------------------
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Int32 GetIntegerValue(String theGroupName, String theParameterName) {
			// The two-argument form takes no settings name and returns NothingFoundInt for any
			// arguments.
			return NothingFoundInt;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Int32 GetIntegerValue(String theSetting, String theGroupName, String theParameterName) {
			Int32 ret;
			// Any failure, including wrong_type, gives Int32.MinValue, so a stored Int32.MinValue
			// cannot be told apart from a missing key.
			if (GetInt(theSetting, theGroupName, theParameterName, out ret) == SettingsResult.ok) {
				return ret;
			}
			return NothingFoundInt;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Double GetDoubleValue(String theGroupName, String theParameterName) {
			return NothingFoundDouble;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Double GetDoubleValue(String theSetting, String theGroupName, String theParameterName) {
			Double ret;
			if (GetDouble(theSetting, theGroupName, theParameterName, out ret) == SettingsResult.ok) {
				return ret;
			}
			// The not-found value is NaN, and NaN == NaN is false, so callers must test the result
			// with Double.IsNaN.
			return NothingFoundDouble;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public String GetStringValue(String theGroupName, String theParameterName) {
			return NothingFoundString;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public String GetStringValue(String theSettings, String theGroupName, String theParameterName) {
			String ret;
			if (GetString(theSettings, theGroupName, theParameterName, out ret) == SettingsResult.ok) {
				return ret;
			}
			// NothingFoundString is an empty string, so a stored "" looks like a missing key; a
			// stored null is returned as null because GetString succeeds.
			return NothingFoundString;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Color GetColorValue(String theGroupName, String theParameterName) {
			return NothingFoundColor;
		}

				/// <note revision="2.20.1.0">
				///  Changed type of theSettings to String because GetColor need String as type.
				/// </note>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Color GetColorValue(String theSettings, String theGroupName, String theParameterName) {
			Color ret;
			// Returns the instance field NothingFoundColor, which starts as Color.Empty, on any
			// failure.
			if (GetColor(theSettings, theGroupName, theParameterName, out ret) == SettingsResult.ok) {
				return ret;
			}
			return NothingFoundColor;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SettingsResult SetVal(String theSettingsName, String theSection, String theKey, object theObj) {
			lock (myLockObj) {
				// Only the settings entry must already exist; for example, SetVal("app", "window",
				// "width", 800) after CreateSettings("app", ...) creates the "window" section and
				// then the key.
				if (myData.ContainsKey(theSettingsName)) {
					if (myData[theSettingsName].Sections.ContainsKey(theSection)) {
						if (myData[theSettingsName].Sections[theSection].ContainsKey(theKey)) {
							// Overwriting accepts any type, so a key that held an Int32 can become
							// a String, after which GetInt reports wrong_type.
							myData[theSettingsName].Sections[theSection][theKey] = theObj;
						} else {
							myData[theSettingsName].Sections[theSection].Add(theKey, theObj);
						}
					} else {
						// The new inner dictionary is added first so the following indexer finds
						// it.
						myData[theSettingsName].Sections.Add(theSection, new Dictionary<string, object>());
						myData[theSettingsName].Sections[theSection].Add(theKey, theObj);
					}
				} else {
					return SettingsResult.settings_dont_exist;
				}
			}
			return SettingsResult.ok;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SettingsResult SetBool(String theSettingsName, String theSection, String theKey, Boolean theBool) {
			// The value is boxed as Boolean, which is exactly the type GetBool unboxes.
			return SetVal(theSettingsName, theSection, theKey, theBool);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SettingsResult SetInt(String theSettingsName, String theSection, String theKey, Int32 theInt) {
			return SetVal(theSettingsName, theSection, theKey, theInt);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SettingsResult SetFloat(String theSettingsName, String theSection, String theKey,	Single theFloat) {
			return SetVal(theSettingsName, theSection, theKey, theFloat);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SettingsResult SetDouble(String theSettingsName, String theSection, String theKey, Double theDouble) {
			return SetVal(theSettingsName, theSection, theKey, theDouble);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SettingsResult SetString(String theSettingsName, String theSection, String theKey, String theString) {
			return SetVal(theSettingsName, theSection, theKey, theString);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SettingsResult SetStringList(String theSettingsName, String theSection, String theKey, List<String> theList) {
			// Each item is followed by the divider, so ["a","b"] becomes "a\b\"; a null list
			// stores "", which makes the key exist and read back as an empty list rather than
			// null.
			StringBuilder stringBuilder = new StringBuilder();

			if (theList != null) {
				foreach (String str in theList) {
					stringBuilder.Append(str);
					stringBuilder.Append(DividerForStringList);
				}
			}

			// Stored as a String, so GetStringList always takes its string branch for values
			// written here.
			return SetVal(theSettingsName, theSection, theKey, stringBuilder.ToString());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SettingsResult SetColor(String theSettingsName, String theSection, String theKey, Color theColor) {
			 return SetVal(theSettingsName, theSection, theKey, theColor);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SettingsResult SetDataTable(String theSettingsName, String theSection, String theKey, DataTable theDataTable) {
			return SetVal(theSettingsName, theSection, theKey, theDataTable);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SettingsResult SetObject(String theSettingsName, String theSection, String theKey, object theObject) {
			return SetVal(theSettingsName, theSection, theKey, theObject);
		}

		//-------------------------------------------------------------------
		// legacy
		//-------------------------------------------------------------------
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetValue(Int32 theValue, String theGroupName, String theParameterName) {
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetValue(Int32 theValue, String theSettings, String theGroupName, String theParameterName) {
			// The SettingsResult is discarded, so an unknown settings name leaves nothing stored
			// and gives the caller no sign of it.
			SetVal(theSettings, theGroupName, theParameterName, theValue);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetValue(Double theValue, String theGroupName, String theParameterName) {
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetValue(Double theValue, String theSettings, String theGroupName, String theParameterName) {
			// As with the Int32 overload, the value is boxed as Double and a failing SetVal goes
			// unreported.
			SetVal(theSettings, theGroupName, theParameterName, theValue);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetValue(String theValue, String theGroupName, String theParameterName) {
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetValue(String theValue, String theSettings, String theGroupName, String theParameterName) {
			// A null value is skipped entirely, so any value already under that key is kept.
			if (theValue != null) {
				SetVal(theSettings, theGroupName, theParameterName, theValue);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetValue(Color theValue, String theGroupName, String theParameterName) {
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetValue(Color theValue, String theSettings, String theGroupName, String theParameterName) {
			// Boxed as Color, matching the unbox in GetColor and GetColorValue.
			SetVal(theSettings, theGroupName, theParameterName, theValue);
		}
		#endregion Methods

		#region Get And Set

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SettingsResult GetSettingsCount(out int theCount) {
			// Counts settings entries only and cannot fail.
			theCount = myData.Count;
			return SettingsResult.ok;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SettingsResult GetSectionCount(String theSettingsName, out int theCount) {
			if (SettingsExist(theSettingsName)) {
				// Counts the sections of one entry; an unknown name gives a count of 0 with
				// settings_dont_exist.
				theCount = myData[theSettingsName].Sections.Count;

				return SettingsResult.ok;

			} else {
				theCount = 0;

				return SettingsResult.settings_dont_exist;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SettingsResult GetKeyCount(String theSettingsName, String theSectionsName, out int theCount) {
			// Both an unknown settings name and an unknown section give a count of 0 and
			// section_doesnt_exist.
			if (SectionExists(theSettingsName, theSectionsName)) {
				theCount = myData[theSettingsName].Sections[theSectionsName].Count;

				return SettingsResult.ok;

			} else {
				theCount = 0;

				return SettingsResult.section_doesnt_exist;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SettingsResult GetSettingsNames(out List<String> theNames) {
			// A new list of the names at call time, so adding or removing settings afterwards
			// doesn't change it.
			theNames = new List<string>();
			foreach (String key in myData.Keys) {
				theNames.Add(key);
			}

			return SettingsResult.ok;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SettingsResult GetSettingsOptions(String theSettingsName, out SettingsSerializerOptions theOptions) {
			SettingsData settingsData;

			settingsData = null;

			if (SettingsExist(theSettingsName)) {
				settingsData = myData[theSettingsName];

				theOptions = settingsData.Options;

			} else {
				// Cast from 0 because the enum type needs some value for the out parameter when
				// the entry is missing.
				theOptions = (SettingsSerializerOptions)0;

				return SettingsResult.settings_dont_exist;
			}

			return SettingsResult.ok;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SettingsResult GetSettingsUsers(String theSettingsName, out List<String> theUsers) {
			SettingsData settingsData;

			settingsData = null;

			// Created before the check, so a missing entry still yields an empty list rather than
			// null; on success it is a copy of the stored users.
			theUsers = new List<String>();

			if (SettingsExist(theSettingsName)) {
				settingsData = myData[theSettingsName];

				theUsers.InsertRange(0, settingsData.Users);

			} else {
				return SettingsResult.settings_dont_exist;
			}

			return SettingsResult.ok;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SettingsResult GetSettingsVersion(String theSettingsName, out String theVersion) {
			SettingsData settingsData;

			settingsData = null;

			if (SettingsExist(theSettingsName)) {
				settingsData = myData[theSettingsName];

				theVersion = settingsData.Version;

			} else {
				// Returns an empty version, the same value a new SettingsData starts with, for a
				// missing entry.
				theVersion = String.Empty;

				return SettingsResult.settings_dont_exist;
			}

			return SettingsResult.ok;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SettingsResult GetSectionNames(String theSettingsName, out List<String> theNames) {
			SettingsData settingsData;

			settingsData = null;

			// Always non-null, empty when the settings name is unknown.
			theNames = new List<String>();

			if (SettingsExist(theSettingsName)) {
				settingsData = myData[theSettingsName];

				foreach(String key in settingsData.Sections.Keys) {
					theNames.Add(key);
				}

			} else {
				return SettingsResult.settings_dont_exist;
			}

			return SettingsResult.ok;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SettingsResult GetKeys(String theSettingsName, String theSectionsName, out List<String> theKeys) {
			theKeys = new List<String>();

			if (SectionExists(theSettingsName, theSectionsName)) {
				// The keys are copied into a new list in the dictionary's enumeration order.
				theKeys.InsertRange(0, myData[theSettingsName].Sections[theSectionsName].Keys);

			} else {
				return SettingsResult.section_doesnt_exist;
			}

			return SettingsResult.ok;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SettingsResult GetKeyValuePairs(String theSettingsName, String theSectionsName, out List<KeyValuePair<String, Object>> theKeyValuePairs) {
			Dictionary<String, Object> settingsSectionParameters;

			theKeyValuePairs = new List<KeyValuePair<String, Object>>();

			if (SectionExists(theSettingsName, theSectionsName)) {
				settingsSectionParameters = myData[theSettingsName].Sections[theSectionsName];

				// The pairs are copied into a new list, but each value is the same object as the
				// stored one, so a stored DataTable or list is shared with the caller.
				foreach (KeyValuePair<String, Object> keyValuePair in settingsSectionParameters) {
					theKeyValuePairs.Add(new KeyValuePair<String,Object>(keyValuePair.Key, keyValuePair.Value));
				}
			} else {
				return SettingsResult.section_doesnt_exist;
			}

			return SettingsResult.ok;
		}
		#endregion Get And Set
		#endregion Interface IPreferencesModelBase
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public PreferencesModel() {
			myData = new Dictionary<string, SettingsData>();

			// A C# escape for one backslash character, so the divider is one character long.
			DividerForStringList = "\\";
		}

		/// <summary>
		/// Clears the object with values of the other object.
		/// </summary>
		/// <param name="theOtherPreferencesModel">The other preferences model.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RollBackModified(PreferencesModel theOtherPreferencesModel) {
			// Merges rather than clears: settings missing here are created with the other model's
			// users, options and version; existing ones keep their own metadata; each key of the
			// other model overwrites the same key here, and entries found only here are kept.
			if (null != theOtherPreferencesModel) {
				List<String> theNames;

				theOtherPreferencesModel.GetSettingsNames(out theNames);

				foreach (String theName in theNames) {
					if (!SettingsExist(theName)) {
						SettingsSerializerOptions theOptions;
						List<String> theUsers;
						String theVersion;

						theOtherPreferencesModel.GetSettingsOptions(theName, out theOptions);
						theOtherPreferencesModel.GetSettingsUsers(theName, out theUsers);
						theOtherPreferencesModel.GetSettingsVersion(theName, out theVersion);

						// The settings entry is created first because SetVal below refuses unknown
						// settings names.
						CreateSettings(theName, theVersion, theOptions, theUsers);
					}

					List<String> theSectionNames;
					theOtherPreferencesModel.GetSectionNames(theName, out theSectionNames);

					foreach (String theSectionName in theSectionNames) {
						List<KeyValuePair<String, Object>> theKeyValues;

						theOtherPreferencesModel.GetKeyValuePairs(theName, theSectionName,out theKeyValues);

						foreach (KeyValuePair<String, Object> pair in theKeyValues) {
							// Values are passed as references, so reference-type values such as
							// DataTables end up shared by both models.
							SetVal(theName, theSectionName, pair.Key, pair.Value);
						}
					}
				}
			}
		}
#region Dispose
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Dispose() {
			dispose(true);

			// Called after dispose so the runtime skips any finalizer for this instance.
			GC.SuppressFinalize(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void dispose(bool disposing) {
			// The flag is set only once; later calls find it already true and do nothing.
			if (!myIsDisposed) {
				myIsDisposed = true;
			}
		}
		#endregion

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool IsValueFound(String theGroupName, String theParameterName) {
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SynchronizeData(bool theIsAsynchron) {
		}
	}
}
