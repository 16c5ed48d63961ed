using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace GALDELIO.Core.UI
{
    /// <summary>
    /// The keys with a fixed meaning in the main window (such as Delete), each with the handler that
    /// the main window calls when the key is pressed outside a text field.
    /// </summary>
    public sealed class KeyManager
    {
        private static readonly KeyManager ourInstance = new KeyManager();

        private readonly Dictionary<Keys, EventHandler> mySpecialKeys = new Dictionary<Keys, EventHandler>();

        public static KeyManager Instance { get { return ourInstance; } }

        /// <summary>
        /// A later registration of the same key replaces the earlier handler.
        /// </summary>
        public void registerSpecialKey(Keys theKey, EventHandler theHandler)
        {
            mySpecialKeys[theKey] = theHandler;
        }

        /// <summary>
        /// Calls the handler of the key; false when none is registered.
        /// </summary>
        internal bool HandleKey(object theSender, Keys theKey)
        {
            EventHandler aHandler;
            if (!mySpecialKeys.TryGetValue(theKey, out aHandler))
                return false;
            aHandler(theSender, EventArgs.Empty);
            return true;
        }
    }
}
