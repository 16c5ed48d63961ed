/*
 * Locates circular fiducials and milling lines in the current camera frame and turns pixel
 * measurements into millimetre values relative to the image centre. Circle search loads the
 * per-circle-type parameter set from the settings, overrides diameters and quality with the
 * caller's values and writes them back. It then grabs a frame, grey-converts and edge-filters it,
 * and hands it to a RANSAC or contour-RANSAC finder that is created lazily and kept. Line search
 * picks a tool angle from the tool shape, delegates to a lazily created line finder, and may
 * subtract a copper-thickness term from the measured width. The last edge image and detected
 * circle stay in fields for display.
 */
using Emgu.CV;
using Emgu.CV.Structure;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.Machines.Settings;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using ValmeVan;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.Camera
{
	/// <summary>
	/// This class provides a Computer Vision interface which will be used from the PritalioLib.
	/// </summary>
	public class Imaging_Pritalio : Imaging_Base
	{
		#region MEMBERS

		/// <summary>
		/// Controller that supplies the camera, its settings and the calibration; every public
		/// method reads through it.
		/// </summary>
		private PritalioController m_Pritalio = null;

		/// <summary>
		/// Millimetres per pixel along X and Y, refreshed from the active calibration on each
		/// circle search before any conversion.
		/// </summary>
		private double m_CameraCalibFactorX = 0.0;
		private double m_CameraCalibFactorY = 0.0;

		/// <summary>
		/// Created on the first line search and reused for later calls.
		/// </summary>
		private Algo_LineFinder_IP m_LineFinder_IP;

		/// <summary>
		/// Tool angle passed to Math.Tan (so in radians) in the copper correction; -1 means no
		/// correction, which is its value from construction until a shape-based line search sets
		/// it.
		/// </summary>
		private double myToolAngle;

		/// <summary>
		/// Last edge image and detected circle; they keep their previous values when a search finds
		/// nothing.
		/// </summary>
		private Image<Bgr, byte> m_AlgoImage;
		private CircleF m_AlgoCircle;

		#endregion

		#region CONSTRUCTOR

		/// <summary>
		/// Constructor
		/// </summary>
		public Imaging_Pritalio(PritalioController thePritalio)
		{
			m_Pritalio = thePritalio;
			myToolAngle = -1;
		}

		#endregion

		#region METHODS - Fiducial Search

		#region BASE FIDUCIAL ALGORITHM IMPLEMENTATIONS

		#region Algo_RANSAC
		//      ---     ---     ---     ---     Algo_RANSAC START       ---     ---     ---     ---

		// Algorithm
		private Algo_RANSAC m_AlgoRANSAC;

		#endregion

		#region Algo_Contour_RANSAC
		//      ---     ---     ---     ---     Algo_Contour_RANSAC START       ---     ---     ---     ---

		// Algorithm
		private Algo_Contour_RANSAC m_AlgoContourRANSAC;

		#endregion
		#endregion

		/// <summary>
		/// Find a fiducial (circle) with the active algorithm type.
		/// </summary>
		public override Result FindCircle(double theDiameter_mm, double theMinDiameter_mm, double theMaxDiameter_mm, int theMinimumScore,
										  CircleType theCircleType, AlgoType theAlgoType, out bool isFound, out FiducialSearchResult theResult)
		{
			isFound = false;
			theResult = new FiducialSearchResult();

			Image<Bgr, byte> inputImage = null;
			Image<Gray, byte> modifiedImage = null;

			// Both an initialised camera and a visible camera view are required; otherwise nothing
			// is measured and the out values stay "not found".
			if (!m_Pritalio.Camera.IsCameraInitialized || m_Pritalio.Camera.CameraView.Visible == false)
				return Result.CameraNotAvailable;

			m_Pritalio.SynchronizeMachine();

			Point2D tmpMeasuredCenterPoint = new Point2D(-1, -1);	// measured center point [pixel]
			double tmpMeasuredRadiusInPixels = -1;					// measured radius [pixel]
			double tmpMeasuredScore = -1;							// measured score

			#region Get camera calibration factor

			// Without an active calibration no pixel-to-mm conversion is possible, so the search
			// stops before any image is captured.
			CameraCalibrationSettings currentCameraCalibrationSettings = m_Pritalio.Settings2D.Camera.GetActiveCameraCalibrationSettings();

			if (currentCameraCalibrationSettings == null)
				return Result.InvalidCameraCalibrationFile;

			m_CameraCalibFactorX = currentCameraCalibrationSettings.FactorX_mm_px;
			m_CameraCalibFactorY = currentCameraCalibrationSettings.FactorY_mm_px;

			#endregion

			#region Set up the fiducial search config: radius, ROI,... doesnt depend on Algo-Type

			// Replaces the whole shared config, including filter values and ROI, with the stored
			// set for this circle type; the caller's diameters and quality then overwrite only
			// those four fields.
			loadAlgoPrameters(theCircleType, out m_FiducialSearchConfig);			// load the save parameters for the specific fiducial type

			m_FiducialSearchConfig.FiducialCircleDiameter = theDiameter_mm;
			m_FiducialSearchConfig.MinFiducialDiameter = theMinDiameter_mm;
			m_FiducialSearchConfig.MaxFiducialDiameter = theMaxDiameter_mm;
			m_FiducialSearchConfig.MinFiducialQuality_Percent = theMinimumScore;

			// Storing the caller's values means a later parameterless FindCircle for the same
			// circle type reuses them.
			saveAlgoPrameters(theCircleType, m_FiducialSearchConfig);

			// Percent becomes a fraction, e.g. 80 -> 0.8, which is what the finders compare scores
			// against.
			double tmpMinScore = m_FiducialSearchConfig.MinFiducialQuality_Percent / 100.0;

			#endregion

			inputImage = new Image<Bgr, byte>((Bitmap)m_Pritalio.Camera.GetCurrentImage());
			Thread.Sleep(10);

			modifiedImage = preProcessImage(inputImage);

			switch (theAlgoType)
			{
				case AlgoType.EmguCV:
					#region Update Algo_RANSAC parameters
					// The finder is built once per instance; later calls only push the fresh
					// config and calibration so it never works with stale factors.
					if (m_AlgoRANSAC != null)
					{
						m_AlgoRANSAC.FiducialSearchConfig = m_FiducialSearchConfig;
						m_AlgoRANSAC.CameraCalibFactorX = m_CameraCalibFactorX;
						m_AlgoRANSAC.CameraCalibFactorY = m_CameraCalibFactorY;
					}
					else
					{
						m_AlgoRANSAC = new Algo_RANSAC(m_CameraCalibFactorX, m_CameraCalibFactorY, m_FiducialSearchConfig);
					}
					#endregion

					m_AlgoRANSAC.ProcessRANSAC(modifiedImage, out isFound, out tmpMeasuredCenterPoint, out tmpMeasuredRadiusInPixels, out tmpMeasuredScore, tmpMinScore);
					break;

				case AlgoType.EmguCV_Contour:
					#region Update Algo_Contour_RANSAC parameters
					if (m_AlgoContourRANSAC != null)
					{
						m_AlgoContourRANSAC.FiducialSearchConfig = m_FiducialSearchConfig;
						m_AlgoContourRANSAC.CameraCalibFactorX = m_CameraCalibFactorX;
						m_AlgoContourRANSAC.CameraCalibFactorY = m_CameraCalibFactorY;
					}
					else
					{
						m_AlgoContourRANSAC = new Algo_Contour_RANSAC(m_CameraCalibFactorX, m_CameraCalibFactorY, m_FiducialSearchConfig);
					}
					#endregion

					m_AlgoContourRANSAC.ProcessContourRANSAC(modifiedImage, out isFound, out tmpMeasuredCenterPoint, out tmpMeasuredRadiusInPixels, out tmpMeasuredScore, tmpMinScore);
					break;

				// Any other algorithm type counts as "not found" and still returns OK.
				default:
					isFound = false;
					break;
			}

			// A miss is not an error: the result is OK with isFound false, a default result object
			// and the previous AlgoCircle kept.
			if (isFound == false)
				return Result.OK;

			#region Transform the results to FiducialSearchResult theResult;

			// diameter
			theResult.Diameter_mm = tmpMeasuredRadiusInPixels * 2.0 * ((m_CameraCalibFactorX + m_CameraCalibFactorY) / 2.0);	// diameter [mm]

			Size currentImageSize = inputImage.Bitmap.Size;

			// position x
			theResult.PosX = tmpMeasuredCenterPoint.X * m_CameraCalibFactorX - currentImageSize.Width * m_CameraCalibFactorX / 2;

			// position y
			theResult.PosY = (tmpMeasuredCenterPoint.Y * m_CameraCalibFactorY - currentImageSize.Height * m_CameraCalibFactorY / 2) * -1;

			// Score
			theResult.Score = tmpMeasuredScore;

			// Drawing
			drawCircle(new Point2D(theResult.PosX, theResult.PosY), tmpMeasuredRadiusInPixels * ((m_CameraCalibFactorX + m_CameraCalibFactorY) / 2.0));

			#endregion

			// Copies the circle only from the finder that ran, so AlgoCircle matches this search.
			switch (theAlgoType)
			{
				case AlgoType.EmguCV:
					if (m_AlgoRANSAC != null)
						m_AlgoCircle = m_AlgoRANSAC.AlgoCircle;
					break;

				case AlgoType.EmguCV_Contour:
					if (m_AlgoContourRANSAC != null)
						m_AlgoCircle = m_AlgoContourRANSAC.AlgoCircle;
					break;
			}

			return Result.OK;
		}

		/// <summary>
		/// Find a fiducial (circle) with the active algorithm type.
		/// Load the default Parameters from the settings file.
		/// </summary>
		public override Result FindCircle(CircleType theCircleType, AlgoType theAlgoType, out bool isFound, out FiducialSearchResult theResult)
		{
			// These stored values are passed back in, so the main overload reloads and re-saves
			// the same set unchanged.
			loadAlgoPrameters(theCircleType, out m_FiducialSearchConfig);

			return FindCircle(m_FiducialSearchConfig.FiducialCircleDiameter, m_FiducialSearchConfig.MinFiducialDiameter, m_FiducialSearchConfig.MaxFiducialDiameter, (int)m_FiducialSearchConfig.MinFiducialQuality_Percent, theCircleType, theAlgoType, out isFound, out theResult);
		}

		#endregion

		/// <summary>
		/// Find a milling line within the field of view
		/// </summary>
		public override Result FindMillingLine(ToolShapeType theType, out double theWidth)
		{
			bool isUseMaterialCorrection = true;
			ToolShapeType currentToolshape = theType;

			// Only the two V shapes get a positive angle; every other shape turns the copper
			// correction off.
			if (currentToolshape == ToolShapeType.V_60)
				myToolAngle = 0.62831853072;
			else if (currentToolshape == ToolShapeType.V_90)
				myToolAngle = 0.7853981633974483;
			else
			{
				myToolAngle = -1;
				isUseMaterialCorrection = false;
			}

			List<LineDescription> allFoundedLinesbyIPMethod = new List<LineDescription>();

			// The shape-based overload leaves myToolAngle set, so a later direct call to the
			// boolean overload still uses this angle.
			return FindMillingLine(isUseMaterialCorrection, out theWidth, out allFoundedLinesbyIPMethod);
		}


		/// <summary>
		/// Find Milling Line with vision
		/// </summary>
		/// <param name="isUseMaterialCorrection">The width 2 * tan(toolAngle) * surface thickness will be substracted.</param>
		public override Result FindMillingLine(bool isUseMaterialCorrection, out double theWidth_mm, out List<LineDescription> theResults)
		{
			Result res = Result.OK;

			theWidth_mm = 0;
			theResults = new List<LineDescription>();

			if (!m_Pritalio.Camera.IsCameraInitialized || m_Pritalio.Camera.CameraView.Visible == false)
				return Result.CameraNotAvailable;

			#region find line

			if (m_LineFinder_IP == null)
				m_LineFinder_IP = new Algo_LineFinder_IP(m_Pritalio);

			// Searches all line orientations; the returned result is passed through unchanged
			// after the optional correction.
			res = m_LineFinder_IP.FindMillingLine(LineOrientation.All, out theWidth_mm);

			if (isUseMaterialCorrection)
				theWidth_mm = applyCopperThicknessToLineWidth(theWidth_mm);

			// Line details are read from the camera's line finder after the search above, so the
			// list reflects this run: one entry per found line with its index, radius and angle.
			ILineFinderResults lineFinderResults = ((IImageAnalysisOp<LPKFLFParams, ILineFinderResults>)(m_Pritalio.Camera as Camera_IP).Ipman.LineFinder).IPResults;

			for (int i = 0; i < lineFinderResults.Count; i++)
			{
				theResults.Add(new LineDescription(i, lineFinderResults.AllLineFinderResults[i].Radius, lineFinderResults.AllLineFinderResults[i].Angle));
			}

			#endregion

			return res;
		}

		/// <summary>
		/// "BOSS" method to apply the current copper thickness to a milling line
		/// </summary>
		/// <param name="theLineWidth_mm">The width 2 * tan(toolAngle) * surface thickness will be substracted.</param>
		private double applyCopperThicknessToLineWidth(double theLineWidth_mm)
		{
			double correctedLineRadius_mm = theLineWidth_mm;

			Settings m_PritalioSettings = m_Pritalio.PritalioSettings;

			// The correction needs a positive width, a positive tool angle, a specified surface
			// thickness and a threshold check; if any fails the width comes back unchanged.
			if (theLineWidth_mm > 0)
			{
				if (myToolAngle > 0)
				{
					if (m_PritalioSettings.Material.SurfaceThickness_mmSpecified)
					{
						// A negative threshold means the correction always applies; otherwise it
						// applies only when the surface is thinner than the threshold.
						if (m_PritalioSettings.Camera.MinSurfaceThicknessForUsingInnerLines_mm < 0 || m_PritalioSettings.Material.SurfaceThickness_mm < m_PritalioSettings.Camera.MinSurfaceThicknessForUsingInnerLines_mm)
						{
							double SurfaceThickness_mm = 2 * Math.Tan(myToolAngle) * m_PritalioSettings.Material.SurfaceThickness_mm;

							// Clamped at zero, e.g. a 0.10 mm width minus a 0.15 mm term returns
							// 0.0 rather than a negative width.
							correctedLineRadius_mm = Math.Max(correctedLineRadius_mm - SurfaceThickness_mm, 0.0);
						}
					}
				}
			}

			return correctedLineRadius_mm;
		}

		/// <summary>
		/// Save settings directly based on an imaging algorithm (controls that all settings parameters will be set up if you add new once)
		/// </summary>
		private void saveAlgoPrameters(CircleType theCircleType, FiducialSearchConfiguration theConfig)
		{
			Settings_FiducialsNT_ParameterSet commonParameterSet = null;

			// Same circle-type-to-set mapping as loadAlgoPrameters, so values saved here are the
			// ones loaded next time; unknown types use the general set.
			switch (theCircleType)
			{
				// GlasMasterSensor values are saved to the Glasmaster set, the same set that
				// loading reads.
				case CircleType.ToolshaftFiducial:
					commonParameterSet = m_Pritalio.PritalioSettings.FiducialSettings.ToolshaftFiducialParameters;
					break;
				case CircleType.ToolholderFiducial:
					commonParameterSet = m_Pritalio.PritalioSettings.FiducialSettings.ToolholderFiducialParameters;
					break;
				case CircleType.GlasMasterSensor:
					commonParameterSet = m_Pritalio.PritalioSettings.FiducialSettings.GlasmasterFiducialParameters;
					break;
				default:
					commonParameterSet = m_Pritalio.PritalioSettings.FiducialSettings.FiducialParameters;
					break;
			}

			// Only diameters and quality are written back; filter and iteration settings in the
			// set are left as they are.
			commonParameterSet.FiducialMaxDiameter_mm = theConfig.MaxFiducialDiameter;
			commonParameterSet.FiducialDiameter_mm = theConfig.FiducialCircleDiameter;
			commonParameterSet.FiducialMinDiameter_mm = theConfig.MinFiducialDiameter;
			commonParameterSet.FiducialQuality = (int)theConfig.MinFiducialQuality_Percent;
		}

		/// <summary>
		/// Load settings directly based on an imaging algorithm (controls that all settings parameters will be set up if you add new once)
		/// </summary>
		private void loadAlgoPrameters(CircleType theCircleType, out FiducialSearchConfiguration theConfig)
		{
			Settings_FiducialsNT_ParameterSet fiducialParameters;

			switch (theCircleType)
			{
				case CircleType.ToolshaftFiducial:
					fiducialParameters = m_Pritalio.PritalioSettings.FiducialSettings.ToolshaftFiducialParameters;
					break;
				case CircleType.ToolholderFiducial:
					fiducialParameters = m_Pritalio.PritalioSettings.FiducialSettings.ToolholderFiducialParameters;
					break;
				case CircleType.GlasMasterSensor:
					fiducialParameters = m_Pritalio.PritalioSettings.FiducialSettings.GlasmasterFiducialParameters;
					break;
				default:
					fiducialParameters = m_Pritalio.PritalioSettings.FiducialSettings.FiducialParameters;
					break;
			}

			// A new configuration each time, so nothing from an earlier search carries over except
			// what the settings hold.
			theConfig = new FiducialSearchConfiguration();

			theConfig.MaxFiducialDiameter = fiducialParameters.FiducialMaxDiameter_mm;
			theConfig.FiducialCircleDiameter = fiducialParameters.FiducialDiameter_mm;
			theConfig.MinFiducialDiameter = fiducialParameters.FiducialMinDiameter_mm;
			theConfig.MinFiducialQuality_Percent = fiducialParameters.FiducialQuality;
			theConfig.CannyFilterThreshold = fiducialParameters.CannyFilterThreshold;
			theConfig.CannyFilterThresholdLinking = fiducialParameters.CannyFilterThresholdLinking;
			theConfig.DilateFilter = fiducialParameters.Dilate;
			theConfig.MedianFilter = fiducialParameters.MedianFilter;
			theConfig.MaxNumberIterations = fiducialParameters.MaxNumberIterations;

			Rect2D imageROI = null;
			// The search region is set only when an active ROI can be obtained; otherwise the
			// configuration's default SearchROI stays.
			if (m_Pritalio.Camera.ImageSettings.GetActiveROI(out imageROI) == Result.OK && imageROI != null)
				theConfig.SearchROI = imageROI;
		}

		/// <summary>
		/// Converts the input image to gray, smooths it and applies a canny edge filter (and an optional dilation)
		/// </summary>
		private Image<Gray, Byte> preProcessImage(Image<Bgr, Byte> theInputImage)
		{
			Image<Bgr, byte> im_temp;
			Image<Gray, Byte> grayImage;

			// get a gray image out of the bgr image
			im_temp = theInputImage.Copy();
			// Halving then doubling the resolution blurs the image before median filtering.
			grayImage = im_temp.Convert<Gray, Byte>().PyrDown().PyrUp();

			// The median filter needs an odd aperture, so an even value is raised by one, e.g. 4
			// -> 5; this also changes the shared config.
			if (m_FiducialSearchConfig.MedianFilter % 2 == 0)
				m_FiducialSearchConfig.MedianFilter += 1;
			grayImage = grayImage.SmoothMedian(m_FiducialSearchConfig.MedianFilter);

			Image<Gray, Byte> cannyImage = grayImage.Canny(m_FiducialSearchConfig.CannyFilterThreshold, m_FiducialSearchConfig.CannyFilterThresholdLinking);

			// A zero or negative dilation value skips dilation entirely.
			if (m_FiducialSearchConfig.DilateFilter > 0)
				cannyImage = cannyImage.Dilate(m_FiducialSearchConfig.DilateFilter);

			// A colour copy is kept for display through AlgoImage, while the single-channel edge
			// image goes to the finders.
			m_AlgoImage = cannyImage.Copy().Convert<Bgr, byte>();

			return cannyImage;
		}

		#region DRAW

		/// <summary>
		/// Canny Image that was processed for further image processing
		/// </summary>
		public Image<Bgr, byte> AlgoImage { get { return m_AlgoImage; } }

		/// <summary>
		/// Circle that represents that circle that was detected by the imaging algorithm
		/// </summary>
		public CircleF AlgoCircle { get { return m_AlgoCircle; } }

		/// <summary>
		/// Draws a circle at the given position in the camera overlay.
		/// </summary>
		private void drawCircle(Point2D thePosition, double theRadius)
		{
			// The overlay is cleared first, so only the most recent circle is shown.
			m_Pritalio.Camera.ClearOverlay();

			Camera_IP cam = m_Pritalio.Camera as Camera_IP;

			// The diameter is passed along with position values that are halved, and Y is negated
			// again, reversing the upward-positive sign used in the result.
			cam.Ipman.IPGraphics.AddDrawCircle(theRadius * 2, thePosition.X / 2, thePosition.Y / 2 * -1);
		}

		#endregion
	}
}
