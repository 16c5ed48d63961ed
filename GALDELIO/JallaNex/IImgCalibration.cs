using System;
using System.Runtime.InteropServices;
using Microsoft.CSharp;

namespace JallaNex
{
    /// <summary>
    /// Komprimierte calibdaten:
    /// Mit diesen Werten lässt sich die Transformation der Kamerawerte (Pixel) in
    /// Weltkoordinaten der Bildverarbeitung (mm) vornehmen.
    /// 
    /// Kamerawerte in Weltkoordinaten:
    /// 
    /// x = (x - m_fStartX) * m_fFactorX;
    /// y = (y - m_fStartY) * m_fFactorY;
    /// 
    /// double dSinPhi = m_fOrientation;
    /// double dCosPhi = cos(m_fOrientation * M_PI / 180.0);
    /// 
    /// Weltkoordinaten in Kamerawerte:
    /// 
    /// x = x * m_fYContainer_X - y * m_CalibData.fOrientation;
    /// y = x * m_fOrientation + y * m_fYContainer_Y;
    /// 
    /// mit m_fYContainer_Y = cos(m_fOrientation);
    ///	m_fYContainer_X = m_fYContainer_Y/m_CalibData.fFactorX;
    ///	m_fYContainer_Y = m_fYContainer_Y/m_CalibData.fFactorY;
    /// 
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1), ComVisible(true)]
    public struct TCalibData
    {
        /// <summary>
        /// The layout is sequential with Pack = 1, so field order and types must match the native
        /// structure exactly; reordering them corrupts calibration data passed by ref.
        /// </summary>
        public double fCalibAngle;
        public double fFactorX;
        public double fFactorY;
        public double fShiftX;
        public double fShiftY;
        /// <summary>
        /// Ist die ID des Kalibrationsobjektes, von welches für diesen ImgChain verwendet wird
        /// </summary>
        public Int32 nExtCalibID;
        /// <summary>
        /// A 4-byte int is used instead of bool so the packed layout stays fixed across the COM
        /// boundary; nonzero means true.
        /// </summary>
        public int bPerspective;
        public int bRotateImage;
    }


    /// <summary>
    /// Für IImgChainCalibration_Simple::Calibrate_Simple
    /// 
    /// Eingabedaten zur Kalibrierung.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1), ComVisible(true)]
    public struct TCalibInputData
    {
        /// <summary>
        /// Real-world spacing of the calibration marks; per the Calibrate_Simple documentation
        /// these are world coordinates, with nCountX and nCountY giving the number of marks per
        /// axis.
        /// </summary>
        public double fDistX;
        public double fDistY;
        public int nCountX;
        public int nCountY;
        /// <summary>
        /// Bounds on the detected mark area; violating them produces DE_E_CALIB_AREA_TOO_LARGE or
        /// DE_E_CALIB_AREA_TOO_SMALL.
        /// </summary>
        public double fMinArea;
        public double fMaxArea;
        /// <summary>
        /// Shading Korrektur
        /// 
        /// Wenn nicht 0, wird die Shading Korrektur durchgeführt. Der Wert (nDoShadingCorr-1) gibt die 
        /// Auflösung der Optimierung an.
        /// Im Moment wird die Shading-Korrektur auf jeden Fall durchgeführt, falls fDistX und fDistY
        /// gleich sind und die Markierungen nicht quadratisch/symmetrisch sind.
        /// </summary>
        public int nDoShadingCorr;
        /// <summary>
        /// Used together with nDoShadingCorr; both are plain ints so the packed layout stays fixed.
        /// </summary>
        public int nShadingCorrDotSize;
    }


    /// <summary>
    /// Kalibrations-Definitionen
    /// 
    ///	Bei allen "Calibrate"-Aufrufen muss eine Region erstellt und am IImgChain angemeldet sein,
    ///	die den Bereich, in welchem die Kalibrierungspunkte liegen, bestimmt.
    ///
    ///	Ist somit eine Koordinatenachse bereits gesetzt, so empfiehlt es sich einen gewissen Offset hinzuzugeben
    ///	oder direkt diesen Punkt mitanzugeben
    ///
    ///	Alle Methoden verwenden die 4096er Farbtabelle (siehe IImgChainCalibData.ColorTable)
    ///
    /// 4.0.102: Calibrate_Simple unterstützt jetzt nomKoords, d.h. die Vorwärtsoutputs (im Gegensatz zu HoldingWheel) werden
    ///          jetzt absolut als Nominalkoordinaten interpretiert.
    /// </summary>
    [ComVisible(true)]
    public interface IImgCalibration
    {
        /// <summary>
        /// Kalibriert den Bildkanal.
        /// Events: OnCalibrationChanged wird bei Erfolg aufgerufen, falls die Daten verändert wurden.
        /// </summary>
        /// <param name="pObj">Beliebiger Parameter</param>
        Int32 Calibrate(ref TCalibData tData, Object pObj);

        /// <summary>
        /// Diese Version verwendet einzelne, separate Übergabeparameter.
        /// Errors: DE_E_CALIB_AREA_TOO_LARGE, DE_E_CALIB_AREA_TOO_SMALL bei fMin/MAxArea-Fehler
        /// </summary>
        /// <param name="tData">Übergabe von Kalibrationsdaten (Echtweltkoordinaten: fDistX, fDistY)</param>
        /// <param name="fMinEstimatedDiam">[mm], 0 für keine Überprüfung</param>
        /// <param name="fMaxEstimatedDiam">[mm], 0 für keine Überprüfung</param>
        /// <param name="fNomDiam">Nomineller Kalibrierdurchmesser, default 0.0, 0 für keine Überprüfung. Notwendig, neue Biasdaten zu Kalibrieren.</param>
        Int32 Calibrate_Simple(ref TCalibData tData, IImgChain pImgChain, double fMinEstimatedDiam, double fMaxEstimatedDiam, double fNomDiam);


        /// <summary>
        /// Diese Methode wird ausgelöst, wenn versucht wird, einen fehlerhaften Kamerakanal zu kalibrieren.
        /// 
        /// Wird kein Handler registriert, wird Standardmäßig eine Warning ausgelöst.
        /// 
        /// Wird ein Handler registriert, muss dieser entsprechend mit Fehlern umgehen!
        /// </summary>
        event DoCalibrationDelegate CalibrationRequest;
        /// <summary>
        /// Invokes the CalibrationRequest handlers and returns their int result, matching
        /// DoCalibrationDelegate.
        /// </summary>
        Int32 raise_CalibrationRequest(ref TCalibData tData, Object pObj);

        /// <summary>
        /// Wird aufgerufen, wenn es neue Kalibrationsdaten gibt.
        /// 
        /// Wurden die Kalibrierdaten geändert, wird hier drauf reagiert.
        /// 
        /// Sets von Gain/Helligkeit/Kontrast erkennen sich nicht als Änderung ;-)
        /// </summary>
        event CalibrationChanged OnCalibrationChanged;

        /// <summary>
        /// Holt Kalibrationsdaten vom IImgChain.
        /// </summary>
        TCalibData CalibrationData { get; }

        /// <summary>
        /// Setzt neue Kalibrierdaten in den ImgChain.
        /// </summary>
        void SetCalibrationData(TCalibData tData);

        /// <summary>
        /// Transformiert einen Pixelpunkt in Weltkoordinaten
        /// </summary>
        void TransformPixelToWorld(ref IPDblPoint pt);

        /// <summary>
        /// Transformiert einen Weltkoordinatenpunkt in Bildpunkte
        /// </summary>
        void TransformWorldToPixel(ref IPDblPoint pt);

        /// <summary>
        /// Wenn true, ist die Shadingkorrektur (Interlaced-Kameras) vorhanden und damit eingeschaltet
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)] bool IsScanfieldCorrectionOn();


        /// <summary>
        /// Gibt an, ob das Image gedreht werden muss, um mit den Kalibrationsdaten 
        /// und der realen Weltorientierung übereinzustimmen.
        /// Sonderfall DrillCam: Hier muss das Bild immer gedreht werden.
        /// </summary>
        bool RotateImage { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }

        /// <summary>
        /// Gibt die Drehung an, wenn RotateImage true es true zurückgibt
        /// </summary>
        double RotateImageAngle { get; }

        /// <summary>
        /// gibt an ob in der Calibrate-Methode overlay messages angezeigt werden sollen
        /// (oder für TopCam)
        /// 
        /// default: true (bis 6.0.1, und wenn ShowDialogs bzw MsgBoxen nicht abgeschaltet ist)
        ///          false (ab 6.0.2, d.h. Messages werden standardmäßig nicht ausgegeben)
        /// </summary>
        bool ShowMessages { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        #region External Calibration

        /// <summary>
        /// Gibt die ID des aktuellen Kalibrierobjekts zurück 
        /// </summary>
        /// <returns>Kalibrierobjekt</returns>
        Int32 GetCalibID();

        /// <summary>
        /// Weißt dem Imgchainkalibrierobjekt eine neue Kalibrierung zu (lädt diese nur die statischen Dinge)
        /// </summary>
        /// <param name="idObj">Kallibrierobjekt</param>
        /// <returns>Kalibrierung</returns>
        Int32 AssociateCalib(Int32 idObj);

        /// <summary>
        /// Gibt zurück ob dieser ImgChain kalibriert ist.
        /// </summary>
        /// <returns>IsCalibrated</returns>
        [return: MarshalAs(UnmanagedType.U1)] bool IsCalibrated();

        /// <summary>
        /// Gibt das aktuell unterliegende Kalibrierobjekt zurück.
        /// </summary>
        /// <returns>Kalibrierobjekt</returns>
        IntPtr GetExtCalibrater();

        /// <summary>
        /// Gibt den verwendeten Kalibrier-Dateinamen zurück
        /// </summary>
        /// <returns>CalibFilename</returns>
        string GetCalibrationFilename();

        /// <summary>
        /// Kalibrierung neu laden.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)] bool ReloadCalibration();
        #endregion



        /// <summary>
        /// Handlers receive the calibration data by ref and may change it in place; the int result
        /// is returned to the caller of raise_CalibrationRequest.
        /// </summary>
        public delegate int DoCalibrationDelegate(ref TCalibData tData, Object pObj);
        /// <summary>
        /// tData is passed by ref only to avoid copying the structure; pAddData carries the same
        /// object that was passed to Calibrate.
        /// </summary>
        public delegate void CalibrationChanged(ref TCalibData tData,Object pAddData);
    }
}
