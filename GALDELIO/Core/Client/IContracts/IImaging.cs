using System.Drawing;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.Core.Client.IContracts.Enumerations.Mode;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using System.Collections.Generic;

namespace GALDELIO.Core.Client.IContracts
{
    /// <summary>
    /// Defines the base functionality for imaging related controls.
    /// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
    public interface IImaging
    {
        /// <summary>Occurs if a grab result is available.</summary>
        event System.EventHandler<GrabResultEventArgs> OnGrabResult;

        /// <summary>
        /// Checks the light intensity of the lighting remote switch 
        /// </summary>
        /// <returns>
        /// The success state of this method.
        /// </returns>
        Result CheckLightIntensity(double theThreshold, out GeneralState theState);

        /// <summary>
        /// Clears the model definition.
        /// </summary>
        /// <returns>The success state of this method.</returns>
        Result ClearModelDefinition();

        /// <summary>
        /// Clears all overlays.
        /// </summary>
        /// <returns>The success state of this method.</returns>
        Result ClearOverlay();

        /// <summary>
        /// Draws a centered circle overlay.
        /// </summary>
        /// <param name="theDiameter">The value of the circle diameter in mm.</param>
        /// <returns>The success state of this method.</returns>
        Result DrawOverlayCenteredCircle(double theDiameter);

        /// <summary>
        /// Draws a centered rectangle overlay.
        /// </summary>
        /// <param name="theWidth">The value of the height in mm.</param>
        /// <param name="theHeight">The value of the width in mm.</param>
        /// <returns>The success state of this method.</returns>
        Result DrawOverlayCenteredRectangle(double theWidth, double theHeight);

        /// <summary>
        /// Performs a syntheticly search for the needed model.
        /// </summary>
        /// <returns>The success state of this method.</returns>
        Result FindModel(out long theCount);

        /// <summary>
        /// Gets the image size of the current camera in pixel.
        /// </summary>
        /// <param name="theWidth_pixel">The width of the camera in pixel.</param>
        /// <param name="theHeight_pixel">The height of the camera in pixel.</param>
        /// <returns>The success state of this method.</returns>
        Result GetImageSizePixel(out long theWidth_pixel, out long theHeight_pixel); 

        /// <summary>
        /// Gets the image size of the current camera in mm.
        /// </summary>
        /// <param name="theWidth_mm">The width of the camera in mm.</param>
        /// <param name="theHeight_mm">The height of the camera in mm.</param>
        /// <returns>The success state of this method.</returns>
        Result GetImageSizeWorld(out double theWidth_mm, out double theHeight_mm);

        /// <summary>
        /// Reports the upper light intensity value through the out parameter. The returned Result
        /// carries the success state, so read theIntensity only when that state reports success.
        /// </summary>
        Result GetMaxLightIntensitiy(out double theIntensity);

        /// <summary>
        /// Reports the lower light intensity value through the out parameter. As with the maximum,
        /// check the Result before using theIntensity. Keep the method names spelled as they are,
        /// because implementers and callers bind to these exact names.
        /// </summary>
        Result GetMinLightIntensitiy(out double theIntensity);

        /// <summary>
        /// This functions returns the standard save path for tha model definitions.
        /// </summary>
        /// <param name="thePath">
        /// The standard save path including this characterstic: path <b>and </b>model name.
        /// </param>
        /// <returns>The success state of this method.</returns>
        Result GetModelDefinitionStdSavePath(out string thePath);

        /// <summary>
        /// Gets the overlay color.
        /// </summary>
        /// <param name="theOverlayDrawingID">The ID of the overlay drawing.</param>
        /// <param name="theColor">The current overlay drawing color.</param>
        /// <returns>The success state of this method.</returns>
        Result GetOverlayColor(OverlayDrawingID theOverlayDrawingID, out Color theColor);

        /// <summary>
        /// Gets the values of the region of interest (ROI) in mm.
        /// </summary>
        /// <param name="theOffsetX">The x-offset of the first corner of the rectangle.</param>
        /// <param name="theOffsetY">The y-offset of the first corner of the rectangle.</param>
        /// <param name="theWidth">The with of the rectangle.</param>
        /// <param name="theHeight">The height of the rectangle.</param>
        /// <returns>The success state of this method.</returns>
        Result GetROI(out double theOffsetX, out double theOffsetY, out double theWidth, out double theHeight);

        /// <summary>
        /// Gets the result of the last search.
        /// </summary>
        /// <param name="theOffsetX">The result offset of model translation in x in mm.</param>
        /// <param name="theOffsetY">The result offset of model translation in y in mm.</param>
        /// <param name="theAngle">The result offset of model rotation in deg.</param>
        /// <returns>The success state of this method.</returns>
        Result GetSearchResultOffset(out double theOffsetX, out double theOffsetY, out double theAngle);
        
        /// <summary>
        /// Gets the search result from the last search.
        /// </summary>
        /// <param name="theIndex">The search result index.</param>
        /// <param name="thePositionX">The first corner position x-value in mm.</param>
        /// <param name="thePositionY">The first corner position y-value in mm.</param>
        /// <param name="theAngle_deg">The angle of the model in degree.</param>
        /// <param name="theScale">Scaling parameter.</param>
        /// <param name="theScore_percent">The score of the found model in percent.</param>
        /// <param name="theTime_ms">The time in ms.</param>
        /// <returns>The success state of this method.</returns>
        Result GetSearchResult(long theIndex, out double thePositionX, out double thePositionY, out double theAngle_deg, out double theScale, out double theScore_percent, out double theTime_ms);

        /// <summary>
        /// Gets the current syntetic model paramters
        /// </summary>
        /// <param name="theParameterList">
        /// List of Parameters: <br/>
        /// [0] = RectangleWidth    [double] <br/>
        /// [1] = RectangleHeight   [double] <br/>
        /// [2] = RectangleStrokeNx [double] <br/>
        /// [3] = RectangleStrokeNy [double]
        /// </param>
        /// <returns>
        /// The success state of this method.
        /// </returns>
        Result GetSyntheticModelParameters(out List<double> theParameterList);

        /// <summary>
        /// Gets the unit mm or pixel.
        /// </summary>
        /// <param name="theUnit">The unit type.</param>
        /// <returns>The success state of this method.</returns>
        Result GetUnit(out UnitID theUnit);

        /// <summary>
        /// Gets the actual <see cref="ViewMode"/>.
        /// </summary>
        /// <param name="theMode">The actual <see cref="ViewMode"/>.</param>
        /// <returns>The success state of this method.</returns>
        Result GetViewMode(out ViewMode theMode);

        /// <summary>
        /// Gets the currently user view scale (zoom) whether it was set by <see cref="Zoom"/> or <see cref="SetViewScale"/>.
        /// </summary>
        /// <param name="theScaleType">The actual scale type <see cref="ScaleType"/>.</param>
        /// <param name="theFactor">The scale factor of the current view.</param>
        /// <returns>The success state of this method.</returns>
        Result GetViewScale(ScaleType theScaleType, out double theFactor);

        /// <summary>
        /// Grabs a single image and triggers the <c>OnGrabResult</c> event afterwards.
        /// </summary>
        /// <returns>The success state of this method.</returns>
        Result GrabSingleImage();

        /// <summary>
        /// Loads a model definition from a file.
        /// </summary>
        /// <param name="theDefinitionFile">The filename from where the model will load.</param>
        /// <returns>The success state of this method.</returns>
        Result LoadModelDefinition(string theDefinitionFile);
        
        /// <summary>
        /// Loads a snapshot to create a synthetic image.
        /// </summary>
        /// <param name="theSnapshotFile">The filename that the snapshot shall be loaded from.</param>
        /// <returns>The success state of this method.</returns>
        Result LoadSnapshot(string theSnapshotFile);

        /// <summary>
        /// Resumes a paused grab process.
        /// </summary>
        /// <returns>The success state of this method.</returns>
        Result ResumeGrabbing();

        /// <summary>
        /// Saves a model definition to a file.
        /// </summary>
        /// <param name="theDefinitionFile">The filename where the model will be saved to.</param>
        /// <param name="theOffsetX_pixel">The x offset of the region of interest from where the model will be taken. Needed in the case of synthetic search.</param>
        /// <param name="theOffsetY_pixel">The y offset of the region of interest from where the model will be taken. Needed in the case of synthetic search.</param>
        /// <param name="theWidth_pixel">The width of the region of interest from where the model will be taken. Needed in the case of synthetic search.</param>
        /// <param name="theHeight_pixel">The height of the region of interest from where the model will be taken. Needed in the case of synthetic search.</param>
        /// <returns>The success state of this method.</returns>
        Result SaveModelDefinitionPixel(string theDefinitionFile, long theOffsetX_pixel, long theOffsetY_pixel, long theWidth_pixel, long theHeight_pixel);

        /// <summary>
        /// Saves a snapshot from image frame data.
        /// </summary>
        /// <param name="theSnapshotFile">The filename that the snapshot shall be saved to.</param>
        /// <returns>The success state of this method.</returns>
        Result SaveSnapshot(string theSnapshotFile);

        /// <summary>
        /// Selects the video channel (camera).
        /// </summary>
        /// <param name="theChannel">The number of the camera to be used.</param>
        /// <returns>The success state of this method.</returns>
        Result SelectCamera(long theChannel);

        /// <summary>
        /// Sets the overlay color.
        /// </summary>
        /// <param name="theOverlayDrawingID">The ID of the overlay drawing.</param>
        /// <param name="theColor">The new overlay drawing color.</param>
        /// <returns>The success state of this method.</returns>
        Result SetOverlayColor(OverlayDrawingID theOverlayDrawingID, Color theColor);

        /// <summary>
        /// Sets the region of interest in mm.
        /// </summary>
        /// <param name="theOffsetX">The x-offset of the first corner of the rectangle.</param>
        /// <param name="theOffsetY">The y-offset of the first corner of the rectangle.</param>
        /// <param name="theWidth">The with of the rectangle.</param>
        /// <param name="theHeight">The height of the rectangle.</param>
        /// <returns>The success state of this method.</returns>
        Result SetROI(double theOffsetX, double theOffsetY, double theWidth, double theHeight);

        /// <summary>
        /// Sets the syntetic model paramters
        /// </summary>
        /// <param name="theParameterList">
        /// List of Parameters: <br/>
        /// [0] = RectangleWidth    [double] <br/>
        /// [1] = RectangleHeight   [double] <br/>
        /// [2] = RectangleStrokeNx [double] <br/>
        /// [3] = RectangleStrokeNy [double]
        /// </param>
        /// <returns>
        /// The success state of this method.
        /// </returns>
        Result SetSyntheticModelDefinition(List<double> theParameterList);

        /// <summary>
        /// Sets the unit to mm or pixel.
        /// </summary>
        /// <param name="theUnit">The new unit type.</param>
        /// <returns>The success state of this method.</returns>
        Result SetUnit(UnitID theUnit);

        /// <summary>
        /// Sets the new <see cref="ViewMode"/> mode.
        /// </summary>
        /// <param name="theMode">The desired <see cref="ViewMode"/> mode.</param>
        /// <returns>The success state of this method.</returns>
        Result SetViewMode(ViewMode theMode);

        /// <summary>
        /// Sets a new view scale (zoom) regarding the given parameters.
        /// </summary>
        /// <param name="theScaleType">The value of <see cref="ScaleType"/> (Automatic, Absolute or Relative) of the camera view orientation.</param>
        /// <param name="theFactor">The new value of the zoom factor (Relative) or the dimension in percentage (Absolute)</param>
        /// <returns>The success state of this method.</returns>
        Result SetViewScale(ScaleType theScaleType, double theFactor);

        /// <summary>
        /// Shows an overlay drawing.
        /// </summary>
        /// <param name="theOverlayDrawingID">The ID of the overlay drawing that shall be displayed.</param>
        /// <param name="theOverlayDrawingState">The state of the overlay drawing, e.g. shown or hidden.</param>
        /// <returns>The success state of this method.</returns>
        Result ShowOverlayDrawing(OverlayDrawingID theOverlayDrawingID, OverlayDrawingState theOverlayDrawingState);

        /// <summary>
        /// Starts the time triggered image grabbing.
        /// </summary>
        Result StartGrabbing();

        /// <summary>
        /// Stops the time triggered image grabbing.
        /// </summary>
        Result StopGrabbing();

        /// <summary>
        /// This function suspends a continuous grabbing if it is active.
        /// </summary>
        /// <returns>The success state of this method.</returns>
        /// <remarks>
        /// This function suspends a continuous grabbing if it is active.<br/>
        /// <b>Note: This function doesn't abort the grab process; use <see cref="StopGrabbing"/> instead.</b>
        /// </remarks>
        Result SuspendGrabbing();

        /// <summary>
        /// Zooms the video.
        /// </summary>
        /// <param name="theZoomDirection">The zoom direction.</param>
        /// <returns>The success state of this method.</returns>
        Result Zoom(ZoomDirection theZoomDirection);
    }
}
