using System;
using System.Collections.Generic;
using GALDELIO.Core.IContracts;
using System.IO;
using System.Windows.Forms;                                           
using GALDELIO.Core.UI.Common.CoreResources.Forms;

namespace GALDELIO.Core.UI.Common
{
  public partial class SettingsController
  {
    private const string BackupFileSuffix = ".bak";
    private const string DefaultFilePrefix = "Default";

    static private object myLockObj = new object();
    private SettingsConfiguration mySettingsConfiguration;                   
    private ISettingsSerializer mySettingsSerializer;
    
    private IPreferencesModelBase myPrefrencesModel;                //! preferences model
    private IPreferencesModelBase myDocumentModel;                  //! document model
    private IList<string> myRecoverFiles;                           //! files with recover data
    private Dictionary<string, string> myVersionSettingsMap;        //! list of all compatible versions of the 
                                                                    //! projektdata.xml file

    private delegate void UpdateDatabaseDelegate();

    public SettingsConfiguration SettingsConfiguration
    {
      get
      {
        return mySettingsConfiguration;
      }
    }

    public IPreferencesModelBase PreferencesModel
    {
      get
      {
        return myPrefrencesModel;
      }
    }

    public IPreferencesModelBase DocumentModel
    {
      get
      {
        return myDocumentModel;
      }
    }

    public IList<string> RecoverFiles
    {
      get 
      { 
        return myRecoverFiles;
      }
    }

    public Dictionary<string, string> VersionSettingsMap
    {
      get
      {
        return myVersionSettingsMap;
      }
    }

    /// <summary>
    /// If any changes on the data were made and they weren't applied they'll be canceld. 
    /// </summary>
    public void RollBackModified()
    {
      // Reads the saved state into a fresh model, so changes not yet serialized are discarded.
      PreferencesModel previousModel = new PreferencesModel();

      SettingsResult res = mySettingsSerializer.Deserialize(previousModel, mySettingsConfiguration);
      if (res != SettingsResult.ok)
      {
        throw new Exception("The deserialisation of the modified settings failed");
      }
      (myPrefrencesModel as PreferencesModel).RollBackModified(previousModel);
    }
    
    /// <summary>
    /// Synchronizes the data in the database with those of the
    /// SettingsController (the ISettingsSerializer controls the access).
    /// </summary>
    /// <param name="theIsAsynchron">If true, the serialization will be called in a separate thread.</param>
    public void SynchronizeData(bool theIsAsynchron)
    {
      UpdateDatabaseDelegate del;

      if (true == theIsAsynchron)
      {
        del = serializeCustomization;
        // Returns before the save has run; the lock in serializeCustomization keeps it from
        // overlapping a direct save.
        del.BeginInvoke(null, null);
      }

      else
      {
        serializeCustomization();
      }
    }

    public void Serialize()
    {
      serializeCustomization();
    }

    public void Deserialize()
    {
      deserializeCustomization();
    }

    public SettingsController(ApplicationType theType)
    {
      mySettingsConfiguration = new SettingsConfiguration();
      myDocumentModel = new GALDELIO.Core.OCC.Common.PreferencesModel(null);
      myVersionSettingsMap = new Dictionary<string, string>();
      createAndAddEventHandler();
      // Called from the constructor, so an override runs before a derived constructor's body.
      mySettingsSerializer = getNewXmlSettingsSerializer();
      // Must be set before initData reads the settings.
      mySettingsSerializer.SetApplicationType(theType);
      initData();
    }

    protected virtual XmlSettingsSerializer getNewXmlSettingsSerializer()
    {
      return new XmlSettingsSerializer();
    }

    private void initData()
    {
      deserializeCustomization();
    }

    ///<summary> Serializes the object for customization. </summary>
    private void serializeCustomization()
    {
      // The lock is static, so saves from every controller instance, including the background
      // ones, run one at a time.
      lock (myLockObj)
      {
        mySettingsSerializer.Serialize(myPrefrencesModel, mySettingsConfiguration);
      }
    }

    ///<summary> Deserializes the object for customization. </summary>
    private void deserializeCustomization()
    {
      try {
        myPrefrencesModel = new PreferencesModel();

        SettingsResult result;
        string globalSettingsFile = SettingsConfiguration.GetGlobalConfigPath();
        globalSettingsFile = Path.Combine(globalSettingsFile, SettingsConfiguration.GlobalSettingsFileName);
        // Must run before copyTemplateFile, which does nothing when the global file is missing.
        checkGlobalSettingsFile(globalSettingsFile);
        // Backs the global file up to ".bak" and replaces it with the template when one exists, so
        // the serializer below reads the template.
        copyTemplateFile();

        // there is one settings serializer that serializes and deserializes one settings file
        // customization or project
        result = mySettingsSerializer.Deserialize(myPrefrencesModel, mySettingsConfiguration);
        // For other serializers the map stays empty.
        if (mySettingsSerializer is XmlSettingsSerializer)
        {
          myVersionSettingsMap = (mySettingsSerializer as XmlSettingsSerializer).GetVersionSettingsMap();
        }

        // These two results are not failures. Otherwise myRecoverFiles keeps its previous value,
        // which is null after construction.
        if ((result == SettingsResult.xml_deserialization_from_default) ||
        (result == SettingsResult.xml_deserialization_from_bak))
        {
          myRecoverFiles = mySettingsSerializer.GetRecoverFiles();
        }
        else if (result != SettingsResult.ok)
        {
          throw new Exception("Unable to reset the global settings file");
        }
      }
      catch (Exception exc)
      {
        // Errors are shown, not rethrown. The constructor still completes, and myPrefrencesModel
        // is then the empty model created above.
        CProMessageBox.ShowException(exc);
      }
    }

    private void copyTemplateFile()
    {
      string templateFile;
      string globalSettingsFile;

      templateFile = Path.Combine(SettingsConfiguration.GetDefaultConfigPath(), SettingsConfiguration.ATemplateFileName);
      globalSettingsFile = Path.Combine(SettingsConfiguration.GetGlobalConfigPath(), SettingsConfiguration.GlobalSettingsFileName);

      if (false == File.Exists(globalSettingsFile))
      {
        return;
      }

      string backupFile = globalSettingsFile + BackupFileSuffix;
      // File.Delete and File.Copy with overwrite both fail on a read-only target, so the flag is
      // cleared first.
      if (File.Exists(backupFile))
      {
        FileAttributes backupAttributes = File.GetAttributes(backupFile);

        // reset read only flag
        File.SetAttributes(backupFile, backupAttributes & ~FileAttributes.ReadOnly);
        File.Delete(backupFile);
      }
      File.Copy(globalSettingsFile, backupFile, true);

      FileAttributes attributes = File.GetAttributes(globalSettingsFile);

      // reset read only flag
      File.SetAttributes(globalSettingsFile, attributes & ~FileAttributes.ReadOnly);

      // Without a template, the global file stays in place and only the backup is made.
      if (File.Exists(templateFile))
      {
        File.Delete(globalSettingsFile);
        File.Copy(templateFile, globalSettingsFile, true);
      }
    }

    private void checkGlobalSettingsFile(string theGlobalSettingsFile)
    {
      string defPath;
      FileAttributes attributes;
      
      if (false == File.Exists(theGlobalSettingsFile))
      {
        // Example: a global name of "Settings.xml" gives "DefaultSettings.xml" in the default
        // config path.
        defPath = SettingsConfiguration.GetDefaultConfigPath();
        defPath = Path.Combine(defPath, DefaultFilePrefix + SettingsConfiguration.GlobalSettingsFileName);

        if (false == File.Exists(defPath))
        {
          // now the default doesn't exist, but we need it for restoring the global settings file
          throw new Exception("Unable to find resource file with default custimzing");
        }

        // If settings file with customizing doesn't exist, 
        // we copy the default file with the default setting into the
        // global config path
        File.Copy(defPath, theGlobalSettingsFile);
      }

      if (true == File.Exists(theGlobalSettingsFile))
      {
        attributes = File.GetAttributes(theGlobalSettingsFile);
        if ((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
        {
          // reset read only flag
          File.SetAttributes(theGlobalSettingsFile, attributes & ~FileAttributes.ReadOnly);
        }
      }
    }
  }
}
