/*
 * Holds a second numbering of errors that shares many values with ErrorCodes.SMCU4 under other
 * names, such as 162 (PowerAmplifierError and EndPhase_Error) and 190 (SpindleMotorVoltageError
 * and StepMotor_VoltageTooLow). It also adds codes that enum lacks, such as range, velocity and
 * timeout errors.
 */
namespace GALDELIO.Machines.Pritalio.Common
{
    public enum Smcu4ErrorCodes
    {
        /// <summary>
        /// Zero is named Info here, where the other enum calls it NoError.
        /// </summary>
        Info = 0,
        ErrorInExternalDataStorage = 104,
        ParameterOrCoordinateMissing = 107,
        FastStop = 110,
        VelocityTooHigh = 111,
        VelocityTooLow = 112,
        AccelarationTooHigh = 117,
        AccelarationTooLow = 118,
        ResolutionTooHigh = 119,
        ResolutionTooLow = 120,
        AxisNotAvailable = 121,
        OutOfMovementRangeXMin = 125,
        OutOfMovementRangeXMax = 126,
        OutOfMovementRangeYMin = 127,
        OutOfMovementRangeYMax = 128,
        OutOfMovementRangeZMin = 129,
        OutOfMovementRangeZMax = 130,
        LimitSwitchXMin = 137,
        LimitSwitchXMax = 138,
        LimitSwitchYMin = 139,
        LimitSwitchYMax = 140,
        LimitSwitchZMin = 141,
        LimitSwitchZMax = 142,
        PowerAmplifierError = 162,
        TimeoutReadCommand = 173,
        WrongCommandForNonInitializedMachine = 186,
        SpindleError = 187,
        ParameterOutOfRange = 188,
        SpindleVoltageError = 189,
        SpindleMotorVoltageError = 190,
        Voltage24VError = 191,
        ConnectionLost = 192,
        AxisReferencingNeeded = 193
    }

}
