/*
 * Wizard message identifiers; None, value zero, is the default meaning no message.
 */
namespace GALDELIO.Pritalio.UI.Wizard
{
    public enum MessageID
    {
        None,
        CheckMachineConect,
        ConectMachine,
        NoProcessType,
        NoSides,
        NoLayer,
        NoSubstrate,
        NoPlating,
        WorkflowConstructor
    }
}
