using GALDELIO.Core.Client.IContracts.Enumerations;

namespace GALDELIO.Core.Client.IContracts
{
    /// <summary>
    /// Represents the functionality to configure a transformation.
    /// </summary>
	public interface ICAATransformationConfigurator
	{
        /// <summary>
        /// Adds an algorithm to do a matrix multiplication.
        /// </summary>
        /// <param name="theA1">a1 coefficient</param>
        /// <param name="theA2">a2 coefficient</param>
        /// <param name="theB1">b1 coefficient</param>
        /// <param name="theB2">b2 coefficient</param>
        Result AddMatrixMultiplication(double theA1, double theA2, double theB1, double theB2);

        /// <summary>
        /// Adds an algorithm to do a matrix multiplication with offset compensation.
        /// </summary>
        /// <param name="theA1">a1 coefficient</param>
        /// <param name="theA2">a2 coefficient</param>
        /// <param name="theB1">b1 coefficient</param>
        /// <param name="theB2">b2 coefficient</param>
        /// <param name="theOffsetX_mm">
        /// x-offset in mm. Center point which shall be used for compensating offset.
        /// </param>
        /// <param name="theOffsetY_mm">
        /// y-offset in mm. Center point which shall be used for compensating offset.
        /// </param>
        Result AddMatrixMultiplicationWithOffset(double theA1, double theA2, double theB1, double theB2, double theOffsetX_mm, double theOffsetY_mm);

        /// <summary>
        /// Adds an algorithm to do a reflection on x or y axis.
        /// </summary>
        /// <param name="isReflectingInX">
        /// If <i>true</i> a reflection in x will be done, if <i>false</i> a reflection in y.
        /// </param>
        Result AddReflectionAlgorithm(bool isReflectingInX);

        /// <summary>
        /// Adds an algorithm to do a reflection at a given point on x or y axis.
        /// </summary>
        /// <param name="isReflectingInX">
        /// If <i>true</i> a reflection in x will be done, if <i>false</i> a reflection in y.
        /// </param>
        /// <param name="theOffsetX_mm">The x coordinate of the point.</param>
        /// <param name="theOffsetY_mm">The y coordinate of the point.</param>
        Result AddReflectionAlgorithmAtPoint(bool isReflectingInX, double theOffsetX_mm, double theOffsetY_mm);

        /// <summary>
        /// Adds an algorithm to do a rotation in rad.
        /// </summary>
        /// <param name="theAngle_rad">The angle in rad.</param>
        Result AddRotationAlgorithm(double theAngle_rad);

        /// <summary>
        /// Adds an algorithm to do a rotation in rad around a center point.
        /// </summary>
        /// <param name="theAngle_rad">The angle in rad.</param>
        /// <param name="theOffsetX_mm">x coordinate of the center point.</param>
        /// <param name="theOffsetY_mm">y coordinate of the center point.</param>
        Result AddRotationAroundCenter(double theAngle_rad, double theOffsetX_mm, double theOffsetY_mm);

        /// <summary>
        /// Adds an algorithm to do scaling in x and y by a given factor.
        /// </summary>
        /// <param name="theScalingFactor">The scaling factor.</param>
        /// <remarks>
        /// It is assumed that the new coordinates must be smaller than the new ones.
        /// In this case the compressing factor is needed: 1 / theScaling.
        /// </remarks>
        Result AddScalingAlgorithm(double theScalingFactor);

        /// <summary>
        /// Adds an algorithm to do scaling in x and y by a given factor from a given center point.
        /// </summary>
        /// <param name="theScalingFactor">The scaling factor.</param>
        /// <param name="theOffsetX_mm">x coordinate of the center point.</param>
        /// <param name="theOffsetY_mm">y coordinate of the center point.</param>
        /// <remarks>
        /// It is assumed that the new coordinates must be smaller than the new ones.
        /// In this case the compressing factor is needed: 1 / theScaling.
        /// </remarks>
        Result AddScalingAlgorithmFromCenter(double theScalingFactor, double theOffsetX_mm, double theOffsetY_mm);
        
        /// <summary>
        /// Adds an algorithm to do a beveling in x or y axis by a given angle.
        /// </summary>
        /// <param name="isBevelingInX">
        /// If <i>true</i> a beveling in x will be done, if <i>false</i> a beveling in y.
        /// </param>
        /// <param name="theAngle_rad">The bevel angle in rad.</param>
        Result AddSkewingAlgorithm(bool isBevelingInX, double theAngle_rad);

        /// <summary>
        /// Adds an algorithm to do a beveling in x or y axis by a given angle around a center point.
        /// </summary>
        /// <param name="isBevelingInX">
        /// If <i>true</i> a beveling in x will be done, if <i>false</i> a beveling in y.
        /// </param>
        /// <param name="theAngle_rad">The bevel angle in rad.</param>
        /// <param name="theOffsetX_mm">x coordinate of the center point.</param>
        /// <param name="theOffsetY_mm">y coordinate of the center point.</param>
        Result AddSkewingAroundCenter(bool isBevelingInX, double theAngle_rad, double theOffsetX_mm, double theOffsetY_mm);

        /// <summary>
        /// Adds an algorithm to do stretching in x and y by a given factor.
        /// </summary>
        /// <param name="theStretchingFactorX">The stretching factor in x.</param>
        /// <param name="theStretchingFactorY">The stretching factor in y.</param>
        Result AddStretchingAlgorithm(double theStretchingFactorX, double theStretchingFactorY);

        /// <summary>
        /// Adds an algorithm to do stretching in x and y by a given factor around a center point.
        /// </summary>
        /// <param name="theStretchingFactorX">The stretching factor in x.</param>
        /// <param name="theStretchingFactorY">The stretching factor in y.</param>
        /// <param name="theOffsetX_mm">x coordinate of the center point.</param>
        /// <param name="theOffsetY_mm">y coordinate of the center point.</param>
        Result AddStretchingAlgorithmFromCenter(double theStretchingFactorX, double theStretchingFactorY, double theOffsetX_mm, double theOffsetY_mm);

        /// <summary>
        /// Adds an algorithm to switch x and y.
        /// </summary>
        Result AddSwitchXAndYAlgorithm();

        /// <summary>
        /// Adds an algorithm to switch x and y and with offset compensation.
        /// </summary>
        /// <param name="theOffsetX_mm">
        /// x-offset in mm. Center point which shall be used for compensating offset.
        /// </param>
        /// <param name="theOffsetY_mm">
        /// y-offset in mm. Center point which shall be used for compensating offset.
        /// </param>
        Result AddSwitchXAndYAlgorithmWithOffset(double theOffsetX_mm, double theOffsetY_mm);

        /// <summary>
        /// Adds an algorithm to do a translation in x and y.
        /// </summary>
        /// <param name="isShiftWholeVector">If <i>true</i>, the whole vector will be shifted.</param>
        /// <param name="theTranslationInX_mm">The translation in x in mm.</param>
        /// <param name="theTranslationInY_mm">The translation in y in mm.</param>
        Result AddTranslationAlgorithm(bool isShiftWholeVector, double theTranslationInX_mm, double theTranslationInY_mm);

        /// <summary>
        /// Adds a zero stretch file to the transformation.
        /// </summary>
        /// <param name="theFilename">Absolute path and filename.</param>
        Result AddZeroStretch(string theFilename);

        /// <summary>
        /// Adds a zero stretch file to the transformation.
        /// </summary>
        /// <param name="theData">The zero stretch data representation.</param>
        Result AddZeroStretchFromData(ICAAData theData);

        /// <summary>
        /// Clears all algorithms steps for transformation.
        /// </summary>
        Result ClearTransformations();

        /// <summary>
        /// Loads the transformation from a predefined file.
        /// </summary>
        /// <param name="theFilename">Absolute filename and path.</param>
        /// <param name="isShowErrorMessages">
        /// If <i>true</i>, some error messages will be shown.
        /// </param>
        /// <returns>The success state of this method.</returns>
        Result LoadTransformationFromFile(string theFilename, bool isShowErrorMessages);

        /// <summary>
        /// Loads the transformation from a selected file.
        /// </summary>
        /// <returns>The success state of this method.</returns>
        Result LoadTransformationFromFile();

        /// <summary>
        /// Saves the CAA transformation to a predefined file.
        /// </summary>
        /// <param name="theFilename">Absolute filename and path.</param>
        /// <param name="isShowErrorMessages">
        /// If <i>true</i>, some error messages will be shown.
        /// </param>
        /// <returns>The success state of this method.</returns>
        Result SaveTransformationToFile(string theFilename, bool isShowErrorMessages);

        /// <summary>
        /// Saves the CAA transformation to a selected file.
        /// </summary>
        /// <returns>The success state of this method.</returns>
        /// <remarks>
        /// A file dialog will be shown to select a file.
        /// </remarks>
        Result SaveTransformationToFile();
	}
}
