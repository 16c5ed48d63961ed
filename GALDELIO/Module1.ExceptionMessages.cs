using System;

unsafe partial class Module1
{
    // The messages of an exception and of its inner exceptions, one a line.
    internal static string GetExceptionMessages(Exception e)
    {
        string strMessages = e.Message;
        for (Exception pInner = e.InnerException; pInner != null; pInner = pInner.InnerException)
        {
            strMessages += Environment.NewLine + pInner.Message;
        }
        return strMessages;
    }
}
