using System;
using System.Collections.Generic;

using GALDELIO.Core.Utility.Xml;
using System.Runtime.CompilerServices;


namespace GALDELIO.Core.ToolLibrary.Xml
{
    /// <summary>
    /// Classe pour la gestion du XML des instances d'outils.
    /// </summary>
    public class ToolInstanceXmlModel : GALDELIO.Core.Utility.Xml.XmlSerializableModel
    {
        #region Internal Fields

        /// <summary>
        /// Racine du modele XML des instances d'outils.
        /// </summary>
        private ToolInstanceXmlModelObject myRootObject;
        /// <summary>
        /// Version du model Xml.
        /// </summary>
        private System.Version myVersion;
        /// <summary>
        /// Liste des instances d'outils.
        /// </summary>
        private List <ToolInstance> myToolInstances;
        #endregion

        #region Constructors and Destructor

        /// <summary>
        /// Constructeur pour les instances d'outils.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ToolInstanceXmlModel()
        {
            // filename
            FileName = "ToolInstances.xml";
            // Root object
            myRootObject = new ToolInstanceXmlModelObject();
            // initialize 
            myToolInstances = new List<ToolInstance>();

            #region Register drivers
            // Tool instances
            this.RegisterDriver(new ToolInstanceXmlDriver());
            // tools - tool instances driver
            this.RegisterDriver(new ToolInstanceModelDriver());
            // Tool parameters
            this.RegisterDriver(new ParameterSetXmlDriver());
            // Tool classes
            this.RegisterDriver(new ToolClassXMLKeyDriver());
            // Tool task driver
            this.RegisterDriver(new ToolTaskXMLKeyDriver());
            #endregion
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Racine du modele xml.
        /// </summary>
        protected override XmlSerializableObject RootObject
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.myRootObject;
            }
        }
        /// <summary>
        /// Obtient : model version.
        /// </summary>
        public override Version ModelVersion
        {

            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return myVersion;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                myVersion = value;
            }
        }
        /// <summary>
        /// Liste des instances.
        /// </summary>
        public List<ToolInstance> ToolInstances
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.myToolInstances;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.myToolInstances = value;
            }
        }
        #endregion
    }
    #region Xml Serializable Root Object.

    /// <summary>
    /// Racine du modele XML des instances d'outils.
    /// </summary>
    class ToolInstanceXmlModelObject : XmlSerializableObject
    {
        /// <summary>
        /// Instance du driver.
        /// </summary>
        private static readonly ToolInstanceModelDriver myDriverInstance;

        /// <summary>
        /// Fourni le driver XML.
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override GALDELIO.Core.Utility.Xml.XmlSerializeDriver GetXmlDriver()
        {
            return myDriverInstance;
        }


		/// <summary>
		/// Constructeur.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ToolInstanceXmlModelObject()
			: base()
		{
		}

		/// <summary>
		/// The single driver instance is built once per type, so every root object hands out the
		/// same driver.
		/// </summary>
		static ToolInstanceXmlModelObject()
		{
			myDriverInstance = new ToolInstanceModelDriver();
		}
    }

    /// <summary>
    /// Driver XML pour la derniere racine superieure du modele.
    /// </summary>
    class ToolInstanceModelDriver : GALDELIO.Core.Utility.Xml.XmlSerializeDriver
    {
        /// <summary>
        /// Nom de la racine du document. 
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override System.String GetNodeName()
        {
            return "INSTANCES";
        }

        /// <summary>
        /// Initialise la racine du modele.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override XmlSerializableObject CreateObjectInstance()
        {
            // This returns a ToolInstanceXmlModelObject, the type SetObjectValues and
            // InstallChild expect for the root.
            return new ToolInstanceXmlModelObject();
        }
        /// <summary>
        /// Toutes les valeurs relatives à la racine du modele.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool SetObjectValues(GALDELIO.Core.Utility.Xml.XmlSerializableObject theObject, System.Collections.Generic.Dictionary<string, string> theValues)
        {
            bool returnValue = false;
            // When the object is not the root type nothing is read and false is returned.
            ToolInstanceXmlModelObject theRootObject = theObject as ToolInstanceXmlModelObject;
            if (theRootObject != null)
            {
                // version
                this.Model.ModelVersion = this.ParseVersionValue(theValues["Version"]);
                returnValue = true;
            }
            return returnValue;
        }

        /// <summary>
        /// Fourni les informations au sujet de la racine du document.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool GetObjectValues(GALDELIO.Core.Utility.Xml.XmlSerializableObject theObject, ref System.Collections.Generic.Dictionary<string, System.Object> theValues)
        {
            bool returnValue = false;
            // A new dictionary always replaces the caller's, even when false is returned, so the
            // caller gets an empty set for a foreign object.
            theValues = new System.Collections.Generic.Dictionary<string, object>();
            ToolInstanceXmlModelObject theRootObject = theObject as ToolInstanceXmlModelObject;

            if (theRootObject != null)
            {
                // The version is written from the model, not from the root object, so every root
                // object saves the same version.
                theValues.Add("Version", this.Model.ModelVersion);
                returnValue = true;
            }
            return returnValue;
        }

        /// <summary>
        /// Installe les objets enfants de l'objet parent.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void InstallChild(XmlSerializableObject theObject, XmlSerializableObject theChild)
        {
            // Both casts must succeed; any other pair is ignored silently, without an error.
            ToolInstanceXmlModelObject theRoot = theObject as ToolInstanceXmlModelObject;
            ToolInstance theToolInstance = theChild as ToolInstance;
            if ((theRoot != null) && (theToolInstance != null))
            {
                (this.Model as ToolInstanceXmlModel).ToolInstances.Add(theToolInstance);
            }
        }

        /// <summary>
        /// Fourni une liste de XmlSerializable Object en tant utilisable par cette classe et ses dérivés.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override System.Collections.Generic.List<XmlSerializableObject> ObtainChildren(XmlSerializableObject theObject)
        {
            // A fresh list is returned, so callers may change it without altering the model's
            // instance list; the instances themselves are shared.
            System.Collections.Generic.List<XmlSerializableObject> returnValue = new System.Collections.Generic.List<XmlSerializableObject>();
            ToolInstanceXmlModelObject theRootObject = theObject as ToolInstanceXmlModelObject;
            if (theRootObject != null)
            {
                // Children are saved in the order of the model's list, which is also the order
                // they are added back on load.
                foreach (ToolInstance instance in (this.Model as ToolInstanceXmlModel).ToolInstances)
                {
                    returnValue.Add(instance);
                }
            }
            return returnValue;
        }
    }

    #endregion
}
