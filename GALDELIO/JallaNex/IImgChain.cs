using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace JallaNex
{
    /// <summary>
    /// Combines acquisition and acquisition-source control into one channel object; MyChannel
    /// selects which channel this instance represents.
    /// </summary>
    [ComVisible(true)]
    public interface IImgChain : IImgAcquisition, IAcqSourceControl
    {
        /// <summary>
        /// ImageChain-Channel dieses ImgChains
        /// </summary>
        int MyChannel { get; }

        /// <summary>
        /// Namen des Imgchains
        /// </summary>
        string MyImgChainName { get; }

        /// <summary>
        /// Anzahl der vorhandenen Bildquellen
        /// 
        /// Beachten, dass 0 = keine Bildquelle ist! Man kreige so oder so die Anzahl an Fehlern (Kameras),
        /// daher muss auf g_fLastErrorCode abgefragt werden. (Im Moment ist da noch ein Ausnahmefehler drin)
        /// </summary>
        UInt16 ImgChainCount { get; }

        /// <summary>
        /// Liefert alle Namen aller Bildkanäle.
        /// 
        /// Beachten, dass nicht der Name selber über die Accessoreigennschaft ModeName abgefragt werden kann,
        /// sondern dass hier extra-Methoden notwendig sind. (Aus technischen Gründen nicht anders möglich :-/)
        /// </summary>
        string[] ImgChainNames { get; }

        /// <summary>
        /// Liefert den Bildkanalnamen für den angegebenen Index
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("ImgChainName")]
        string this[UInt16 index] { get; }

        /// <summary>
        /// Returns true, falls der ImgChain per Init()-Funktion initialisiert wurde, false, falls dies noch nie durchgeführt
        /// wurde oder diese Operation aus welchen Gründen auch immer zu einem Misserfolg geführt hat.
        /// </summary>
        bool Initialized { [return: MarshalAs(UnmanagedType.U1)] get; }

        /// <summary>
        /// Event, das geworfen wird, wenn, falls von der Klasse erkannt, ein ausstehender Fehler vorliegt
        /// und dieser neu aufgetreten ist. Dies kann hilfreich sein, um diverse Sonderprobleme abzufangen oder
        /// behandeln zu können, etwa auch für ein globales Ereignislog oder ähnliches.
        /// </summary>
        event DeviceDelegates.Error OnImgChainError;


        /// <summary>
        /// Uses the managed ThreadPriority enum, whereas ChangeContinousAcqThreadPriority takes a
        /// raw Windows priority integer.
        /// </summary>
        void SetAcqHandlingThreadPriority(System.Threading.ThreadPriority priority);

        /// <summary>
        /// Einstellung Positionierheadparameter: Wichtig: Das muss VOR der Kalibrierung gesetzt werden!
        /// 
        /// dPixelSize und dMountAngle sind für die Korrektur des entzerrten Bildes notwendig. Für weitere 
        /// Details siehe "EntzerrtesBildMitPerspektivkorrektur.pptx"
        ///
        ///   dMountingAngle: Montagewinkel der Kameras
        ///   dCornerAngle: Bisher fast 0.0°, dann 45°
        ///   dCameraDistance: Dä Kameraabstand
        /// 
        /// </summary>
        void SetScanfieldParameter(double dMountingAngle, double dCornerAngle, double dCameraDistance);
        /// <summary>
        /// Einstellung F-Theta-Parameter: Wichtig: Das muss VOR der Kalibrierung gesetzt werden!
        ///
        /// dDist2Angle: Der Faktor, der die Weglänge in Winkel an der Scannerachse umrechnet.
        ///              Bisher war dieser Wert gleich 1, bei den neuen Köpfen aber ist er ungleich 1.
        /// dFThetaScale: Der F-Theta-Skalierfaktor.
        /// dCameraRef: Die Kameraposition (Koordinatenursprung im Bildverarbeitungssystem, ist abhängig von der Lage des Scanners)
        /// bFThetaCorrection: Der Korrektur-Mode (normalerweise TRUE).
        /// 
        /// </summary>

        void SetFThetaParameter(
            [MarshalAs(UnmanagedType.U1)] bool bFThetaCorrection, 
            double dDist2Angle,
            double dFThetaScale,
            double dCameraRef);

        /// <summary>
        /// Called when the scanfield correction needs the current head position; handlers report
        /// failure through bSuccess instead of throwing.
        /// </summary>
        event RequestScanfieldPosition OnRequestScanfieldPosition;

        /// <summary>
        /// If no handler is registered, check RequestScanfieldPositionHandlerRegistered first
        /// instead of relying on the out values.
        /// </summary>
        void raise_OnRequestScanfieldPosition(out bool bSuccess, out double dX, out double dY, out double dZ, out double dRotatingHeight);

        /// <summary>
        /// Lets callers skip scanfield correction when no position source exists.
        /// </summary>
        bool RequestScanfieldPositionHandlerRegistered
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get;
        }

        /// <summary>
        /// Für Scanfield-Korrektur:
        /// 
        /// Liefert die Pixelgrößen für die Scanfieldkorrektur. Werte sind in Weltkoordinaten in mm
        /// </summary>
        int GetPixelSize(ref double dPixelSizeX, ref double dPixelSizeY);

        #region Delegates
        /// <summary>
        /// All results are out parameters so a single handler must assign every value, including
        /// when it reports failure.
        /// </summary>
        public delegate void RequestScanfieldPosition(out bool bSuccess, out double dX, out double dY, out double dZ, out double dRotatingHeight);
        #endregion
    }
}
