/*
 * Builds a new settings XML file by starting from a copy of the default settings file and filling
 * its settings with values read from a source settings file of the same name, then saving the
 * result over the target file. Callers either call StartMerge directly or note source, scope and
 * target triples with AssignMergeList and run them all with MergeSettings, which ends with the
 * PerformAdditionalMerging hook. Inside StartMerge, findXPath turns each default settings node
 * into an XPath that getNodeValue uses to read the source document and updateNodeValue uses to
 * write into the result. Two specially keyed settings also name files, which are copied into the
 * global profile folder after the merge, subject to the overwriteTargetFile hook.
 */
#region references
using System;
using System.Linq;
using System.Text;
using System.Xml;
using System.IO;

using GALDELIO.Core.UI.CoreUtility;
using GALDELIO.Core.IContracts;
#endregion

namespace GALDELIO.Core.UI.Common
{
    /// <summary>
    /// Besides the merge list, instance state is only the application type; overwriteTargetFile and
    /// PerformAdditionalMerging are virtual so a derived merger can change file copying and add
    /// merge steps.
    /// </summary>
    public class SettingsMerger
    {
        // keys whose values name files that are copied to the global profile
        private static readonly string FirstFileKey = LocalizationHelper.ResourceCatalog.eddZd7xLc(596);
        private static readonly string SecondFileKey = LocalizationHelper.ResourceCatalog.eddZd7xLc(630);

        // file names of the default, target and source settings files
        private static readonly string DefaultFileNameFormat = LocalizationHelper.ResourceCatalog.eddZd7xLc(680);
        private static readonly string TargetFileNameFormat = LocalizationHelper.ResourceCatalog.eddZd7xLc(712);
        private static readonly string SourceFileNameFormat = LocalizationHelper.ResourceCatalog.eddZd7xLc(730);
        /// <summary>
        /// Format, filled with the settings file name, for the backup copy written next to the
        /// target file before the target is replaced.
        /// </summary>
        private static readonly string BackupFileNameFormat = LocalizationHelper.ResourceCatalog.eddZd7xLc(1076);

        /// <summary>
        /// Evaluated against the default document's root element to find the sections whose entries
        /// hold the settings to merge.
        /// </summary>
        private static readonly string SectionsXPath = LocalizationHelper.ResourceCatalog.eddZd7xLc(748);
        private static readonly string PredecessorAttribute = LocalizationHelper.ResourceCatalog.eddZd7xLc(786);
        private static readonly string ObsoleteAttribute = LocalizationHelper.ResourceCatalog.eddZd7xLc(806);
        private static readonly string KeyAttribute = LocalizationHelper.ResourceCatalog.eddZd7xLc(838);
        /// <summary>
        /// A setting that carries ConditionAttribute is merged only when its
        /// ConditionValueAttribute equals ConditionMergeValue; otherwise it keeps its default
        /// value.
        /// </summary>
        private static readonly string ConditionAttribute = LocalizationHelper.ResourceCatalog.eddZd7xLc(848);
        private static readonly string ConditionValueAttribute = LocalizationHelper.ResourceCatalog.eddZd7xLc(880);
        private static readonly string ConditionMergeValue = LocalizationHelper.ResourceCatalog.eddZd7xLc(912);

        // parts used to build the XPath of a predecessor setting
        private static readonly string PredecessorSeparator = LocalizationHelper.ResourceCatalog.eddZd7xLc(926);
        /// <summary>
        /// XPathHeadMarker and XPathHeadSuffix cut the section step out of a setting's XPath and
        /// XPathTailMarker marks where the kept rest begins, so a predecessor section name can be
        /// spliced in between.
        /// </summary>
        private static readonly string XPathHeadMarker = LocalizationHelper.ResourceCatalog.eddZd7xLc(932);
        private static readonly string XPathHeadSuffix = LocalizationHelper.ResourceCatalog.eddZd7xLc(966);
        private static readonly string XPathTailMarker = LocalizationHelper.ResourceCatalog.eddZd7xLc(1000);
        private static readonly string XPathTailLengthMarker = LocalizationHelper.ResourceCatalog.eddZd7xLc(1038);

        // version node names of the copied files
        private static readonly string FirstVersionNodeName = LocalizationHelper.ResourceCatalog.eddZd7xLc(1102);
        private static readonly string SecondVersionNodeName = LocalizationHelper.ResourceCatalog.eddZd7xLc(1128);

        private ApplicationType myApplicationType;

        public void SetApplicationType(ApplicationType theType) { myApplicationType = theType; }

        /// <summary>
        /// Each path argument is a folder; every file name is built from theSettingsFileName with
        /// its matching format. When isDefFileUpdate is true, no source values are read and no
        /// backup is written, but condition and predecessor attributes are still stripped and the
        /// result still replaces the target.
        /// </summary>
        public void StartMerge(string theSourceFilePath, string theSettingsFileName, string theTargetFilePath, bool isDefFileUpdate)
        {
            // if there is no source file loaded, there is nothing to merge
            if (theSourceFilePath == string.Empty)
                return;

            if (theSettingsFileName == string.Empty)
                return;

            // The default file comes from the application's default configuration folder, while
            // target and source come from the folders passed in.
            string defaultFilePath = Path.Combine(SettingsConfiguration.GetDefaultConfigPath(), string.Format(DefaultFileNameFormat, theSettingsFileName));
            string targetFilePath = Path.Combine(theTargetFilePath, string.Format(TargetFileNameFormat, theSettingsFileName));
            string sourceFilePath = Path.Combine(theSourceFilePath, string.Format(SourceFileNameFormat, theSettingsFileName));

            // files referenced by the settings, to be copied to the global profile
            string[] sourceFiles = new string[2];
            // Slot 0 belongs to FirstFileKey and slot 1 to SecondFileKey; a slot left empty means
            // no copy, since File.Exists returns false for an empty path.
            sourceFiles[0] = string.Empty;
            sourceFiles[1] = string.Empty;
            string[] targetFiles = new string[2];
            targetFiles[0] = string.Empty;
            targetFiles[1] = string.Empty;

            // if there is no such file, there is nothing to do
            if (!File.Exists(defaultFilePath))
                return;
            // The target file must already exist, yet its content is never read; it is only backed
            // up and then overwritten by the merged result.
            if (!File.Exists(targetFilePath))
                return;

            // read the default file
            XmlDocument defaultDoc = new XmlDocument();
            defaultDoc.Load(defaultFilePath);

            // read the source file
            XmlDocument sourceDoc = new XmlDocument();
            // A missing source file leaves sourceDoc without a DocumentElement, so getNodeValue
            // returns empty for every key and each setting keeps its default value.
            if (File.Exists(sourceFilePath))
                sourceDoc.Load(sourceFilePath);

            // the overall result, based on the defaults
            XmlDocument result = new XmlDocument();
            // Loaded separately from defaultDoc so that defaultDoc can be walked while result is
            // edited; both start with the same content.
            result.Load(defaultFilePath);

            XmlNodeList sections = defaultDoc.DocumentElement.SelectNodes(SectionsXPath);
            foreach (XmlNode section in sections)
            {
                foreach (XmlNode entry in section)
                {
                    // Each entry's first child is taken as the container whose child nodes are the
                    // individual settings.
                    XmlNode settingsNode = entry.FirstChild;
                    // The path is computed in the default document and then applied to result and
                    // sourceDoc, so matching relies on the same element names, positions and Name
                    // or Provider attributes existing there.
                    string xpath = findXPath(settingsNode);

                    if (result.DocumentElement.SelectSingleNode(xpath) == null)
                        continue;

                    foreach (XmlNode setting in settingsNode.ChildNodes)
                    {
                        // Every setting must carry KeyAttribute; its value is compared with the
                        // SettingsUtility.ATTRIBUTE_NAME value of the nodes found in result and in
                        // the source.
                        string key = setting.Attributes[KeyAttribute].Value.ToString();

                        // settings that must not be merged lose their old value
                        if (setting.Attributes[ConditionAttribute] != null
                            && setting.Attributes[ConditionValueAttribute].Value != ConditionMergeValue)
                        {
                            // An empty value leaves the default in result; only ObsoleteAttribute
                            // is removed from the matching node.
                            updateNodeValue(result, key, string.Empty, xpath, ObsoleteAttribute);
                            continue;
                        }

                        // settings that replace a predecessor take over its value
                        if (setting.Attributes[PredecessorAttribute] != null)
                        {
                            // On a default-file update the value stays empty, so the default is
                            // kept and only the predecessor attribute is dropped.
                            string value = string.Empty;
                            if (!isDefFileUpdate)
                            {
                                string predecessor = setting.Attributes[PredecessorAttribute].Value;
                                // The key starts one character after the separator: for a
                                // 9-character value with the separator at index 4, the section is
                                // characters 0 to 3 and the key is the 4 characters from index 5.
                                // With no separator, IndexOf gives -1 and Substring throws.
                                int separatorIndex = predecessor.IndexOf(PredecessorSeparator);
                                string predecessorSection = predecessor.Substring(0, separatorIndex);
                                string predecessorKey = predecessor.Substring(separatorIndex + 1, predecessor.Length - separatorIndex - 1);
                                // The predecessor path is the current setting's path with its
                                // section step replaced by the predecessor section, between the
                                // head up to XPathHeadMarker plus XPathHeadSuffix and the tail
                                // starting at XPathTailMarker.
                                string head = xpath.Substring(0, xpath.IndexOf(XPathHeadMarker)) + XPathHeadSuffix;
                                string tail = xpath.Substring(xpath.IndexOf(XPathTailMarker), xpath.Length - xpath.IndexOf(XPathTailLengthMarker));
                                string predecessorXPath = head + predecessorSection + tail;

                                // If the predecessor has no value in the source, the setting's own
                                // key under its own path is tried, so a source that already uses
                                // the new key still carries its value over.
                                value = getNodeValue(sourceDoc, predecessorKey, predecessorXPath);
                                if (value == string.Empty)
                                    value = getNodeValue(sourceDoc, key, xpath);
                            }

                            // Removing PredecessorAttribute marks the setting as taken over in
                            // result; an empty value keeps the default.
                            updateNodeValue(result, key, value, xpath, PredecessorAttribute);
                            continue;
                        }

                        // A default-file update stops here for plain settings, which keep their
                        // defaults.
                        if (isDefFileUpdate)
                            continue;

                        string nodeValue = getNodeValue(sourceDoc, key, xpath);
                        if (key == FirstFileKey || key == SecondFileKey)
                        {
                            // the referenced file moves to the global profile
                            string referencedFile = nodeValue;
                            string fileName = string.Empty;
                            if (!string.IsNullOrEmpty(nodeValue))
                            {
                                // Only the last backslash-separated segment is kept. For example,
                                // a value ending in a file name in a user folder yields just that
                                // file name. An empty value stays empty, so the default is kept.
                                string[] parts = nodeValue.Split('\\');
                                fileName = parts[parts.Length - 1];
                                // The value written to result points at the file's new place in
                                // the global profile folder, while referencedFile keeps the
                                // original location as the copy source.
                                nodeValue = Path.Combine(SettingsConfiguration.GetGlobalProfilePath(), fileName);
                            }

                            // Only the two file keys reach here, so any key other than
                            // FirstFileKey maps to slot 1.
                            int n = (key == FirstFileKey) ? 0 : 1;
                            sourceFiles[n] = referencedFile;
                            targetFiles[n] = nodeValue;
                        }

                        // An empty nodeValue leaves the default in place, and no attribute is
                        // removed because none is named.
                        updateNodeValue(result, key, nodeValue, xpath, string.Empty);
                    }
                }
            }

            // keep a copy of the former target file
            if (!isDefFileUpdate)
                File.Copy(targetFilePath, Path.Combine(theTargetFilePath, string.Format(BackupFileNameFormat, theSettingsFileName)), true);

            string[] versionNodeNames = new string[2];
            versionNodeNames[0] = FirstVersionNodeName;
            versionNodeNames[1] = SecondVersionNodeName;

            // Runs after all settings are merged, so both slots hold their final source and
            // destination paths.
            for (int i = 0; i < 2; i++)
            {
                if (!File.Exists(sourceFiles[i]))
                    continue;

                // perhaps we need to keep the existing file
                bool overwrite = true;
                // overwriteTargetFile is asked only when a file already exists at the destination;
                // the base version always answers true.
                if (File.Exists(targetFiles[i]))
                    overwrite = overwriteTargetFile(sourceFiles[i], targetFiles[i], versionNodeNames[i]);

                if (overwrite)
                {
                    try
                    {
                        File.Copy(sourceFiles[i], targetFiles[i], true);
                    }
                    catch (Exception)
                    {
                        // a referenced file that cannot be copied is skipped
                    }
                }
            }

            // save the mergeries
            result.Save(targetFilePath);
        }

        /// <summary>
        /// Reads the named attribute of the file's root element and joins its dot-separated parts,
        /// so 2.10.3 becomes 2103 and 2.1.3 becomes 213. Returns false when the joined text is not
        /// an int, as for a missing attribute, which GetAttribute returns as empty.
        /// </summary>
        protected bool getVersion(string theFileName, string theVersionNodeName, out int theVersion)
        {
            XmlDocument doc = new XmlDocument();

            doc.Load(theFileName);

            string version = doc.DocumentElement.GetAttribute(theVersionNodeName);
            string[] numbers = version.Split('.');
            return int.TryParse(string.Concat(numbers), out theVersion);
        }

        /// <summary>
        /// Base rule: an existing file at the destination is always replaced.
        /// </summary>
        protected virtual bool overwriteTargetFile(string theSourceFileName, string theTargetFileName, string theVersionNodeName)
        {
            return true;
        }

        /// <summary>
        /// Returns the ATTRIBUTE_VALUE of the first child under the XPath node whose ATTRIBUTE_NAME
        /// equals theKey, or empty when the document has no root, the path does not resolve or no
        /// child matches. An empty stored value and a missing setting both come back empty, so
        /// callers cannot tell them apart.
        /// </summary>
        private string getNodeValue(XmlDocument theSourceDoc, string theKey, string theXpath)
        {
            string result = string.Empty;
            XmlNode node = null;
            XmlNodeList nodeList = null;

            if (theSourceDoc.DocumentElement != null)
            {
                node = theSourceDoc.DocumentElement.SelectSingleNode(theXpath);

                if (null != node)
                {
                    nodeList = node.ChildNodes;
                }

                if (null != nodeList)
                {
                    string nodeValue;

                    foreach (XmlNode child in nodeList)
                    {
                        nodeValue = child.Attributes[SettingsUtility.ATTRIBUTE_NAME].Value.ToString();
                        if (nodeValue == theKey)
                        {
                            result = child.Attributes[SettingsUtility.ATTRIBUTE_VALUE].Value.ToString();
                            break;
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Finds the first child under the XPath node whose ATTRIBUTE_NAME equals theKey, sets its
        /// ATTRIBUTE_VALUE unless theValue is empty, and removes theAttrToRemove unless that name
        /// is empty. Returns true only when a matching child was found; StartMerge does not use the
        /// return value.
        /// </summary>
        protected bool updateNodeValue(XmlDocument theTargetDoc, string theKey, string theValue, string theXpath, string theAttrToRemove)
        {
            // keep track if the doc was changed
            bool result = false;

            // requested node -- to be added/updated
            XmlNode xNode;
            XmlNodeList xnList;

            // find the node in the profile file.
            xNode = theTargetDoc.DocumentElement.SelectSingleNode(theXpath);
            if (null != xNode)
            {
                xnList = xNode.ChildNodes;

                if (null != xnList)
                {
                    foreach (XmlNode xn in xnList)
                    {
                        string key = xn.Attributes[SettingsUtility.ATTRIBUTE_NAME].Value.ToString();
                        if (key == theKey)
                        {
                            // An empty value never overwrites, which is how callers keep the
                            // default value.
                            if (theValue != string.Empty)
                                xn.Attributes[SettingsUtility.ATTRIBUTE_VALUE].Value = theValue;

                            // remove predecessor attribute node, if "theAttrToRemove" is defined
                            if (theAttrToRemove != string.Empty)
                                xn.Attributes.RemoveNamedItem(theAttrToRemove);

                            result = true;
                            break;
                        }
                    }
                }
            }

            return result;

        }

        #region statics

        protected static string findXPath(XmlNode node)
        {
            StringBuilder builder = new StringBuilder();
            while (node != null)
            {
                switch (node.NodeType)
                {
                    case XmlNodeType.Element:
                        findElementIndex((XmlElement)node);
                        string elementName = findElementName((XmlElement)node);
                        builder.Insert(0, "/" + node.Name + "[" + elementName + "]");
                        node = node.ParentNode;
                        break;
                    case XmlNodeType.Attribute:
                        // An attribute adds an /@name step and the walk continues from its owner
                        // element, since an attribute's ParentNode is null.
                        builder.Insert(0, "/@" + ((XmlAttribute)node).Name);
                        // take a peek at the attribute's owner Element
                        node = ((XmlAttribute)node).OwnerElement;
                        break;
                    case XmlNodeType.Document:
                        return builder.ToString();
                    default:
                        // Text, comments and other node kinds cannot be expressed as a step, so
                        // they throw.
                        throw new ArgumentException("Only elements and attributes are supported");
                }
            }
            // Reached when the walk runs out of parents before meeting a Document node, as for a
            // node not attached to a document.
            throw new ArgumentException("Node was not in a document");
        }

        /// <summary>
        /// Returns the 1-based position among element siblings with the same name, skipping text
        /// and comment nodes; the third Item child gets 3 whatever other elements lie between.
        /// </summary>
        private static int findElementIndex(object element)
        {
            XmlNode node = ((XmlNode)element).ParentNode;
            // if a Doc, then done
            if (node is XmlDocument) return 1;
            XmlElement parent = (XmlElement)node;
            int count = 1;

            // otherwise, find the index
            foreach (XmlNode sibling in parent.ChildNodes)
            {
                // ignore text nodes and stuff!
                if (!(sibling is XmlElement)) continue;
                if (sibling.Name != ((XmlNode)element).Name) continue;
                if (sibling == element) return count;
                count++;
            }
            throw new ArgumentException("couldn't find ourselves :-(");
        }

        /// <summary>
        /// Chooses the predicate for one step: a Name test, else a Provider test, else the 1-based
        /// position among same-named element siblings counted as in findElementIndex. A root
        /// element gets the literal text document.
        /// </summary>
        private static string findElementName(object element)
        {
            XmlNode node = ((XmlNode)element).ParentNode;
            // if a Doc, then done
            if (node is XmlDocument) return "document";
            XmlElement parent = (XmlElement)node;
            int elementCount = 1;

            // otherwise, find the index
            foreach (XmlNode sibling in parent.ChildNodes)
            {
                // ignore text nodes and stuff!
                if (!(sibling is XmlElement)) continue;
                if (sibling.Name != ((XmlNode)element).Name) continue;
                if (sibling != element)
                {
                    elementCount++;
                    continue;
                }

                XmlAttributeCollection attributes = ((XmlNode)element).Attributes;
                // A Name attribute whose value equals the element's own name is not used; the
                // Provider attribute is then tried under the same rule.
                if (attributes["Name"] != null && !attributes["Name"].Value.Equals(((XmlNode)element).Name))
                    return string.Format("@Name='{0}'", attributes["Name"].Value);
                if (attributes["Provider"] != null && !attributes["Provider"].Value.Equals(((XmlNode)element).Name))
                    return string.Format("@Provider='{0}'", attributes["Provider"].Value);
                return elementCount.ToString();
            }
            throw new ArgumentException("couldn't find ourselves :-(");
        }

        #endregion

        /// <summary>
        /// Called last by MergeSettings with the selected version path; this base version does
        /// nothing.
        /// </summary>
        public virtual void PerformAdditionalMerging(string aSelectedVersionPath)
        {

        }

        /// <summary>
        /// Parallel lists: entry i of myMergeDefFileUpdates belongs to entry i of myMergeList,
        /// whose array holds source file, scope name and target file in that order.
        /// </summary>
        private readonly System.Collections.Generic.List<string[]> myMergeList = new System.Collections.Generic.List<string[]>();
        private readonly System.Collections.Generic.List<bool> myMergeDefFileUpdates = new System.Collections.Generic.List<bool>();

        /// <summary>
        /// Notes a settings part (by its scope name) to be merged from theSourceFile into theTargetFile
        /// when MergeSettings runs.
        /// </summary>
        public void AssignMergeList(string theSourceFile, string theScopeName, string theTargetFile, bool isDefFileUpdate)
        {
            // Both lists are appended together so their indexes stay aligned.
            myMergeList.Add(new[] { theSourceFile, theScopeName, theTargetFile });
            myMergeDefFileUpdates.Add(isDefFileUpdate);
        }

        /// <summary>
        /// Merges every noted settings part, in the order noted, then what a derived merger adds for
        /// the selected version.
        /// </summary>
        public void MergeSettings(string theSelectedVersionPath)
        {
            for (int i = 0; i < myMergeList.Count; i++)
            {
                // Only the folder part of each noted file path is passed; the scope name becomes
                // the settings file name that StartMerge formats into each file name.
                StartMerge(Path.GetDirectoryName(myMergeList[i][0]), myMergeList[i][1], Path.GetDirectoryName(myMergeList[i][2]), myMergeDefFileUpdates[i]);
            }
            // Clearing after the run means each noted part is merged once; a later call merges
            // only parts noted after this one.
            myMergeList.Clear();
            myMergeDefFileUpdates.Clear();
            PerformAdditionalMerging(theSelectedVersionPath);
        }
    }
}
