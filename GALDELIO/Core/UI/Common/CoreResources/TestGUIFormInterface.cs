namespace GALDELIO.Core.UI.Common.CoreResources
{
    /// <summary>A form that a GUI test can show on its own.</summary>
    public interface TestGUIFormInterface
    {
        void ShowTestGui();
    }
}
