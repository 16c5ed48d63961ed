/*
 * Maps user-interface text keys to translations read from per-culture XML files, with all state
 * held in static fields. GetCultureFilesMap scans a directory once and groups file base names by
 * culture native name. InitTranslation then picks a language, and AddTranslation parses that
 * language's files into a map of language, context, key and message. The tr, Translate and format
 * methods look a key up in the current language, falling back from a specific context through type
 * names, base types and parent forms to a shared context, and mark a missing text with a prefix.
 * Translations load only when GetCultureFilesMap has run before InitTranslation; until then
 * lookups find nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using GALDELIO.Core.IContracts;

namespace GALDELIO.Core.Utility {
	public class TranslationController {
		/// <summary>
		/// Turns a language name into one of the registered culture keys. A listed name comes back
		/// unchanged. Any other name falls to the default culture's native name, unless it is a
		/// substring of a listed key; then the last matching key in the sorted list wins. For
		/// example, "Deutsch" gives "Deutsch (Deutschland)" when that key is registered. Null gives
		/// the default name.
		/// </summary>
		[ MethodImplAttribute( MethodImplOptions.NoInlining ) ]
		public static string GetValidLanguage( string theLanguage ) {
			string aValidLanguage = theLanguage;

			if ( GetCultureList().Contains( theLanguage ) ) {
				if ( theLanguage.Equals( SystemCultureNameKey ) ) {
					aValidLanguage = mySystemCultureInfo.NativeName;
				}
			} else {
				aValidLanguage = DefaultCultureInfo.NativeName;
				if ( theLanguage != null ) {
					foreach ( string aCandidate in GetCultureList() ) {
						if ( aCandidate.IndexOf( theLanguage ) >= 0 ) {
							aValidLanguage = aCandidate;
						}
					}
				}
			}
			return aValidLanguage;
		}

		/// <summary>
		/// Culture used when a file names no culture or a requested language is unknown; the static
		/// constructor sets it to en-US.
		/// </summary>
		static CultureInfo myDefaultCultureInfo;
		public static CultureInfo DefaultCultureInfo { [ MethodImplAttribute( MethodImplOptions.NoInlining ) ] get { return myDefaultCultureInfo; } }

		static string myNotFoundKeyPref;
		/// <summary>
		/// An instance property over a static field, so setting it through any instance changes the
		/// marker used by every static lookup and by IsTranslated.
		/// </summary>
		public string NotFoundKeyPref { [ MethodImplAttribute( MethodImplOptions.NoInlining ) ] get { return myNotFoundKeyPref; } [ MethodImplAttribute( MethodImplOptions.NoInlining ) ] set { myNotFoundKeyPref = value; } }

		/// <summary>
		/// The current language's context map, or null when that language has no loaded map.
		/// </summary>
		private static Dictionary<string, Dictionary<string, string>> LanguageDictionary { [ MethodImplAttribute( MethodImplOptions.NoInlining ) ] get { return GetTranslationMap(); } }

		/// <summary>
		/// Filled by GetCultureFilesMap: culture native name to file base names without the ending.
		/// Files of the running culture are listed a second time under SystemCultureNameKey.
		/// </summary>
		static Dictionary<string, ArrayList> myCultureFiles;
		static List<string> myCultureList;
		static string myLocalizationDir;
		static string myLocalizationFimeExt;
		/// <summary>
		/// Loaded translations by language key, then context name, then entry key, to message;
		/// lookups use the key with its ampersands removed.
		/// </summary>
		static Dictionary<string, Dictionary<string, Dictionary<string, string>>> myTranslationsMaps;

		[ MethodImplAttribute( MethodImplOptions.NoInlining ) ]
		public static void InitTranslation( String theLangParam ) {
			// A null argument throws here. An empty or unregistered name switches to the default
			// culture, whose files are loaded as for its own name when there are any.
			if ( theLangParam.Equals( string.Empty ) || !myCultureFiles.ContainsKey( theLangParam ) ) {
				myCurrentLanguage = DefaultCultureInfo.NativeName;
				if ( !myCultureFiles.ContainsKey( myCurrentLanguage ) ) {
					return;
				}
				theLangParam = myCurrentLanguage;
			}
			// The current language must be set first, because AddTranslation writes into the map
			// of myCurrentLanguage.
			myCurrentLanguage = theLangParam;
			// Files are parsed only the first time a language is chosen; choosing it again reuses
			// the cached map.
			if ( !myTranslationsMaps.ContainsKey( myCurrentLanguage ) ) {
				ArrayList aLangFileList = myCultureFiles[ theLangParam ];
				foreach ( string aFileName in aLangFileList ) {
					AddTranslation( aFileName );
				}
			}
		}

		[ MethodImplAttribute( MethodImplOptions.NoInlining ) ]
		public static List<string> GetCultureList() {
			return myCultureList;
		}

		/// <summary>
		/// Returns the registry itself, so changes made by a caller affect later InitTranslation
		/// calls.
		/// </summary>
		[ MethodImplAttribute( MethodImplOptions.NoInlining ) ]
		public static Dictionary<string, ArrayList> GetCultureFiles() {
			return myCultureFiles;
		}

		[ MethodImplAttribute( MethodImplOptions.NoInlining ) ]
		public static string GetCurentLanguage() {
			return myCurrentLanguage;
		}

		/// <summary>
		/// Maps the stored native name back to a culture code such as "de-DE". The system key
		/// resolves through the culture current at call time, which can differ from the one
		/// captured when the type initialized. A name no culture carries gives null.
		/// </summary>
		[ MethodImplAttribute( MethodImplOptions.NoInlining ) ]
		public static string GetCurrentLanguageName() {
			String aCurrentLanguage = GetCurentLanguage();
			if ( aCurrentLanguage == SystemCultureNameKey ) {
				return CultureInfo.CurrentCulture.Name;
			}

			System.Globalization.CultureInfo[] aList = CultureInfo.GetCultures( CultureTypes.AllCultures );
			foreach ( CultureInfo aInfo in aList ) {
				if ( aInfo.NativeName == aCurrentLanguage ) {
					return aInfo.Name;
				}
			}
			return null;
		}

		/// <summary>
		/// Sets the key without loading files; lookups in a language that InitTranslation has not
		/// loaded give back the key unchanged.
		/// </summary>
		[ MethodImplAttribute( MethodImplOptions.NoInlining ) ]
		public static void SetCurentLanguage( string theCurrentLanguage ) {
			myCurrentLanguage = theCurrentLanguage;
		}

		/// <summary>
		/// Returns null rather than an empty map when the current language is not loaded, so
		/// callers must check.
		/// </summary>
		[ MethodImplAttribute( MethodImplOptions.NoInlining ) ]
		private static Dictionary<string, Dictionary<string, string>> GetTranslationMap() {
			if ( myTranslationsMaps.ContainsKey( myCurrentLanguage ) ) {
				return myTranslationsMaps[ myCurrentLanguage ];
			}
			return null;
		}

		/// <summary>
		/// Native name of the culture captured when the type initialized; later changes to
		/// CurrentCulture do not change this key.
		/// </summary>
		public static string SystemCultureNameKey { [ MethodImplAttribute( MethodImplOptions.NoInlining ) ] get { return mySystemCultureInfo.NativeName; } }

		/// <summary>
		/// Builds the culture registry from files with the -uilocal.xml ending. The scan runs only
		/// while the registry is empty, so a second call keeps the first result but still replaces
		/// the directory that AddTranslation reads from. A missing directory leaves the registry
		/// empty and allows a later call to scan.
		/// </summary>
		[ MethodImplAttribute( MethodImplOptions.NoInlining ) ]
		public static void GetCultureFilesMap( String theDirectory ) {
			myLocalizationDir = theDirectory;
			if ( myCultureFiles == null ) {
				myCultureFiles = new Dictionary<string, ArrayList>();
			}
			if ( myCultureFiles.Count != 0 ) {
				return;
			}

			DirectoryInfo aDirectoryiInfo = new DirectoryInfo( theDirectory );
			if ( !aDirectoryiInfo.Exists ) {
				return;
			}
			FileInfo[] aFileList = aDirectoryiInfo.GetFiles( "*" + myLocalizationFimeExt );
			CultureInfo aCurrentCulture = CultureInfo.CurrentCulture;
			System.Globalization.CultureInfo[] aCultures = CultureInfo.GetCultures( CultureTypes.AllCultures );
			string aMessage = string.Empty;

			foreach ( FileInfo aFileName in aFileList ) {
				string aFileNameStr = aFileName.Name;
				// "Core-uilocal.xml" is a file of the default culture, "Core.de-DE-uilocal.xml" one of
				// de-DE: the culture stands between the first dot and the file name ending.
				int aPoint1stIndex = aFileNameStr.IndexOf( '.' );
				// For "Core.de-DE-uilocal.xml", the length 22 minus the 12-character ending gives
				// 10, so CultureFileName is "Core.de-DE". With the first dot at 4, the culture
				// text taken from index 5 with length 5 is "de-DE".
				int aPointLastIndex = aFileNameStr.Length - myLocalizationFimeExt.Length;
				string CultureFileName = aFileNameStr.Substring( 0, aPointLastIndex );

				// A name without a culture part is registered under the default culture.
				if ( aPoint1stIndex >= aPointLastIndex ) {
					string aDefaultName = DefaultCultureInfo.NativeName;
					if ( !myCultureFiles.ContainsKey( aDefaultName ) ) {
						myCultureFiles[ aDefaultName ] = new ArrayList();
						myCultureList.Add( aDefaultName );
					}
					myCultureFiles[ aDefaultName ].Add( CultureFileName );

					if ( aCurrentCulture.NativeName.Equals( aDefaultName ) ) {
						if ( !myCultureFiles.ContainsKey( SystemCultureNameKey ) ) {
							myCultureFiles[ SystemCultureNameKey ] = new ArrayList();
							myCultureList.Add( SystemCultureNameKey );
						}
						myCultureFiles[ SystemCultureNameKey ].Add( CultureFileName );
					}
					continue;
				}

				// The text between the first dot and the ending must equal a culture Name or IETF tag,
				// ignoring case. Otherwise the file is named in the error box and skipped.
				string aCultureName = aFileNameStr.Substring( aPoint1stIndex + 1, aPointLastIndex - aPoint1stIndex - 1 );
				bool aIsFoundInMsCulture = aCultures.Any( aCulture =>
					( aCulture.Name.ToUpper() == aCultureName.ToUpper() ) || ( aCulture.IetfLanguageTag.ToUpper() == aCultureName.ToUpper() ) );
				if ( !aIsFoundInMsCulture ) {
					aMessage = aMessage + "\n" + CultureFileName;
					continue;
				}

				// Tags differing only in case, such as "de-de" and "de-DE", resolve to the same
				// native name and share one list.
				string aCultureKey = new CultureInfo( aCultureName ).NativeName;
				if ( !myCultureFiles.ContainsKey( aCultureKey ) ) {
					myCultureFiles[ aCultureKey ] = new ArrayList();
					myCultureList.Add( aCultureKey );
				}
				myCultureFiles[ aCultureKey ].Add( CultureFileName );

				// Listing the file under SystemCultureNameKey as well is what lets GetOSLanguage
				// find translations for the system language.
				if ( aCurrentCulture.NativeName.Equals( aCultureKey ) ) {
					if ( !myCultureFiles.ContainsKey( SystemCultureNameKey ) )
						myCultureFiles[ SystemCultureNameKey ] = new ArrayList();
					myCultureFiles[ SystemCultureNameKey ].Add( CultureFileName );
				}
			}
			// The sort runs after every file is registered, so GetValidLanguage's last-match rule
			// follows this order.
			myCultureList.Sort();

			// Unrecognized files are not registered; all of them are reported together in one
			// error box at the end of the scan.
			if ( aMessage.Length > 0 ) {
				MessageBox.Show(
					"Translation files for following unexpected cultures \n" + aMessage,
					"error",
					MessageBoxButtons.OK,
					MessageBoxIcon.Error );
			}
		}


		/// <summary>
		/// Returns the system culture key when the scan listed files for it, otherwise the default
		/// culture's native name.
		/// </summary>
		[ MethodImplAttribute( MethodImplOptions.NoInlining ) ]
		public static string GetOSLanguage() {
			string l = "";
			ArrayList aFileList = null;

			myCultureFiles.TryGetValue( SystemCultureNameKey, out aFileList );

			if ( aFileList != null && aFileList.Count > 0 ) {
				l = SystemCultureNameKey;
			} else {
				l = DefaultCultureInfo.NativeName;
			}
			return l;
		}


		/// <summary>
		/// Detects the not-found form that the tr overloads produce: with the default prefix, key
		/// "Save" counts as untranslated exactly when the result is "#!#Save". A null result
		/// throws.
		/// </summary>
		[ MethodImplAttribute( MethodImplOptions.NoInlining ) ]
		public static Boolean IsTranslated( string theKey, string theResultStr ) {
			return !theResultStr.Equals( String.Format( myNotFoundKeyPref, theKey ) );
		}

		/// <summary>
		/// Looks the key up with every '&amp;' removed, so "&amp;Open" matches an entry stored as
		/// "Open". A missing entry, a missing context or an unloaded language gives back theKey
		/// itself, ampersands included, which is how the tr overloads detect a miss. A translation
		/// spelled exactly like its key therefore also reads as a miss.
		/// </summary>
		[ MethodImplAttribute( MethodImplOptions.NoInlining ) ]
		public static string Translate( string theKey, string theContext ) {
			string aResultStr = Plain( theKey );
			if ( myTranslationsMaps != null && myTranslationsMaps.ContainsKey( myCurrentLanguage ) ) {
				if ( myTranslationsMaps[ myCurrentLanguage ].ContainsKey( theContext ) ) {
					if ( myTranslationsMaps[ myCurrentLanguage ][ theContext ].ContainsKey( aResultStr ) ) {
						return ( myTranslationsMaps[ myCurrentLanguage ][ theContext ][ aResultStr ] );
					}
					//--    Context was defined ! Return untranslated text.
					return ( theKey );
				}
			}
			return theKey;
		}

		/// <summary>
		/// Removes every ampersand, doubled ones included; the cast throws for an object that is
		/// not a string.
		/// </summary>
		[ MethodImplAttribute( MethodImplOptions.NoInlining ) ]
		private static String Plain( Object theKey ) {
			Regex aRE = new Regex( @"&" );
			return aRE.Replace( (string)theKey, "" );
		}

		/// <summary>
		/// Parses one file into the current language's map. It returns false only when the file
		/// does not exist, and still creates an empty map for the language in that case. Entries
		/// merge into existing contexts, and a repeated key overwrites the earlier message.
		/// </summary>
		[ MethodImplAttribute( MethodImplOptions.NoInlining ) ]
		public static bool AddTranslation( String theFileName ) {
			string fileName = Path.Combine( myLocalizationDir, theFileName + myLocalizationFimeExt );

			if ( !myTranslationsMaps.ContainsKey( myCurrentLanguage ) )
				myTranslationsMaps[ myCurrentLanguage ] = new Dictionary<string, Dictionary<string, string>>();

			XmlTextReader aReader;
			if ( File.Exists( fileName ) )
				aReader = new XmlTextReader( fileName );
			else
				return false;
			// A null resolver keeps the reader from fetching external resources, such as DTDs,
			// named in the file.
			aReader.XmlResolver = null;

			aReader.MoveToContent();
			//--
			string aContext = "";
			string theKey = "";
			string theMessage = "";
			// Elements are handled in document order. A context element sets the context for the
			// messages that follow, a translate element sets the key, and a translated-message
			// element stores its text under both. A message before any context element throws
			// unless a context with an empty name already exists.
			while ( aReader.Read() ) {
				if ( aReader.NodeType == XmlNodeType.Element ) {
					if ( aReader.IsStartElement( Elem.CONTEXT ) ) {
						aReader.MoveToAttribute( Ct.LOCALIZATION_CONTEXT );
						aContext = aReader.Value;
						if ( !myTranslationsMaps[ myCurrentLanguage ].ContainsKey( aContext ) )
							myTranslationsMaps[ myCurrentLanguage ][ aContext ] = new Dictionary<string, string>();
					} else if ( aReader.IsStartElement( Elem.TRANSLATE ) ) {
						aReader.MoveToAttribute( Attr.KEY );
						theKey = aReader.Value;
					} else if ( aReader.IsStartElement( Elem.TRANSLATED_MESSAGE ) ) {
						theMessage = aReader.ReadElementContentAsString();
						myTranslationsMaps[ myCurrentLanguage ][ aContext ][ theKey ] = theMessage;
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Translates theKey in theContext, or in the shared context when theContext is null.
		/// </summary>
		public static string TranslateInContext( string theKey, string theContext ) {
			return theContext == null ? tr( theKey ) : tr( theKey, theContext );
		}

		/// <summary>
		/// Looks only in the shared context. An empty key gives empty text, a miss gives the key
		/// behind the prefix, such as "#!#Save", and a null key throws.
		/// </summary>
		[ MethodImplAttribute( MethodImplOptions.NoInlining ) ]
		public static string tr( string theKey ) {
			string aResultStr;
			if ( theKey.Equals( String.Empty ) ) {
				aResultStr = String.Empty;
			} else {
				aResultStr = Translate( theKey, Ct.ALL_CONTEXT_KEYS );
				if ( aResultStr.Equals( theKey ) ) {
					aResultStr = String.Format( myNotFoundKeyPref, aResultStr );
				}
			}
			return aResultStr;
		}

		/// <summary>
		/// Tries the named context, then the shared one, and marks a miss with the prefix.
		/// </summary>
		[ MethodImplAttribute( MethodImplOptions.NoInlining ) ]
		public static string tr( string theKey, string theContext ) {
			string aResultStr;
			if ( theKey.Equals( String.Empty ) ) {
				aResultStr = String.Empty;
			} else {
				aResultStr = Translate( theKey, theContext );
				if ( aResultStr.Equals( theKey ) ) {
					aResultStr = Translate( theKey, Ct.ALL_CONTEXT_KEYS );
					if ( aResultStr.Equals( theKey ) ) {
						aResultStr = String.Format( myNotFoundKeyPref, aResultStr );
					}
				}
			}
			return aResultStr;
		}

		/// <summary>
		/// Uses the object's runtime type as the context through the Type overload, which already
		/// ends in the shared context. Only when that fails and the object is a ContainerControl
		/// are its parent forms tried outward, each with its own type chain. A null context gives
		/// the key without the prefix, unlike the other overloads.
		/// </summary>
		[ MethodImplAttribute( MethodImplOptions.NoInlining ) ]
		public static string tr( string theKey, Object theContextObj ) {
			string aResultStr = String.Empty;
			if ( theKey.Equals( String.Empty ) ) {
				return aResultStr;
			}
			aResultStr = theKey;
			if ( theContextObj == null ) {
				return aResultStr;
			}

			aResultStr = tr( theKey, theContextObj.GetType() );
			if ( IsTranslated( theKey, aResultStr ) || !( theContextObj is ContainerControl ) ) {
				return aResultStr;
			}

			Form parentForm = ( theContextObj as ContainerControl ).ParentForm;
			while ( !IsTranslated( theKey, aResultStr ) && parentForm != null ) {
				aResultStr = tr( theKey, parentForm.GetType() );
				parentForm = parentForm.ParentForm;
			}
			return aResultStr;
		}

		/// <summary>
		/// Tries contexts from most to least specific. For a type App.MainForm deriving from Form,
		/// the order is "App.MainForm", "MainForm", "System.Windows.Forms.Form" and each further
		/// base type by full name up to "System.Object", then the shared context. A null type skips
		/// every lookup and gives the prefixed key.
		/// </summary>
		[ MethodImplAttribute( MethodImplOptions.NoInlining ) ]
		public static string tr( string theKey, Type theContextType ) {
			string aResultStr;
			Type aCurrentType;
			if ( theKey.Equals( String.Empty ) ) {
				return String.Empty;
			}
			aResultStr = theKey;
			if ( theContextType != null ) {
				aResultStr = Translate( theKey, theContextType.FullName );
				if ( aResultStr.Equals( theKey ) ) {
					aResultStr = Translate( theKey, theContextType.Name );
					if ( aResultStr.Equals( theKey ) ) {
						aCurrentType = theContextType.BaseType;
						while ( aResultStr.Equals( theKey ) && aCurrentType != null ) {
							aResultStr = Translate( theKey, aCurrentType.FullName );
							aCurrentType = aCurrentType.BaseType;
						}
						if ( aResultStr == theKey ) {
							aResultStr = Translate( theKey, Ct.ALL_CONTEXT_KEYS );
						}
					}
				}
			}
			if ( aResultStr.Equals( theKey ) ) {
				aResultStr = String.Format( myNotFoundKeyPref, aResultStr );
			}
			return aResultStr;
		}

		/// <summary>
		/// Translates, then fills the placeholders from theObj; a format error, such as a
		/// placeholder beyond the given arguments, gives back the bare key. A miss is still
		/// formatted: key "Saved {0}" becomes "#!#Saved {0}" and then "#!#Saved 3".
		/// </summary>
		[ MethodImplAttribute( MethodImplOptions.NoInlining ) ]
		public static string format( String theKey, String theContext, params Object[] theObj ) {
			String aMessage = tr( theKey, theContext );
			try {
				aMessage = String.Format( aMessage, theObj );
			} catch ( Exception ) {
				aMessage = theKey;
			}
			return aMessage;
		}

		/// <summary>
		/// The compile-time type of the context argument picks the overload, so a string argument
		/// reaches the string version rather than this one.
		/// </summary>
		[ MethodImplAttribute( MethodImplOptions.NoInlining ) ]
		public static string format( String theKey, Type theContext, params Object[] theObj ) {
			String aMessage = tr( theKey, theContext );
			try {
				aMessage = String.Format( aMessage, theObj );
			} catch ( Exception ) {
				aMessage = theKey;
			}
			return aMessage;
		}

		/// <summary>
		/// A null context object makes tr return the key without the prefix, and that key is then
		/// formatted.
		/// </summary>
		[ MethodImplAttribute( MethodImplOptions.NoInlining ) ]
		public static string format( String theKey, Object theContextObj, params Object[] theObj ) {
			String aMessage = tr( theKey, theContextObj );
			try {
				aMessage = String.Format( aMessage, theObj );
			} catch ( Exception ) {
				aMessage = theKey;
			}
			return aMessage;
		}

		[ MethodImplAttribute( MethodImplOptions.NoInlining ) ]
		public static Dictionary<string, string> GetNativeMessages() {
			Dictionary<string, string> aNativeMessages = new Dictionary<string, string>();
			// The returned map is the loaded context map itself, so keys added below also appear
			// in later lookups of that context. Without a loaded language there is no map.
			if ( GetTranslationMap() != null && GetTranslationMap().ContainsKey( "Native Build Messages" ) ) {
				aNativeMessages = GetTranslationMap()[ "Native Build Messages" ];
			}

			// Each collected key without a message gets the not-found form, so the result covers
			// every key from CreateNativeMessagesKeyMap.
			foreach ( string aKey in myNativeMessageKeyList ) {
				if ( aNativeMessages != null && !aNativeMessages.ContainsKey( aKey ) ) {
					aNativeMessages.Add( aKey, String.Format( myNotFoundKeyPref, aKey ) );
				}
			}
			return aNativeMessages;
		}

		/// <summary>
		/// Only GeomObject names can be localizable. "@", "#", names starting with "mySignal" and
		/// names starting with the part of the translated "DefaultObjectName" before its first '['
		/// are not. With the translation "Objekt[{0}]" that part is "Objekt", so "Objekt3" is not
		/// localizable; with no translation the part is "#!#DefaultObjectName".
		/// </summary>
		[ MethodImplAttribute( MethodImplOptions.NoInlining ) ]
		public static bool IsLocalizableObjectName( ObjectType theType, string theObjectName ) {
			bool isLocalizableObjectName = false;
			if ( theType == ObjectType.GeomObject && theObjectName != null ) {
				if ( theObjectName.Equals( "@" ) || theObjectName.Equals( "#" ) || theObjectName.StartsWith( "mySignal" )
					|| theObjectName.StartsWith( tr( "DefaultObjectName" ).Split( new char[] { '[' } )[ 0 ] ) ) {
					isLocalizableObjectName = false;
				} else {
					isLocalizableObjectName = true;
				}
			}
			return isLocalizableObjectName;
		}

		/// <summary>
		/// Native name of the chosen language and the key into myTranslationsMaps.
		/// </summary>
		static string myCurrentLanguage = String.Empty;

		/// <summary>
		/// The list only grows, so a repeated scan appends the keys again; GetNativeMessages skips
		/// keys that are already present.
		/// </summary>
		static List<string> myNativeMessageKeyList = new List<String>();
		/// <summary>
		/// Collects keys from every .java file in the folder. A line that starts with a double
		/// quote, other than a lone quote, is kept with each '",' removed, so the line "Done",
		/// yields "Done with its opening quote. Indented lines are not matched, and a file that
		/// fails with an IOException is skipped.
		/// </summary>
		[ MethodImplAttribute( MethodImplOptions.NoInlining ) ]
		public static void CreateNativeMessagesKeyMap( string thePathToFiles ) {
			if ( !Directory.Exists( thePathToFiles ) ) {
				return;
			}
			String[] aFiles = Directory.GetFiles( thePathToFiles, "*.java" );
			foreach ( String aAbsoluteJavaFileName in aFiles ) {
				try {
					StreamReader aStreamReader = new StreamReader( aAbsoluteJavaFileName );
					string aLine = "";
					aLine = aStreamReader.ReadLine();
					while ( aLine != null ) {
						if ( aLine.StartsWith( "\"" ) && !aLine.Equals( "\"" ) ) {
							myNativeMessageKeyList.Add( aLine.Replace( "\",", "" ) );
						}
						aLine = aStreamReader.ReadLine();
					}

					aStreamReader.Close();
				} catch ( IOException ) { }
			}
		}

		/// <summary>
		/// The running culture, captured once when the type initializes; SystemCultureNameKey
		/// derives from it.
		/// </summary>
		static CultureInfo mySystemCultureInfo;
		/// <summary>
		/// All behavior is static; an instance is needed only for the NotFoundKeyPref property.
		/// </summary>
		[ MethodImplAttribute( MethodImplOptions.NoInlining ) ]
		public TranslationController() {
		}

		/// <summary>
		/// Sets up the registry, maps and defaults before any static member runs, so no method
		/// finds these fields unset.
		/// </summary>
		[ MethodImplAttribute( MethodImplOptions.NoInlining ) ]
		static TranslationController() {
			myDefaultCultureInfo = new CultureInfo( "en-US" );
			// A missing text shows as its key behind this prefix, and IsTranslated compares against
			// exactly that.
			myNotFoundKeyPref = "#!#{0}";
			myCultureFiles = new Dictionary<string, ArrayList>();
			myCultureList = new List<string>();
			myLocalizationDir = string.Empty;
			myLocalizationFimeExt = "-uilocal.xml";
			myCurrentLanguage = string.Empty;
			myTranslationsMaps = new Dictionary<string, Dictionary<string, Dictionary<string, string>>>();
			myNativeMessageKeyList = new List<String>();
			mySystemCultureInfo = CultureInfo.CurrentCulture;
		}
	}
}
