using System;
using System.IO;
using Infrastructure;
using Xunit;

namespace GALDELIO.Tests.Infrastructure
{
    /// <summary>
    /// The plug-in manager as the laser manager starts it: the plug-in list is read from its
    /// Plugins.xml and each entry is created from its assembly and type name.
    /// </summary>
    public class PluginManagerTests
    {
        // The lists keep one document per component type, so the test reads its own.
        private interface ITestComponent { }

        [Fact]
        public void AListEntryWhoseTypeIsMissingIsReportedByName()
        {
            string strAssembly = typeof(GALDELIOPluginManager).Assembly.Location;
            string strFile = Path.Combine(Path.GetTempPath(), "Plugins_" + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(strFile,
                "<GALDELIOPluginManager><GALDELIOPlugins><PluginDescription>" +
                "<FileName>" + strAssembly + "</FileName><TypeName>NoSuchBeam</TypeName><Role>Beam</Role>" +
                "<InstanceIndex>0</InstanceIndex><Number>3</Number>" +
                "</PluginDescription></GALDELIOPlugins></GALDELIOPluginManager>");
            try
            {
                PluginManagerInitXmlBase<ITestComponent>.XmlFile = strFile;
                PluginManagerInitXmlBase<ITestComponent>.Parent = "GALDELIOPluginManager";
                PluginDescriptions aList = (PluginDescriptions)new GALDELIOPluginManagerInitXml<ITestComponent>("GALDELIOPlugins", 0).Read();
                Assert.Single(aList);
                Assert.Equal("NoSuchBeam", aList[0].TypeName);
                Assert.Equal(3, aList[0].Number);

                using (GALDELIOPluginManager aManager = new GALDELIOPluginManager())
                {
                    Exception e = Assert.ThrowsAny<Exception>(() => aManager.Init(aList));
                    Assert.Contains("NoSuchBeam", e.Message);
                    Assert.Equal(0u, aManager.Count);
                }
            }
            finally
            {
                File.Delete(strFile);
            }
        }
    }
}
