using System;
using System.IO;
using Infrastructure;
using Laser;
using Xunit;

namespace GALDELIO.Tests.Infrastructure
{
    /// <summary>
    /// The plug-in manager as the laser manager starts it: the plug-in list is read from its
    /// Plugins.xml and each entry is created from its assembly and type name and kept under its
    /// role and index.
    /// </summary>
    public class PluginManagerTests
    {
        // The lists keep one document per component type, so the test reads its own.
        private interface ITestComponent { }

        [Fact]
        public void TheListedPluginIsLoadedUnderItsRoleAndAnEntryWhoseTypeIsMissingIsReportedByName()
        {
            string strAssembly = typeof(GALDELIOPluginManager).Assembly.Location;
            string strFile = Path.Combine(Path.GetTempPath(), "Plugins_" + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(strFile,
                "<GALDELIOPluginManager><GALDELIOPlugins><PluginDescription>" +
                "<FileName>" + strAssembly + "</FileName><TypeName>GALDELIOPowerSensorExternal</TypeName><Role>Sensor</Role>" +
                "<InstanceIndex>1</InstanceIndex><Number>2</Number>" +
                "</PluginDescription><PluginDescription>" +
                "<FileName>" + strAssembly + "</FileName><TypeName>NoSuchBeam</TypeName><Role>Beam</Role>" +
                "<InstanceIndex>0</InstanceIndex><Number>3</Number>" +
                "</PluginDescription></GALDELIOPlugins></GALDELIOPluginManager>");
            try
            {
                PluginManagerInitXmlBase<ITestComponent>.XmlFile = strFile;
                PluginManagerInitXmlBase<ITestComponent>.Parent = "GALDELIOPluginManager";
                PluginDescriptions aList = (PluginDescriptions)new GALDELIOPluginManagerInitXml<ITestComponent>("GALDELIOPlugins", 0).Read();
                Assert.Equal(2, aList.Count);
                Assert.Equal("NoSuchBeam", aList[1].TypeName);
                Assert.Equal(3, aList[1].Number);

                using (GALDELIOPluginManager aManager = new GALDELIOPluginManager())
                {
                    Exception e = Assert.ThrowsAny<Exception>(() => aManager.Init(aList));
                    Assert.Contains("NoSuchBeam", e.Message);
                    Assert.Equal(1u, aManager.Count);
                    IPowerSensorIO aSensor = aManager.GetInterface<IPowerSensorIO>("Sensor_1");
                    Assert.Equal("GALDELIOPowerSensorExternal", aSensor.GetType().Name);
                    Assert.Equal(2, aSensor.Number);
                }
            }
            finally
            {
                File.Delete(strFile);
            }
        }
    }
}
