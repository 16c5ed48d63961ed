/*
 * Enumerations for serial port work: port availability, baud rate, data bits, stop bits, parity,
 * handshake, read timeout mode, error flags and event flags. The port, setting and timeout enums
 * each have an Unknown member at -1, outside their valid values, for a value that could not be
 * determined.
 */
namespace Infrastructure
{
    public enum ECOMPort
    {
        EPortInUse = (2),
        EPortNotAvailable = (1),
        EPortAvailable = (0),
        EPortUnknownError = (-1),
    }

    public enum EBaudrate
    {
        /// <summary>
        /// Each value equals the rate in its name, so casting to int gives the rate directly, e.g.
        /// EBaud9600 yields 9600.
        /// </summary>
        EBaud256000 = 256000,
        EBaud128000 = 128000,
        EBaud115200 = 115200,
        EBaud57600 = 57600,
        EBaud56000 = 56000,
        EBaud38400 = 38400,
        EBaud19200 = 19200,
        EBaud14400 = 14400,
        EBaud9600 = 9600,
        EBaud4800 = 4800,
        EBaud2400 = 2400,
        EBaud1200 = 1200,
        EBaud600 = 600,
        EBaud300 = 300,
        EBaud110 = 110,
        EBaudUnknown = -1,
    }

    public enum EDataBits
    {
        EData8 = 8,
        EData7 = 7,
        EData6 = 6,
        EData5 = 5,
        EDataUnknown = -1,
    }

    public enum EStopBits
    {
        EStop0 = 3,
        EStop2 = 2,
        EStop1_5 = 1,
        EStop1 = 0,
        EStopUnknown = -1,
    }

    public enum EParity
    {
        EParSpace = 4,
        EParMark = 3,
        EParEven = 2,
        EParOdd = 1,
        EParNone = 0,
        EParUnknown = -1,
    }

    public enum EHandshake
    {
        EHandshakeHardware = 2,
        EHandshakeSoftware = 1,
        EHandshakeOff = 0,
        EHandshakeUnknown = -1,
    }

    public enum EReadTimeout
    {
        EReadTimeoutBlocking = 1,
        EReadTimeoutNonblocking = 0,
        EReadTimeoutUnknown = -1,
    }

    public enum ECOMError
    {
        /// <summary>
        /// Each member is a distinct bit, so several errors can be combined with bitwise OR and
        /// tested with AND. EErrorUnknown is zero, meaning no bit is set.
        /// </summary>
        EErrorTxFull = 0x100,
        EErrorMode = 0x40,
        EErrorIOE = 0x20,
        EErrorBreak = 0x10,
        EErrorFrame = 0x8,
        EErrorParity = 0x4,
        EErrorOverrun = 0x2,
        EErrorRxOver = 0x1,
        EErrorUnknown = 0x0,
    }

    public enum ECOMEvents
    {
        /// <summary>
        /// These are also single bits, e.g. ECOMEventCTS | ECOMEventDSR gives 0x18.
        /// </summary>
        ECOMEventRing = 0x100,
        ECOMEventErr = 0x80,
        ECOMEventBreak = 0x40,
        ECOMEventRLSD = 0x20,
        ECOMEventDSR = 0x10,
        ECOMEventCTS = 0x8,
        ECOMEventTXEmpty = 0x4,
        ECOMEventRXFlag = 0x2,
        ECOMEventRXChar = 0x1
    }
}
