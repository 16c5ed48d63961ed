namespace ValmeVan
{
    #region using declarations

    using System;

    #endregion

    /// <summary>
    /// Manual measure on the display...
    /// </summary>
    public interface IIPManualMeasure : IIPDisplayProps
    {
        #region enumerations

        /// <summary>
        /// Operation mode
        /// </summary>
        public enum EManualMeasureMode
        {
            /// <summary>
            /// MMMODE_NONE is 0, and the other values follow in declaration order, so reordering
            /// them changes stored values.
            /// </summary>
            MMMODE_NONE = 0,
            MMMODE_DIST2POINTS,
            MMMODE_DISTPOINTLINE,
            MMMODE_CIRCLE,
            MMMODE_DEFAULT
        }

        #endregion

        #region calls
        void Clear();

        /// <summary>
        /// Returns machine units (mm) and pixels; the machine units depend on CalibData being set.
        /// </summary>
        void GetMousePos(ref double fXMachineUnit, ref double fYMachineUnit, ref double fXPixel,
                         ref double fYPixel);
        void ResetMousePos();

        #endregion

        #region children

        /// <summary>
        /// Must be assigned before measuring, as the measurement is drawn into it.
        /// </summary>
        IIPDrawWindow DrawWin { get; set; }

        /// <summary>
        /// Internal reference to the optional calib data,
        /// the client has to assign this.
        /// </summary>
        JallaNex.TCalibData CalibData { get; set; }

        #endregion

        #region properties

        /// <summary>
        /// Mode
        /// </summary>
        EManualMeasureMode Mode { get; set; }

        #endregion

        #region Events

        /// <summary>
        /// Delegate for event indicating that the mouse position data has changed
        /// units in mm, pixel
        /// </summary>
        public delegate void MousePosChangedDelegate(double fXMachineUnit, double fYMachineUnit, double fXPixel,
                                                     double fYPixel);

        /// <summary>
        /// Arguments are in mm and pixels, in the same order as GetMousePos.
        /// </summary>
        event MousePosChangedDelegate EvMousePosChanged;

        #endregion
    }
}
