/*
 * Declares the callback signature for a ready notification carrying an error container.
 */
namespace BrareBex
{
    public delegate void ReadyEventDelegate(IErrorContainer error);
}
