// Stand-in for the obfuscator's runtime classes, which the obfuscator put into each original
// assembly and which are not in the tree: the string decryptors eddZd7xLc(int) and sXBdAsZ(int),
// the guard elnGWykU8(int), the byte transform eBljScN2i(byte[]) and the runtime start hooks,
// under the host names the code calls them by.
// It decodes nothing: a string lookup returns the number it is given, as text; the guard returns
// false; the byte transform hands the bytes back unchanged; the start hooks do nothing.
using System.Globalization;

namespace eFA9rssiBlScN2ilnW
{
    public class eYIf5BMTNt9E1sp7pC
    {
        public static string eddZd7xLc(int theOffset)
        {
            return theOffset.ToString(CultureInfo.InvariantCulture);
        }

        public static bool elnGWykU8(int theOffset)
        {
            return false;
        }

        public static byte[] eBljScN2i(byte[] theData)
        {
            return theData;
        }

        public static string eddZd7xLc(long theOffset)
        {
            return theOffset.ToString(CultureInfo.InvariantCulture);
        }
    }
}

namespace ejJ8JWVmEnpGd95ZAx
{
    public class eYIf5BMTNt9E1sp7pC : eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC { }

    public static class ecgRduZgpGRgX8i3QU
    {
        public static void Rv6c7DMzbImgF() { }

        public static void PmQqy47zsL1NG() { }
    }
}

// Host through which 029 ImportPreviewController.ImportFile.cs reads its hidden strings (by number).
public class ObjectInfo : eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC
{
    public static string Getkey(int theOffset) => eddZd7xLc(theOffset);
}

// Global also holds the build's switches that 029 UILogicController.DisplayObjects.cs reads; as guards they answer false.
public class Global : eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC
{
    public static readonly bool CPRO4_2DBASE_BUG_0001416 = false;
    public static readonly bool CPRO4_2DBASE_BUG_0001420 = false;
    public static readonly bool CPRO4_2DBASE_BUG_0001424 = false;
    public static readonly bool CPRO4_2DBASE_BUG_0001428 = false;
}

// Host through which 029 ControlExportConfigPanel.SourceLists.cs reads a hidden string (by number). It stands in
// that file's namespace: a global UIHelper would hide 035's GALDELIO.Pritalio.Machines.UI.UIHelper.
namespace GALDELIO.CPro2DBase.UI
{
    public class UIHelper : eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC
    {
        public static string GetString(int theOffset) => eddZd7xLc(theOffset);
    }
}

// Host through which 035 Settings.DeviceSettings.cs reads its hidden status strings (by number).
namespace GALDELIO.Pritalio.Machines.SettingsManagement
{
    public class Strings : eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC
    {
        public static string Get(int theOffset) => eddZd7xLc(theOffset);
    }
}

// Host through which 034 MachineLogicController.SpindleAndCamera.cs reads its hidden strings (by number).
namespace GALDELIO.Pritalio.UI
{
    public class StringResources : eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC
    {
        public static string Get(int theOffset) => eddZd7xLc(theOffset);
    }
}

namespace ResourceStrings
{
    public class Messages : eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC
    {
        // The look-up by which 019's IPG laser reads its digital interface texts.
        public static string GetString(int theOffset) => eddZd7xLc(theOffset);
    }

    public class StringLookup : eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC { }

    // Host through which 025 UILogicController.MainFrameSetup.cs reads its hidden strings (by number, with a context).
    public class ResourceManager : eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC
    {
        public static string GetResource(int theOffset, object theContext) => eddZd7xLc(theOffset);
    }
}

namespace LocalizationHelper
{
    public class ResourceCatalog : eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC { }
}

namespace AppConfig
{
    public class FeatureFlags : eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC
    {
        public static string GetString(int theOffset) => eddZd7xLc(theOffset);
    }
}

namespace RuntimeGuard
{
    public static class StartupInitializer
    {
        public static void Yah2IrszSANyy() { }
    }
}

namespace Localization
{
    public class StringTable : eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC
    {
        public static string GetString(int theOffset) => eddZd7xLc(theOffset);
    }
}

namespace GALDELIO.Core.UI
{
    public partial class StringTable : eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC
    {
        public static string Get(int theOffset) => eddZd7xLc(theOffset);
    }
}

namespace GALDELIO.Core.Client
{
    public class LockeyHolder : eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC { }
}

namespace GALDELIO.StringFreezer.Resources
{
    public class eYIf5BMTNt9E1sp7pC : eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC { }
}

namespace RXU.tg.sbsbtg.bsfGshQkCGW
{
    public static class bstrBtAZ
    {
        public static string sXBdAsZ(int theOffset)
        {
            return theOffset.ToString(CultureInfo.InvariantCulture);
        }
    }
}

// Host through which 034 FormToolMagazin (DrillMonitorView.Component.cs) reads its hidden strings (by number).
public class TranslationCatalog : eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC
{
    public static string Get(int theOffset) => eddZd7xLc(theOffset);
}

namespace GALDELIO.Core.Client.ClientDevicePLC
{
    // The hidden-string look-up of 013's PLC test controller: the number as text.
    public partial class FormClientDevicePLCTestController
    {
        private static string GetClientTextResourceString(int theOffset) => eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(theOffset);
    }
}
