using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml;
using GALDELIO.Core.ToolLibrary.Deprecated;
using GALDELIO.Core.ToolLibrary.Xml;
using GALDELIO.Core.Utility.Xml;

namespace GALDELIO.Core.ToolLibrary
{
    /// <summary>
    /// Holds one shared tool model, catalog model and tool instance model for the whole program,
    /// reached through Instance, and moves data between them and their XML files; callers that
    /// change the objects returned by the model properties change that shared state.
    /// </summary>
    public class ToolXMLHandler
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        static ToolXMLHandler()
        {
            // The static constructor builds the single instance before Instance is first read, so
            // every caller gets the same three model objects.
            instance = new ToolXMLHandler();
        }

        private static readonly ToolXMLHandler instance;

        /// <summary>
        /// Read only by LoadOldData, where it decides whether the converted library is saved over
        /// the old file's name and folder.
        /// </summary>
        private bool overrideOldFiles;

        private ToolXmlModel myToolXmlModel;

        private ProductCatalogXmlModel myCatalogXmlModel;

        private ToolInstanceXmlModel myToolInstanceXmlModel;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private ToolXMLHandler()
        {
            this.myToolXmlModel = new ToolXmlModel();
            this.myCatalogXmlModel = new ProductCatalogXmlModel();
            this.myToolInstanceXmlModel = new ToolInstanceXmlModel();
        }

		public bool OverrideOldFiles
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return overrideOldFiles;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                overrideOldFiles = value;
            }
        }

        public static ToolXMLHandler Instance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return instance;
            }
        }

        public ProductCatalogXmlModel CatalogModel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.myCatalogXmlModel;
            }
        }

        public ToolXmlModel ToolModel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.myToolXmlModel;
            }
        }

        public ToolInstanceXmlModel ToolInstanceModel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.myToolInstanceXmlModel;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool LoadOldData(string theOldFormatFileName)
        {
            // The tool model is emptied before loading, so a failed load returns false with the
            // tool model left empty rather than holding the earlier library.
            this.clearToolData();
            ToolLoaderXML toolLoaderXML = new ToolLoaderXML();
            ToolLibraryData toolLibraryData = null;
            if (!toolLoaderXML.Load(theOldFormatFileName, out toolLibraryData))
            {
                return false;
            }

            foreach (Material material in toolLibraryData.GetAvailableMaterials())
            {
                Material material2 = new Material();
                material2.Custom = false;
                material2.Available = true;
                material2.GUID = material.GUID;
                material2.Name = material.Name;
                // A material counts as custom when the catalog has no material matching it under
                // MaterialIDComparer; with an empty catalog material list every converted material
                // becomes custom, so the result depends on the catalog being loaded beforehand.
                if (!this.myCatalogXmlModel.Materials.Contains(material2, new MaterialIDComparer()))
                {
                    material2.Custom = true;
                }
                this.myToolXmlModel.Materials.Add(material2);
            }

            foreach (GALDELIO.Core.ToolLibrary.Deprecated.Tool tool in toolLibraryData.Tools)
            {
                ToolClass toolClass = new ToolClass();
                toolClass.Copy(tool);
                this.myToolXmlModel.ToolClasses.Add(toolClass);
                foreach (GALDELIO.Core.ToolLibrary.Deprecated.ToolTask toolTask3 in tool.TasksList)
                {
                    // The deprecated task is linked to the new class's ID before it is copied, so
                    // the converted task points at the converted class. A deprecated task's GUID
                    // is the GUID of its material, which Copy looks up.
                    toolTask3.ToolClassId = toolClass.ClassID;
                    // A task with no material takes the GUID of the first converted material; for
                    // example, with materials A then B, such a task is linked to A. With no
                    // materials, the GUID is left as it was.
                    if (string.IsNullOrEmpty(toolTask3.MaterialGUID) && this.myToolXmlModel.Materials.Count > 0)
                    {
                        toolTask3.GUID = this.myToolXmlModel.Materials[0].GUID;
                    }
                    ToolTask toolTask2 = new ToolTask();
                    toolTask2.Copy(toolTask3, this.myToolXmlModel);
                    this.myToolXmlModel.ToolTasks.Add(toolTask2);
                }
                // An old tool with a zero diameter takes its default diameter from the last task
                // added, which is this tool's last task because its tasks were just appended in
                // order; tasks of 2 mm then 3 mm give a default of 3 mm.
                if (tool.Diameter_mm == 0d && tool.TasksList.Count > 0)
                {
                    toolClass.DefaultParameterSet.Diameter = this.myToolXmlModel.ToolTasks.Last().CurrentParameterSet.Diameter;
                }
            }

            // When set, the converted library is saved under the old file's folder and name,
            // replacing it; otherwise the model keeps whatever path it already had.
            if (this.OverrideOldFiles)
            {
                this.myToolXmlModel.DirectoryPath = Path.GetDirectoryName(theOldFormatFileName);
                this.myToolXmlModel.FileName = Path.GetFileName(theOldFormatFileName);
            }
            // The converted data is stamped with the current core version and saved at once, so a
            // successful return means the new-format file has been written.
            this.myToolXmlModel.ModelVersion = new Version(ApplicationCompatibility.CoreVersion);
            this.myToolXmlModel.Save();
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool LoadCatalogData()
        {
            // Only the folder is set here; the file name is whatever the catalog model already
            // holds, and the folder is the executable's.
            this.myCatalogXmlModel.DirectoryPath = Path.GetDirectoryName(Application.ExecutablePath);
            this.myCatalogXmlModel.Load();
            // Validators are cleared even when the catalog then fails to load, which leaves none
            // registered.
            ToolValidatorController.Instance.Clear();
            if (this.myCatalogXmlModel.IsLoaded)
            {
                foreach (LaserValidator laserValidator in this.myCatalogXmlModel.LaserValidators)
                {
                    ToolValidatorController.Instance.RegisterToolValidator(laserValidator);
                }
                foreach (PritalioValidator pritalioValidator in this.myCatalogXmlModel.PritalioValidators)
                {
                    ToolValidatorController.Instance.RegisterToolValidator(pritalioValidator);
                }
            }
            return this.myCatalogXmlModel.IsLoaded;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool LoadToolData(string theToolFilePath)
        {
            this.clearToolData();
            return this.LoadXmlModel(this.myToolXmlModel, theToolFilePath);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void clearToolData()
        {
            this.myToolXmlModel.Materials.Clear();
            this.myToolXmlModel.ToolClasses.Clear();
            this.myToolXmlModel.ToolTasks.Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool LoadToolInstanceData(string theToolInstanceFilePath)
        {
            // Like the tool data, the instances are read into an empty list, so loading a file
            // again does not add its instances twice.
            this.myToolInstanceXmlModel.ToolInstances.Clear();
            return this.LoadXmlModel(this.myToolInstanceXmlModel, theToolInstanceFilePath);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool LoadXmlModel(XmlSerializableModel theModel, string theFilePath)
        {
            // An empty or null path returns false without changing the model's path; since
            // LoadToolData clears first, LoadToolData(null) leaves an empty tool model.
            if (string.IsNullOrEmpty(theFilePath))
            {
                return false;
            }
            theModel.DirectoryPath = Path.GetDirectoryName(theFilePath);
            theModel.FileName = Path.GetFileName(theFilePath);
            theModel.Load();
            return theModel.IsLoaded;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Save()
        {
            // When the catalog is newer, the tool model is raised to the catalog's version before
            // saving; an older or equal catalog leaves the tool version alone.
            if (this.myCatalogXmlModel.ModelVersion > this.myToolXmlModel.ModelVersion)
            {
                // Only for a catalog above 0.2.20 and a tool model below 0.2.21 are the names of
                // two fixed tool classes copied from the catalog, and only where both models
                // contain that class; for example, catalog 0.2.22 with tool 0.2.19 copies the
                // names and stamps 0.2.22, while tool 0.2.21 gets only the new version.
                if (this.myCatalogXmlModel.ModelVersion > new Version(0, 2, 20) && this.myToolXmlModel.ModelVersion < new Version(0, 2, 21))
                {
                    if (this.myToolXmlModel.FindToolByClassId("50a28d6f-5f52-440b-ad2a-d93b6c41b820") != null
                        && this.myCatalogXmlModel.FindToolByClassId("50a28d6f-5f52-440b-ad2a-d93b6c41b820") != null)
                    {
                        this.myToolXmlModel.FindToolByClassId("50a28d6f-5f52-440b-ad2a-d93b6c41b820").Name = this.myCatalogXmlModel.FindToolByClassId("50a28d6f-5f52-440b-ad2a-d93b6c41b820").Name;
                    }
                    if (this.myToolXmlModel.FindToolByClassId("50a2914c-5f52-440b-ad2a-d93b6c41b820") != null
                        && this.myCatalogXmlModel.FindToolByClassId("50a2914c-5f52-440b-ad2a-d93b6c41b820") != null)
                    {
                        this.myToolXmlModel.FindToolByClassId("50a2914c-5f52-440b-ad2a-d93b6c41b820").Name = this.myCatalogXmlModel.FindToolByClassId("50a2914c-5f52-440b-ad2a-d93b6c41b820").Name;
                    }
                }
                this.myToolXmlModel.ModelVersion = this.myCatalogXmlModel.ModelVersion;
            }
            // Both models are written before either error is checked, so a failure in the tool
            // model does not stop the instance model being saved; the result is true only when
            // both ErrorMsg values are empty.
            this.myToolXmlModel.Save();
            this.myToolInstanceXmlModel.Save();
            if (!string.IsNullOrEmpty(this.myToolXmlModel.ErrorMsg))
            {
                return false;
            }
            return string.IsNullOrEmpty(this.myToolInstanceXmlModel.ErrorMsg);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SaveAs(string thePath)
        {
            // Only the folder of thePath is used and both models move into it; the file name part
            // is ignored, so each model keeps its existing file name.
            string directoryPath = Path.GetDirectoryName(thePath);
            this.myToolXmlModel.DirectoryPath = directoryPath;
            this.myToolInstanceXmlModel.DirectoryPath = directoryPath;
            return this.Save();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Version ToolLibraryVersion(string theFilePath)
        {
            // Returned unchanged as 0.0.0 for an empty path or any failure, such as an unreadable
            // file, invalid XML, no ModelVersion attribute or text that Version cannot parse.
            Version version = new Version(0, 0, 0);
            try
            {
                if (!string.IsNullOrEmpty(theFilePath))
                {
                    XmlDocument xmlDocument = new XmlDocument();
                    // With no resolver, external resources referenced by the document are not
                    // fetched while loading.
                    xmlDocument.XmlResolver = null;
                    xmlDocument.Load(theFilePath);
                    // Takes the first ModelVersion attribute anywhere in the document; if none
                    // exists, SelectSingleNode gives null and the resulting exception falls into
                    // the catch, so "0.2.21" yields 0.2.21 and a missing attribute yields 0.0.0.
                    string versionText = xmlDocument.SelectSingleNode("//@ModelVersion").Value;
                    version = new Version(versionText);
                }
            }
            catch (Exception)
            {
            }
            return version;
        }
    }
}
