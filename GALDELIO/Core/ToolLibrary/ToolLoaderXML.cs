using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.XPath;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.ToolLibrary.Deprecated;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using Type = GALDELIO.Core.Client.IContracts.Enumerations.Type;

namespace GALDELIO.Core.ToolLibrary
{
	/// <summary>
	/// Provides methods for loading and saving of drill tool libraries as XML.
	/// </summary>
	public class ToolLoaderXML : ToolLoader
	{
		#region Methods

		/// <summary>
		/// Reads a drill tool library from an XML file. Returns true if there was no error.
		/// </summary>
		/// <param name="theFileName">Name of the file that conatins the drill tool library as XML.</param>
		/// <param name="theToolLibraryData">Result parameter that gets the drill tool library data after return of the function.</param>
		/// <returns>Returns true if no error occurred and the drill tool library data was read, otherwise false.</returns>
		public override bool Load(string theFileName, out ToolLibraryData theToolLibraryData)
		{
			// read all tool data from XML file
			bool lReadResult = this.readXML(theFileName, out theToolLibraryData);

			// sanity check
			if ((theToolLibraryData != null) && !theToolLibraryData.CheckConsistency())
			{
				// try to fix tool library consistency problems and save this repaired tool library to disk
				theToolLibraryData.FixConsistency();
				// The repaired library overwrites the loaded file; a read-only file makes Save
				// throw ReadOnlyException, which is reported here and not propagated.
				try
				{
					this.Save(theFileName, theToolLibraryData);
				}
				catch (ReadOnlyException ex)
				{
					CProMessageBox.ShowException(ex);
				}
			}

			// Reports only the read result; whether the repair save succeeded is not reflected.
			return lReadResult;
		}

		/// <summary>
		/// Writes drill machine tools into an XML file. Returns true if no error occurred.
		/// </summary>
		/// <param name="theFileName">XML file where the drill machine tools should be written to. The file must not be read only.</param>
		/// <param name="theToolLibraryData">Collection of drill tools.</param>
		/// <returns>True if no error occurred, otherwise false.</returns>
		public override bool Save(string theFileName, ToolLibraryData theToolLibraryData)
		{
			try
			{
				return this.writeXML(theFileName, theToolLibraryData);
			}
			catch (Exception theException)
			{
				// Rethrowing the caught variable resets the exception's stack trace to this line.
				throw theException;
			}
		}

		/// <summary>
		/// Reads the drill tool library from an xml file. Returns true if all alright.
		/// </summary>
		/// <param name="theToolName">XML file that contains the drill tool library data.</param>
		/// <param name="theToolLibraryData">Result parameter that gets the drill tool library data after the function returns.</param>
		/// <returns>True if all alright, otherwise false.</returns>
		private bool readXML(string theToolName, out ToolLibraryData theToolLibraryData)
		{
			// Out parameter must be assigned before any return, so failures return with null data.
			theToolLibraryData = null;

			// read all tool data from XML file
			try
			{
				using (TextReader textReader = new StreamReader(theToolName))
				{
					XmlSerializer xmlSerializer = new XmlSerializer(typeof(ToolLibraryData));
					theToolLibraryData = (ToolLibraryData)xmlSerializer.Deserialize(textReader);
				}
			}
			catch (System.Xml.XmlException ex)
			{
				CProMessageBox.ShowError(CoreErrorIds.ToolLibraryInvalidXmlId, ex.Message);

				return false;
			}
			catch (System.InvalidOperationException ex)
			{
				// InnerException is assumed non-null here; XmlSerializer wraps parse and mapping
				// errors from Deserialize in InvalidOperationException, and the root-element
				// mismatch text is matched below by id.
				string lExceptionMessage = ex.InnerException.Message;				
				
				if (lExceptionMessage.Contains(CoreErrorIds.ToolLibraryLaserNoToolLibraryId))
				{
					// On Yes the laser library is upgraded and read again; otherwise control falls
					// through to the next check and then to the generic error.
					DialogResult lLaserDlgResult = CProMessageBox.ShowDialog(ProgResourceStrings.DLG_ERROR_TOOLLIB, ProgResourceStrings.DLG_ERROR_TOOLLIB_OLDLIBRARY_LASER, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

					if (lLaserDlgResult == DialogResult.Yes && ToolLoaderXML.UpgradeLaserToolLibrary(theToolName))
					{
						return this.readXML(theToolName, out theToolLibraryData);
					}
				}
				
				if (lExceptionMessage.Contains(CoreErrorIds.ToolLibraryNoToolLibraryId))
				{
					DialogResult lDlgResult = CProMessageBox.ShowDialog(ProgResourceStrings.DLG_ERROR_TOOLLIB, ProgResourceStrings.DLG_ERROR_TOOLLIB_OLDLIBRARY, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

					if (lDlgResult == DialogResult.Yes)
					{
						// Only UpgradeLaserToolLibrary is called on this path; UpgradeToolLibrary
						// is not reached from the shown code.
						if (ToolLoaderXML.UpgradeLaserToolLibrary(theToolName))
						{
							// Retries the whole read after the file was rewritten; if the upgraded
							// file still fails with the same message the user is asked again, so
							// each pass needs a Yes to recurse.
							return this.readXML(theToolName, out theToolLibraryData);
						}
					}
				}

				// Reached when the user declines, the upgrade returns false, or the message
				// matches neither id.
				CProMessageBox.ShowError(CoreErrorIds.ToolLibraryInvalidXmlId, "The tool library file could not be read.");

				return false;
			}
			catch (Exception ex)
			{
				CProMessageBox.ShowException(ex);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Changes an old laser tool library file to work with new framework by removing the attributes of its library elements.
		/// </summary>
		/// <param name="theTooName">Path and File Name of the tool library file</param>
		private static bool UpgradeLaserToolLibrary(object theTooName)
		{
			XmlDocument lXMLDocument = new XmlDocument();
			// No resolver, so external DTDs and entities in the file are not fetched.
			lXMLDocument.XmlResolver = null;
			lXMLDocument.Load((string)theTooName);

			XPathNavigator lXPathNavigator = lXMLDocument.CreateNavigator();
			lXPathNavigator.MoveToChild("ToolLibrary", "");

			// GetElementsByTagName matches at any depth, not only the root element.
			XmlNodeList lXMLNodes = lXMLDocument.GetElementsByTagName("ToolLibrary");
			XmlNodeList lXMLLaserNodes = lXMLDocument.GetElementsByTagName("LaserToolLibrary");

			foreach (XmlNode lXMLSubNode in lXMLNodes)
			{
				XmlAttributeCollection lXMLAttributes = lXMLSubNode.Attributes;
				//remove all attributes
				lXMLAttributes.RemoveAll();
			}

			foreach (XmlNode lXMLSubNode in lXMLLaserNodes)
			{
				XmlAttributeCollection lXMLAttributes = lXMLSubNode.Attributes;
				//remove all attributes
				lXMLAttributes.RemoveAll();
			}

			// Overwrites the original file in place; load or save exceptions are not caught here
			// and reach the generic handler in readXML.
			lXMLDocument.Save((string)theTooName);

			return true;
		}

		/// <summary>
		/// Changes the old tool library file to work with new framework
		/// </summary>
		/// <param name="theTooName">Path and File Name of the tool library file</param>
		private static bool UpgradeToolLibrary(object theTooName)
		{
			XmlDocument lXmlOld = new XmlDocument();
			lXmlOld.XmlResolver = null;
			lXmlOld.Load((string)theTooName);

			XmlNode lLibraryNode = null;

			int lLibIndex, lToolIndex;
			// Only top-level nodes are searched; returns false when no ToolLibrary root exists.
			for (lLibIndex = 0; lLibIndex < lXmlOld.ChildNodes.Count; lLibIndex++)
				if (lXmlOld.ChildNodes[lLibIndex].Name == "ToolLibrary")
				{
					lLibraryNode = lXmlOld.ChildNodes[lLibIndex];
					break;
				}

			if (lLibraryNode == null)
				return false;

			for (lToolIndex = 0; lToolIndex < lLibraryNode.ChildNodes.Count; lToolIndex++)
			{
				XmlNode lToolNode = lLibraryNode.ChildNodes[lToolIndex];

				// Breaks right after the first match, so modifying the attribute does not disturb
				// the enumeration.
				foreach (XmlAttribute lXmlAttribute in lToolNode.Attributes)
				{
					if (lXmlAttribute.Name == "toolType")
					{
						lXmlAttribute.InnerText = Type.ToolType.Mill.ToString();
						break;
					}
				}

				XmlAttribute lXmlAttributeToolType = lXmlOld.CreateAttribute("ToolType");
				lXmlAttributeToolType.InnerText = Type.ToolType.Mill.ToString();

				// Every child node gets a new ToolType attribute set to Mill; appending to a node
				// whose Attributes is null, such as a text or comment node, would throw.
				lToolNode.Attributes.Append(lXmlAttributeToolType);
			}


			try
			{
				lXmlOld.Save((string)theTooName);
			}
			catch (Exception ex)
			{
				CProMessageBox.ShowException(ex);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Writes the drill machine tools into an xml file. Returns true if no error occurred.
		/// </summary>
		/// <param name="theTooName">XML file where the drill machine tools should be written to. The files must not be read only.</param>
		/// <param name="theToolLibraryDat">Collection of drill tools.</param>
		/// <returns>True if no error occurred.</returns>
		private bool writeXML(string theTooName, ToolLibraryData theToolLibraryDat)
		{
			if (theTooName == null)
				return false;

			FileInfo lFile = new FileInfo(theTooName);

			// no not overwrite a read only file
			//
			if (lFile.Exists && lFile.IsReadOnly)
				throw new ReadOnlyException(CoreErrorIds.ToolLibraryWriteReadOnlyId + theTooName);

			try
			{
				// StreamWriter creates or truncates the file, so a serialization failure can leave
				// it partially written.
				using (TextWriter textWriter = new StreamWriter(theTooName))
				{
					XmlSerializer xmlSerializer = new System.Xml.Serialization.XmlSerializer(typeof(ToolLibraryData));
					xmlSerializer.Serialize(textWriter, theToolLibraryDat);
					textWriter.Close();
				}
			}
			catch (Exception ex)
			{
				CProMessageBox.ShowException(ex);
				return false;
			}

			return true;
		}

		#endregion
	}
}
