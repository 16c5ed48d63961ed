namespace ValmeVan
{
    #region using declarations

    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    #endregion

    /// <summary>
    /// Low-level IP Base interface used by DLL interface
    /// </summary>
    public interface IIPManagerBase : IIPLoggable
    {
        #region Execution time
        /// <summary>
        /// Marshalled as one byte on both accessors, like every bool in these interfaces.
        /// </summary>
        bool MeasureExecTime
        {
            [return: MarshalAs(UnmanagedType.U1)] get;
            [param: MarshalAs(UnmanagedType.U1)] set;
        }
        /// <summary>
        /// Check bValid before using the times, which are in milliseconds.
        /// </summary>
        IPPerformanceInfo LastPerformanceInfo { get; }

        /// <summary>
        /// Exec time event delegate
        /// </summary>
        /// <param name="pOp">IP Operation (only if executed within IPManager)</param>
        /// <param name="pImgIn">image (reference to IP operation internal image)</param>
        /// <param name="nTime">measured execution time (in milliseconds)</param>
        public delegate void ExecTimeDelegate(IImageOpBase pOp, EvreBex.SyriZa pImgIn, uint nTime, int nCmdID);

        /// <summary>
        /// nTime is in milliseconds; pOp is only set when the operation ran inside the manager.
        /// </summary>
        event ExecTimeDelegate OnExecTime;
        #endregion
        /// <summary>
        /// Set this before Init if the parameter files are read during initialisation.
        /// </summary>
        void SetParamFilePath(string strPath);
        int InstanceIndex { get; set; }
        #region Initialization
        /// <summary>
        /// get casted back interface pointer
        /// </summary>
        object GetInterface(Type type);


        /// <param name="pControl">cleaner base class for interop, to be replaced by WinForms use within .NET</param>
        void Init(GALDELIOClientInitParameter pParams,
                  IntPtr hWndParent, LANSATO.IImageDisplayControl pControl,
                  [MarshalAs(UnmanagedType.U1)]bool bRegisterForIPOpEvents);

        /// <summary>
        /// Low-level image interface
        /// </summary>
        void Init(GALDELIOClientInitParameter pParams);
        /// <summary>
        /// Lets the display window be attached after a plain Init(pParams) call.
        /// </summary>
        void InitDisplayWnd(IntPtr hWndParent, LANSATO.IImageDisplayControl pControl,
                            [MarshalAs(UnmanagedType.U1)]bool bRegisterForIPOpEvents);
        /// <summary>
        /// Call this only after the image chain is set, as the trailing comment says; the events
        /// are tied to that chain.
        /// </summary>
        void RegisterForIPOpEvents(); /* use after SetImgChain() */
        /// <summary>
        /// Undo DeInitDisplayWnd and UnRegisterEvents as needed before or with this, in the reverse
        /// order of setup.
        /// </summary>
        void DeInit();
        void DeInitDisplayWnd();
        void UnRegisterEvents();
        /// <summary>
        /// Read-only; reflects whether Init has completed.
        /// </summary>
        bool Initialized
        {
            [return: MarshalAs(UnmanagedType.U1)] get;
        }
        #endregion

        #region Child components
        /// <summary>
        /// IIPManual interface
        /// </summary>
        IIPManualMeasure ManualMeasure { get; }

        /// <summary>
        /// IIPGraphics interface
        /// </summary>
        IIPGraphics IPGraphics { get; }

        /// <summary>
        /// IIPDrawWindow interface
        /// </summary>
        IIPDrawWindow IPDrawWindow { get; }
        #endregion

        #region Display
        /// <summary>
        /// Returns a status code for the given chain; StopDisplay takes no chain and stops whatever
        /// is shown.
        /// </summary>
        int StartDisplay(JallaNex.IImgChain pImgChain);
        int StopDisplay();

        /// <summary>
        /// The IImgDisplay interface
        /// </summary>
        IImgDisplay IPDisplay { get; } /* must exist OR NULL */
        #endregion

        #region Image operators and image chains by role name
        /// <summary>
        /// Role names are the keys; list the valid ones with ImageOpRoleNames.
        /// </summary>
        IImageOpBase GetImageOp(string strRoleName);
        /// <summary>
        /// Counts fit in a ushort, so at most 65535 operators or chains.
        /// </summary>
        ushort ImageOpCount { get; }
        string[] ImageOpRoleNames { get; }
        /// <summary>
        /// Role names for chains come from ImageChainRoleNames.
        /// </summary>
        JallaNex.IImgChain GetImageChain(string strRoleName);
        ushort ImageChainCount { get; }
        string[] ImageChainRoleNames { get; }
        #endregion

        #region grabbing acquisition
        /// <summary>
        /// Allow continuous grabs in multiple different image chains at the same time
        /// which is possible on gigabit technology
        /// or to prepare the synchronous trigger execution.
        /// Only available in internal acquisition.
        /// </summary>
        bool AllowMultipleContinuousGrabs
        {
            // Only takes effect with internal acquisition, per the summary above.
            [return: MarshalAs(UnmanagedType.U1)] get;
            [param: MarshalAs(UnmanagedType.U1)] set;
        }
        /// <summary>
        /// Returns a status code; stop with StopGrabbing on the same chain or with StopGrabbingAll.
        /// </summary>
        int StartGrabbing(JallaNex.IImgChain pImgChain);
        int StopGrabbing(JallaNex.IImgChain pImgChain);
        int StopGrabbingAll();

        /// <summary>
        /// If streaming grab (continuous grabbing) is running, it is interrupded
        /// streaming will resume after snapping
        /// </summary>
        /// <returns>status code</returns>
        int SingleSnap(JallaNex.IImgChain pImgChain);

        /// <returns>a new Allocated SyriZa object (must be destroyed by client code), can be null</returns>
        EvreBex.SyriZa SnapImage(JallaNex.IImgChain pImgChain);
        /// <summary>
        /// nTimeout bounds the wait for the new image; the result can be null.
        /// </summary>
        EvreBex.SyriZa GrabNewImage(JallaNex.IImgAcquisition pImgChain, JallaNex.EGrabType eGrabType, uint nTimeout);

        /// <summary>
        /// True if any chain is grabbing, so a single call covers all chains.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsAnyGrabbing();
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsGrabbing(JallaNex.IImgChain pImgChain);
        #endregion
#region IImage processing

        #region Single execution
        /// <summary>
        /// Snap and execute an image processing operator single shot.
        /// If streaming grab (continuous grabbing) is running, it is interrupded
        /// streaming will resume after snapping
        /// </summary>
        /// <param name="pOp">the IP operator, must no be null</param>
        /// <param name="pImgChain">the image acquisition chain, can be null</param>
        /// <param name="bIgnoreGlobalROI">regardless the ROI in the image chain, the operator</param>
        /// <param name="nCmdID">the command ID</param>
        /// <returns>status code</returns>
        int SnapSingleAndExec(IImageOpBase pOp, JallaNex.IImgChain pImgChain, [MarshalAs(UnmanagedType.U1)]bool bIgnoreGlobalROI, int nCmdID);

        /// <summary>
        /// Snap and execute an image processing operator single shot.
        /// If streaming grab (continuous grabbing) is running, it is interrupded
        /// streaming will resume after snapping
        /// </summary>
        /// <param name="pOp">the IP operator, must no be null</param>
        /// <param name="pImgChain">the image acquisition chain, can be null</param>
        /// <param name="bIgnoreGlobalROI">regardless the ROI in the image chain, the operator</param>
        /// <returns>status code</returns>
        int SnapSingleAndExec(IImageOpBase pOp, JallaNex.IImgChain pImgChain, [MarshalAs(UnmanagedType.U1)]bool bIgnoreGlobalROI);
        /// <summary>
        /// Snap and execute an image processing operator single shot.
        /// If streaming grab (continuous grabbing) is running, it is interrupded
        /// streaming will resume after snapping
        /// </summary>
        /// <param name="pOp">the IP operator, must no be null</param>
        /// <param name="pImgChain">the image acquisition chain, can be null</param>
        /// <returns>status code</returns>
        int SnapSingleAndExec(IImageOpBase pOp, JallaNex.IImgChain pImgChain);

        /// <summary>
        /// Grab and execute an image processing operator single shot.
        /// </summary>
        /// <param name="pOp">the IP operator, must no be null</param>
        /// <param name="pImgChain">the image acquisition chain, can be null</param>
        /// <param name="bIgnoreGlobalROI">regardless the ROI in the image chain, the operator</param>
        /// <param name="nCmdID">the command ID</param>
        /// <returns>status code</returns>
        int GrabAndExec(IImageOpBase pOp, JallaNex.IImgChain pImgChain, [MarshalAs(UnmanagedType.U1)]bool bIgnoreGlobalROI, int nCmdID);

        /// <summary>
        /// Grab and execute an image processing operator single shot.
        /// </summary>
        /// <param name="pOp">the IP operator, must no be null</param>
        /// <param name="pImgChain">the image acquisition chain, can be null</param>
        /// <param name="bIgnoreGlobalROI">regardless the ROI in the image chain, the operator</param>
        /// <returns>status code</returns>
        int GrabAndExec(IImageOpBase pOp, JallaNex.IImgChain pImgChain, [MarshalAs(UnmanagedType.U1)]bool bIgnoreGlobalROI);
        /// <summary>
        /// Grab and execute an image processing operator single shot.
        /// </summary>
        /// <param name="pOp">the IP operator, must no be null</param>
        /// <param name="pImgChain">the image acquisition chain, can be null</param>
        /// <returns>status code</returns>
        int GrabAndExec(IImageOpBase pOp, JallaNex.IImgChain pImgChain);
        #endregion

        #region Continuous Execution
        /// <summary>
        /// Fetch a grab-acquired input image from the IImgChain, and run the operator continuously
        /// The IImgChain must be a grab acquisition.
        /// The image processing op should be an analysis operator.
        /// The current grab/processing frame rate will be displayed using a message box on the screen.
        /// The display will be turned off if display was activated.
        /// Preceeded by preprocessor operators are automatically grouped in this IP Operation.
        /// </summary>
        /// <param name="pImgChain">the image acquisition chain, can be null in this operating mode</param>
        /// <returns>status code</returns>
        int StartAsyncProcessing(JallaNex.IImgChain pImgChain);

        /// <summary>
        /// Counterpart of StartAsyncProcessing for the same chain.
        /// </summary>
        void StopAsyncProcessing(JallaNex.IImgChain pImgChain);

        /// <summary>
        /// Lets the caller poll the run state before starting or stopping again.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool AsyncProcessingRuns(JallaNex.IImgChain pImgChain);
        #endregion
        #region Synchronous Triggered Execution
        /// <summary>
        /// Prepare execution of the image processing operator in the case of assynchronous triggers.
        /// Only one processing run can be executed when there is no processing (i.e. no update to the IMaginfOperation acr)
        /// Preceeded by preprocessor operators are automatically grouped in this IP Operation.
        /// </summary>
        /// <param name="pOp">the IP operator, must no be null</param>
        /// <param name="pImgChain">the image acquisition chain, can be null in this operating mode</param>
        /// <param name="bSWTrigger">software triggering, else hardware triggering assumed</param>
        /// <param name="bIgnoreGlobalROI">regardless the ROI in the image chain, the operator</param>
        /// <returns>status code</returns>
        int StartTriggeredProcessing(IImageOpBase pOp, JallaNex.IImgChain pImgChain, [MarshalAs(UnmanagedType.U1)]bool bSWTrigger, [MarshalAs(UnmanagedType.U1)]bool bIgnoreGlobalROI);

        /// <summary>
        /// Stop triggered synchronous execution
        /// </summary>
        int StopTriggeredProcessing(JallaNex.IImgChain pImgChain);

        /// <summary>
        /// Query per chain; pair with StartTriggeredProcessing and StopTriggeredProcessing.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool TriggeredProcessingRuns(JallaNex.IImgChain pImgChain);

        /// <summary>
        ///  Set/get the execution mode
        /// </summary>
        bool SynchronousTriggeredExecution
        {
            // Marshalled as one byte; selects between synchronous and asynchronous triggered
            // execution.
            [return: MarshalAs(UnmanagedType.U1)] get;
            [param: MarshalAs(UnmanagedType.U1)] set;
        }

        /// <summary>
        /// In the triggered acquisition mode,
        /// this handler is called when an image acquisition was performed.
        /// Useful to calc execution time before execution and to adjust several things like  command ID.
        /// </summary>
        public delegate void TriggeredAcquisitionReadyDelegate(IImageOpBase pOp, JallaNex.IImgAcquisition pImgAcq, ref int nCmdID);
        /// <summary>
        /// The handler may change nCmdID through its ref parameter before the operator executes.
        /// </summary>
        void SetTriggeredAcquisitionReadyHandler(TriggeredAcquisitionReadyDelegate pDel);

        /// <summary>
        /// Replaces the operator used by triggered processing without a restart.
        /// </summary>
        void SetTrigProcOp(IImageOpBase pOp,[MarshalAs(UnmanagedType.U1)]bool bIgnoreGlobalROI);
        /// <summary>
        /// Only meaningful when triggered processing was started with bSWTrigger set.
        /// </summary>
        void FireSWTrigger(JallaNex.IImgChain pImgChain);
        /// <summary>
        /// Stands in for a real exposure on the chain.
        /// </summary>
        void SimulateExposure(JallaNex.IImgChain pImgChain);
        #endregion

        #region On-display execution
        /// <summary>
        /// Runs the operator on the image already shown, so no new acquisition takes place.
        /// </summary>
        int ExecOnDisplayed(IImageOpBase pOp, JallaNex.IImgChain pImgChain, [MarshalAs(UnmanagedType.U1)]bool bIgnoreGlobalROI);
        int ExecOnDisplayed(IImageOpBase pOp, JallaNex.IImgChain pImgChain);
        #endregion

        #region create and remove IIP operators
        /// <summary>
        /// Operators created here appear in GetCreatedOpList until RemoveOp or RemoveAllOps.
        /// </summary>
        IImageOpBase CreateOp(IPOperatorDescr pOperatorDescr);
        IList<IImageOpBase> GetCreatedOpList();

        /// <summary>
        /// Returns false when the operator was not created by this manager.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool RemoveOp(IImageOpBase pOp);
        void RemoveAllOps();
        #endregion

        #endregion

        #region IIP operators
        JallaNex.IFocusPositioning Focussing { get; }
        /// <summary>
        /// fPos is passed on as a positioning request; the result is a status code.
        /// </summary>
        int SendPositioningRequest(double fPos);
        IIntensityCheck IntensityCheck { get; }
        IHistogram Histogram { get; }
        IFiducialSearch FiducialSearch { get; }
        IFiducialRectSearch FiducialRectSearch { get; }
        IEdgeBlobOp EdgeBlobOp { get; }
        ILineFinder LineFinder { get; }
        ICornerFinder CornerFinder { get; }
        ICircleFinder CircleFinder { get; }
        #endregion

        #region IIP parameters
        #region  operators parameter map interfaces
        /// <summary>
        /// Each map holds the named parameter sets for the matching operator property above.
        /// </summary>
        Infrastructure.IParamSetMapGeneric<JallaNex.LPKFIPParamSet<GALDELIOFidParams>> FiducialSearchParamMap { get; }
        Infrastructure.IParamSetMapGeneric<JallaNex.LPKFIPParamSet<GALDELIOFidRectParams>> FiducialRectSearchParamMap { get; }
        Infrastructure.IParamSetMapGeneric<JallaNex.LPKFIPParamSet<GALDELIOEdgeBlobParams>> EdgeBlobOpParamMap { get; }
        Infrastructure.IParamSetMapGeneric<JallaNex.LPKFIPParamSet<LPKFLFParams>> LineFinderParamMap { get; }
        Infrastructure.IParamSetMapGeneric<JallaNex.LPKFIPParamSet<LPKFCFParams>> CircleFinderParamMap { get; }
        Infrastructure.IParamSetMapGeneric<JallaNex.LPKFIPParamSet<GALDELIOCornerFinderParams>> CornerFinderParamMap { get; }
        Infrastructure.IParamSetMapGeneric<JallaNex.LPKFIPParamSet<GALDELIOIntensityCheckParams>> IntensityCheckParamMap { get; }
        Infrastructure.IParamSetMapGeneric<JallaNex.LPKFIPParamSet<GALDELIOHistogramParams>> HistogramParamMap { get; }
        #endregion
        #endregion

        #region IIPManager
        /* not pure vitual for future API changes */

        #region get implementation specific interfaces
        #region camera settings
        /// <param name="strImgChainRoleName">Img chain role name</param>
        /// <returns>camera setting dialog for a specific image chain</returns>
        JallaNex.ICamCtrlSettingsDlg GetCamCtrlSettingsDlg(string strImgChainRoleName);
        #endregion

        /// <summary>
        /// Overlays and operator results are cleared separately; call both for a blank display.
        /// </summary>
        void ClearOverlays();
        void ClearOperatorResults();
        #endregion

        #region Image helper routines
        /// <summary>
        /// Copies the selected rectangle of pImgSrc; b4ByteAlign asks for rows aligned to 4 bytes.
        /// </summary>
        EvreBex.SyriZa GetSubImgCopy(EvreBex.SyriZa pImgSrc, System.Drawing.Rectangle rectSelectedRegion, [MarshalAs(UnmanagedType.U1)]bool b4ByteAlign);
        #endregion
        #endregion

        #region Events

        /// <summary>
        /// Errors and info messages use the same delegate type but arrive on separate events.
        /// </summary>
        event DeviceDelegates.Error OnIPManError;
        event DeviceDelegates.Error OnIPManInfo;

        #endregion
    }
}
