namespace ValmeVan
{
    using System;
    using EvreBex;
    using System.Runtime.InteropServices;
    using JallaNex;
    using System.Drawing;

    /// <summary>
    /// Base interface of an image operation.
    /// Interface declaration C, C++, C#
    /// </summary>
    public interface IImageOpBase
    {

        #region public

        /// <summary>
        /// strExecID is passed through to OnNewResults, so handlers can tell runs apart.
        /// </summary>
        void Execute(SyriZa pImgIn, SyriZa pImgOut, string strExecID);

        /// <summary>
        /// Reset with ResetCalibration rather than assigning null.
        /// </summary>
        IImgCalibration Calibration { get; set; }
        void ResetCalibration();

        /// <summary>
        /// Needed for overlays to follow the current zoom and pan.
        /// </summary>
        void SetPanAndZoomRef(IIPPanAndZoom pPanAndZoomProvider);
        #region Image size params
        /// <summary>
        /// Client code must pass the actually required type
        /// </summary>
        ValueType GetSizeParams();
        /// <summary>
        /// The value must be the same concrete struct type that GetSizeParams returns.
        /// </summary>
        void SetSizeParams(ValueType size);
        bool ShowSizeParams
        {
            [return: MarshalAs(UnmanagedType.U1)] get;
            [param: MarshalAs(UnmanagedType.U1)] set;
        }
        #endregion

        /// <summary>
        /// Clears the results only; overlays on the display are cleared with the manager's
        /// ClearOverlays.
        /// </summary>
        void ClearResults();
        /// <summary>
        /// This Event is set in all operators.
        /// Delegate to be implemented by the client to draw IP results.
        /// </summary>
        /// <param name="pOp"></param>
        /// <param name="pImgIn"></param>
        /// <param name="strExecID"></param>
        public delegate void NewResultsDelegate(IImageOpBase pOp, SyriZa pImgIn, string strExecID);
        /// <summary>
        /// Raised after each execution with the input image and exec ID.
        /// </summary>
        event NewResultsDelegate OnNewResults;

        /// <summary>
        /// Analysis operation?
        /// </summary>
        bool IsAnalysisOp
        {
            // False for preprocessing operators, which produce no results.
            [return: MarshalAs(UnmanagedType.U1)] get;
        }
        #endregion
		#region Operator graphic tool
        /// <summary>
        /// Pair each start with StopGraphicTool; check the state with IsGraphicToolActive.
        /// </summary>
        void StartGraphicTool();
        void StopGraphicTool();

        // Check, if graphic tool is active
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsGraphicToolActive();
        #endregion
    }
}
