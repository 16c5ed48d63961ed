/*
 * Declares the contracts for a coordinate correction that maps original points to new points. ICAA
 * loads, saves, clears and applies correction data, and exposes it through its Data property as an
 * ICAAData. ICAAData holds the ICAADataPoint entries, and each entry pairs original X/Y with new
 * X/Y values plus a delta, a length and an angle. ICAATransformationConfigurator adds or clears
 * geometric transformations and loads or saves them from files. CAAFileType selects the file
 * format, and TransformAction names the base transformation kinds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using GALDELIO.Core.Client.IContracts.Enumerations;

namespace GALDELIO.Core.Utility
{

    /// <summary>
    /// Arten der Datenspeicherung einer CAA-Korrektur
    /// </summary>
    public enum CAAFileType
    {
        /// <summary>
        /// Members take implicit numbers from 0 (UNDEFINED) to 10 (Correction_2D_FromCamera), so
        /// inserting a member shifts every later value and the two aliases below.
        /// </summary>
        UNDEFINED,
        TBL,
        DAT_STENCIL,        
        DAT_ML3D,
        CTB,
        CALDATA_NEWSON,
        BOARDMASTERPROTOCOL,
        SPINDLEX,
        SPINDLEY,
        VECTOR_DATA,
        Correction_2D_FromCamera,
        // The spindle corrections the calibration (035) writes are the spindle files above.
        Correction_Spindle_X = SPINDLEX,
        Correction_Spindle_Y = SPINDLEY
    }

    /// <summary>
    /// Interface zwischen der Komfort- und klassischen Software zur CAA-Korrektur.
    /// Die klassische Version muss abwärtskompatibel zum CaaSoft¿tware-Project bleiben.
    /// </summary>
    [ComVisible(false)]
    public interface ICAA
    {
        #region "wrapper for CaaSoftware"

        Result AddDataPoint(double theX_mm, double theY_mm, double theXNew_mm, double theYNew_mm);

        /// <summary>
        /// This overload adds a Z value to the original and new coordinates; the other overload
        /// takes only X and Y.
        /// </summary>
        Result AddDataPoint(double theX_mm, double theY_mm, double theZ_mm, double theXNew_mm, double theYNew_mm, double theZNew_mm);
        
        Result ClearData();

        ICAAData Data
        {
            set;
            get;
        }        

        Result LoadDataFromFile();
        /// <summary>
        /// The parameterless overload above takes no file name or error flag, so it must get them
        /// from the implementing object.
        /// </summary>
        Result LoadDataFromFile(string theFilename, bool isShowErrorMessages);

        Result RevertTransformation(ICAAData theData);
        /// <summary>
        /// The values are passed by reference, so the implementation can write results back into
        /// the caller's variables.
        /// </summary>
        Result RevertTransformation(ref double theX_mm, ref double theY_mm, ref double theXNew_mm, ref double theYNew_mm);

		Result SaveDataToFile(string theFilename, CAAFileType theFileType, bool isShowErrorMessages);
        Result SaveDataToFile();

        Result SetEnabled(bool isEnabled);

        Result Transform(ICAAData theData);
        Result Transform();
        /// <summary>
        /// This overload transforms a single pair of values through ref parameters, while the other
        /// overloads work on an ICAAData set.
        /// </summary>
        Result Transform(ref double theX_mm, ref double theY_mm, ref double theXNew_mm, ref double theYNew_mm);

        /// <summary>
        /// theCenter is an out parameter, so every implementation must assign it before returning
        /// normally.
        /// </summary>
        Result GetCenter(IList<IList<IPoint3D>> thePolylineData, out IPoint3D theCenter);



        #endregion
    }

    /// <summary>
    /// Interface zwischen der Komfort- und klassischen Software zur CAA-Korrektur
    /// </summary>
    [ComVisible(false)]
    public interface ICAAData
    {
        void AddDataPoint(ICAADataPoint theDataPoint);
        /// <summary>
        /// Unlike AddDataPoint, this returns a bool, so the caller can tell whether the point was
        /// added with its existing id.
        /// </summary>
        bool AddDataPointAndKeepId(ICAADataPoint theDataPoint);
        void Clear();
        void ComputeAngleAndLengthOfVectors();
        ICAADataPoint GetClosestPoint(double theX_mm, double theY_mm);
        /// <summary>
        /// Follows the try pattern: the bool reports whether a point with that id was found, and
        /// theDataPoint holds it.
        /// </summary>
        bool GetDataPointById(int theId, out ICAADataPoint theDataPoint);

        IEnumerable<ICAADataPoint> DataPoints
        {
            set;
            get;
        }

        /// <summary>
        /// This is get-only, so the count can only change through DataPoints, AddDataPoint or
        /// Clear.
        /// </summary>
        int DataPointsSize
        {
            get;
        }
    }

    /// <summary>
    /// Interface zwischen der Komfort- und klassischen Software zur CAA-Korrektur
    /// </summary>
    [ComVisible(false)]
    public interface ICAADataPoint
    {
        double Angle_Deg
        {
            get;
            set;
        }

        /// <summary>
        /// Browsable(false) hides this angle from property grids; Angle_Deg stays visible.
        /// </summary>
        [Browsable(false)]
        double Angle_DegToYAxis
        {
            get;
            set;
        }

        ICAADataPoint DeepCopy();

        double DeltaX_mm
        {
            get;
            set;
        }

        double DeltaY_mm
        {
            get;
            set;
        }

        double Length_mm
        {
            get;
            set;
        }

        void RecalcCoordinates(bool isRecalcOriginalCoords);

        void RecalcFromDelta();

        void RecalcLengthAndAngle();

        void SetCoordinates(double theX_mm, double theY_mm, double theXNew_mm, double theYNew_mm);

        /// <summary>
        /// Takes the angle measured to the Y axis, not Angle_Deg, and the flag selects whether the
        /// original coordinates are recomputed.
        /// </summary>
        void SetParameters(double theLength_mm, double theAngle_DegToYAxis, bool isRecalcOriginalCoords);

        void SetDeltaWithoutRecalculation(double theDeltaX_mm, double theDeltaY_mm);



        int Number
        {
            get;
            set;
        }

        /// <summary>
        /// Category groups the four coordinate properties under one heading in a property grid.
        /// </summary>
        [Category("Coordinates")]
        double X_mm
        {
            get;
            set;
        }

        [Category("Coordinates")]
        double XNew_mm
        {
            get;
            set;
        }

        [Category("Coordinates")]
        double Y_mm
        {
            get;
            set;
        }

        [Category("Coordinates")]
        double YNew_mm
        {
            get;
            set;
        }

        /// <summary>
        /// Hidden like Angle_DegToYAxis; GetDataPointById and AddDataPointAndKeepId take an id
        /// separate from the visible Number.
        /// </summary>
        [Browsable(false)]
        int UniqueID
        {
            get;
            set;
        }
    }


    /// <summary>
    /// Unlike the other interfaces here, this one has no ComVisible attribute, so it follows the
    /// assembly's default COM visibility.
    /// </summary>
    public interface ICAATransformationConfigurator
    {
        Result AddMatrixMultiplication(double theA1, double theA2, double theB1, double theB2);

        Result AddMatrixMultiplicationWithOffset(double theA1, double theA2, double theB1, double theB2, double theOffsetX_mm, double theOffsetY_mm);

        Result AddReflectionAlgorithm(bool isReflectingInX);

        Result AddReflectionAlgorithmAtPoint(bool isReflectingInX, double theOffsetX_mm, double theOffsetY_mm);

        Result AddRotationAlgorithm(double theAngle_rad);

        Result AddRotationAroundCenter(double theAngle_rad, double theOffsetX_mm, double theOffsetY_mm);

        Result AddScalingAlgorithm(double theScalingFactor);

        Result AddScalingAlgorithmFromCenter(double theScalingFactor, double theOffsetX_mm, double theOffsetY_mm);

        Result AddSkewingAlgorithm(bool isBevelingInX, double theAngle_rad);

        Result AddSkewingAroundCenter(bool isBevelingInX, double theAngle_rad, double theOffsetX_mm, double theOffsetY_mm);

        Result AddStretchingAlgorithm(double theStretchingFactorX, double theStretchingFactorY);

        Result AddStretchingAlgorithmFromCenter(double theStretchingFactorX, double theStretchingFactorY, double theOffsetX_mm, double theOffsetY_mm);

        Result AddSwitchXAndYAlgorithm();

        Result AddSwitchXAndYAlgorithmWithOffset(double theOffsetX_mm, double theOffsetY_mm);

        /// <summary>
        /// isShiftWholeVector is the only option that distinguishes this translation from a simple
        /// offset of both coordinates.
        /// </summary>
        Result AddTranslationAlgorithm(bool isShiftWholeVector, double theTranslationInX_mm, double theTranslationInY_mm);

        Result AddZeroStretchFromData(ICAAData theData);

        Result AddZeroStretch(string theFilename);

        Result ClearTransformations();

        Result LoadTransformationFromFile();

        Result LoadTransformationFromFile(string theFilename, bool isShowErrorMessages);

        Result SaveTransformationToFile(string theFilename, bool isShowErrorMessages);

        Result SaveTransformationToFile();
    }

}

namespace GALDELIO.Core.Utility.EventArgs
{
    /// <summary>
    /// Die Basistypen der Transformationen (Achtung: Die Reihenfolge ist für das Anlernen zwingend)
    /// Ändern der Liste auch im Kundenprojekt nachführen
    /// </summary>
    public enum TransformAction
    {
        /// <summary>
        /// Values are implicit, from Undefined at 0, which is default(TransformAction), to Invert
        /// at 22; for example MirrorX is 16, so reordering members renumbers them.
        /// </summary>
        Undefined,
        Translation2DAbsolute,


        TranslationRelativeSimple,  //identisch zu Translation2DAbsolute bis auf einen Handlingunterschied
        TranslationRelative,        //identisch zu Translation2DAbsolute bis auf einen Handlingunterschied
        Translation3DAbsolute,

        TranslationToCenter,
        RotationCenterGroup,
        RotationCenterIndiv,

        RotateFirstAxis,
        RotateSecondAxis,
        RotateThirdAxis,
        RotateUserAxis,

        RotateXAxis,
        RotateYAxis,
        RotateZAxis,

        RotationPoint,
        MirrorX,
        MirrorY,
        MirrorFree,
        Scale,
        ScaleSymmetric,
        ScaleNonSymmetric,
        Invert
    }
}
