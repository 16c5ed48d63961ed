/*
 * Exposes the current document's template name and version as read-only, localized properties, and
 * supplies three translated category names paired with flags through ISortable. Both properties
 * read UILogicController.Document on every access instead of caching it, so they follow whichever
 * document is current and return null when none is loaded.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;

using GALDELIO.Core.Client;
using GALDELIO.Core.UI;
using GALDELIO.Core.Utility;
using GALDELIO.Core.IContracts;

namespace GALDELIO.CPro2DBase.UI
{

    [TypeConverter(typeof(GALDELIO.Core.Utility.Properties.RuntimePropertyConverter))]
    public class PropertyDocument : GALDELIO.Core.OCC.Common.PropertyDocument, ISortable
    {
        /// <summary>
        /// Browsable(false) keeps this flag out of a property grid.
        /// </summary>
        [Browsable(false)]
        public bool IsModified;

        #region Public Properties
        [LocalizedDisplayName("PR_TEMPLATE_NAME", "GALDELIO.Pritalio.UI.PropertyDocument")]
        [LocalizedCategory("CAT_DOCUMENT", "GALDELIO.Core.OCC.Common.PropertyDocument")]
        [LocalizedDescription("PR_TEMPLATE_DESCR", "GALDELIO.Pritalio.UI.PropertyDocument")]
        [GALDELIO.Core.Utility.Properties.PropertyOrder(12)]
        public string TemplateName
        {
            // The null check returns null instead of dereferencing a missing document.
            get { return UILogicController.Document == null ? null : UILogicController.Document.Template; }
        }

        [GALDELIO.Core.Utility.Properties.PropertyOrder(13)]
        [LocalizedDescription("PR_VERSION_DESCR", "GALDELIO.Pritalio.UI.PropertyDocument")]
        [LocalizedCategory("CAT_DOCUMENT", "GALDELIO.Core.OCC.Common.PropertyDocument")]
        [LocalizedDisplayName("PR_VERSION_NAME", "GALDELIO.Pritalio.UI.PropertyDocument")]
        public string Version
        {
            get { return UILogicController.Document == null ? null : UILogicController.Document.Version; }
        }
        #endregion

        public PropertyDocument()
        {
            
        }

        public IDictionary<string, bool> GetSortedCategories()
        {
            // The capacity of 3 matches the three entries added below, and Add throws if two
            // translations come out identical, since keys must be unique.
            IDictionary<string, bool> ret = new Dictionary<string, bool>(3);

            // The keys are translated names, so they change with the active language; Material and
            // Dimensions map to true, Statistics to false.
            ret.Add(TranslationController.tr("Material"), true);
            ret.Add(TranslationController.tr("Dimensions"), true);
            ret.Add(TranslationController.tr("Statistics"), false);
            return ret;
        }
    }
}
