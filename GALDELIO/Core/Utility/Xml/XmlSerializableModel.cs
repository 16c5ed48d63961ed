/*
 * Reads and writes a tree of XmlSerializableObject instances as an XML file, using
 * XmlSerializeDriver instances that the subclass registers under the node name each one reports.
 * Load parses the file and finds the top element by the root object's node name. It then walks the
 * nodes recursively, and for each node a driver fills an object from its attributes and installs
 * it into its parent. Save walks the same tree from RootObject, turning each driver's values into
 * attributes and its children into nested elements. Both walks share one error string and check
 * IsValid before each step, so the first recorded failure stops further work.
 */
namespace GALDELIO.Core.Utility.Xml
{
    #region using

    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Xml;

    #endregion

    public abstract class XmlSerializableModel
    {
        /// <summary>
        /// Accumulated error text, where an empty string means no error. Caught exceptions
        /// overwrite it instead of appending to it.
        /// </summary>
        private string myErrorMsg;

        private XmlDocument myDocument;

        private string myFileName;

        private string myDirectoryPath;

        private bool myIsLoaded;

        /// <summary>
        /// Keyed by each driver's GetNodeName(). Load looks drivers up by XML element name, and
        /// Save uses the key to swap an object's own driver for the registered one.
        /// </summary>
        private Dictionary<string, XmlSerializeDriver> myDrivers;

        public bool IsLoaded
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return myIsLoaded;
            }
        }

        public string FileName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return myFileName;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                myFileName = value;
            }
        }

        public string DirectoryPath
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return myDirectoryPath;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                myDirectoryPath = value;
            }
        }

        public string ErrorMsg
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return myErrorMsg;
            }
        }

        /// <summary>
        /// On load this existing instance receives the top node's values rather than a
        /// driver-created object, and on save it is where the walk starts.
        /// </summary>
        protected abstract XmlSerializableObject RootObject
        {
            get;
        }

        public abstract Version ModelVersion
        {
            get;
            set;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void ClearErrorMsg()
        {
            myErrorMsg = string.Empty;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void AddErrorMsg(string theMsg)
        {
            // Messages are joined with CRLF, so adding "A" and then "B" gives "A\r\nB".
            if (myErrorMsg.Length > 0)
            {
                myErrorMsg += "\r\n";
            }
            myErrorMsg += theMsg;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool IsValid()
        {
            return myErrorMsg.Length == 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Load()
        {
            ClearErrorMsg();
            myDocument = new XmlDocument();
            // A null resolver stops external resources such as DTDs from being fetched while
            // parsing.
            myDocument.XmlResolver = null;
            // Only null is rejected here. The constructor sets both paths to empty strings, so an
            // unset path reaches Path.Combine and fails inside the try block instead.
            if (DirectoryPath == null || FileName == null)
            {
                AddErrorMsg("No Document Path");
                return;
            }
            try
            {
                myDocument.Load(System.IO.Path.Combine(DirectoryPath, FileName));
                // The node name is used as an XPath relative to the document. If nothing matches,
                // aNode is null, and the exception this raises inside LoadNode is stored as the
                // error.
                XmlNode aNode = myDocument.SelectSingleNode(RootObject.GetXmlDriver().GetNodeName());
                LoadNode(null, aNode);
            }
            catch (Exception e)
            {
                // The exception message replaces any earlier errors.
                myErrorMsg = e.Message;
            }
            // myIsLoaded is only ever set to true here, so once true it stays true even if a later
            // Load fails.
            if (IsValid())
            {
                myIsLoaded = true;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void LoadNode(XmlSerializableObject theParentObject, XmlNode theNode)
        {
            // This early return lets a failure deep in the recursion cut off all remaining
            // siblings and ancestors' children.
            if (!IsValid())
            {
                return;
            }
            try
            {
                // Only comments are skipped. Other non-element nodes, such as text, are looked up
                // under names like "#text" and fail unless a driver is registered under that name.
                if (theNode is XmlComment)
                {
                    return;
                }
                if (!myDrivers.ContainsKey(theNode.Name))
                {
                    AddErrorMsg(theNode.Name + " no Driver found");
                    return;
                }
                XmlSerializeDriver aDriver = myDrivers[theNode.Name];
                XmlSerializableObject anObject = null;
                // A null parent marks the top node, which fills RootObject instead of creating a
                // new instance.
                if (theParentObject == null)
                {
                    anObject = RootObject;
                }
                else
                {
                    anObject = aDriver.CreateObjectInstance();
                }
                Dictionary<string, string> theValues = ParseAttributes(theNode);
                if (!aDriver.SetObjectValues(anObject, theValues))
                {
                    AddErrorMsg(aDriver.GetNodeName() + " SetObjectValues failed");
                    return;
                }
                // The parent's registered driver, found by node name, installs the child, not the
                // driver the parent object returns.
                if (theParentObject != null)
                {
                    XmlSerializeDriver aParentDriver = theParentObject.GetXmlDriver();
                    if (!myDrivers.ContainsKey(aParentDriver.GetNodeName()))
                    {
                        AddErrorMsg(theNode.Name + " parent SetObjectValues failed");
                        return;
                    }
                    aParentDriver = myDrivers[aParentDriver.GetNodeName()];
                    aParentDriver.InstallChild(theParentObject, anObject);
                }
                // Children are handled depth-first in document order, each after its parent is
                // fully set and installed.
                foreach (XmlNode aChildNode in theNode.ChildNodes)
                {
                    LoadNode(anObject, aChildNode);
                }
            }
            catch (Exception e2)
            {
                // Overwriting the message makes IsValid false, so the calling frames stop on their
                // next check.
                myErrorMsg = e2.Message;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Dictionary<string, string> ParseAttributes(XmlNode theNode)
        {
            Dictionary<string, string> aReturnAttributes = new Dictionary<string, string>();
            // A well-formed element cannot repeat an attribute name, so Add does not meet
            // duplicate keys.
            foreach (XmlAttribute anAttribute in theNode.Attributes)
            {
                aReturnAttributes.Add(anAttribute.Name, anAttribute.Value);
            }
            return aReturnAttributes;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void RegisterDriver(XmlSerializeDriver theDriver)
        {
            if (theDriver == null)
            {
                return;
            }
            // Gives the driver a back-reference to this model before it is stored.
            theDriver.Model = this;
            // Registering a second driver with the same node name replaces the first.
            if (myDrivers.ContainsKey(theDriver.GetNodeName()))
            {
                myDrivers.Remove(theDriver.GetNodeName());
            }
            myDrivers.Add(theDriver.GetNodeName(), theDriver);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Save()
        {
            ClearErrorMsg();
            myDocument = new XmlDocument();
            if (DirectoryPath == null || FileName == null)
            {
                AddErrorMsg("No Document Path");
                return;
            }
            try
            {
                // The whole tree is built in memory first, so a failure partway leaves the file on
                // disk unchanged.
                SaveElement(null, RootObject);
                if (IsValid())
                {
                    myDocument.Save(System.IO.Path.Combine(DirectoryPath, FileName));
                }
            }
            catch (Exception e)
            {
                myErrorMsg = e.Message;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void SaveElement(XmlElement theParentElement, XmlSerializableObject theObject)
        {
            if (!IsValid())
            {
                return;
            }
            try
            {
                XmlSerializeDriver aDriver = theObject.GetXmlDriver();
                // Objects whose node name has no registered driver cannot be written.
                if (!myDrivers.ContainsKey(aDriver.GetNodeName()))
                {
                    AddErrorMsg(aDriver.GetNodeName() + " no Driver found");
                    return;
                }
                aDriver = myDrivers[aDriver.GetNodeName()];
                XmlElement anElement = myDocument.CreateElement(aDriver.GetNodeName());
                Dictionary<string, object> theObjectValues = new Dictionary<string, object>();
                if (!aDriver.GetObjectValues(theObject, ref theObjectValues))
                {
                    AddErrorMsg(aDriver.GetNodeName() + " GetObjectValues failed");
                    return;
                }
                foreach (KeyValuePair<string, object> anObjectValuePair in theObjectValues)
                {
                    XmlAttribute aNodeAttribute = myDocument.CreateAttribute(anObjectValuePair.Key);
                    aNodeAttribute.Value = aDriver.ValueToString(anObjectValuePair.Value);
                    // A null string from ValueToString counts as failure. The element has not been
                    // attached yet at this point, so it is dropped with its attributes.
                    if (aNodeAttribute.Value == null)
                    {
                        AddErrorMsg(aDriver.GetNodeName() + " CreateAttribute: " + anObjectValuePair.Key + " failed");
                        return;
                    }
                    anElement.Attributes.Append(aNodeAttribute);
                }
                // Only the top element goes directly under the document. Every other element nests
                // inside the element of its parent object.
                if (theParentElement != null)
                {
                    theParentElement.AppendChild(anElement);
                }
                else
                {
                    myDocument.AppendChild(anElement);
                }
                // Children are saved after their element is attached, so each one appends to an
                // element that is already in the document.
                List<XmlSerializableObject> aChildList = aDriver.ObtainChildren(theObject);
                foreach (XmlSerializableObject aChild in aChildList)
                {
                    SaveElement(anElement, aChild);
                }
            }
            catch (Exception e)
            {
                myErrorMsg = e.Message;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected XmlSerializableModel()
        {
            // Empty strings let AddErrorMsg and IsValid read Length without a null check, and they
            // keep Load and Save from reporting "No Document Path" for unset paths.
            myErrorMsg = string.Empty;
            myFileName = string.Empty;
            myDirectoryPath = string.Empty;
            myDrivers = new Dictionary<string, XmlSerializeDriver>();
        }
    }
}
