/*
 * Supplies the property objects for the current selection. With no objects selected, it returns
 * one document property bound to the active document; otherwise the base factory handles it. One
 * PropertyDocument is created at construction and reused by later calls.
 */
using System.Collections.Generic;
using GALDELIO.Core.IContracts;
using GALDELIO.CPro2DBase.UI;

namespace GALDELIO.Pritalio.UI
{

    /// <summary>
    /// Property factory to the property companys
    /// </summary>
    public sealed class PropertyFactory : CPro2DBase.UI.PropertyFactory
    {
        #region construction / destruction
        /// <summary>
        /// Constructor
        /// </summary>
        public PropertyFactory()
            : base()
        {
            myDocumentProperty = new PropertyDocument();
        }

        #endregion

        #region update methods
        /// <summary>
        /// Gets the current property elements.
        /// </summary>
        /// <param name="theObjectIDs">The selected objects</param>
        public override object[] GetProperties(IList<ObjectWithComponents> theObjectIDs)
        {
            // A null list and an empty list are handled the same way, as "nothing selected".
            if (theObjectIDs == null || theObjectIDs.Count == 0)
            {
                // The document property is re-attached on every such call, so it reflects
                // whichever document is current at that moment.
                myDocumentProperty.Attach(GALDELIO.Core.UI.UILogicController.Document as GALDELIO.Core.OCC.Common.OccDocument);
                return new object[] { myDocumentProperty };
            }

            // Any non-empty selection, even a single object, is passed to the base factory
            // unchanged.
            return base.GetProperties(theObjectIDs);
        }
        #endregion


        #region fields

        private PropertyDocument myDocumentProperty;
        #endregion
    }
}
