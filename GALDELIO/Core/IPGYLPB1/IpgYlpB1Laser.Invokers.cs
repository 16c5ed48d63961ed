using System;
using System.Globalization;
using System.Windows.Forms;
using GALDELIO.Core.Client;
using GALDELIO.Core.Client.ClientDevice;
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.Client.UI;
using GALDELIO.Core.SerialComm;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility;
using Infrastructure;
namespace GALDELIO.Core.IPGYLPB1;

/// <summary>
/// The small helpers the other pieces call by name: the client's last-method log, settings and
/// views, the device's connection state, the splash, the serial client's port and the RS232
/// switches that go through the laser's own methods.
/// </summary>
public partial class IpgYlpB1Laser
{
    internal const string FORM_CAPTION = nameof(IpgYlpB1Laser);

    internal static void SetControllerClient(ControlClientController controller, IClient client) => controller.Client = client;

    internal static void SetFormViewClient(FormClientViewController controller, IClient client) => controller.Client = client;

    internal static LastMethod GetUtilityLastMethod(object control) => ((ClientControl)control).UtilityLastMethod;

    internal static Result BeginLastMethod(LastMethod lastMethod, string methodName) => lastMethod.Begin(methodName);

    internal static Result EndLastMethod(LastMethod lastMethod, Result result) => lastMethod.End(result);

    internal static object FormatErrorMessage(object format, object source, object stackTrace, object message) => string.Format((string)format, source, stackTrace, message);

    internal static string GetExceptionSource(Exception ex) => ex.Source;

    internal static string GetExceptionStackTrace(Exception ex) => ex.StackTrace;

    internal static string GetExceptionMessage(Exception ex) => ex.Message;

    internal static DialogResult ShowMessage(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) => MessageBox.Show(text, caption, buttons, icon);

    internal static DialogResult ShowErrorMessage(string caption, string text) => MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);

    internal static object GetInvariantNumberFormat() => CultureInfo.InvariantCulture.NumberFormat;

    internal static int GetTickCount() => Environment.TickCount;

    internal static object GetConfigFile(ClientInitParameter initParameter) => initParameter.ConfigFile;

    internal static object GetClientSettings(object control) => ((ClientControl)control).ClientSettings;

    internal static Result SetClientSetting(object settings, string name, int value) => ((ClientSettings)settings).Set(name, value);

    internal static Result SetDeviceConnectionState(object device, DeviceState state) => ((ClientDeviceControl)device).SetConnectionState(state);

    internal static void SetReady2(object device, bool ready) => ((IpgYlpB1Laser)device).SetReady(ready);

    internal static Result SetFaultRateForDevice(object device, double rate_Hz) => ((ClientDeviceControl)device).SetFaultMonitoringUpdateRate(rate_Hz);

    internal static void AddClientView(object control, DialogID dialogID, IClientView view) => ((ClientControl)control).AddView(dialogID, view);

    internal static void AddThreadDelegate(GALDELIOThread thread, GALDELIOThread.ThreadDelegateObjParam threadDelegate) => thread.OnThreadDelegateObjParam += threadDelegate;

    internal static InfoType GetInfoType(InfoEventArgs e) => e.InfoType;

    internal static object GetInfoCodeDescription(InfoEventArgs e) => e.InfoCodeDescription;

    internal static void SetInfoEventDescription(InfoEventArgs e, string description) => e.InfoCodeDescription = description;

    internal static void SetInfoEventType(InfoEventArgs e, InfoType infoType) => e.InfoType = infoType;

    internal static CProSplash GetSplashInstance() => CProSplash.Instance;

    internal static void BeginSplash(CProSplash splash, int splashId, string title, string info) => splash.Begin(title, info);

    internal static void SetSplashInfoTextAsync(CProSplash splash, int splashId, string info) => splash.SetInfoTextAsync(info);

    internal static bool IsSplashVisible(CProSplash splash, int splashId) => splash.Visible;

    internal static void EndSplash(CProSplash splash, int splashId) => splash.End();

    internal static bool IsSerialPortOpen(GALDELIOSerialComm serialComm) => serialComm.IsPortOpen;

    internal static Result OpenSerialPort(GALDELIOSerialComm serialComm) => serialComm.OpenPort();

    internal static Result ClosePort2(GALDELIOSerialComm serialComm) => serialComm.ClosePort();

    internal static Result InvokeEnableLaser(object device, bool enable, VerifyState verifyState) => ((IpgYlpB1Laser)device).EnableLaser(enable, verifyState);

    internal static Result InvokeEnableRS232InternalTrigger(object device, bool isEnabled) => ((IpgYlpB1Laser)device).EnableRS232InternalTrigger(isEnabled);

    internal static Result InvokeEnableRS232MasterOscillator(object device, bool isEnabled) => ((IpgYlpB1Laser)device).EnableRS232OpticalMasterOscillator(isEnabled);

    internal static Result InvokeEnableRS232Booster(object device, bool isEnabled) => ((IpgYlpB1Laser)device).EnableRS232OpticalBooster(isEnabled);

    internal static int InvokeSetOperatingMode(object device, Client.IContracts.LaserModeType modeType, Client.IContracts.LaserOperatingMode mode, int modeID, VerifyState verifyState) => ((IpgYlpB1Laser)device).SetOperatingMode(modeType, mode, modeID, verifyState);

    // The beam hands the folder of its parameter files (its power map keeps its files there too);
    // the client's own settings go into a file of the laser's role in that folder.
    private Result InitClient2(IpgYlpB1Laser device, ClientInitParameter initParameter)
    {
        string strConfigFile = string.Format("{0}\\{1}.ini", initParameter.ConfigFile, device.RoleName);
        return base.InitClient(new ClientInitParameter(initParameter.ModuleID, initParameter.InstanceIndex, initParameter.PersistenceType,
            initParameter.SystemConfigurationType, initParameter.UserLevel, strConfigFile, initParameter.ValueList));
    }

    private Result ShowControllerDialog(IpgYlpB1Laser device, DialogID dialogID, DialogState state) => base.ShowDialog(dialogID, state);

    private Result SetFaultMonitoringRate(IpgYlpB1Laser device, double rate_Hz) => base.SetFaultMonitoringUpdateRate(rate_Hz);

    private Result ShutdownClient(IpgYlpB1Laser device) => base.ExitClient();
}
