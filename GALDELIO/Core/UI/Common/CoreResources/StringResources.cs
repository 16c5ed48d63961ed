using System.Resources;

namespace GALDELIO.Core.UI.Common.CoreResources
{
    /// <summary>Texts of the kit looked up by name, read from StringResources.resx (a text is its key).</summary>
    public static class StringResources
    {
        private static ResourceManager ourResourceManager;

        public static ResourceManager ResourceManager
        {
            get { return ourResourceManager ?? (ourResourceManager = new ResourceManager("GALDELIO.Core.UI.Common.CoreResources.StringResources", typeof(StringResources).Assembly)); }
        }

        public static string MessageViewController_ErrorMessageBoxCaption { get { return ResourceManager.GetString("MessageViewController_ErrorMessageBoxCaption"); } }
        public static string MessageViewController_ErrorText { get { return ResourceManager.GetString("MessageViewController_ErrorText"); } }
        public static string MessageViewController_ExceptionText { get { return ResourceManager.GetString("MessageViewController_ExceptionText"); } }
        public static string MessageViewController_NoteMessageBoxCaption { get { return ResourceManager.GetString("MessageViewController_NoteMessageBoxCaption"); } }
        public static string MessageViewController_OtherMessageBoxCaption { get { return ResourceManager.GetString("MessageViewController_OtherMessageBoxCaption"); } }
        public static string MessageViewController_RecognizedMessageBoxCaption { get { return ResourceManager.GetString("MessageViewController_RecognizedMessageBoxCaption"); } }
        public static string MessageViewController_WarningMessageBoxCaption { get { return ResourceManager.GetString("MessageViewController_WarningMessageBoxCaption"); } }

        public static object GetResource(string theName, object theContext) { return ResourceManager.GetObject(theName); }
    }
}
