using System;
using System.Runtime.InteropServices;
using Microsoft.CSharp;
using System.Threading;

namespace JallaNex
{
    /// <summary>
    /// Spezieles Interface für Kameras, die Triggerung _unterstützen_ müssen
    /// </summary>
    [ComVisible(true)]
    public interface ITriggeredImgAcq
    {
        /// <summary>
        /// Aktiviert die Triggerung für die aktuelle Akquisition
        /// (die Exposure ist dabei voreingestellt auf maximal 3ms!)
        /// 
        /// Darf nur aufgerufen werden, wenn auch wirklich eine kontinuierliche Akquisition läuft!
        /// </summary>
        Int32 EnableTrigger([MarshalAs(UnmanagedType.U1)] bool bEnable);

        /// <summary>
        /// Variante für DALSAint (andere Kameras werden auch erlaubt)
        /// </summary>
        /// <param name="nExposureDelay">Delay vom eingehenden Trigger bis Belichtung startet</param>
        Int32 EnableTrigger([MarshalAs(UnmanagedType.U1)] bool bEnable, Int32 nExposureMode, Int32 nTrigInput, Int32 nExposureInput, Int32 nExposureDelay);

        /// <summary>
        /// Gibt an, ob die Triggerung für die laufende Akquisition aktiv ist
        /// </summary>
        bool TriggerEnabled { [return: MarshalAs(UnmanagedType.U1)] get; }

        /// <summary>
        /// Gibt an, ob der für die Exposuredauer aktive Timer läuft. Wenn er das tut, so ist das Event prepareAcqTrig überflüssig,
        /// da durch den Timer per Softwareeinrichtung (d.h. parallel zu Signalen) von selber vorher bescheid gegeben wird.
        /// </summary>
        bool ExposureTimerEnabled { [return: MarshalAs(UnmanagedType.U1)] get; }

        /// <summary>
        /// Methode entwickelt für den PCTrigger(testApplication), falls die Kamera versucht wird mittels dem Nication DALSA PCTrigger-test-Software im Simulationsmodus anzusprechen.
        /// Anstatt präzise auf das prepareTrig zu reagieren, liefert diese Methode ein genau definiertes Event, was sehr viel einfacher für die PC-seitige Simulation ist...
        /// Falls aussagekraft nicht mehr gegeben -> Hardwaretrigger verwenden!
        /// </summary>
        void FireSoftwareTrigger();

        /// <summary>
        /// Für ITempTrigCmp bzw. CMPTrigger-Auswertesoftware wird mittels diesem Befehl die Falkon-Eigensimulation gestartet. (Auswertung der SigLevel für die Exposure bei der Falkon ist in der Firmware aktiv)
        /// </summary>
        void SimulateExposureTimer();
    }
}
