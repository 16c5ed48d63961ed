/*
 * Maps a product catalog XML file onto an in-memory model. While reading, validators and tool sets
 * found under the root element are routed into lists and properties on the model. While writing,
 * the same members are handed back as the root's children. The model sets the file name, owns the
 * root object and registers one driver per element kind. The root driver does the routing in both
 * directions and leaves anything it does not recognise to the base tool model driver.
 */
using System;
using System.Collections.Generic;
using GALDELIO.Core.Utility.Xml;

namespace GALDELIO.Core.ToolLibrary.Xml
{
    public class ProductCatalogXmlModel : ToolXmlModel
    {
        private ProductCatalogXmlModelObject myRootObject;

        /// <summary>
        /// Filled in document order by the root driver while reading and written back in the same
        /// list order; an empty list produces no laser validator elements.
        /// </summary>
        internal List<LaserValidator> LaserValidators { get; set; }
        internal List<PritalioValidator> PritalioValidators { get; set; }

        /// <summary>
        /// Holds at most one standard tool set, and a later one read from the file replaces an
        /// earlier one; null means no tool set element is written.
        /// </summary>
        internal GALDELIOToolSet GALDELIOToolSet { get; set; }
        internal GALDELIOToolSetRF GALDELIOToolSetRF { get; set; }

        /// <summary>
        /// Both validator lists start empty rather than null, so the root driver can add to them
        /// and enumerate them without null checks.
        /// </summary>
        public ProductCatalogXmlModel()
        {
            FileName = "ProductCatalog.xml";
            myRootObject = new ProductCatalogXmlModelObject();
            LaserValidators = new List<LaserValidator>();
            PritalioValidators = new List<PritalioValidator>();
            RegisterDriver(new ProductCatalogXmlModelDriver());
            RegisterDriver(new LaserValidatorXmlDriver());
            RegisterDriver(new PritalioValidatorXmlDriver());
            RegisterDriver(new GALDELIOToolSetDriver());
            RegisterDriver(new GALDELIOToolSetRFDriver());
            RegisterDriver(new PritalioToolSetNodeDriver());
        }

        protected override XmlSerializableObject RootObject
        {
            get { return myRootObject; }
        }
    }

    /// <summary>
    /// Root element object; each instance returns the same static driver rather than the one
    /// registered in the model constructor.
    /// </summary>
    internal class ProductCatalogXmlModelObject : ToolXmlModelObject
    {
        private static readonly ProductCatalogXmlModelDriver myDriverInstance = new ProductCatalogXmlModelDriver();

        public override XmlSerializeDriver GetXmlDriver()
        {
            return myDriverInstance;
        }
    }

    internal class ProductCatalogXmlModelDriver : ToolXmlModelDriver
    {
        /// <summary>
        /// Only a child whose parent is a tool model object, the root, is checked against the
        /// catalog's element kinds; the first matching type stores it on the model and returns
        /// early.
        /// </summary>
        public override void InstallChild(XmlSerializableObject theObject, XmlSerializableObject theChild)
        {
            ToolXmlModelObject theToolXmlModelObject = theObject as ToolXmlModelObject;

            if (theToolXmlModelObject != null)
            { // this is actually the root element of the xml doc

                LaserValidator theLaserValidator = theChild as LaserValidator;

                // Appended, so any number of laser validators accumulate, duplicates included.
                if (theLaserValidator != null)
                {

                    (Model as ProductCatalogXmlModel).LaserValidators.Add(theLaserValidator);
                    return;
                }

                PritalioValidator thePritalioValidator = theChild as PritalioValidator;
                if (thePritalioValidator != null)
                {
                    (Model as ProductCatalogXmlModel).PritalioValidators.Add(thePritalioValidator);
                    return;
                }


                // Assigned rather than appended, so with two tool set elements under the root only
                // the last one read is kept.
                GALDELIOToolSet theGALDELIOToolSet = theChild as GALDELIOToolSet;
                if (theGALDELIOToolSet != null)
                {
                    (Model as ProductCatalogXmlModel).GALDELIOToolSet = theGALDELIOToolSet;
                    return;
                }

                GALDELIOToolSetRF theGALDELIOToolSetRF = theChild as GALDELIOToolSetRF;
                if (theGALDELIOToolSetRF != null)
                {
                    (Model as ProductCatalogXmlModel).GALDELIOToolSetRF = theGALDELIOToolSetRF;
                    return;
                }
            }

            // Reached for children of any other parent and for root children of no type matched
            // above.
            base.InstallChild(theObject, theChild);
        }

        /// <summary>
        /// Builds the root's child list for writing from the model's current members, then appends
        /// the base driver's children.
        /// </summary>
        public override List<XmlSerializableObject> ObtainChildren(XmlSerializableObject theObject)
        {
            var theChildren = new List<XmlSerializableObject>();


            ProductCatalogXmlModelObject theModelToolSet = theObject as ProductCatalogXmlModelObject;
            ProductCatalogXmlModel theToolCatalog = Model as ProductCatalogXmlModel;
            // If the object is not the catalog root or the driver's model is not a product
            // catalog, an empty list is returned.
            if (theModelToolSet != null && theToolCatalog != null)
            {
                try
                {

                    // Write order is laser validators, then pritalio validators, then the standard
                    // tool set, the RF tool set and finally the base children.
                    foreach (LaserValidator theChild in theToolCatalog.LaserValidators)
                    {
                        theChildren.Add(theChild);
                    }

                    foreach (PritalioValidator theChild in theToolCatalog.PritalioValidators)
                    {
                        theChildren.Add(theChild);
                    }

                    // adding the tool set elements
                    if (theToolCatalog.GALDELIOToolSet != null)
                        theChildren.Add(theToolCatalog.GALDELIOToolSet);
                    // Like the standard tool set above, a null RF tool set is left out of the
                    // output.
                    if (theToolCatalog.GALDELIOToolSetRF != null)
                        theChildren.Add(theToolCatalog.GALDELIOToolSetRF);
                    // and standard children
                    theChildren.AddRange(base.ObtainChildren(theModelToolSet));
                }
                catch (Exception theException)
                {
                    theException.ToString();
                    // The bare throw rethrows the original exception with its stack trace, so a
                    // failure while collecting children reaches the caller unchanged.
                    throw;
                }
            }

            return theChildren;
        }
    }
}
