using System;
using System.Reflection;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace GALDELIO.Core.Utility.Runtime
{
	/// <summary>
	/// Utility Klasse zum erfragen von Informationen (Name, Version, Abhängigkeiten), die durch die Mechanismen des Framworks 2.0 nicht
	/// unterstützt werden
	///</summary>
	public class AssemblyInfoHelper
	{
		#region Public Methoden

		/// <summary>
		/// Rückgabe des vollständigen Namens der Anwendung (informiert über Freigabe Version)
		/// </summary>
		/// <param name="theName">als Rückgabe der Name der Anwendung</param>
		/// <returns>false bei Fehler</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Boolean GetFullName(out String theName)
		{
			Boolean lRetVal = false;
			theName = String.Empty;

			try
			{
				// The method is marked NoInlining because, if it were inlined, GetCallingAssembly
				// would report the assembly of the caller's caller instead of the direct caller.
				Assembly lCallingAssembly = Assembly.GetCallingAssembly();

				if (null != lCallingAssembly)
				{
					lRetVal = true;
					theName = lCallingAssembly.FullName;
				}
			}
			catch (Exception e)
			{
				// Every failure is shown in a modal dialog, so this method must only be called
				// where a UI thread can display it.
				String lMessage = String.Format("Source: {0}\r\nStackTrace: {1}\r\nMessage: {2}", e.Source, e.StackTrace, e.Message);
				MessageBox.Show(lMessage, "GetFullName", MessageBoxButtons.OK, MessageBoxIcon.Error);
				lRetVal = false;
			}

			return lRetVal;

		}

		/// <summary>
		/// Rückgabe der Version in welcher die Anwendung gebaut wurde
		/// </summary>
		/// <param name="theVersion">als Rückgabe der Versionsinformation</param>
		/// <returns>false bei Fehler</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Boolean GetFileVersion(out String theVersion)
		{
			Object[] lAttributes = null;
			Boolean lRetVal = false;
			theVersion = String.Empty;

			try
			{
				// This depends on NoInlining for the same reason as in GetFullName.
				Assembly lCallingAssembly = Assembly.GetCallingAssembly();

				if (null != lCallingAssembly)
				{
					// Set the File Version.
					lAttributes = lCallingAssembly.GetCustomAttributes(typeof(AssemblyFileVersionAttribute), false);
					if (null != lAttributes && lAttributes.Length > 0)
					{
						theVersion = ((AssemblyFileVersionAttribute)lAttributes[0]).Version;
						lRetVal = true;
					}

					// A null or empty attribute value is normalised to String.Empty, and the
					// method still returns true.
					if (true == String.IsNullOrEmpty(theVersion))
					{
						theVersion = String.Empty;
					}
				}
			}
			catch (Exception e)
			{
				String lMessage = String.Format("Source: {0}\r\nStackTrace: {1}\r\nMessage: {2}", e.Source, e.StackTrace, e.Message);
				MessageBox.Show(lMessage, "GetFileVersion", MessageBoxButtons.OK, MessageBoxIcon.Error);
				lRetVal = false;
			}

			return lRetVal;

		}

		/// <summary>
		/// Ermittlung der Version des im Parameter angegebenen Assemblies
		/// über die Liste der von der Anwendung abhängigen Assemblies.
		/// </summary>
		/// <param name="theAssemblyName">as Assemblyname ohne Extension dll oder exe.</param>
		/// <param name="theVersion">Rükcgabeparameter für die ermittelte Version</param>
		/// <returns>true, wenn eine Version ermittelt wurde</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Boolean GetAssemblyVersion(String theAssemblyName, out String theVersion)
		{
			Boolean lRetVal = false;
			theVersion = String.Empty;

			try
			{
				List<String> ldeptAssemblyList = new List<String>();
				// The walk always starts from the running executable, whichever assembly calls
				// this method.
				String lPath = Application.ExecutablePath;
				buildDependentAssemblyList(lPath, ldeptAssemblyList);

				foreach (String lDepItem in ldeptAssemblyList)
				{
					// This is a plain, case-sensitive substring match, so a short name also
					// matches longer names that contain it. The loop does not stop at the first
					// hit, so the last matching entry wins.
					if (-1 < lDepItem.IndexOf(theAssemblyName))
					{
						theVersion = lDepItem;

						int lVersionIndex1 = lDepItem.IndexOf("Version=");
						if (-1 < lVersionIndex1)
						{
							int lVersionIndex2 = lDepItem.IndexOf(",", lVersionIndex1 + 1);
							theVersion = lDepItem.Substring(lVersionIndex1 + "Version=".Length, (lVersionIndex2 - lVersionIndex1) - "Version=".Length);
							lRetVal = true;

							int lPubKeyIndex1 = theVersion.IndexOf("PublicKeyToken=");
							if (-1 < lPubKeyIndex1)
							{
								theVersion = theVersion.Substring(lPubKeyIndex1 + 1, theVersion.Length - lPubKeyIndex1 - 1);
								lRetVal = true;
							}
						}
					}
				}
			}
			catch (Exception e)
			{
				String lMessage = String.Format("Source: {0}\r\nStackTrace: {1}\r\nMessage: {2}", e.Source, e.StackTrace, e.Message);
				MessageBox.Show(lMessage, "GetAssemblyVersion", MessageBoxButtons.OK, MessageBoxIcon.Error);
				lRetVal = false;
			}

			return lRetVal;
		}

		#endregion

		#region Private Methoden
		/// <summary>
		/// Ermittlung der verwendeten oder in einem anderen Assembly referenzierten Assemblies
		/// </summary>
		/// <param name="thePath">der Name des Assembly siehe Kommentar im Aufruf (Public Methode)</param>
		/// <param name="theAssemblies">liste der gefundenen Assemblies</param>
		/// <returns>Assemblyliste</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string[] buildDependentAssemblyList(object thePath, List<String> theAssemblies)
		{
			try
			{
				if (null == theAssemblies)
				{
					theAssemblies = new List<String>();
				}

				// Entries already in the list are skipped. This stops cycles and repeated walks
				// through shared references.
				if (true == theAssemblies.Contains((String)thePath))
				{
					return new String[0];
				}

				Assembly lAssembly = null;

				// A value containing a directory separator is loaded as a file path. Any other
				// value is loaded as an assembly display name, as the recursive calls pass it.
				if (-1 != ((String)thePath).IndexOf(Path.DirectorySeparatorChar, 0, ((String)thePath).Length) ||
					 -1 != ((String)thePath).IndexOf(Path.AltDirectorySeparatorChar, 0, ((String)thePath).Length))
				{
					if (true == File.Exists((String)thePath))
					{
						// A reflection-only load reads metadata without running code from the
						// assembly.
						lAssembly = Assembly.ReflectionOnlyLoadFrom((String)thePath);
					}
					else
					{
						lAssembly = null;
					}
				}
				else
				{
					try
					{
						lAssembly = Assembly.ReflectionOnlyLoad((String)thePath);
					}
					catch (FileNotFoundException)
					{
						lAssembly = null;
					}
				}

				if (null != lAssembly)
				{
					// The entry is recorded before recursing, so a reference back to this assembly
					// stops at the Contains check.
					theAssemblies.Add((String)thePath);

					AssemblyName[] lReferencedNames = lAssembly.GetReferencedAssemblies();
					foreach (AssemblyName lRefName in lReferencedNames)
					{
						// The returned array is ignored because the shared list is filled in
						// place.
						buildDependentAssemblyList(lRefName.FullName, theAssemblies);
					}

					String[] lAssemblies = new String[theAssemblies.Count];

					theAssemblies.CopyTo(lAssemblies, 0);

					return lAssemblies;
				}

				// A single empty entry means the assembly could not be loaded.
				return new[] { String.Empty };
			}
			catch (Exception e)
			{
				String lMessage = String.Format("Source: {0}\r\nStackTrace: {1}\r\nMessage: {2}", e.Source, e.StackTrace, e.Message);
				MessageBox.Show(lMessage, "buildDependentAssemblyList", MessageBoxButtons.OK, MessageBoxIcon.Error);

				return new[] { String.Empty };
			}
		}

		#endregion
	}
}
