using System;
using System.IO;
using System.Linq;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.ToolLibrary.Enumerations;
using Xunit;

namespace GALDELIO.Tests.ToolLibrary
{
    /// <summary>
    /// The Pritalio tool library as the program starts it: the product catalog beside the
    /// executable, the user's copy of the default library and tool instances, then browsing,
    /// adding, editing, installing and saving through the library's own controllers and drivers.
    /// </summary>
    public class ToolLibraryTests
    {
        private const string FR4 = "75b36904-08a1-40d0-b8e6-c7f96059b6ef";
        private const string Drill = "StandardTool_SpiralDrill_38mm_1mm_DisplayName";
        private const string EndMill = "StandardTool_EndMill_36mm_1mm_DisplayName";
        private const string Router = "StandardTool_ContourRouter_38mm_2mm_DisplayName";

        internal static GALDELIOToolLibrary Start(string theDirectory)
        {
            if (!File.Exists(Path.Combine(theDirectory, "ToolLibrary.dsrc")))
            {
                Directory.CreateDirectory(theDirectory);
                foreach (string aName in new[] { "ToolLibrary.dsrc", "ToolInstances.xml" })
                    File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, aName), Path.Combine(theDirectory, aName));
            }
            GALDELIOToolLibrary aLibrary = new GALDELIOToolLibrary();
            Assert.True(aLibrary.Init(SystemConfigurationType.Pritalio, PersistenceType.Xml));
            aLibrary.LoadToolLibrary(Path.Combine(theDirectory, "ToolLibrary.dsrc"));
            aLibrary.LoadToolInstances(Path.Combine(theDirectory, "ToolInstances.xml"));
            ControllerFormPritalio.MachineType = PritalioMachineType.PritalioMachineType_S103;
            return aLibrary;
        }

        internal static string NewDirectory()
        {
            return Path.Combine(Path.GetTempPath(), "toollib-" + Guid.NewGuid().ToString("N"));
        }

        [Fact]
        public void TheFilterShowsTheMachinesToolsOfTheChosenTypesAndMaterials()
        {
            ToolDataHandler aData = Start(NewDirectory()).ToolDataHandler;
            ControllerPritalioFilter aFilter = new ControllerPritalioFilter(aData);
            aFilter.InitMaterials();

            Assert.Equal("Universal cutter 0.2 mm", aFilter.FilteredTools().First().Name);
            Assert.Equal(new[] { "Contour router 2.0 mm", "Dispense needle 0.4 mm", "End mill 1.0 mm", "Spiral drill 1.0 mm", "Universal cutter 0.2 mm" },
                aFilter.FilteredTools().Select(aTool => aTool.Name).OrderBy(aName => aName));
            Assert.Equal(new[] { "FR4" }, aFilter.Materials.Select(aMaterial => aMaterial.Name));
            ToolClass aDrill = aFilter.FilteredTools().First(aTool => aTool.ClassID == Drill);
            Assert.Single(aFilter.FilteredTasks(aDrill));

            aFilter.Types.RemoveAll(aType => aType != ToolType.ToolTypeDrill);
            Assert.Equal(new[] { Drill }, aFilter.FilteredTools().Select(aTool => aTool.ClassID));
            aFilter.Materials.Clear();
            Assert.Empty(aFilter.FilteredTasks(aDrill));
        }

        [Fact]
        public void AddedToolsAndMaterialsAndInstalledToolsAreSavedAndLoadedBack()
        {
            string aDirectory = NewDirectory();
            GALDELIOToolLibrary aLibrary = Start(aDirectory);
            ToolDataHandler aData = aLibrary.ToolDataHandler;
            ControllerAddTool aAddTool = new ControllerAddTool(new ControllerPritalioFilter(aData), aData);
            ToolClass aDrill = aData.FindToolClass(Drill);

            Material aCopper = aData.AddNewMaterial("Copper");
            ToolClass aCustom = aAddTool.AddCustomTool(aDrill, "My drill", 1.2, "custom");
            Assert.Equal(Result.Ok, aData.CreateToolInstance(StandardTools.SpiralDrill_38mm_1mm, PritalioToolSets.GALDELIO_ToolSet));
            Assert.True(aData.Save());

            ToolDataHandler aLoaded = Start(aDirectory).ToolDataHandler;
            Assert.Contains(aLoaded.GetAvailableMaterials(), aMaterial => aMaterial.GUID == aCopper.GUID && aMaterial.Name == "Copper");
            ToolClass aLoadedCustom = aLoaded.FindToolClass(aCustom.ClassID);
            Assert.Equal("My drill", aLoadedCustom.Name);
            Assert.True(aLoadedCustom.Custom);
            Assert.Equal(1.2, aLoadedCustom.DefaultParameterSet.Diameter);
            Assert.Equal(aData.GetAvailableToolClasses().Select(aTool => aTool.ClassID).OrderBy(aId => aId),
                aLoaded.GetAvailableToolClasses().Select(aTool => aTool.ClassID).OrderBy(aId => aId));
            Assert.Equal(2, aLoaded.FindToolInstancesByClassId(Drill).Count);
        }

        [Fact]
        public void ToolsAreDeletedBesideAnInstanceOfAToolTheLibraryNoLongerHas()
        {
            string aDirectory = NewDirectory();
            ToolDataHandler aData = Start(aDirectory).ToolDataHandler;
            Assert.Equal(Result.Ok, aData.CreateToolInstance(StandardTools.SpiralDrill_38mm_1mm, PritalioToolSets.GALDELIO_ToolSet));
            Assert.True(aData.Save());
            string aInstances = Path.Combine(aDirectory, "ToolInstances.xml");
            File.WriteAllText(aInstances, File.ReadAllText(aInstances).Replace(Drill, "Unknown tool"));

            // (the load's consistency check clears the instances' tool class and warns)
            using (System.Windows.Forms.Timer aCloser = new System.Windows.Forms.Timer { Interval = 100 })
            {
                aCloser.Tick += delegate
                {
                    foreach (System.Windows.Forms.Form aBox in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().Where(aForm => aForm.Visible).ToList())
                        aBox.Close();
                };
                aCloser.Start();
                aData = Start(aDirectory).ToolDataHandler;
            }
            aData.StartEditToolLibrary();
            Assert.True(aData.RemoveTool(aData.FindToolClass(Drill)));
            Assert.True(aData.DisableTool(aData.FindToolClass(EndMill)));
            aData.ClearDisabledData();
            aData.CommitEditToolLibrary();

            Assert.Null(aData.FindToolClass(Drill));
            Assert.Null(aData.FindToolClass(EndMill));
        }

        [Fact]
        public void VersionsOfTwoAndFourPartsAreWrittenWholeAndReadBack()
        {
            MaterialXmlDriver aDriver = new MaterialXmlDriver();
            Assert.Equal("0.3", aDriver.ValueToString(new Version(0, 3)));
            Assert.Equal(new Version(0, 2, 21, 4), aDriver.ParseVersionValue(aDriver.ValueToString(new Version(0, 2, 21, 4))));
        }

        [Fact]
        public void PastedTaskParametersKeepTheTargetsDiameter()
        {
            ToolDataHandler aData = Start(NewDirectory()).ToolDataHandler;
            ControllerFormPritalio aController = new ControllerFormPritalio(aData);
            ToolTask aSource = aData.FindTasks(aData.FindToolClass(EndMill)).First();
            aSource.RotationSpeed = 12345;
            Func<ToolTask> aRouterTask = () => aData.FindTasks(aData.FindToolClass(Router))
                .Single(aTask => aTask.Material.GUID == aSource.Material.GUID && aTask.SpindleType == aSource.SpindleType);

            Assert.True(aController.CopyTask(aSource));
            Assert.True(aController.PasteTask(aRouterTask()));

            ToolTask aTarget = aRouterTask();
            Assert.Equal(12345, aTarget.RotationSpeed);
            Assert.Equal(2.0, aTarget.CurrentParameterSet.Diameter);
        }
    }
}
