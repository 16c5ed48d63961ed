/*
 * Shows a ViewWindow filling a SandDock tabbed document, exposes its toolstrip and translates the
 * caption from a localization key. Each time the tab is shown, it translates again only when the
 * current language differs from the last one applied successfully.
 */
using System;

using GALDELIO.Core.Utility;

using TD.SandDock;

namespace GALDELIO.Core.UI.View3D
{
  public sealed class TabWindow : UserTabbedDocument, Common.IControlWithToolstrip, ILocalizableForm
  {
    public TabWindow(ViewWindow theViewWindow, bool theIsActivateOnMouseEnter)
    {
      // Becomes true only at the end of the try; if anything before it throws, the finally block
      // disposes the partly built tab and the exception still propagates.
      Boolean aNoOCCExceptionCatched = false;
      try
      {
        myView = theViewWindow;
        myView.Dock = System.Windows.Forms.DockStyle.Fill;
        this.Controls.Add(myView);

        myLangKey = "";
        System.Guid aGuid = new System.Guid("dc6679f7-457b-4810-94f8-cabd237b4ee3");
        Guid = aGuid;


        CloseAction = DockControlCloseAction.HideOnly;
        PersistState = true;

        aNoOCCExceptionCatched = true;
      }
      finally
      {
        if (!aNoOCCExceptionCatched)
          Dispose(true);
      }
    }

    public ViewWindow View { get { return myView; } }

    public System.Windows.Forms.ToolStrip Toolstrip { get { return myView.Toolstrip; } }

    public String LocKey { get { return myLocKey; } set { myLocKey = value; } }

    public Boolean LocalizeObject()
    {
      Boolean aRet = true;

      if (!String.IsNullOrEmpty(myLocKey))
      {
        Text = TranslationController.tr(myLocKey, this);
        aRet = TranslationController.IsTranslated(myLocKey, Text);
      }

      // The && short-circuits: if the caption counts as untranslated, the hosted view's
      // LocalizeObject is never called.
      aRet = aRet && myView.LocalizeObject();

      return aRet;
    }

    protected override void OnVisibleChanged(EventArgs theArgs)
    {
      if (Visible)
      {
        if (!string.IsNullOrEmpty(myLocKey))
        {
          if (myLangKey != TranslationController.GetCurentLanguage())
          {
            // The language is recorded only on success, so a failed localization is tried again
            // the next time the tab is shown.
            if (LocalizeObject())
              myLangKey = TranslationController.GetCurentLanguage();
          }
        }
      }

      base.OnVisibleChanged(theArgs);
    }

    private ViewWindow myView;
    private String myLocKey;
    private String myLangKey;
  }
}
