namespace GALDELIO.CPro2DBase.Machines.Auxiliaries.Beam
{
    public class Beam_None
    {
    }
}
