/*
 * Fills the settings form's list each time its view is activated, with one "key: value" line per
 * client setting. The constructor keeps the form and the settings object and subscribes to the
 * form's activation event. The handler clears the list first, so repeated activations don't stack
 * duplicates, and then walks the string, double, int, bool and enum dictionaries in that fixed
 * order.
 */
using System;
using System.Collections.Generic;
using GALDELIO.Core.Client.UI;

namespace GALDELIO.Core.Client
{
  /// <summary>
  /// Lists the settings of a client. 
  /// </summary>
  public class FormClientSettingsController : GALDELIO.Core.Client.UI.FormClientSettingsController
  {
    #region Member Fields

    private FormClientSettings m_FormClientSettings;
    private ClientSettings m_ClientSettings;
    #endregion

    public FormClientSettingsController(FormClientSettings theForm, ClientSettings theClientSettings) : base(theForm)
    {
      m_FormClientSettings = theForm;
      m_ClientSettings = theClientSettings;
      // Because the list is rebuilt from the dictionaries on every activation, settings changed
      // between activations show the next time the view is activated.
      m_FormClientSettings.OnViewActivated += m_FormClientSettings_OnViewActivated;
    }

    private void m_FormClientSettings_OnViewActivated(object theSender, EventArgs theArgs)
    {
      m_FormClientSettings.ClearList();

      foreach (KeyValuePair<string, string> stringSetting in m_ClientSettings.DictionaryString)
      {
        m_FormClientSettings.AddList(string.Format("{0}: {1}", stringSetting.Key, stringSetting.Value));
      }

      foreach (KeyValuePair<string, double> doubleSetting in m_ClientSettings.DictionaryDouble)
      {
        // Doubles are formatted without a format provider, so the decimal separator follows the
        // current culture; 1.5 may show as "1,5".
        m_FormClientSettings.AddList(string.Format("{0}: {1}", doubleSetting.Key, doubleSetting.Value));
      }

      foreach (KeyValuePair<string, int> intSetting in m_ClientSettings.DictionaryInt32)
      {
        m_FormClientSettings.AddList(string.Format("{0}: {1}", intSetting.Key, intSetting.Value));
      }
      foreach (KeyValuePair<string, bool> boolSetting in m_ClientSettings.DictionaryBoolean)
      {
        m_FormClientSettings.AddList(string.Format("{0}: {1}", boolSetting.Key, boolSetting.Value));
      }

      foreach (KeyValuePair<string, Enum> enumSetting in m_ClientSettings.DictionaryEnum)
      {
        m_FormClientSettings.AddList(string.Format("{0}: {1}", enumSetting.Key, enumSetting.Value));
      }
    }
  }
}
