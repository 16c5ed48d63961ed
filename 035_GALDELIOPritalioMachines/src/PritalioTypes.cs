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
        GALDELIOColdflow,
        CmdPritaLioC100
    }
}
