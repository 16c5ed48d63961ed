namespace GALDELIO.Core.Client.UI
{
    /// <summary>
    /// The general configuration dialog of a client.
    /// </summary>
    public class FormClientConfigurationGeneral : FormClientView
    {
    }
}
