using System.Windows.Forms;

/// <summary>
/// Holds the splash screen while the main window is built: the start shows it top-most, and the
/// product's logic controller lowers it before its first dialogs can open.
/// </summary>
internal static class Splash
{
    private static Form mySplashDialog;

    public static void Show(Form theSplashDialog)
    {
        mySplashDialog = theSplashDialog;
        mySplashDialog.TopMost = true;
        mySplashDialog.Show();
        mySplashDialog.Update();
    }

    public static void SplashDialog_SetTopMost(bool theIsTopMost)
    {
        if (mySplashDialog != null && !mySplashDialog.IsDisposed)
            mySplashDialog.TopMost = theIsTopMost;
    }
}
