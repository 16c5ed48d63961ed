namespace GALDELIO.Pritalio.Machines
{
    using System.Runtime.InteropServices;

    [ComVisible(true)]
    public enum PritalioTypes
    {
        UNDEFINED,
        S62,
        S63,
        S100,
        VIRTUAL,
        E33,
        S103,
        S43,
        H100,
        H60,
        X60,
        S42_SMCU3,
        S42_SMCU1,
        H103,
        VIRTUALLASER,
        PW104,
        VIRTUALPROTOWELD,
        E34,
        E44,
        S104,
        // Machine types the positioning view and the wizards tell apart; no machine class of this tree reports them.
        E22,
        E44L,
        Pritalio_IPG,
        Pritalio_LPFA,
        Pritalio_CCD,
        Pritalio_GALDELIO_220,
        PritalioM60,
        Flyer,
        PRITALIO_M702,
        PRITALIO_s60_x60
    }
}
