namespace GALDELIO.CPro2DBase.Machines.Auxiliaries.TransactionHandling
{
    public class Transaction2DBase
    {
    }
}
