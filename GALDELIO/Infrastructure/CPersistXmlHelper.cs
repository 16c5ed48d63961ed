using DeviceError;
using System;
using System.IO;
using System.Xml;
using System.Windows.Forms;

namespace Infrastructure
{
    /// <summary>
    /// This class can be used to read stored data
    ///
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
   public class CPersistXmlHelper
   {
      /// <summary>
      /// Gets an array of all section names
      /// </summary>
      /// <param name="nMaxChars">Max. buffer size</param>
      /// <param name="strFileName">File name
      /// </param>
      /// <param name="nFound">Number of characters of the found section names
      /// </param>
      /// <returns>
      /// The section names, or null if none were found
      /// </returns>
      public static String[] GetSectionNames( Int32 nMaxChars,
                                                String strFileName,
                                                ref UInt32 nFound)
      {
          // Returns null rather than an empty array when the file has no root element or the root
          // has no children.
          XmlDocument doc = null;
          XmlTextReader xmlTextReader = null;
          XmlNode pSecNames = null;
          XmlNodeList pNodes = null;
          String[] SecName = new String[0];
          int i = 0;

          Exception Error = null;
          nFound = 0;
          SecName = null;

          // Load the data file into XmlDocument
          doc = new XmlDocument();
          try
          {
              xmlTextReader = new XmlTextReader(strFileName);
              // With the resolver cleared, external entities and DTDs referenced by the file are
              // not fetched.
              xmlTextReader.XmlResolver = null;
              // Whitespace nodes are dropped, so only real child nodes count as sections.
              xmlTextReader.WhitespaceHandling = WhitespaceHandling.None; 
              doc.Load(xmlTextReader);
              xmlTextReader.Close();

              pSecNames = doc.DocumentElement;

              if (pSecNames != null)
              {
                  // Only child elements are taken; comments and text nodes are not sections.
                  pNodes = pSecNames.SelectNodes("*");
                  int numSections = pNodes.Count;
                  if (numSections > 0)
                  {
                      // Get the section names
                      i = 0;
                      SecName = new String[numSections];

                      for (i = 0; i < numSections; i++)
                      {
                          SecName[i] = pNodes[i].Name;
                          // nFound adds up name lengths and is not a count of sections. For
                          // sections "Axis" and "Port" it comes to 8. nMaxChars is never checked.
                          nFound += (uint)pNodes[i].Name.Length;
                      }
                  }
              }
          }
          catch (Exception e)
          {
              // Any load or parse error shows a message box and returns whatever was collected,
              // which is normally null. The reader is not closed on this path.
              Error = e;
              MessageBox.Show(String.Format("CPersistXmlHelper: {0}, source: {1}", Error.Message, Error.Source));
              return SecName;
          }
          return SecName;
      }
   }
}
