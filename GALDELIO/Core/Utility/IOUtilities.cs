using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Runtime.CompilerServices;

namespace GALDELIO.Core.Utility
{
	/// <summary>
	/// Utility class which provide some usefull methods for file and directory operations.
	/// </summary>
	public class IOUtilities
	{
		/// <summary>
		/// Returns a short file path which includes a file name and as many folders as fit into the theMaxLength.
		/// </summary>
		/// <param name="theFilePath">Path to file im UNC format c:\folderA\folderB\filename.ext</param>
		/// <returns>Short path, eg. c:\folderA\...\filename.ext. 60 is the max length.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetShortFilePath(string theFilePath)
		{
			// 60 is the default length limit used by this overload.
			return IOUtilities.GetShortFilePath(theFilePath, 60);
		}

		/// <summary>
		/// Returns a short file path which includes a file name and as many folders as fit into the theMaxLength.
		/// </summary>
		/// <param name="theFilePath">Path to file im UNC format c:\folderA\folderB\filename.ext</param>
		/// <param name="theMaxLength">Max length of the resulting path.</param>
		/// <returns>Short path, eg. c:\folderA\...\filename.ext, depending on theMaxLength.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetShortFilePath(string theFilePath, int theMaxLength)
		{
			// A null path gives an empty string instead of throwing.
			if (null == theFilePath)
			{
				return string.Empty;
			}

			// The test is strict, so a path exactly theMaxLength long still goes through
			// shortening.
			if (theFilePath.Length < theMaxLength)
			{
				return theFilePath;
			}

			string[] aPathParts = theFilePath.Split(Path.DirectorySeparatorChar);
			if (aPathParts.Length == 0)
			{
				return string.Empty;
			}

			int aIndex1st = 0;
			int aIndexLast = aPathParts.Length - 1;

			// the filename alone is too long, so cut it off
			if (aPathParts[aIndexLast].Length > theMaxLength)
			{
				// theMaxLength must be at least 3 here, or Substring throws
				// ArgumentOutOfRangeException. The result is exactly theMaxLength long.
				return aPathParts[aIndexLast].Substring(0, theMaxLength - 3) + "...";
			}

			// This is "\...\", five characters. It marks the gap between the leading and trailing
			// folders in the result.
			string aSeparator = string.Format("{0}...{1}", Path.DirectorySeparatorChar, Path.DirectorySeparatorChar);

			// the 1st folder and the filename do not fit, so return the filename only
			if (aPathParts[aIndexLast].Length + aPathParts[aIndex1st].Length + aSeparator.Length > theMaxLength)
			{
				return aPathParts[aIndexLast];
			}

			StringBuilder aResult = new StringBuilder(theFilePath.Length);
			aResult.Append(aPathParts[aIndex1st++]);
			aResult.Append(aSeparator);
			aResult.Append(aPathParts[aIndexLast--]);

			// insert the folders from both ends around the separator until theMaxLength is reached
			while (aIndex1st < aIndexLast)
			{
				// The +1 counts the separator added with the folder. The first-folder test below
				// runs after this insertion, so the last folder is given room first.
				bool aLastFits = aResult.Length + aPathParts[aIndexLast].Length + 1 < theMaxLength;
				if (aLastFits)
				{
					// Example with a limit of 25: "c:" + "\...\" + "file.ext" is 15 characters,
					// and adding "folderB" gives "c:\...\folderB\file.ext" at 23.
					aResult.Replace(aSeparator, aSeparator + aPathParts[aIndexLast] + Path.DirectorySeparatorChar);
				}

				bool aFirstFits = aResult.Length + aPathParts[aIndex1st].Length + 1 < theMaxLength;
				if (aFirstFits)
				{
					aResult.Replace(aSeparator, Path.DirectorySeparatorChar + aPathParts[aIndex1st] + aSeparator);
				}

				// The loop stops as soon as either side fails. A folder inserted earlier in the
				// same round is kept.
				if (!aFirstFits || !aLastFits)
				{
					break;
				}

				aIndex1st++;
				aIndexLast--;
			}

			return aResult.ToString();
		}

		/// <summary>
		/// Copies the content of the source directory to the target directory including subdirectories.
		/// </summary>
		/// <param name="theSourceDirName">Source directoy.</param>
		/// <param name="theDestDirName">Destination directory.</param>
		/// <param name="theIsCopySubDirs">Indicates whether subdirectories should also be copied.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void DirectoryCopy(string theSourceDirName, string theDestDirName, bool theIsCopySubDirs)
		{
			// Existing files in the target are never overwritten by this overload.
			IOUtilities.DirectoryCopy(theSourceDirName, theDestDirName, theIsCopySubDirs, false);
		}

		/// <summary>
		/// Copies the content of the source directory to the target directory including subdirectories.
		/// </summary>
		/// <param name="theSourceDirName">Source directoy.</param>
		/// <param name="theDestDirName">Destination directory.</param>
		/// <param name="theIsCopySubDirs">Indicates whether subdirectories should also be copied.</param>
		/// <param name="theOverwrite">Indicates whether files which exists in the target directory should be overwriten or not.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void DirectoryCopy(string theSourceDirName, string theDestDirName, bool theIsCopySubDirs, bool theOverwrite)
		{
			// test if source directory exist
			if (!Directory.Exists(theSourceDirName))
			{
				// A missing source directory is not reported. The call simply copies nothing.
				return;
			}
			// create target directory if it does not exist
			if (!Directory.Exists(theDestDirName))
			{
				// This also creates any missing parent folders of the target.
				Directory.CreateDirectory(theDestDirName);
			}

			// get fileinfo of all files within the source directory ...
			DirectoryInfo aSourceDir = new DirectoryInfo(theSourceDirName);
			FileInfo[] aFiles = aSourceDir.GetFiles();

			// ... and copy them to the target directory
			for (int i = 0; i < aFiles.Length; ++i)
			{
				FileInfo aFile = aFiles[i];
				string aTempPath = Path.Combine(theDestDirName, aFile.Name);
				try
				{
					// Only UnauthorizedAccessException is skipped. An IOException, such as a
					// target file that already exists while theOverwrite is false, propagates and
					// stops the copy part way through.
					aFile.CopyTo(aTempPath, theOverwrite);
				}
				catch (UnauthorizedAccessException)
				{
					// skip protected files
				}
			}

			if (!theIsCopySubDirs)
			{
				return;
			}

			// get all sub-directories
			DirectoryInfo[] aDirectories = aSourceDir.GetDirectories();

			for (int i = 0; i < aDirectories.Length; ++i)
			{
				// append the sourcedir name to the destination name
				DirectoryInfo aDirectory = aDirectories[i];
				string aTempPath = Path.Combine(theDestDirName, aDirectory.Name);

				// copy the sub-directory
				IOUtilities.DirectoryCopy(aDirectory.FullName, aTempPath, theIsCopySubDirs, theOverwrite);
			}
		}

		/// <summary>
		/// Writes the thrown exception into the trace outlet.
		/// </summary>
		/// <param name="theCaller">Caller of this method, for instance a class name, which is added to the stack trace.</param>
		/// <param name="theException">The thrown exception.</param>
		/// <param name="theAdditionalMessage">Additional message.</param>
		/// <param name="theObjectsForStringFormat">Objects for string.format(...).</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Conditional("DEBUG")]
		internal static void TraceException(object theCaller, object theException, object theAdditionalMessage, params object[] theObjectsForStringFormat)
		{
			// Because of Conditional("DEBUG"), calls to this method and the evaluation of their
			// arguments are dropped from builds without DEBUG.
			string aMessage = string.Empty;

			// use the calling class name, if theCaller parameter does not contain a string
			if (null != theCaller)
			{
				if (!(theCaller is string))
				{
					aMessage += theCaller.GetType().ToString();
				}
			}

			// Frame 1 is the method that called this one. NoInlining keeps this method as its own
			// frame, so that index holds.
			StackTrace aStackTrace = new StackTrace();

			if (aStackTrace.FrameCount > 1)
			{
				aMessage += aStackTrace.GetFrame(1).GetMethod().Name;
			}

			// get details about the thrown exception
			if (null != theException)
			{
				// theException must be an Exception or null, or this cast throws
				// InvalidCastException.
				Exception aException = (Exception)theException;
				aException.GetType().ToString();

				Exception anInnerException = aException.InnerException;
			}
		}

		/// <summary>
		/// Writes trace information on the method level.
		/// </summary>
		/// <param name="theCaller">Caller of the this method.</param>
		/// <param name="theMessage">Additional message.</param>
		/// <param name="theObjectsForStringFormat">Objects for string.Format(...).</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Conditional("DEBUG")]
		public static void WriteTrace(object theCaller, string theMessage, params object[] theObjectsForStringFormat)
		{
			// write calling class name into the theCaller, if theCaller parameter does not contain a string
			StackTrace aStackTrace = null;
			string aCallerInfo;

			try
			{
				string aCaller = theCaller as string;

				// A non-empty string caller is used as given. Any other object, or null, is
				// resolved by the branch below.
				if (string.IsNullOrEmpty(aCaller))
				{
					if (null != theCaller && !(theCaller is string))
					{
						// the caller variable was maybe set to "this"
						aCallerInfo = theCaller.GetType().ToString();
					}
					else
					{
						// the caller parameter was not set, so use the declaring type of the calling method
						aStackTrace = new StackTrace();

						if (aStackTrace.FrameCount > 1)
						{
							// DeclaringType can be null for dynamically created methods. The
							// resulting exception is caught below, and the caller info becomes
							// "null".
							aCallerInfo = aStackTrace.GetFrame(1).GetMethod().DeclaringType.ToString();
						}
						else
						{
							aCallerInfo = "<unknown>";
						}
					}
				}
				else
				{
					aCallerInfo = aCaller;
				}
			}
			catch
			{
				// Any failure while resolving the caller falls back to this text, so aCallerInfo
				// is always assigned before use.
				aCallerInfo = "null";
			}

			// prepare additional info
			aCallerInfo = aCallerInfo.Replace("<", "&lt;");

			try
			{
				// A stack trace built while resolving the caller is reused rather than captured a
				// second time.
				if (aStackTrace == null)
				{
					aStackTrace = new StackTrace();
				}

				if (aStackTrace.FrameCount > 1)
				{
					string aCallerName = aStackTrace.GetFrame(1).GetMethod().Name;
				}
			}
			catch
			{
				// no additional info available
			}
		}
	}
}
