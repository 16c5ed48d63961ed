using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.UI.Common;
using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.UI.Common.CoreResources.Forms;

namespace GALDELIO.CPro2DBase.UI
{
    ///<summary>
    /// The import form
    ///</summary>
    public partial class FormImport : OperationView
    {
        /// <summary>
        /// Indices of the file table's columns, in the order the designer adds them.
        /// </summary>
        private enum Columns
        {
            OrderNo,
            FileSelected,
            FileName,
            StripFileName,
            Format,
            ApertureList,
            Layer,
            FileLayer,
            Size,
            Encoding,
            PreprocessedIndicator,
            ImportedIndicator
        }

        #region controls

        /// <summary>
        /// Owns the designer-created components; Dispose releases it only when disposing is true.
        /// </summary>
        private IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private TableLayoutPanel tableLayoutPanel2;
        private SplitContainer splitContainer1;
        private CProButton myAddBtn;
        private CProButton myRemoveBtn;
        private CProButton myRunATEBtn;
        private CProStatusStrip myStatusStrip;
        private ToolStripStatusLabel myStatusLbl;
        private ToolStripProgressBar myProgressBar;
        private ToolStripStatusLabel myStatusIcon;
        private CProDataGridView myTableView;
        private ControlMessageView myMessageView;
        private SplitContainer splitContainer2;
        private FormTabControl myParameterTabs;
        private FormTabControl myPreviewTabs;
        private CProTabPage myViewPage;
        private CProTabPage myTextPage;
        private CProTabPage myListPage;
        private CProTabPage myMessagePage;
        private CProDataGridViewTextBoxColumn myOrderColumn;
        private CProDataGridViewCheckBoxColumn mySelectColumn;
        private CProDataGridViewTextBoxColumn myFilePathColumn;
        private CProDataGridViewTextBoxColumn myFileNameColumn;
        private CProDataGridViewComboBoxColumn myLayerColumn;
        private CProDataGridViewCheckBoxColumn myFileLayerColumn;
        private CProDataGridViewTextBoxColumn mySizeColumn;
        private CProDataGridViewTextBoxColumn myEncodingColumn;
        private CProDataGridViewTextBoxColumn myPreprocessedColumn;
        private CProDataGridViewTextBoxColumn myImportedColumn;
        private CProDataGridView myApertureTable;
        private CProRichTextBox myTextBox;
        private CProDataGridViewComboBoxColumn myFormatColumn;
        private CProDataGridViewComboBoxColumn myAperturesListColumn;
        private CProDataGridViewImageColumn myApertureTypeColumn;
        private CProDataGridViewTextBoxColumn myApertureNameColumn;
        private CProDataGridViewImageColumn myApertureModeColumn;
        private CProDataGridViewTextBoxColumn myApertureRotateColumn;
        private CProDataGridViewTextBoxColumn myApertureDataColumn1;
        private CProDataGridViewTextBoxColumn myApertureDataColumn2;
        private CProDataGridViewTextBoxColumn myApertureDataColumn3;
        private CProDataGridViewTextBoxColumn myApertureDataColumn4;
        private ImportParametersPanel myParametersPage;
        private ImportOptionsPanel myOptionsPage;
        private ApertureDefinitionPanel myAperturePage;

        #endregion

        ///<summary>
        /// Disposes the object
        ///</summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
        protected override void Dispose(bool disposing)
        {
            // clean up managed resources
            if (disposing && components != null)
                components.Dispose();

            // dispose base class
            base.Dispose(disposing);
        }

        #region icons

        /// <summary>
        /// Icon for <see cref="MessageType.Error"/> messages
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes")]
        public static System.Drawing.Icon ErrorIcon = null;

        /// <summary>
        /// Icon for <see cref="MessageType.Info"/> messages
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes")]
        public static System.Drawing.Icon InfoIcon = null;

        /// <summary>
        /// Icon for <see cref="MessageType.Warning"/> messages
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes")]
        public static System.Drawing.Icon WarningIcon = null;

        #endregion

        #region private events

        //events will be routet to a handler
        EventHandler mySelectAllButtonClickEventHeadler;
        /// <summary>
        /// The handlers are held in fields so the same delegate instances can be detached again
        /// later; a fresh lambda would not unsubscribe.
        /// </summary>
        EventHandler myDeselectAllButtonClickEventHeadler;
        EventHandler myAddButtonClickEventHeadler;
        EventHandler myRemoveButtonClickEventHeadler;
        EventHandler<FileFormatEventArgs> myFormatChangedEventHeadler;
        EventHandler myFileDoubleClickEventHeadler;
        /// <summary>
        /// Attached to the file table, unlike myTableValueChangedHeadler, which belongs to the
        /// aperture table.
        /// </summary>
        EventHandler myFileLayerChangedEventHeadler;  //for file layer data grid view
        EventHandler myMouseDoubleClickEventHeadler;
        EventHandler myApertureDataHeadler;
        EventHandler myCurrentAperturesChangedHeadler;
        EventHandler myTableValueChangedHeadler;         //for aperture data grid view
        EventHandler myCellDoubleClickHeadler;
        
        #endregion

        #region properties

        /// <summary>
        /// Starts as an empty string rather than null, so string comparisons and display work
        /// before any file is selected.
        /// </summary>
        private string myCurrentFile = "";          //holds the informations of the current selected file
        FormatDescriptor myCurrentFormat;     //holds the descripor of the format for the current file
        /// <summary>
        /// Null until an aperture list is chosen; code reading it has to handle the unselected
        /// case.
        /// </summary>
        ApertureListDescriptorObject myCurrentApertureList = null; //holds the descripor of the current apperture list

        /// <summary>
        /// Indexed in parallel with ApertureTypeNames, so both arrays must hold the same number of
        /// entries in the same order.
        /// </summary>
        private static Image[] ApertureTypeImages = null;   //holds all images for the aperture type combobox (contents of images are in 16kolor codes)
        private static string[] ApertureTypeNames = null;   //contains names for the aperture types

        /// <summary>
        /// Indexed in parallel with ApertureModeNames; keep both arrays the same length and order
        /// when adding a mode.
        /// </summary>
        private static Image[] ApertureModeImages = null;  //holds all images for the aperture mode combobox (contents of images are in 16kolor codes)
        private static string[] ApertureModeNames = null;  //contains names for the aperture modes

        /// <summary>
        /// Tolerance for rotation comparisons, because rotations are doubles and parsed or computed
        /// values rarely match exactly. Being static, it is shared by every open import form.
        /// </summary>
        private static double Eps; //to compare rotations as doubles

        /// <summary>
        /// Used in place of the undefined format when a file holds an aperture list, so such files
        /// are not left without a usable format.
        /// </summary>
        FormatDescriptor myApertureListFormat = null; //format that overwrites undefined for aperture lists
        FormatDescriptor myUndefinedFormat = null;    //description of a undefined file format

        /// <summary>
        /// Kept apart from myCurrentApertureList, so the aperture definition being edited can
        /// differ from the list bound to the current file.
        /// </summary>
        private ApertureListDescriptorObject mySelectAperture; //selcted aperture defintion
        private IProgressable myProgressable;

        private ViewControl myViewPort;
        /// <summary>
        /// One shared cell style reused for invalid cells instead of creating a style for each
        /// cell.
        /// </summary>
        private DataGridViewCellStyle myErrorStyle;
        /// <summary>
        /// Set while an operation is running, so re-entrant UI events can be ignored until it
        /// finishes.
        /// </summary>
        bool myBusy;
        /// <summary>
        /// The file shown in the preview may differ from myCurrentFile, so this lets the preview
        /// know whether it must reload.
        /// </summary>
        private string myDisplayedFile;
        /// <summary>
        /// Name of the settings section the form is stored under.
        /// </summary>
        private string myBaseSettingsName;
        #endregion properties

    }
}
