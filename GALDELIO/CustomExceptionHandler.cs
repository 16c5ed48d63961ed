/// <summary>
/// Sends exceptions from the UI thread event, the app-domain event and direct calls into one
/// handler. That handler shows an exception dialog and exits the application when the user picks
/// Abort. If the dialog itself fails, a plain fatal-error box is shown and the application exits
/// anyway.
/// </summary>
internal class CustomExceptionHandler
{
    public CustomExceptionHandler ()
    {
    }

    public void OnThreadException (System.Object sender, System.Threading.ThreadExceptionEventArgs t)
    {
        HandleExceptionCore(t.Exception);
    }

    public void OnDomainException (System.Object sender, System.UnhandledExceptionEventArgs t)
    {
        HandleExceptionCore(((System.Exception)t.ExceptionObject));
    }

    public static void OnException (System.Exception e)
    {
        HandleExceptionCore(e);
    }

    private static void HandleExceptionCore (System.Exception e)
    {
        // Cancel is the default, so a failed dialog never reaches the Abort check below; the catch
        // exits on its own instead.
        System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.Cancel;
        try {
            result = ShowThreadExceptionDialog(e);
        } catch (System.Exception) {
            try {
                // The button the user picks here is ignored; the finally exits even if this box
                // throws.
                System.Windows.Forms.MessageBox.Show("Fatal Error", "Fatal Error", System.Windows.Forms.MessageBoxButtons.AbortRetryIgnore, System.Windows.Forms.MessageBoxIcon.Stop);
            } finally {
                System.Windows.Forms.Application.Exit();
            }
        }

        // Exits the program when the user clicks Abort.
        if (result == System.Windows.Forms.DialogResult.Abort) {
            System.Windows.Forms.Application.Exit();
        }
    }

    private static System.Windows.Forms.DialogResult ShowThreadExceptionDialog (System.Exception e)
    {
       System.Diagnostics.Trace.TraceInformation(" CustomExceptionHandler ");
        // The user's button choice comes back to the caller, which exits only on Abort.
        System.Windows.Forms.DialogResult result = GALDELIO.Core.UI.Common.CoreResources.Forms.CProMessageBox.ShowException(e);
        return result;
    }
}
