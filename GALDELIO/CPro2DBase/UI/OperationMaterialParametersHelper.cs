namespace GALDELIO.CPro2DBase.UI
{
    using System;

    using GALDELIO.CPro2DBase.Machines.Enumerations;
    using GALDELIO.Core.Client.IContracts.Enumerations;
    using GALDELIO.Core.ToolLibrary;
    using GALDELIO.Core.UI.Common;
    using GALDELIO.Core.Utility.Maths;

    /// <summary>
    /// Helper class for material parameter and material stopp
    /// </summary>
    public abstract class OperationMaterialParametersHelper
    {
        #region Public methods

        /// <summary>
        /// switch to the press mode
        /// </summary>
        /// <param name="theProcessMode">if software depth mode or mode of the processing</param>
        /// <param name="theStartSpindle">true if start spindle</param>
        public abstract void switchDepthProcessMode(DepthProcessMode theProcessMode, bool theStartSpindle);

        /// <summary>
        /// switch to 2.5d if not allready in and register for position changed event is use this operations
        /// not if this operations is for 2d
        /// </summary>
        /// <param name="theStartSpindle">true if the spindle has to be start</param>
        /// <param name="thePositionChanged">register for changes or null</param>
        public abstract void SwitchTo25DIfNeeded(bool theStartSpindle,
            EventHandler<GALDELIO.Core.UI.Common.Point4DEventArgs> thePositionChanged);

        /// <summary>
        /// Prepare hardware for positioning the viewframe
        /// </summary>
        /// <param name="theEventHandler">activate the viewframe position changed event</param>
        /// <param name="theWasMouseMoverActive"><c>true</c>, if the mousemover has to switched off</param>
        /// <param name="myWasJoystickActive"><c>ture</c> if the joystic has to switched off</param>
        /// <param name="theEventHandlerByJoystick">activate the position changed event of the joystick</param>
        public abstract void PrepareViewFramePositioning(EventHandler<Point4DEventArgs> theEventHandler,
            ref bool theWasMouseMoverActive, ref bool myWasJoystickActive,
            EventHandler<Point4DEventArgs> theEventHandlerByJoystick);

        /// <summary>
        /// if during work process the operation should be stopped, (maybe only  the operation, not the work flow
        /// user has to response). Assume that nont has to stopped
        /// </summary>
        /// <param name="theEventHandler">the event handler to deregister</param>
        /// <param name="theEventHandlerByJoystick">the event handler of the joystick to deregister</param>
        /// <param name="myWasMouseMoverActive">if true activate the mouse mover after stopping processe</param>
        /// <param name="myWasJoystickActive">if true activate the joystick after stopping processe</param>
        public abstract void DoStopOperation(EventHandler<Point4DEventArgs> theEventHandler,
            EventHandler<Point4DEventArgs> theEventHandlerByJoystick, bool myWasMouseMoverActive,
            bool myWasJoystickActive);

        /// <summary>
        /// if depth limiter mounted set the surface level to defined/2. Only on 2,5d operations usefull
        /// </summary>
        public abstract void SetSurfaceLevelDefinedIfDepthLimiterMounted();

        /// <summary>
        /// returns the actual area regarding to the dbu per curpixel
        /// </summary>
        /// <param name="rect2D">the viewframe of pcb</param>
        /// <returns>the area corresponding to dbu per curpixel</returns>
        public abstract Rect2D GetActualArea(Rect2D rect2D);

        /// <summary>
        /// updat the material data valus of the machine
        /// </summary>
        /// <param name="theCurrentMaterial">the current material to apply</param>
        public abstract void UpdateMachineSettings(Material theCurrentMaterial);

        /// <summary>
        /// update the material parameters of the pcb
        /// </summary>
        /// <param name="myDialog">the dialog to read the values from</param>
        public abstract void UpdatePCBSettings(FormMaterialParameters myDialog);

        /// <summary>
        /// check the depth limiter is mounted and sets or clears the depth limiter of the machine
        /// </summary>
        /// <param name="isPCBSet">is PCB set is true, otherwise theMaterial</param>
        public abstract void checkAndSetDepthLimiter(bool isPCBSet);

        /// <summary>
        /// Prepare the 25D mode if not switched on (or is 3D) and returns if depth limiter is mounted
        /// </summary>
        /// <returns>ture if the depth limiter is mounted otherwise false</returns>
        public abstract bool Prepare25DMode();

        /// <summary>
        /// Transform the actual material area if the 2d rect is sored on  axes
        /// </summary>
        /// <param name="myTempMaterialArea">the actual material area after removing the viewframe, can be
        /// transformed on return</param>
        /// <param name="anActualRect">the original not transformed viewframe</param>
        public abstract void TransformIfMirrored(ref Rect2D myTempMaterialArea, Rect2D anActualRect);

        /// <summary>
        /// Check the position is valid for manual or pneumatic spindle rise
        /// </summary>
        /// <param name="theX">the x coordinate in machine base</param>
        /// <param name="theY">the y coordinate in machine base</param>
        /// <param name="theZ">the z coordinate in machine base</param>
        /// <returns>ok if valid, otherwise invalid or canceled</returns>
        public abstract Result checkNewCornerValues(double theX, double theY, double theZ);

        /// <summary>
        /// Gets the size of the material in the z axe
        /// </summary>
        public abstract double GetMaterialThickness();

        /// <summary>
        /// Sets the size of the material in the z axe
        /// </summary>
        public abstract void SetMaterialThickness(double theTickness);

        /// <summary>
        /// Gets the thickness of the surface
        /// </summary>
        public abstract double GetMaterialSurfaceThickness();

        /// <summary>
        /// Sets the thickness of the surface
        /// </summary>
        public abstract void SetMaterialSurfaceThickness(double theThickness);

        /// <summary>
        /// Gets the name of the current material in the document
        /// </summary>
        public abstract string GetCurrentMaterial();

        /// <summary>
        /// Gets a value indicating whether the current document is set to a welding scenario
        /// </summary>
        public abstract bool IsWeldingScenario();
        #endregion
    }
}
