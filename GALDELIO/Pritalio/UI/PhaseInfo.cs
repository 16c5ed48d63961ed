namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// Datenstruktur zu Beschreibung von Phasen
    /// </summary>
    public struct PhaseInfo
    {
        /// <summary>
        /// Phasen ID
        /// </summary>
        public PhaseID PhaseID;
        /// <summary>
        /// Phasen Typ
        /// </summary>
        public PhaseTyp Typ;

        /// <summary>
        /// Layer-Seite
        /// </summary>
        public bool Mirrored;
        /// <summary>
        /// Phasen-Informationen
        /// </summary>
        /// <param name="thePhaseID"></param>
        /// <param name="theTyp"></param>
        public PhaseInfo(PhaseID thePhaseID, PhaseTyp theTyp, bool theMirrored)
        {
            // A struct constructor must assign every field before it returns.
            this.PhaseID = thePhaseID;
            this.Typ = theTyp;
            this.Mirrored = theMirrored;
        }
    }
}
