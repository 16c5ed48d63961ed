using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Collections;

using System.Windows.Forms;

using GALDELIO.Core.Client.IContracts.Enumerations;

namespace GALDELIO.Core.Client
{
    /// <summary>
    /// Summary description for ClientSettings.
    /// </summary>
    public class ClientSettings : object
    {
		#region declaration of member variables

		/// <summary>
		/// Holds one dictionary per value kind, so the same name may exist independently as a
		/// string, double, int, bool and enum. Only the string, double, int and bool dictionaries
		/// are written to or read from the INI file; enum values live in memory only.
		/// </summary>
		private IDictionary<string, string>		m_DictionaryString;
		private IDictionary<string, double>		m_DictionaryDouble;
		private IDictionary<string, int>		m_DictionaryInt32;
		private IDictionary<string, bool>		m_DictionaryBoolean;
		private IDictionary<string, Enum>		m_DictionaryEnum;
        private IniFile                         m_IniFile;

		#endregion // >====================================>| declaration of member variables |<====================================<

		#region declaration of getters / setters
	
		/// <summary>
		/// Each property returns the live dictionary, not a copy, so callers that add or remove
		/// entries directly change what SaveToIniFile writes, just as Set would.
		/// </summary>
		public IDictionary<string, string> DictionaryString
		{
			get
			{
				return m_DictionaryString;
			}
		}

		public IDictionary<string, double> DictionaryDouble
		{
			get
			{
				return m_DictionaryDouble;
			}
		}

		public IDictionary<string, int> DictionaryInt32
		{
			get
			{
				return m_DictionaryInt32;
			}
		}

		public IDictionary<string, bool> DictionaryBoolean
		{
			get
			{
				return m_DictionaryBoolean;
			}
		}

		public IDictionary<string, Enum> DictionaryEnum
		{
			get
			{
				return m_DictionaryEnum;
			}
		}

        public IniFile UtilityIniFile
        {
            get
            {
                return m_IniFile;
            }
        }
		
		#endregion // >====================================>| declaration of getters / setters |<====================================<

		#region constructor / destructor
		public ClientSettings()
        {
            // allocate dictionaries
            this.m_DictionaryString		= new Dictionary<String, String>();
            this.m_DictionaryDouble     = new Dictionary<String, Double>();
            this.m_DictionaryInt32      = new Dictionary<String, Int32>();
            this.m_DictionaryBoolean	= new Dictionary<String, Boolean>();
            this.m_DictionaryEnum		= new Dictionary<String, Enum>();

            // allocate a member for utility inifile reader/writer
            this.m_IniFile = new IniFile();
        }
		#endregion // >====================================>| constructor / destructor |<====================================<

		#region methods of dictionary access
		/// <summary>
		/// Set overwrites an existing entry with the same name and always reports NO_ERROR. A null
		/// name makes the dictionary throw, and nothing here catches it.
		/// </summary>
		public Result Set(string theName, string theValue)
        {
            m_DictionaryString[theName] = theValue;
            return Result.NO_ERROR;
        }

        public Result Set(string theName, double theValue)
        {
            m_DictionaryDouble[theName] = theValue;
            return Result.NO_ERROR;
        }

        public Result Set(string theName, int theValue)
        {
            m_DictionaryInt32[theName] = theValue;
            return Result.NO_ERROR;
        }

        public Result Set(string theName, bool theValue)
        {
            m_DictionaryBoolean[theName] = theValue;
            return Result.NO_ERROR;
        }

        public Result Set(string theName, Enum theValue)
        {
            m_DictionaryEnum[theName] = theValue;
            return Result.NO_ERROR;
        }

        /// <summary>
        /// On a miss, the out value is String.Empty and the result is FUNCTION_CALL_FAILED.
        /// GetDefaultTargetFile and getSectionNamePrefix rely on this empty default when a setting
        /// is absent.
        /// </summary>
        public Result Get(string theName, out string theValue)
        {
            theValue = String.Empty;

            //A
            if (m_DictionaryString.ContainsKey(theName) == true)
            {
                //B
                theValue = m_DictionaryString[theName];
                return Result.NO_ERROR;
            }
            else
            {
                return Result.FUNCTION_CALL_FAILED;
            }
        }

        /// <summary>
        /// On a miss, the out value is 0 and the result is FUNCTION_CALL_FAILED, so a stored 0 can
        /// only be told apart from a missing entry by the result.
        /// </summary>
        public Result Get(string theName, out double theValue)
        {
            bool containsKey;

            //A
            containsKey = m_DictionaryDouble.ContainsKey(theName);

            if (!containsKey)
            {
                //C
                theValue = (double)0;
                return Result.FUNCTION_CALL_FAILED;
            }
            else
            {
                //D
                theValue = m_DictionaryDouble[theName];
                return Result.NO_ERROR;
            }
        }

        /// <summary>
        /// On a miss, the out value is 0 and the result is FUNCTION_CALL_FAILED. The callers below
        /// check this result for "ModuleNumber" to decide whether a file name or section prefix can
        /// be built.
        /// </summary>
        public Result Get(string theName, out int theValue)
        {
            bool containsKey;

            //A
            containsKey = m_DictionaryInt32.ContainsKey(theName);

            if(containsKey == true)
            {
                //B
                theValue = m_DictionaryInt32[theName];
                return Result.NO_ERROR;
            }
            else
            {
                //C
                theValue = 0;
                return Result.FUNCTION_CALL_FAILED;
            }   
        }

        /// <summary>
        /// On a miss, the out value is false and the result is FUNCTION_CALL_FAILED.
        /// </summary>
        public Result Get(string theName, out bool theValue)
        {
            bool containsKey;

            //A
            containsKey = m_DictionaryBoolean.ContainsKey(theName);

            if (!containsKey)
            {
                //C
                theValue = false;
                return Result.FUNCTION_CALL_FAILED;
            }
            else
            {
                //D
                theValue = m_DictionaryBoolean[theName];
                return Result.NO_ERROR;
            }
        }

        /// <summary>
        /// Get the enum value of a passed key
        /// </summary>
        /// <param name="theName">The key string</param>
        /// <param name="theValue">The enum value</param>
        /// <returns>Result.NO_ERROR; Result.FUNCTION_CALL_FAILED</returns>
        public Result Get(string theName, out Enum theValue)
        {
            // On a miss, the out value is never null. It is the Result member FUNCTION_CALL_FAILED
            // boxed as Enum, so its ToString() gives that member's name.
            bool containsKey         = m_DictionaryEnum.ContainsKey(theName);

            if (containsKey == false)
            {
                //C
                theValue = (System.Enum)(Result.FUNCTION_CALL_FAILED);
                return Result.FUNCTION_CALL_FAILED;
            }
            else
            {
                //D
                theValue = m_DictionaryEnum[theName];
                return Result.NO_ERROR;
            }
        }
		#endregion // >====================================>| methods of dictionary access |<====================================<

		#region methods of inifile access
		/// <summary>
		/// Builds the INI file path. A non-empty "DefaultPath" string setting is returned unchanged
		/// and wins over everything else. Otherwise the path is built from the executable's
		/// directory and "DefaultConfigFile". If "ModuleNumber" is missing, the result is
		/// FUNCTION_CALL_FAILED and theTargetFile stays empty. Any exception is shown in a message
		/// box and reported as FUNCTION_EXCEPTION_OCCURED.
		/// </summary>
		public Result GetDefaultTargetFile(out string theTargetFile)
		{
			string path							= "";
			Result result						= Result.NO_ERROR;
			string resource						= "";
			string storedTargetFile				= "";
			System.Enum moduleName;
			int moduleNumber						= 0;
			GALDELIO.Core.Client.IContracts.Enumerations.ID.ModuleID moduleID;

			theTargetFile						= "";

			// determine file directory
			try
			{
				// get a stored target file
				this.Get("DefaultPath",out storedTargetFile);

				// if a target file is stored, take it as it is
				if (storedTargetFile != String.Empty)
				{
					theTargetFile				= storedTargetFile;
					result						= Result.NO_ERROR;
				}
				else
				{
					// get module's default file name
					result						= this.Get("DefaultConfigFile",out resource);

					// get main entry point path
					path						= Path.GetDirectoryName(Application.ExecutablePath);

					// clean up spaces in the file name
					if (resource.IndexOf(' ') > -1)
					{
						// "^\s*" removes only leading whitespace, so "  Cfg A" becomes "Cfg A".
						// Inner and trailing spaces are kept.
						resource				= Regex.Replace(resource,@"^\s*","");
					}

					// get module name selector
					result						= this.Get("ModuleName",out moduleName);
					// get module number
					moduleNumber				= 0;
					// Only this result is checked. The results for "DefaultConfigFile" and
					// "ModuleName" are overwritten, so a missing file name simply yields an empty
					// path segment.
					result						= this.Get("ModuleNumber",out moduleNumber);

					// Enum.Parse matches the stored enum's name against ModuleID ignoring case. If
					// "ModuleName" is missing or names no ModuleID member, Parse throws and the
					// catch below handles it.
					if (result == Result.NO_ERROR)
					{
						// convert module name to module ID
						moduleID				= (GALDELIO.Core.Client.IContracts.Enumerations.ID.ModuleID) (Enum.Parse(typeof(GALDELIO.Core.Client.IContracts.Enumerations.ID.ModuleID),moduleName.ToString(),true));

						// merge directory, file name and module identity
						theTargetFile			= string.Format("{0}/{1}/{2}.ini",path,resource,resource,(int)moduleID + moduleNumber);
					}
				} // else
			}
			catch(Exception f)
			{
				// put out error message
				string message				= string.Format("Function failed with Exception:\n"+
					"Source: {0}\n"+
					"StackTrace: {1}\n"+
					"Message: {2}",
					f.Source,
					f.StackTrace,
					f.Message);
				MessageBox.Show(message,"GALDELIO.Core.Client - ClientSettings.GetDefaultTargetFile",MessageBoxButtons.OK,MessageBoxIcon.Error);
				// seems there is a major problem with file accessing -> restore error code
				result							= Result.FUNCTION_EXCEPTION_OCCURED;
			}

			return result;
		}

        /// <summary>
        /// Gets a prefix for all our sectionnames, built from the stored name and the module's id and number
        /// </summary>
        /// <param name="thePrefix"></param>
        /// <returns></returns>
        private Result getSectionNamePrefix(out string thePrefix)
        {
            string isMaster         = string.Empty;
            System.Enum moduleName;
            int moduleNumber        = 0;
            GALDELIO.Core.Client.IContracts.Enumerations.ID.ModuleID moduleID;
            Result returnValue      = Result.NO_ERROR;
            thePrefix               = string.Empty;

            // determine section name
            try
            {
                Result result = this.Get("IsMaster", out isMaster);

                // clean up spaces in the name
                if (isMaster.IndexOf(' ') > -1)
                {
                    // Only leading whitespace is removed. An absent "IsMaster" leaves the prefix
                    // starting with the number alone.
                    isMaster                = Regex.Replace(isMaster, @"^\s*", "");
                }

                // get module name selector
                result				    = this.Get("ModuleName", out moduleName);
                // get module number
                moduleNumber            = 0;
                result					= this.Get("ModuleNumber", out moduleNumber);

                // Without "ModuleNumber" the prefix stays empty while the method still returns
                // NO_ERROR, so the section names become "[.String]" and so on.
                if (result == Result.NO_ERROR)
                {
                    // convert module name to module ID
                    moduleID				= (GALDELIO.Core.Client.IContracts.Enumerations.ID.ModuleID)(Enum.Parse(typeof(GALDELIO.Core.Client.IContracts.Enumerations.ID.ModuleID), moduleName.ToString(), true));

                    // prefix with name and module id plus number
                    thePrefix = string.Format("{0}{1}", isMaster, (int)moduleID + moduleNumber);
                }

                returnValue = Result.NO_ERROR;
            }
            catch (Exception f)
            {
                // put out error message
                string message = string.Format("Function failed with Exception:\n" +
                    "Source: {0}\n" +
                    "StackTrace: {1}\n" +
                    "Message: {2}",
                    f.Source,
                    f.StackTrace,
                    f.Message);
                MessageBox.Show(message, "GALDELIO.Core.Client - ClientSettings.GetSectionNamePrefix", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // seems there is a major problem with file accessing -> restore error code
                returnValue = Result.FUNCTION_EXCEPTION_OCCURED;
            }

            return returnValue;
        }

        /// <summary>
        /// Small helper function which checks the existence of the directory of a filepath and creates it if missing.
        /// If it still doesn't exist, a message will be shown and FUNCTION_CALL_FAILED returned.
        /// </summary>
        /// <param name="theFile">Path to file.</param>
        /// <returns>FUNCTION_CALL_FAILED if path doesn't exist.</returns>
        private Result checkFilePath(string theFile)
        {
            try
            {
                Result returnValue = Result.NO_ERROR;

                //A
                string directory = Path.GetDirectoryName(theFile);

                //B
                if (Directory.Exists(directory) == false)
                {
                    // create directory if not existing
                    Directory.CreateDirectory(directory);

                    if (Directory.Exists(directory) == false)
                    {
                        MessageBox.Show("Path doesn't exist!", "SystemSettings-Writing", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return Result.FUNCTION_CALL_FAILED;
                    }
                }

                return returnValue;
            }
            catch (Exception exception)
            {
                string message = string.Format("Function failed with Exception:\n" +
                    "Source: {0}\n" +
                    "StackTrace: {1}\n" +
                    "Message: {2}",
                    exception.Source,
                    exception.StackTrace,
                    exception.Message);
                MessageBox.Show(message, "GALDELIO.Core.Client - ClientSettings.GetSectionNamePrefix", MessageBoxButtons.OK, MessageBoxIcon.Error);

                return Result.FUNCTION_EXCEPTION_OCCURED;
            }
        }

        /// <summary>
        /// The order is resolve the path, ensure the directory exists, then write. Each step runs
        /// only if the previous one returned NO_ERROR, and the first failing result is returned.
        /// </summary>
        public Result SaveToIniFile()
		{
			Result returnValue						= Result.NO_ERROR;

			try
			{
				Result result						= Result.FUNCTION_CALL_FAILED;
				// get default configuration file
				string targetFile;
				result								= this.GetDefaultTargetFile(out targetFile);
				// if we can have a target file delivered, do:
				if (result == Result.NO_ERROR)
				{
					// make sure the target directory exists
					result							= this.checkFilePath(targetFile);

					if (result == Result.NO_ERROR)
					{
						// write settings to file
						result						= this.writeSettings(targetFile);
					}
					returnValue						= result;
				} // if (result == Result.NO_ERROR)
				else
				{
					returnValue						= result;
				} // if (result == Result.NO_ERROR)
			} // try
			catch (Exception f)
			{
				// put out error message
				string message						= string.Format("Function failed with Exception:\n"+
					"Source: {0}\n"+
					"StackTrace: {1}\n"+
					"Message: {2}",
					f.Source,
					f.StackTrace,
					f.Message);
				MessageBox.Show(message,"GALDELIO.Core.Client - ClientSettings.GetDefaultTargetFile",MessageBoxButtons.OK,MessageBoxIcon.Error);
				// seems there is a major problem with file accessing -> restore error code
				returnValue							= Result.FUNCTION_EXCEPTION_OCCURED;
			} // catch (Exception f)

			return returnValue;
		}

		/// <summary>
		/// Only String.Empty falls back to the default path. Any other name is written as given.
		/// </summary>
		public Result SaveToIniFile(string theConfigFile)
		{
			Result returnValue						= Result.NO_ERROR;

			try
			{
				Result result						= Result.FUNCTION_CALL_FAILED;

                // if no file name is given, use the default target file
                if (theConfigFile == String.Empty)
                {
                    //A
				    result = SaveToIniFile();
				    returnValue = result;
                }
                else
                {
                    result = checkFilePath(theConfigFile);

                    // write settings to file
                    result = this.writeSettings(theConfigFile);
                    returnValue = result;
                }
			} // try
			catch (Exception f)
			{
				// put out error message
				string message						= string.Format("Function failed with Exception:\n"+
					"Source: {0}\n"+
					"StackTrace: {1}\n"+
					"Message: {2}",
					f.Source,
					f.StackTrace,
					f.Message);
				MessageBox.Show(message,"GALDELIO.Core.Client - ClientSettings.GetDefaultTargetFile",MessageBoxButtons.OK,MessageBoxIcon.Error);
				// seems there is a major problem with file accessing -> restore error code
				returnValue							= Result.FUNCTION_EXCEPTION_OCCURED;
			} // catch (Exception f)

			return returnValue;
		}

		/// <summary>
		/// Writes one section per non-empty dictionary, named "[prefix.Kind]" with the brackets
		/// included in the section name. Each section starts with a "ValueCount" entry holding the
		/// number of entries, which readSettings uses to know how many key lines follow the header.
		/// An empty dictionary writes no section at all.
		/// </summary>
		private Result writeSettings(string theConfigFile)
		{
			Result returnValue						= Result.NO_ERROR;
			string sectionNamePrefix                = "";
			string sectionName						= "";
            
			try
			{
                // get prefix for all our sectionnames
                returnValue							= this.getSectionNamePrefix(out sectionNamePrefix);

                // write all we have:
                // string values:
                if (this.m_DictionaryString.Count > 0)
                {
                    // write out common section entry
                    sectionName = string.Format("[{0}.String]",sectionNamePrefix);
                    this.UtilityIniFile.Write(theConfigFile, sectionName, "ValueCount", this.m_DictionaryString.Count.ToString());

                    foreach (KeyValuePair<String, String> myEnumeratorString in this.m_DictionaryString)
                    {
                        // returnValue ends up holding the result of the last Write in the method
                        // only.
                        returnValue						= this.UtilityIniFile.Write(theConfigFile, sectionName, myEnumeratorString.Key, myEnumeratorString.Value);
                    } // foreach ...
                }

                //Double
                if (this.m_DictionaryDouble.Count > 0)
                {
                    // write out common section entry
                    sectionName = string.Format("[{0}.Double]", sectionNamePrefix);
                    this.UtilityIniFile.Write(theConfigFile, sectionName, "ValueCount", this.m_DictionaryDouble.Count.ToString());

                    foreach (KeyValuePair<String, Double> myEnumeratorDouble in this.m_DictionaryDouble)
                    {
                        returnValue						= this.UtilityIniFile.Write(theConfigFile, sectionName, myEnumeratorDouble.Key, myEnumeratorDouble.Value);
                    } // foreach ...
                }

                //Int32
                if (this.m_DictionaryInt32.Count > 0)
                {
                    // write out common section entry
                    sectionName = string.Format("[{0}.Int32]", sectionNamePrefix);
                    this.UtilityIniFile.Write(theConfigFile, sectionName, "ValueCount", this.m_DictionaryInt32.Count.ToString());

                    foreach (KeyValuePair<String, Int32> myEnumeratorInt32 in this.m_DictionaryInt32)
                    {
                        returnValue						= this.UtilityIniFile.Write(theConfigFile, sectionName, myEnumeratorInt32.Key, myEnumeratorInt32.Value);
                    } // foreach ...
                }

                //Boolean
                if (this.m_DictionaryBoolean.Count > 0)
                {
                    // write out common section entry
                    sectionName = string.Format("[{0}.Boolean]", sectionNamePrefix);
                    this.UtilityIniFile.Write(theConfigFile, sectionName, "ValueCount", this.m_DictionaryBoolean.Count.ToString());

                    foreach (KeyValuePair<String, Boolean> myEnumeratorBoolean in this.m_DictionaryBoolean)
                    {
                        returnValue						= this.UtilityIniFile.Write(theConfigFile, sectionName, myEnumeratorBoolean.Key, myEnumeratorBoolean.Value);
                    } // foreach ...
                }

			} // try
			catch (Exception f)
			{
				// put out error message
				string message						= string.Format("Function failed with Exception:\n"+
					"Source: {0}\n"+
					"StackTrace: {1}\n"+
					"Message: {2}",
					f.Source,
					f.StackTrace,
					f.Message);
				MessageBox.Show(message,"GALDELIO.Core.Client - ClientSettings.GetDefaultTargetFile",MessageBoxButtons.OK,MessageBoxIcon.Error);
				// seems there is a major problem with file accessing -> restore error code
				returnValue							= Result.FUNCTION_EXCEPTION_OCCURED;
			} // catch (Exception f)

			return returnValue;
		}

		/// <summary>
		/// Reads from the default path. If no path can be built, the GetDefaultTargetFile result is
		/// returned and nothing is read.
		/// </summary>
		public Result LoadFromIniFile()
		{
			Result returnValue = Result.NO_ERROR;

			try
			{
				Result result = Result.FUNCTION_CALL_FAILED;
				// get default configuration file
				string targetFile;
				result = this.GetDefaultTargetFile(out targetFile);
                // read settings from file
                if (result == Result.NO_ERROR)
                {
                    result = this.readSettings(targetFile);
                }

                returnValue = result;
			} // try
			catch (Exception f)
			{
				// put out error message
				string message = string.Format("Function failed with Exception:\n" +
					"Source: {0}\n" +
					"StackTrace: {1}\n" +
					"Message: {2}",
					f.Source,
					f.StackTrace,
					f.Message);
				MessageBox.Show(message, "GALDELIO.Core.Client - ClientSettings.GetDefaultTargetFile", MessageBoxButtons.OK, MessageBoxIcon.Error);
				// seems there is a major problem with file accessing -> restore error code
				returnValue = Result.FUNCTION_EXCEPTION_OCCURED;
			} // catch (Exception f)

			return returnValue;
		}

		/// <summary>
		/// Only String.Empty falls back to the default path. A named file is passed straight to
		/// readSettings, which reports COMMAND_FILE_NOT_FOUND if it is absent.
		/// </summary>
		public Result LoadFromIniFile(string theConfigFile)
		{
			Result returnValue						= Result.NO_ERROR;

			try
			{
				Result result						= Result.FUNCTION_CALL_FAILED;

                // if no file name is given, use the default target file
                if (theConfigFile == String.Empty)
                {
                    //A
                    result = LoadFromIniFile();
                    returnValue = result;
                }
                else
                {
                    result = readSettings(theConfigFile);
                    returnValue = result;
                }
			} // try
			catch (Exception f)
			{
				// put out error message
				string message						= string.Format("Function failed with Exception:\n"+
					"Source: {0}\n"+
					"StackTrace: {1}\n"+
					"Message: {2}",
					f.Source,
					f.StackTrace,
					f.Message);
				MessageBox.Show(message,"GALDELIO.Core.Client - ClientSettings.GetDefaultTargetFile",MessageBoxButtons.OK,MessageBoxIcon.Error);
				// seems there is a major problem with file accessing -> restore error code
				returnValue							= Result.FUNCTION_EXCEPTION_OCCURED;
			} // catch (Exception f)

			return returnValue;
		}

		/// <summary>
		/// Uses the same section names as writeSettings and the same prefix. A dictionary is
		/// cleared and refilled only when its section header line is found, so kinds missing from
		/// the file keep their current in-memory values. Any exception is shown in a message box
		/// and reported as FUNCTION_EXCEPTION_OCCURED.
		/// </summary>
		private Result readSettings(string theConfigFile)
		{
			Result returnValue						= Result.NO_ERROR;
			string sectionNamePrefix                = "";
            
			try
			{
                string sectionNameString            = "";
                string sectionNameDouble            = "";
                string sectionNameInt32             = "";
                string sectionNameBoolean           = "";
                int pos                             = 0;

                // get prefix for all our sectionnames
                this.getSectionNamePrefix(out sectionNamePrefix);

                // build all section names
                sectionNameString                   = string.Format("[{0}.String]", sectionNamePrefix);
                sectionNameDouble                   = string.Format("[{0}.Double]", sectionNamePrefix);
                sectionNameInt32                    = string.Format("[{0}.Int32]", sectionNamePrefix);
                sectionNameBoolean                  = string.Format("[{0}.Boolean]", sectionNamePrefix);

				// check if file exists at all
				if (File.Exists(theConfigFile) == false)
				{
					// A missing file leaves every dictionary unchanged.
					returnValue						= Result.COMMAND_FILE_NOT_FOUND;
					return returnValue;
				} // if (File.Exists(theConfigFile) == false)

				// open file for reading
				StreamReader objStreamReader		= new StreamReader(theConfigFile);
				string tempString					= "";
				ArrayList tempArrayList				= new ArrayList();

				// read all lines out of the file
				while (tempString != null)
				{
					// read line out of file
					tempString						= objStreamReader.ReadLine();
					// add last read line into temp array
					if (tempString != null)
					{
						tempArrayList.Add(tempString);
					}
				} // while (tempString != null)

				// close reader
				objStreamReader.Close();

				int valueCount						= 0;
				string keyString					= "";
				string theValueString				= "";
                double theValueDouble               = 0.0d;
				int theValueInt32					= 0;
                bool theValueBoolean                = false;

				// look for all our sections
                for (int myCountLine = 0; myCountLine < tempArrayList.Count; myCountLine++)
                {
                    // Headers are matched by substring, including the brackets, so a line only has
                    // to contain "[prefix.Kind]" to start that section.
                    tempString = tempArrayList[myCountLine].ToString();

                    // section String found
                    pos = tempString.IndexOf(sectionNameString);
                    if (-1 < pos)
                    {
                        // read the ValueCount entry
                        valueCount = 0;
                        // If the entry is missing or unreadable, valueCount stays 0 and the
                        // section is cleared but not refilled.
                        UtilityIniFile.Read(theConfigFile, sectionNameString, "ValueCount", out valueCount);

                        // clear member variable
                        this.m_DictionaryString.Clear();

                        // Consumes exactly valueCount key lines after the header. Lines containing
                        // "ValueCount" and empty lines are skipped without counting. Any other
                        // line, comments included, counts as an entry. If the file runs out first,
                        // indexing throws, and the catch handles it.
                        for (int myCountValue = 0; myCountValue < valueCount; myCountValue++)
                        {
                            myCountLine++;
                            tempString = tempArrayList[myCountLine].ToString();

                            // skip the count entry and empty lines
                            if ((-1 < tempString.IndexOf("ValueCount")) || (tempString == String.Empty))
                            {
                                // Undoes the loop's increment so that a skipped line does not use
                                // up one of the valueCount entries.
                                myCountValue--;
                                continue;
                            }

                            // key is everything in front of "="
                            pos = tempString.IndexOf("=");
                            // The key is the text before the first "=". A line without "=" gives
                            // -1, Substring throws, and loading stops in the catch. Any key
                            // containing "ValueCount" is always skipped on reload.
                            keyString = tempString.Substring(0, pos);

                            // The value is re-read through IniFile by key rather than parsed from
                            // the line, so the line is only used to find key names.
                            UtilityIniFile.Read(theConfigFile, sectionNameString, keyString, out theValueString);
                            this.Set(keyString, theValueString);
                        }
                    }

                    // section Double found
                    pos = tempString.IndexOf(sectionNameDouble);
                    if (-1 < pos)
                    {
                        // read the ValueCount entry
                        valueCount = 0;
                        UtilityIniFile.Read(theConfigFile, sectionNameDouble, "ValueCount", out valueCount);

                        // clear member variable
                        this.m_DictionaryDouble.Clear();

                        for (int myCountValue = 0; myCountValue < valueCount; myCountValue++)
                        {
                            myCountLine++;
                            tempString = tempArrayList[myCountLine].ToString();

                            // skip the count entry and empty lines
                            if ((-1 < tempString.IndexOf("ValueCount")) || (tempString == String.Empty))
                            {
                                myCountValue--;
                                continue;
                            }

                            // key is everything in front of "="
                            pos = tempString.IndexOf("=");
                            keyString = tempString.Substring(0, pos);

                            // Conversion of the stored text to a double is left to IniFile.Read.
                            // Whatever it yields in theValueDouble is stored.
                            UtilityIniFile.Read(theConfigFile, sectionNameDouble, keyString, out theValueDouble);
                            this.Set(keyString, theValueDouble);
                        }
                    }

                    // section Int32 found
                    pos = tempString.IndexOf(sectionNameInt32);
                    if (-1 < pos)
                    {
                        // read the ValueCount entry
                        valueCount = 0;
                        UtilityIniFile.Read(theConfigFile, sectionNameInt32, "ValueCount", out valueCount);

                        // clear member variable
                        this.m_DictionaryInt32.Clear();

                        for (int myCountValue = 0; myCountValue < valueCount; myCountValue++)
                        {
                            myCountLine++;
                            tempString = tempArrayList[myCountLine].ToString();

                            // skip the count entry and empty lines
                            if ((-1 < tempString.IndexOf("ValueCount")) || (tempString == String.Empty))
                            {
                                myCountValue--;
                                continue;
                            }

                            // key is everything in front of "="
                            pos = tempString.IndexOf("=");
                            keyString = tempString.Substring(0, pos);

                            // Whatever IniFile.Read yields in theValueInt32 is stored, and this
                            // variable keeps its last value between keys.
                            UtilityIniFile.Read(theConfigFile, sectionNameInt32, keyString, out theValueInt32);
                            this.Set(keyString, theValueInt32);
                        }
                    }

                    // section Boolean found
                    pos = tempString.IndexOf(sectionNameBoolean);
                    if (-1 < pos)
                    {
                        // read the ValueCount entry
                        valueCount = 0;
                        UtilityIniFile.Read(theConfigFile, sectionNameBoolean, "ValueCount", out valueCount);

                        // clear member variable
                        this.m_DictionaryBoolean.Clear();

                        for (int myCountValue = 0; myCountValue < valueCount; myCountValue++)
                        {
                            myCountLine++;
                            tempString = tempArrayList[myCountLine].ToString();

                            // skip the count entry and empty lines
                            if ((-1 < tempString.IndexOf("ValueCount")) || (tempString == String.Empty))
                            {
                                myCountValue--;
                                continue;
                            }

                            // key is everything in front of "="
                            pos = tempString.IndexOf("=");
                            keyString = tempString.Substring(0, pos);

                            // Whatever IniFile.Read yields in theValueBoolean is stored, and this
                            // variable keeps its last value between keys.
                            UtilityIniFile.Read(theConfigFile, sectionNameBoolean, keyString, out theValueBoolean);
                            this.Set(keyString, theValueBoolean);
                        }
                    }
                }

			} // try
			catch (Exception f)
			{
				// put out error message
				string message						= string.Format("Function failed with Exception:\n"+
					"Source: {0}\n"+
					"StackTrace: {1}\n"+
					"Message: {2}",
					f.Source,
					f.StackTrace,
					f.Message);
				MessageBox.Show(message,"GALDELIO.Core.Client - ClientSettings.GetDefaultTargetFile",MessageBoxButtons.OK,MessageBoxIcon.Error);
				// seems there is a major problem with file accessing -> restore error code
				returnValue							= Result.FUNCTION_EXCEPTION_OCCURED;
			} // catch (Exception f)

			return returnValue;
        }

        #endregion // >====================================>| methods of inifile access |<====================================<
    } // public class ClientSettings
} // namespace GALDELIO.Core.Client
