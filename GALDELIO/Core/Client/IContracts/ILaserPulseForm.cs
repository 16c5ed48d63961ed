namespace GALDELIO.Core.Client.IContracts
{
    /// <summary>
    /// Marks a laser whose pulse form can be set (the SLDP10 diode lasers, the SPI fibre laser).
    /// </summary>
    public interface ILaserPulseForm
    {
    }
}
