/*
 * Keeps an in-memory list of template objects together with the current file name and the saved
 * and new flags. New empties the list and marks the document as new and unsaved, and SaveAs
 * records the target file name before calling Save. Template parameters are looked up either by
 * template reference or by name. Dispose empties the template list.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace GALDELIO.CPro2DBase.ATE.Core
{
    public partial class Document : IDisposable
    {
        #region Constructor
        public Document()
        {
            // Default
            myIsSaved = true;
            // A fresh instance is neither new nor dirty, and its file name stays null, so Name()
            // returns null until New or SaveAs sets a name.
            myIsNew = false;

            // Init
            myTemplates = new List<TemplateObject>();
        }
        protected virtual void Dispose(bool disposing)
        {
            // Only the managed template list is released, and only on the explicit Dispose path.
            if (disposing)
            {
                myTemplates.Clear();
            }
        }
        #endregion
        #region Methods
        private void ClearTemplates()
        {
            myTemplates.Clear();
        }
        /// <summary>
        /// Neues Dokument
        /// </summary>
        public void New()
        {
            myIsNew = true;
            // Name() returns this default as it is, because it has no directory part.
            myFileName = "New Template File.xml";
            myIsSaved = false;
            myTemplates.Clear();
        }
        public bool SaveAs(string theFilename)
        {
            myFileName = theFilename;
            return Save();
        }
        /// <summary>
        /// Gibt nur den Filenamen zurück.
        /// </summary>
        /// <returns>Name des aktuell geöffneten Projekts</returns>
        public string Name()
        {
            return Path.GetFileName(myFileName);
        }
        public bool IsNew()
        {
            // True only between New and a later change of myIsSaved to true. For example, right
            // after New the flags are true and false, so this returns true.
            return myIsNew && !myIsSaved;
        }
        public bool IsSaved()
        {
            return myIsSaved;
        }
        public IList<TemplateObject> GetTemplates()
        {
            return myTemplates;
        }
        public void SetTemplates(IList<TemplateObject> theTemplates)
        {
            // Stores the caller's list reference, so a later New or Dispose also empties the
            // caller's list.
            myTemplates = theTemplates;
        }
        public TemplateObject.TemplateParameters GetTemplateParameters(TemplateObject theTemplate)
        {
            IList<TemplateObject> aTemplateList = myTemplates;
            TemplateObject.TemplateParameters aTemplateParameters = null;

            // A template that is not in the list yields null, even if it has parameters.
            if (aTemplateList != null && aTemplateList.Contains(theTemplate))
            {
                aTemplateParameters = theTemplate.Parameters;
            }

            return aTemplateParameters;
        }
        public TemplateObject.TemplateParameters GetTemplateParameters(string theTemplateName)
        {
            TemplateObject.TemplateParameters aParameters = null;

            foreach(TemplateObject aTemplate in myTemplates)
            {
                // The name comparison is case-sensitive, and the first match wins, so a duplicate
                // name returns the earliest template's parameters.
                if (aTemplate.Name.Equals(theTemplateName))
                {
                    aParameters = aTemplate.Parameters;
                    break;
                }
            }

            return aParameters;
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
        #region Properties
        private string myErrorMessage;
        /// <summary>
        /// Die letzte von der Dokumentklasse vergebene Fehlermeldung.
        /// </summary>
        public string ErrorMessage
        {
            get { return myErrorMessage; }
        }
        #endregion
        #region Members
        private bool myIsSaved;
        private bool myIsNew;
        private string myFileName;
        private IList<TemplateObject> myTemplates;
        #endregion
    }
}
