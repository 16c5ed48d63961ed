/*
 * Holds an instance index and a configuration path, which can be set through the two-argument
 * constructor or through the properties, and implements IDisposable using the
 * Dispose/Dispose(bool) pattern.
 */
using System;
using System.Windows.Forms;

namespace ValmeVan
{
    public class GALDELIOClientInitParameter : IDisposable
    {
        string myConfigPath;
        /// <summary>
        /// Stays 0 when the parameterless constructor is used and InstanceIndex is never set.
        /// </summary>
        int iInstanceIndex = 0;

        public string ConfigPath
        {
            get { return myConfigPath; }
            set { myConfigPath = value; }
        }

        public int InstanceIndex
        {
            get { return iInstanceIndex; }
            set { iInstanceIndex = value; }
        }

        //default constructor
        public GALDELIOClientInitParameter()
        {
        }

        //constructor with parameters 
        public GALDELIOClientInitParameter(int theInstanceIndex, string theConfigPath)
        {
            this.InstanceIndex = theInstanceIndex;
            this.ConfigPath = theConfigPath;
        }

        /// <summary>
        /// Both branches call Free, so the outcome is the same whatever the disposing flag is.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
                Free();
            else
            {
                Free();
            }

        }

        private void Free()
        {
         
        }

        #region IDisposable Members
        public void Dispose()
        {
            Dispose(true);
            // Tells the garbage collector not to run a finalizer for this object after explicit
            // disposal.
            GC.SuppressFinalize(this);
        }


        #endregion
    }
}
