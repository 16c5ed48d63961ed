using System;
using System.Threading;
using System.Runtime.InteropServices;

namespace JallaNex
{
    /// <summary>
    /// Interface für alle Image-Acquisition-Steuerungen
    /// </summary>
    [ComVisible(true)]
    public interface IImgAcquisition
    {
        #region Access Lock
        /// <summary>
        /// Sperrt den Zugriff auf den ImgAcq-Kanal
        /// Es wird kein Fehler gemeldet, wenn versucht wird Snaps usw durchzuführen oder Abfragen zu machen,
        /// d.h. die Anwendung muss selbstständig prüfen, ob es OK ist, den Zugriff durchzuführen
        /// </summary>
        void LockAccess();
        /// <summary>
        /// Gibt den Zugriff auf den ImgAcq-Kanal wieder frei
        /// </summary>
        void ReleaseAccess();
        /// <summary>
        /// Frägt ab, ob der Zugriff auf den ImgAcq-Kanal gesperrt ist
        /// </summary>
        bool AccessLocked { [return: MarshalAs(UnmanagedType.U1)] get; }
        #endregion

        #region Acquisition
        /// <summary>
        /// Gibt den Namen des Bildgrabbers zurück
        /// </summary>
        string GrabberName { get; }
        /// <summary>
        /// Gibt die Anzahl der Kameras zurück, die dem Bildkanal zugewiesen sind
        /// </summary>
        int NumChannels { get; }
        /// <summary>
        /// Gibt den aktuell ausgewählten Kanal zurück (0-basiert)
        /// </summary>
        int ActiveChannel { get; }
        /// <summary>
        /// True, wenn der Bildgrabber erfolgreich initialisiert werden konnte
        /// </summary>
        bool GrabberInitialized { [return: MarshalAs(UnmanagedType.U1)] get; }
        /// <summary>
        /// True, wenn die Kamera gerade nicht angeschlossen ist (IMG_E_CAM_DISCONNECTED)
        /// </summary>
        bool CameraDisconnected { [return: MarshalAs(UnmanagedType.U1)] get; }
        /// <summary>
        /// Farbtiemodus
        /// </summary>
        int ColorMode { get; }
  
        /// <summary>
        /// Drehung und Spiegelung, wird bei Snap (ODS &amp; Acq) mitgeliefert und entsprechend bearbeitet.
        /// Das gedrehte Bild liegt dann im Speicher, und keine weiteren CPU-Last-Abhängigen Methoden wird notwendig.
        /// Folgende Werte sind erlaubt: EImgChainMR
        /// </summary>
        int MirrorAndRotate { get; set; }

        /// <summary>
        /// Event, signalisiert Änderung der Mirror-And-Rotate-Eigenschaft
        /// </summary>
        event DeviceDelegates.ValueChangedDelegate<int> EvMirrorAndRotateChanged;

        /// <summary>
        /// Liefert den Default-Wert für MirrorAndRotate
        /// </summary>
        int MirrorAndRotateDefault { get; set; }

        /// <summary>
        /// Gibt an, ob Snap-On-Demand unterstützt wird. Wenn nicht, wird der Snap immer synchron ausgeführt, egal ob man bSnapOnDemand=true über nen Parameter angibt.
        /// </summary>
        bool IsSnapODSupported
        {
            // The U1 marshalling makes the bool cross the COM boundary as a single byte, so a
            // native implementation must return exactly one byte rather than a four-byte BOOL.
            [return: MarshalAs(UnmanagedType.U1)]
            get;
        }

        /// <summary>
        /// Snap. Wartet so lange, bis das Bild gesnappt wurde bzw., falls bTakeNextFrame=false, das nächste gesnappt wird.
        /// 
        /// Der Timeout ist somit gleich der gemessenen PreProcessZeit + Zeit bis zur Acq des nächsten Frames.
        /// 
        /// Das Bild muss mit ReleaseBuffer wieder freigegeben werden!
        /// </summary>
        /// <param name="bSnapOnDemand">Falls diese Methode synchron ausgeführt wird (IsSnapODSupported false liefert), hat diese Option keine Auswirkung.</param>
        /// <returns>Bild oder Zero bei Fehler (Timeout o.ä.)</returns>
        IntPtr Snap([MarshalAs(UnmanagedType.U1)] bool bSnapOnDemand);
        
        /// <summary>
        /// Snap asynchron, wartet NICHT auf die Akquisition eines Bildes.
        /// Ein vereinfachtes Interface für die Verwendung von Snaps in Applikationen.
        /// 
        /// Falls eine Akquise-Callback-Funktion registriert wurde, wird diese aufgerufen, wenn die
        /// Akquise per SnapAsync angefordert wurde (effektiv nach dem nächsten Kamerasignal).
        /// 
        /// Falls bSnapOnDemand = true ist, wird der zugehörige Snap per Snap-On-Demand ausgeführt,
        /// d.h. bis zu ca 500ms nach der Belichtung nachgeholt.
        /// </summary>
        /// <param name="bSnapOnDemand">True, wenn Snap on Demand genutzt wird wenn möglich. Nicht-ODS-Snaps werden auch in einem Thread ausgeführt (intern), d.h. die Anwendung ist nie blockiert</param>
        /// <returns>0 = OK
        ///    Allg. Acq-Fehler</returns>
        int SnapAsync([MarshalAs(UnmanagedType.U1)] bool bSnapOnDemand);

        /// <summary>
        /// Startet einen Thread für SnapAsync. Die Acq. bleibt aber noch blockiert bis SnapAsync aufgerufen wird.
        /// Ist hauptsächlich für IPTechWrapper-Acquisitions gedacht, da die Akquisition blockiert bleibt, bis SnapAsync
        /// aufgerufen wird, wird hier nur der Thread zeitlich vorausgreifend gestartet.
        /// </summary>
        /// <param name="bSnapOnDemand">Wird an den Thread ubergeben </param>
        int StartSnapAsyncThread([MarshalAs(UnmanagedType.U1)] bool bSnapOnDemand);

        /// <summary>
        /// Event, wird aufgerufen, wenn das angeforderte Snap-Bild asynchron bereitsteht. 
        /// </summary>
        event JallaNex.IImgAcquisition.SnapReady OnSnapReady;
            
        /// <summary>
        /// Wartet so lange, bis das letzte Snapbild vom letzten SnapAsync-Aufruf bereitsteht
        /// </summary>
        /// <returns>Bild oder Zero bei Fehler (Timeout o.ä.)</returns>
        IntPtr WaitForSnap();
        /// <summary>
        /// Bricht die Wartezeit für WaitForSnap sofort ab
        /// 
        /// Nützlich in DLLs zur Programmbeendigung. Im Gegensatz zu ReleaseBuffer wird das Bild sofort freigegeben. 
        /// </summary>
        void StopSnap();
        /// <summary>
        /// Akquiriert die angegebene Anzahl von Frames und integriert diese.
        /// 
        /// Sendet beim Start OnAcqStateChanged(STARTED), nach jedem fertigen Snap auch ein FRAME_READY.
        /// Das aktuell akquirierte Bild kann über GetCurrentSnap zwischendurch abgefragt werden.
        /// 
        /// 16-Bit-Integration wird IMMER durchgeführt, aber nur dann auch zurückgegeben, wenn die Farbtiefe auf 16-Bit eingestellt ist.
        /// Falls die Farbtiefe auf 8-Bit eingestellt ist, wird am Ende der Integration das 16-Bit-Bild auf 8 Bit umgerechnet.
        /// Somit ist es nicht möglich aus der Kameraauflösung 1024x1024 und einer 8-Bit-Farbtiefe integrierte 10-Bit-Bilder zu erzeugen,
        /// um Speicher zu sparen. (Ausnahme: bUse10BitIntegration=true)
        /// 
        /// Daher: Bei Intensity Control muss bei Taktzeit-Optimierung auf 16-Bit umgeschaltet werden!
        /// </summary>
        /// <param name="nImgCount">Anzahl der Bilder (wird bei Übergabe von 0 auf 1 umgerechnet)</param>
        /// <returns>Bild oder Zero bei Fehler (Timeout o.ä.)</returns>
        IntPtr SnapNAndIntegrate(int nImgCount);
        
        /// <summary>
        /// Non-blocking counterpart to SnapNAndIntegrate; the integrated image is delivered through
        /// OnSnapNAndIntegrateReady rather than as a return value.
        /// </summary>
        void StartSnapNAndIntegrate(int nImgCount);

        /// <summary>
        /// Raised when an integration started by StartSnapNAndIntegrate has finished; the error
        /// container carries the failure when the buffer is not usable.
        /// </summary>
        event JallaNex.IImgAcquisition.SnapReady OnSnapNAndIntegrateReady;

        /// <summary>
        /// Automatisches Akquirieren von Bildern (kontinuierliche Akquisition) starten
        /// 
        /// Wird die kontinuierliche Akquisition ohne FrameReady-Event genutzt, wird diese direkt gestartet und der EventHandler entsprechend aufgerufen.
        /// 
        /// Wird die kontinuierliche Akquisition MIT FrameReady-Event genutzt, wird bei jedem neuen Frame
        /// das OnContiousAcqFrameReady-Event geworfen. Dann wird das letzte Bild (aus dem Kamera-Puffer) 
        /// in den Allgemeinen-Puffer kopiert und nimmer weitergegeben. 
        /// 
        /// Buffer wird vor jeder Snapverarbeitung neu generiert ! (deklarieren, wenn nötig)
        /// </summary>
        void StartContinousAcq([MarshalAs(UnmanagedType.U1)] bool bEnableFrameReadyEvent);
            
        /// <summary>
        /// Läuft die Frame-Ready-event-Akquisition, wird zunächst die Kameraakquisition gestoppt. Ist das Frameready-Event-Handling noch nicht beendet,
        /// so wird im Anschluss an die Bildverarbeitung für den aktuellen Frame noch OnAcqStateChanged(STOPPED) durch diese Methode gefeuert.
        /// Gibt es momentan keine Akquisition, so wird OnAcqStateChanged(STOPPED) direkt ausgelöst.
        /// 
        /// </summary>
        void StopContinousAcq();
        /// <summary>
        /// Wie StopContinousAcq, nur dass nicht das Ende des momentanen FrameReady-Eventhandlings abgewartet wird,
        /// sondern sofort abgebrochen wird. :-8
        /// </summary>
        void AbortContinousAcq();
        /// <summary>
        /// Pauses a running continuous acquisition without stopping it, so ContinousAcqRuns and
        /// ContinousAcqSuspended can both be true at once.
        /// </summary>
        void SuspendContinousAcq();
        /// <summary>
        /// Only meaningful after SuspendContinousAcq; the matching state reported through
        /// OnAcqStateChanged is IMGCHAIN_ACQSTATE_RESUMED.
        /// </summary>
        void ResumeContinousAcq();

        /// <summary>
        /// Ändert Threadpriority des Continousacq-Threads im laufenden Betrieb
        /// (Thr-Priorities von Windows)
        /// </summary>
        int ChangeContinousAcqThreadPriority(int nPriority);

        /// <summary>
        /// Setzt den Start-Next-Snap-Event. Bewirkt, dass die momentane Akquisition nach dem ENDE des laufenden
        /// oder nächsten Frames beendet wird. Tritt der Event vor dem Ende der laufenden Belichtung auf, wird die nächste
        /// Belichtung neu gestartet, damit auf jeden Fall der neue Wert übernommen wird.
        /// 
        /// Funktioniert nur, so lange die Belichtung/Akquisition nicht mit einem wesentlich höheren Takt als 50Hz ausgelöst wird,
        /// da ca. 20ms für das Erneutstarten der Akquisition benötigt werden. Akquisitionen im 50Hz-Bereich sind daher absolut unproblematisch!
        /// 
        /// Das kontinuierliche Akquisitionssystem muss eingeschaltet und für die Generierung des Events konfiguriert sein!
        /// </summary>
        void SetStartNextSnapEvent(System.Threading.EventWaitHandle hHandle);

        /// <summary>
        /// Analoge Aufrufe wie für Snap
        /// Buffer kommt mit Info.
        /// 
        /// Buffer wird vor jeder Snapverarbeitung neu generiert ! (deklarieren, wenn nötig)
        /// Buffer muss per ReleaseBuffer wieder freigegeben werden !
        /// 
        /// </summary>
        IntPtr GetLastBuffer([MarshalAs(UnmanagedType.U1)] bool bLockBuffer);
        /// <summary>
        /// Analoge Aufrufe wie für Snap
        /// Buffer kommt mit Info
        /// 
        /// Buffer wird vor jeder Snapverarbeitung neu generiert ! (deklarieren, wenn nötig)
        /// Buffer muss per ReleaseBuffer wieder freigegeben werden !
        /// 
        /// </summary>
        /// <param name="nTimeout">0=Sofort zurückkehren, -1=Nicht zurückkehren, sonst in ms wie lange gewartet werden soll</param>
        IntPtr GetLastBufferSynced(int nTimeout);

        /// <summary>
        /// Ringpuffer:
        /// 
        /// Wieviele Puffern sind vorhanden?
        /// </summary>
        int NumRingBufferElems { get; }

        /// <summary>
        /// Gibt Buffer wieder frei, der von GetLastBuffer oder WaitForSnap zurückgegeben wurde
        /// </summary>
        void ReleaseBuffer();

        /// <summary>
        /// Liefert die Anzahl der Bytes, die ein Bildpunkt für den gewählten Acq-Kanal belegt.
        /// </summary>
        uint BytesPerPixel { get; }

        /// <summary>
        /// Liefert, ob das akquirierte Bild rotiert wurde
        /// </summary>
        bool IsImgRotated { [return: MarshalAs(UnmanagedType.U1)] get; }

        /// <summary>
        /// Gibt den X-Offset des ausgeschnittenen Bildbereichs von der Kamera zurück
        /// </summary>
        int GrabOffsX { get; }

        /// <summary>
        /// Gibt den Y-Offset des ausgeschnittenen Bildbereichs von der Kamera zurück
        /// </summary>
        int GrabOffsY { get; }

        /// <summary>
        /// Gibt die X-Auflösung des ausgeschnittenen Bildbereichs von der Kamera zurück
        /// </summary>
        int GrabSizeX { get; }

        /// <summary>
        /// Gibt die Y-Auflösung des ausgeschnittenen Bildbereichs von der Kamera zurück
        /// </summary>
        int GrabSizeY { get; }

        /// <summary>
        /// Fills all four values at once so offset and size are read as one consistent set instead
        /// of through four separate property reads.
        /// </summary>
        int GetGrabRect(ref int x, ref int y, ref int w, ref int h);

        /// <summary>
        /// Gibt den Rect gedreht zurück, wenn die Rotation aktiv ist
        /// </summary>
        int GetRotatedSize(ref int w, ref int h);

        /// <summary>
        /// Sets the region in pixel coordinates; SetROI_WorldCoord takes the same rectangle in
        /// world coordinates (mm) and depends on the calibration.
        /// </summary>
        int SetROI(int nOffsX, int nOffsY, int nSizeX, int nSizeY);
        /// <summary>
        /// The ref parameters are only outputs; their incoming values are overwritten.
        /// </summary>
        int GetROI(ref int nOffsX, ref int nOffsY, ref int nSizeX, ref int nSizeY);

        /// <summary>
        /// ROI-Abfragen/Setzen in Weltkoordinaten
        /// </summary>
        int SetROI_WorldCoord(double fOffsX, double fOffsY, double fSizeX, double fSizeY);
        /// <summary>
        /// World-coordinate results only make sense once the channel is calibrated, since they are
        /// derived through Calibration.
        /// </summary>
        int GetROI_WorldCoord(ref double fOffsX, ref double fOffsY, ref double fSizeX, ref double fSizeY);

        /// <summary>
        /// Gives direct access to the ROI object, so callers can subscribe to ROIChanged instead of
        /// polling GetROI.
        /// </summary>
        IROI ROIRef { get; }

        /// <summary>
        /// Analog zu MachVisionLib: Einschalten der Messung der Empfangsvorverarbeitungszeit
        /// </summary>
        void SetMeasurePreProcessTime([MarshalAs(UnmanagedType.U1)] bool bOn);
        /// <summary>
        /// Gibt die Vorverarbeitungszeit zurück, berechnet wie oben beschrieben.
        /// </summary>
        double GetLastPreProcessTime();

        /// <summary>
        /// Pixel-to-millimetre conversion for this channel; the ROI world-coordinate methods depend
        /// on it.
        /// </summary>
        IImgCalibration Calibration { get; }

        /// <summary>
        /// Liefert die Trigger-Funktionen des Bildgrabbers, falls er diese unterstützt, sonst NULL
        /// </summary>
        ITriggeredImgAcq TrigAcq { get; }

        /// <summary>
        /// Event, feuert, wenn sich der Zustand der Akquisition ändert, z.B. gestartet wird/ gestoppt wird.
        /// </summary>
        public delegate void AcqStateChanged(EAcqState eAcqState);

        /// <summary>
        /// Zustände des Ablaufs Aquisition-Processing-X-X-X-Acquisition...
        /// </summary>
        public enum EAcqState
        {
            /// <summary>
            /// The values are sequential codes, not bit flags, so states must be compared for
            /// equality and never combined with bitwise OR.
            /// </summary>
            IMGCHAIN_ACQSTATE_STOPPED = 0,
            IMGCHAIN_ACQSTATE_STARTED = 0x0001,
            IMGCHAIN_ACQSTATE_FRAME_READY_STARTED = 0x0002,
            IMGCHAIN_ACQSTATE_SUSPENDED = 0x0003,
            IMGCHAIN_ACQSTATE_RESUMED = 0x0004
        };

        /// <summary>
        /// Farbmodi der akquirierten Bilder
        /// </summary>
        public enum EImgChainColorMode
        {
            /// <summary>
            /// These numbers cross the COM boundary and are passed to SnapReady handlers, so
            /// existing values must not be renumbered.
            /// </summary>
            IMGCHAIN_CM_GREY8 = 0,
            IMGCHAIN_CM_GREY16 = 1,
            IMGCHAIN_CM_RGB555 = 2,
            IMGCHAIN_CM_RGB565 = 3,
            IMGCHAIN_CM_RGB24 = 4,
            IMGCHAIN_CM_RGB32 = 5,
            IMGCHAIN_CM_YC = 6,
            IMGCHAIN_CM_DEFAULT = 7,
            EICC_ERROR = -1
        };

        /// <summary>
        /// Werte für MirrorAndRotate
        /// </summary>
        public enum EImgChainMR
        {
            /// <summary>
            /// MirrorAndRotate and MirrorAndRotateDefault hold these values as a plain int; the
            /// numbers are shared with the acquisition side and must stay stable.
            /// </summary>
            IMGCHAIN_MR_0 = 0,
            IMGCHAIN_MR_VERTICAL = 1,
            IMGCHAIN_MR_HORIZONTAL = 2,
            IMGCHAIN_MR_90 = 3,
            IMGCHAIN_MR_180 = 4,
            IMGCHAIN_MR_270 = 5,
            IMGCHAIN_MR_90_VERTICAL = 6,
            IMGCHAIN_MR_90_HORIZONTAL = 7
        };

        /// <summary>
        /// Delegate für OnSnapReady und OnSnapNAndIntegrateReady
        /// </summary>
        public delegate void SnapReady(IntPtr pBuffer, int nWidth, int nHeight, int nBPP, EImgChainColorMode nColorMode, DeviceError.IErrorContainer error);

        /// <summary>
        /// Raised with STARTED when acquisition begins and with STOPPED when StopContinousAcq or
        /// AbortContinousAcq completes.
        /// </summary>
        event AcqStateChanged OnAcqStateChanged;

        /// <summary>
        /// Event, feuert, wenn ein neues Bild verfügbar ist und die Bildverarbeitung stattfinden kann.
        /// </summary>
        /// <param name="pImgAcq">Referenz auf das IImagingPlugin, das dieses Event geworfen hat</param>
        /// <param name="strID">Identifikationsstring</param>
        public delegate void ContinousAcqFrameReady(IImgAcquisition pImgAcq, string strID);

        /// <summary>
        /// Wird das Event OnContinousAcqFrameReady verwendet oder nicht?
        /// </summary>
        bool ContinousAcqFrameReadyEnabled { [return: MarshalAs(UnmanagedType.U1)] get; }

        /// <summary>
        /// LaüftdieContinuousAcq?
        /// </summary>
        bool ContinousAcqRuns { [return: MarshalAs(UnmanagedType.U1)] get; }

        /// <summary>
        /// Ist die ContinuousAcq suspended?
        /// </summary>
        bool ContinousAcqSuspended { [return: MarshalAs(UnmanagedType.U1)] get; }

        /// <summary>
        /// Event, wird geworfen, wenn ein neues Bild verfügbar ist und mit OnContinousAcqFrameReady mitgeteilt wird.
        /// </summary>
        event IImgAcquisition.ContinousAcqFrameReady OnContinousAcqFrameReady;

        /// <summary>
        /// Frame-Nummer des vorigen Bildes
        /// </summary>
        event DeviceDelegates.ValueChangedDelegate<int> OnContinousAcqFrameReadyMissedFrames;

        /// <summary>
        /// A 32-bit counter; handlers that compare frame numbers should allow for wraparound.
        /// </summary>
        System.UInt32 LastFrameNumber
        {
            get;
        }
        #endregion
    }
}
