/*
 * Carries one document reference to event handlers: the constructor stores whatever it is given,
 * null included, and the read-only Document property returns that same reference.
 */
using System;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.IContracts;
using System.Runtime.InteropServices;

namespace GALDELIO.Core.Utility.EventArgs
{
    [ComVisible(false)]
    public class DocumentEventArgs : GALDELIO.Core.IContracts.EventArgs.EventArgs
    {
        #region Members
        IDocument myDocument;
        #endregion
        
        /// <summary>
        /// Creates a new DocumentEventArgs.
        /// </summary>
        /// <param name="theDocument">The document.</param>
        public DocumentEventArgs(IDocument theDocument)
        {
            myDocument = theDocument;
        }

        #region Properties
        public IDocument Document
        {
            get { return myDocument; }
        }
        #endregion
    }
}
