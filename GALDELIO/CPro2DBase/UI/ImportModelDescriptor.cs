namespace GALDELIO.CPro2DBase.UI
{
    using System;
    using GALDELIO.CPro2DBase.OCC.Algo;
    using GALDELIO.Core.OCC.Common;

    #region class ImportModelDescriptor

    /// <summary>
    /// Settings of one imported data model. A fresh instance holds no native data: both pointers
    /// are IntPtr.Zero and all arrays are null, so readers must check for Zero and null first.
    /// </summary>
    public class ImportModelDescriptor
    {
        #region constructor

        public ImportModelDescriptor()
        {
            // IntPtr.Zero marks that no data model is attached yet.
            DataModel        = IntPtr.Zero;
            ApertureVector   = IntPtr.Zero;
            PreviewLoaded    = false;
            Matched          = null;
            // new properties
            IsDefined        = false;
            ToReload         = false;
            ApertureLists    = null;
            Layers           = null;
            Matched          = null;
            // This is a chained assignment, so both LayerSelectable and ApertureListSelectable
            // start as false.
            LayerSelectable  =
            ApertureListSelectable = false;
            Info             = "";
            Parameters       = null;
            // Zero is the starting group before any repeated export assigns one.
            ReimportGroup    = 0;
        }

        #endregion

        #region Internals

        #region fields

        /// <summary>
        ///     Pointer, to the DataModel, as well as ApertureListVector ------------------------------------
        /// </summary>
        public IntPtr DataModel;

        public ApertureListDescriptorObject[] ApertureLists;
        public string[] Layers;
        public bool LayerSelectable;
        public bool ApertureListSelectable;
        public string Info;
        public string[] Parameters;
        public bool PreviewLoaded;
        public ImportAssignmentDescriptor Matched;

        // Subelemente auf null initialisieren im Standard-Konstruktor

        // start: new properties ---------------------------------------------------
        public bool IsDefined;
        public bool ToReload;

        /// <summary>
        /// Native pointer, kept apart from ApertureLists; IntPtr.Zero means no aperture list.
        /// </summary>
        public IntPtr ApertureVector; // Entity3DList representing the aperture list
                                      // end: new properties ---------------------------------------------------

        // this is an exporter specific group value for repeated exports
        public int ReimportGroup;

        #endregion

        #endregion
    }

    #endregion
}
