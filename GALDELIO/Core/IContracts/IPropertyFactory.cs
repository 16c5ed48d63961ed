using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace GALDELIO.Core.IContracts
{
    [ComVisible(false)]
    public interface IPropertyFactory
    {
        /// <summary>
        /// Gets the properties.
        /// </summary>
        /// <param name="theObjectIDs">The object IDs.</param>
        /// <returns>Array of selected object types</returns>
        object[] GetProperties(IList<ObjectWithComponents> theObjectIDs);
        /// <summary>
        /// GetProperties takes no document argument, so Document is the context it works in and
        /// should be set before it is called.
        /// </summary>
        IDocument Document { get; set; }
    }
}
