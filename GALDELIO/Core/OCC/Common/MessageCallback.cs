namespace GALDELIO.Core.OCC.Common
{
  using System.Runtime.CompilerServices;

  /// <summary>
  /// Receives the messages of the document kernel: the text and its gravity.
  /// </summary>
  public delegate void MessageCallback(string theMessage, int theGravity);

  /// <summary>
  /// Hands a message callback to the kernel's messenger.
  /// </summary>
  public static class MessageCallbackExtensions
  {
    private static readonly ConditionalWeakTable<MessageCallback, MessagePrinterHandle> ourPrinters = new ConditionalWeakTable<MessageCallback, MessagePrinterHandle>();

    /// <summary>
    /// Gets the native printer handle kept for the callback.
    /// </summary>
    public static unsafe Handle_Message_Printer* GetMessagePrinter(this MessageCallback theCallback)
    {
      return ourPrinters.GetValue(theCallback, aCallback => new MessagePrinterHandle()).Inst();
    }
  }
}
