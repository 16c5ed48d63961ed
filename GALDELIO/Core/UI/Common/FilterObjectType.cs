using System;
using System.Collections.Generic;
using GALDELIO.Core.IContracts;

namespace GALDELIO.Core.UI.Common
{
    /// <summary>
    /// This is a basic implementation of the ISelectionFilter interface. Filter
    /// only objects for editing or selecting with a certain ObjectType.
    /// </summary>
    public class FilterObjectType : ISelectionFilter
    {
        /// <summary>
        /// Filled only through the list returned by ObjectTypes; the getter hands out this same
        /// instance, so callers edit the filter's accepted types in place.
        /// </summary>
        private IList<ObjectType>       myTypes;
        private IDocument               myDocument;

        /// <summary>
        /// The list of object types to which this filter can be applied.
        /// </summary>
        public IList<ObjectType> ObjectTypes
        {
            get { return myTypes; }
        }
        
        /// <summary>
        /// The document which contains the objects.
        /// </summary>
        public virtual IDocument Document
        {
            get { return myDocument; }
            set { myDocument = value; }
        }

        /// <summary>
        /// Private, so instances come only from code inside this class; the type list always starts
        /// empty.
        /// </summary>
        private FilterObjectType( IDocument theDocument )
        {
            myTypes = new List<ObjectType>(  );
            myDocument = theDocument;
        }

        /// <summary>
        /// Returns true if the given object has one of these object types.
        /// </summary>
        public virtual bool IsOk( int theObjectId )
        {
            // Without a document no type lookup is possible, so every object is rejected.
            if( myDocument != null ) {
                ObjectType type = myDocument.GetObjectType( theObjectId );
                // An empty type list rejects every object.
                return myTypes.Contains( type );
            }
            else
                return false;
        }

        /// <summary>
        /// A filter without document; the document is set once it is known.
        /// </summary>
        public FilterObjectType() : this( null )
        {
        }

        /// <summary>
        /// A filter that lets objects of the two given types pass.
        /// </summary>
        public FilterObjectType( ObjectType theType, ObjectType theOtherType, IDocument theDocument ) : this( theDocument )
        {
            myTypes.Add( theType );
            myTypes.Add( theOtherType );
        }
    }
}
