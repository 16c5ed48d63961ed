using System.Collections.Generic;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using CAAFileType = GALDELIO.Core.Client.IContracts.Enumerations.Type.CAAFileType;

namespace GALDELIO.Core.Client.IContracts
{
	/// <summary>
    /// Describes the basic operations of StructuringTool and other control
    /// systems that want to implement the CAA functionality like changing
    /// ticket.
	/// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface ICAA
	{
        /// <summary>
        /// Manages structuring data
        /// </summary>
        ICAAData Data { get; set; }

        /// <summary>
        /// Enables or disables the CAA functionality.
        /// </summary>
        /// <param name="isEnabled">If <i>true</i>, the CAA is activated, with <i>false</i> it will be deactivated.</param>
        /// <returns>The success state of this method.</returns>
        Result SetEnabled(bool isEnabled);

        /// <summary>
        /// Adds a data point to the CAA ticket.
        /// </summary>
        /// <param name="theX_mm">Original x-coordinate in mm.</param>
        /// <param name="theY_mm">Original y-coordinate in mm.</param>
        /// <param name="theXNew_mm">New x-coordinate in mm.</param>
        /// <param name="theYNew_mm">New y-coordinate in mm.</param>
        /// <returns>The success state of this method.</returns>
        /// <remarks>
        /// The added data point <b>does not</b> get a unique ID.
        /// </remarks>
        Result AddDataPoint(double theX_mm, double theY_mm, double theXNew_mm, double theYNew_mm);

        /// <summary>
        /// Adds a data point to the CAA ticket.
        /// </summary>
        /// <param name="theX_mm">Original x-coordinate in mm.</param>
        /// <param name="theY_mm">Original y-coordinate in mm.</param>
        /// <param name="theZ_mm">Original z-coordinate in mm.</param>
        /// <param name="theXNew_mm">New x-coordinate in mm.</param>
        /// <param name="theYNew_mm">New y-coordinate in mm.</param>
        /// <param name="theZNew_mm">New z-coordinate in mm.</param>
        /// <returns>The success state of this method.</returns>
        /// <remarks>
        /// The added data point get a unique ID.Is the data point added<br/>
        /// via this mehtod in the data of AAC and the data of AAC already<br/> 
        /// got the third coordinatet, CAA uses this and does not use the<br/>
        /// current value of spindle Z.
        /// </remarks>
        Result AddDataPoint(double theX_mm, double theY_mm, double theZ_mm, double theXNew_mm, double theYNew_mm, double theZNew_mm);

        /// <summary>
        /// Loads a CAA ticket from a predefined file.
        /// </summary>
        /// <param name="theFilename">Absolute filename and path.</param>
        /// <param name="isShowErrorMessages">
        /// If <i>true</i>, some error messages will be shown.
        /// </param>
        /// <returns>The success state of this method.</returns>
        /// <remarks>
        /// Determines the input file type dynamically.
        /// </remarks>
        Result LoadDataFromFile(string theFilename, bool isShowErrorMessages);

        /// <summary>
        /// Loads a CAA ticket from a selected file.
        /// </summary>
        /// <returns>The success state of this method.</returns>
        /// <remarks>
        /// A file dialog will be shown to select a file.
        /// </remarks>
        Result LoadDataFromFile();

        /// <summary>
        /// Saves the CAA ticket to a predefined file, determining the
        /// output file type.
        /// </summary>
        /// <param name="theFilename">Absolute filename and path.</param>
        /// <param name="theFileType">The file type of the output file.</param>
        /// <param name="isShowErrorMessages">
        /// If <i>true</i>, some error messages will be shown.
        /// </param>
        /// <returns>The success state of this method.</returns>
        Result SaveDataToFile(string theFilename, CAAFileType theFileType, bool isShowErrorMessages);

        /// <summary>
        /// Saves the CAA ticket to a selected file, determining the
        /// output file type.
        /// </summary>
        /// <returns>The success state of this method.</returns>
        /// <remarks>
        /// A file dialog will be shown to select a file.
        /// </remarks>
        Result SaveDataToFile();

        /// <summary>
        /// Applies the calculated transformation to the given CAA ticket.
        /// </summary>
        /// <param name="theData">The CAA ticket that shall be transformed.</param>
        /// <returns>The success state of this method.</returns>
        Result Transform(ICAAData theData);

        /// <summary>
        /// Applies the calculated transformation to the internal CAA ticket.
        /// </summary>
        /// <returns>The success state of this method.</returns>
        Result Transform();

        /// <summary>
        /// Transforms the given values.
        /// </summary>
        /// <param name="theX_mm">x-coordinate in mm.</param>
        /// <param name="theY_mm">y-coordinate in mm.</param>
        /// <param name="theXNew_mm">Manipulated x-coordinate in mm.</param>
        /// <param name="theYNew_mm">Manipulated y-coordinate in mm.</param>
        /// <returns>The success state of this method.</returns>
        Result Transform(ref double theX_mm, ref double theY_mm, ref double theXNew_mm, ref double theYNew_mm);

        /// <summary>
        /// Revert the applied calculated transformation to the given CAA ticket.
        /// </summary>
        /// <param name="theData">The CAA ticket that shall be transformed.</param>
        /// <returns>The success state of this method.</returns>
        Result RevertTransformation(ICAAData theData);

        /// <summary>
        /// Revert the given values of the applied calculated transformation.
        /// </summary>
        /// <param name="theX_mm">x-coordinate in mm.</param>
        /// <param name="theY_mm">y-coordinate in mm.</param>
        /// <param name="theXNew_mm">Manipulated x-coordinate in mm.</param>
        /// <param name="theYNew_mm">Manipulated y-coordinate in mm.</param>
        /// <returns>The success state of this method.</returns>
        Result RevertTransformation(ref double theX_mm, ref double theY_mm, ref double theXNew_mm, ref double theYNew_mm);

        /// <summary>
        /// Clears the CAA ticket.
        /// </summary>
        /// <returns>The success state of this method.</returns>
        Result ClearData();

		/// <summary>
		/// Calc the center of a position list using a simle rictengle.
        /// ATTENTION: This method should only be used to calc the center point for the 
        /// BoardMasterManager::ComputeCAALearningTransform, because it doesnt consider the polyline length.
		/// </summary>
		/// <param name="thePolylineData">An IList containing IList storing the polyline points.</param>
		/// <param name="theCenter">The calculated center point of the polylines.</param>
		/// <returns>The success state of this method.</returns>
		Result GetCenter(IList<IList<IPoint3D>> thePolylineData, out IPoint3D theCenter);
    }

	/// <summary>
	/// Represents a collection of data points and methods to manipulate it.
	/// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface ICAAData
	{
		/// <summary>
		/// Adds a data point to the collection.
		/// </summary>
		/// <param name="theDataPoint">The data point that should be added.</param>
        /// <remarks>
        /// The added data point get a unique ID.
        /// </remarks>
		void  AddDataPoint(ICAADataPoint theDataPoint);

        /// <summary>
        /// Adds a data point to the collection. The data points unique ID is not modified.
        /// </summary>
        /// <param name="theDataPoint">The data point that should be added.</param>
        bool  AddDataPointAndKeepId(ICAADataPoint theDataPoint);

		/// <summary>
		/// Calculates the angle and line length of all data points that are stored in the collection.
		/// </summary>
		void  ComputeAngleAndLengthOfVectors();

		/// <summary>
		/// Gets or sets the data points of the collection.
		/// </summary>
        IEnumerable<ICAADataPoint>  DataPoints { get; set; }

        /// <summary>
        /// Gets the size of the data point collection.
        /// </summary>
        int DataPointsSize { get;}

        /// <summary>
        /// Gets the data point with the given ID.
        /// </summary>
        bool GetDataPointById(int theId, out ICAADataPoint theDataPoint);

		/// <summary>
		/// Clears the collection.
		/// </summary>
        void Clear();

        /// <summary>
        /// Returns a matching data point, regardless if the point is selected or not.
        /// </summary>
        /// <param name="theX_mm">The x coordinate of the current selected point.</param>
        /// <param name="theY_mm">The y coordinate of the current selected point.</param>
        /// <returns>The closet data point.</returns>
        ICAADataPoint GetClosestPoint(double theX_mm, double theY_mm);
	}

	/// <summary>
	/// Represents a single data point with the required operations.
	/// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface ICAADataPoint
    {
        /// <summary>
        /// Gets the angle from original to new position related to the X axis (0° - 360°).
        /// </summary>
        double Angle_Deg { get; set; }

        /// <summary>
        /// Gets the angle from original to new position related to the Y axis (0° - 360°).
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        double Angle_DegToYAxis { get; set; }

        /// <summary>
        /// Creates a deep copy of the CAA data point.
        /// </summary>
        /// <returns>Deep copy of the data point.</returns>
        ICAADataPoint DeepCopy();

        /// <summary>
        /// Absolute x-delta
        /// </summary>
        double DeltaX_mm { get; set; }

        /// <summary>
        /// Absolute y-delta
        /// </summary>
        double DeltaY_mm { get; set; }

        /// <summary>
        /// Gets the absolute line length from original to new position in mm.
        /// </summary>
        double Length_mm { get; set; }

        /// <summary>
        /// Gets the unique numeric identifier for this data point.
        /// </summary>
        int Number { get; set; }

        /// <summary>
        /// Recalculates the angle and length of this data point's line representation with given coordinates.
        /// </summary>
        /// <remarks>
        /// Also gets or sets whether the coordinates should be recalculated with original coordinates. Default <i>false</i>.
        /// </remarks>
        void RecalcCoordinates(bool isRecalcOriginalCoords);

        /// <summary>
        /// Recalculates the X and Y axis points from given delta.
        /// </summary>
        void RecalcFromDelta();

        /// <summary>
        /// Recalculates the angle and length of this data point's line representation.
        /// </summary>
        void RecalcLengthAndAngle();

        /// <summary>
        /// Sets the coordinates of this data point.
        /// </summary>
        /// <param name="theX_mm">Original x-coordinate in mm.</param>
        /// <param name="theY_mm">Original y-coordinate in mm.</param>
        /// <param name="theXNew_mm">New x-coordinate in mm.</param>
        /// <param name="theYNew_mm">New y-coordinate in mm.</param>
        void SetCoordinates(double theX_mm, double theY_mm, double theXNew_mm, double theYNew_mm);

        /// <summary>
        /// Sets the delta without recalculating the coordinates.
        /// </summary>
        void SetDeltaWithoutRecalculation(double theDeltaX_mm, double theDeltaY_mm);

        /// <summary>
        /// Sets the length and angle of this data point's line representation.
        /// </summary>
        /// <param name="theLength_mm">The line length representation in mm.</param>
        /// <param name="theAngle_DegToYAxis">The angle in degree, related to Y-axis, from original to new position.</param>
        /// <param name="isRecalcOriginalCoords">
        /// If <i>true</i> the original coordinates will be recalculated, if <i>false</i> the new coordinates will be recalculated.
        /// </param>
        void SetParameters(double theLength_mm, double theAngle_DegToYAxis, bool isRecalcOriginalCoords);

        /// <summary>
        /// Gets or sets the unique ID.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        int UniqueID { get; set; }

        /// <summary>
        /// Gets or sets the original x-coordinate in mm.
        /// </summary>
        [System.ComponentModel.Category("Coordinates")]        
        double X_mm { get; set; }

        /// <summary>
        /// Gets or sets the transformed x-coordinate in mm.
        /// </summary>
        [System.ComponentModel.Category("Coordinates")]        
        double XNew_mm { get; set; }

        /// <summary>
        /// Gets or sets the original y-coordinate in mm.
        /// </summary>
        [System.ComponentModel.Category("Coordinates")]        
        double Y_mm { get; set; }

        /// <summary>
        /// Gets or sets the transformed y-coordinate in mm.
        /// </summary>
        [System.ComponentModel.Category("Coordinates")]        
        double YNew_mm { get; set; }
    }
}
