namespace GALDELIO.Core.OCC.Common.Test
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using GALDELIO.Core.IContracts;

    /// <summary>
    /// As a part of <see context="ModelTestTool">ModelTestTool</see>, 
    /// it handles key activities of SMRWin application and store/comapare 
    /// the objects build at various process.  
    /// <para>
    /// Objects like
    /// <list type ="bullet">
    ///     <item>
    ///         Blueprints
    ///     </item>
    ///     <item>
    ///         BREPs
    ///     </item>      
    /// </list>
    /// </para>
    /// </summary>
    /// <seealso cref="OccDocument"/>
    public class ModelSnapshot
    {
        private OccDocument myDocument;
        
        /// <summary>
        /// Initialize a default instance of the 
        /// <b>ModelSnapshot</b> class.
        /// </summary>
        public ModelSnapshot()
        {
            // Starts with an empty document so Save has a target before any Update.
            myDocument = new OccDocument();
        }
                
        /// <summary>
        /// Loads a new document from the given file.
        /// </summary>
        /// <param name="theFileName">
        /// A file name from where to load the document.
        /// </param>
        /// <returns>
        /// <c>true</c> for success, <c>false</c> otherwise.
        /// </returns>
        public bool Update(string theFileName)
        {
            // A fresh document is created for each load, so a failed Load leaves the snapshot
            // holding that new document rather than the previous one.
            myDocument = new OccDocument();
            myDocument.FileName = theFileName;


            bool result = myDocument.Load();            
            return result;
        }

        public void Update(IDocument theDoc)
        {
            // If the given document is not an OccDocument, the cast yields null and later Save
            // calls end in the catch and return false.
            myDocument = theDoc as OccDocument;
        }

        /// <summary>
        /// Saves the document into the given file.
        /// </summary>
        /// <param name="theFileName">
        /// A file name to save the smr.
        /// </param>
        /// <returns>
        /// <c>true</c> for success, <c>false</c> otherwise.
        /// </returns>
        public bool Save(string theFileName)
        {
            // Any exception from assigning the file name or saving is swallowed and reported as
            // false.
            try
            {
                myDocument.FileName = theFileName;
                return myDocument.Save();
            }
            catch (Exception) { }
            return false;
        }

        /// <summary>
        /// This method does the comparison for Document 
        /// attributes.
        /// </summary>
        /// <param name="theDoc1">
        /// First doc for Comparison.
        /// </param>
        /// <param name="theDoc2">
        /// Second doc for Comparison.
        /// </param>
        /// <returns></returns>
        private bool doFilePropertyCompare(OccDocument theDoc1, OccDocument theDoc2)
        {
            bool result = false;
            if (theDoc1.FileName == theDoc1.FileName)
            {
                result = false;
            }
            theDoc1.Equals(theDoc2);
            return result;
        }

        /// <summary>
        /// This method does the comparison for BREPs.
        /// </summary>
        /// <param name="theDoc1">
        /// First doc for Comparison.
        /// </param>
        /// <param name="theDoc2">
        /// Second doc for Comparison.
        /// </param>
        /// <returns></returns>
        private bool doBrepCompare(OccDocument theDoc1, OccDocument theDoc2)
        {
            bool result;
            result = false;
            return result;
        }


        /// <summary>
        /// Reads the enum values of ObjectType.
        /// </summary>
        /// <remarks>
        /// enum values could change.
        /// </remarks>
        /// <param name="root"></param>
        private bool CompareDetail(object root)
        {
            IEnumerator enm = null;
            bool result =true;
            // Walks every ObjectType value; the result stays true whatever values the enum holds.
            enm = Enum.GetValues(typeof(ObjectType)).GetEnumerator();
            while (enm.MoveNext())
            {
                ObjectType value = (ObjectType)enm.Current;
            }
            return result;
        }
    }
}
