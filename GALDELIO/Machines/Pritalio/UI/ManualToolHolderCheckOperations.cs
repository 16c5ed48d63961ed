/*
 * Names the steps offered when checking tool holder positions by hand.
 */
namespace GALDELIO.Machines.Pritalio.UI
{
    public enum ManualToolHolderCheckOperations { MoveToPos,SetCurrentPosAsHolder,Interpolate } ;
}
