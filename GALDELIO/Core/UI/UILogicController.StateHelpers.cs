/*
 * Thin static wrappers over calls into the .NET library (file, temp path, registry, clock,
 * threads, WinForms controls) and into the program's own controllers, operations and documents.
 * Each wrapper forwards its arguments unchanged and returns the callee's result, adding no checks
 * of its own. Exceptions therefore reach the caller exactly as the wrapped call throws them. The
 * private enum and the save, demo, clock and registry wrappers sit side by side for the demo-mode
 * handling in the rest of the class.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

using GALDELIO.Core.Utility;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI.Common;

using GALDELIO.Core.OCC.Common;

using GALDELIO.Core.UI.View3D;

using Cursor = System.Windows.Forms.Cursor;
using System.IO;
using System.Threading;

using GALDELIO.Core.ToolLibrary;
using Microsoft.Win32;

namespace GALDELIO.Core.UI
{
   public abstract partial class UILogicController
   {
      /// <summary>
      /// Tracks which phase of demo mode the controller is in; Uninitialized shares its underlying
      /// value with NoDemo, so comparing against either one also matches the other.
      /// </summary>
      private enum demoModeState
      {
         NoDemo,
         DemoRunning,
         DemoExpired,
         DemoClosing,
         // Before the demo mode is initialised the program is in no demo: the first switch into it
         // reads the registry timers.
         Uninitialized = NoDemo
      }

   /// <summary>
   /// Hands out the class's static MessageController so static callers can reach it without an
   /// instance.
   /// </summary>
   internal static IMessageController GetMessageController()
   {
      return MessageController;
   }
   internal static void AddMessage(IMessageController e, MSG_TYPE g, string m)
   {
      e.AddMessage(g, m);
   }
   /// <summary>
   /// With m false, an existing target file makes File.Copy throw an IOException; with m true it is
   /// overwritten.
   /// </summary>
   internal static void CopyFile(string e, string g, bool m)
   {
      File.Copy(e, g, m);
   }
   internal static void UpdateToolInstances(OperationTools e, string g)
   {
      e.UpdateToolInstances(g);
   }
   internal static Assembly GetEntryAssembly()
   {
      return Assembly.GetEntryAssembly();
   }
   internal static string GetAssemblyLocation(Assembly e)
   {
      return e.Location;
   }
   internal static DirectoryInfo GetDirectory(FileInfo e)
   {
      return e.Directory;
   }
   internal static void AddCustomData(IDocument e, int g, string m)
   {
      e.AddCustomData(g, m);
   }
   internal static void OverrideOldFile(OperationTools e, bool isOverrideOldFiles)
   {
      e.OverrideOldFile(isOverrideOldFiles);
   }
   internal static string GetCustomData(IDocument e, int g)
   {
      return e.GetCustomData(g);
   }
   /// <summary>
   /// Path.GetTempFileName creates a zero-byte file on disk and returns its path, so the file
   /// exists until deleted, for instance through DeleteFile.
   /// </summary>
   internal static string GetTempFileName()
   {
      return Path.GetTempFileName();
   }
   internal static void DeleteFile(string e)
   {
      File.Delete(e);
   }
   internal static void AddTemporaryPath(OperationExit e, string g)
   {
      e.AddTemporaryPath(g);
   }
   internal static void UpdateToolLibrary(OperationTools e, string g, bool theSync)
   {
      e.UpdateToolLibrary(g, theSync);
   }
   /// <summary>
   /// Writes a static flag on OperationDocument, so the setting applies program-wide.
   /// </summary>
   internal static void SetSaveForbidden(bool value)
   {
      OperationDocument.SaveForbidden = value;
   }
   internal static void SetDemoVersion(bool value)
   {
      OperationAbout.IsDemoVersion = value;
   }
   /// <summary>
   /// Uses UTC so comparisons of stored times are not shifted by local time-zone or daylight-saving
   /// changes.
   /// </summary>
   internal static DateTime GetUtcNow()
   {
      return System.DateTime.UtcNow;
   }
   /// <summary>
   /// Registry.GetValue returns m when the key exists but the value name does not, and null when
   /// the key itself is absent.
   /// </summary>
   internal static object GetRegistryValue(string e, string g, object m)
   {
      return Registry.GetValue(e, g, m);
   }
   /// <summary>
   /// Registry.SetValue creates the key when it does not yet exist.
   /// </summary>
   internal static void SetRegistryValue(string e, string g, object m, RegistryValueKind o)
   {
      Registry.SetValue(e, g, m, o);
   }
   /// <summary>
   /// Gives static code access to the instance method getDefaultUserLevel.
   /// </summary>
   internal static object GetDefaultUserLevelOf(UILogicController e)
   {
      return e.getDefaultUserLevel();
   }
   internal static bool IsOperationValid(AccessController e, int g)
   {
      return e.IsOperationValid(g);
   }
   internal static bool IsCommandAvailable(CommandAvailabilityController e, int theOperationID)
   {
      return e.IsAvailable(theOperationID);
   }
   internal static bool IsViewValid(AccessController e, ViewType g)
   {
      return e.IsViewValid(g);
   }
   internal static void SetAvailabilityOfView(FormMainFrame e, bool theIsEnabled, ViewType theViewType)
   {
      e.UpdateOperationsInView(theIsEnabled, theViewType);
   }
   internal static bool IsMenuItemChecked(ToolStripMenuItem e)
   {
      return e.Checked;
   }
   internal static object GetVPort(ViewController e)
   {
      return e.VPort;
   }
   internal static bool IsControlVisible(Control e)
   {
      return e.Visible;
   }
   internal static bool IsPolygonSelectionSupported(ViewController e)
   {
      return e.IsSupportPolygonSelection();
   }
   internal static void ActivatePolygonSelection(ViewController e, bool g)
   {
      e.ActivatePolygonSelection(g);
   }
   internal static DisplayController GetDisplayController()
   {
      return DisplayController;
   }
   internal static bool IsPolygonSelectionActive(ViewController e)
   {
      return e.IsPolygonSelectionActive();
   }
   internal static void SetItemEnabled(ToolStripItem e, bool g)
   {
      e.Enabled = g;
   }
   internal static void UpdateInfoLine(OperationAbout e, string g, string m)
   {
      e.UpdateInfoLine(g, m);
   }
   /// <summary>
   /// Thread.Start throws ThreadStateException if the thread was already started.
   /// </summary>
   internal static void StartThread(Thread e)
   {
      e.Start();
   }
   /// <summary>
   /// Blocks the calling thread for e milliseconds.
   /// </summary>
   internal static void SleepFor(int e)
   {
      Thread.Sleep(e);
   }
   }
}
