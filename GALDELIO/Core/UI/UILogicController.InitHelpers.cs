/*
 * Static one-call forwarders for the controller's startup code, each wrapping a single method
 * call, property read or write, event subscription or library call behind an internal static
 * method. Some take the controller instance as a parameter and call its instance methods, while
 * the parameterless Current* helpers read the class's static members at the moment of the call.
 * Many helpers return object rather than a typed value, so callers must cast the result. None
 * check their arguments for null, and none enforce any order of calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;

using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Forms;

namespace GALDELIO.Core.UI
{
	public abstract partial class UILogicController{

#region helpers

		internal static void MergerSetApplicationType(SettingsMerger theMerger, ApplicationType theApplicationType) { theMerger.SetApplicationType(theApplicationType); }

		/// <summary>
		/// The configuration path is returned typed as object, so the caller casts it before using
		/// it as a path.
		/// </summary>
		internal static object GlobalConfigPath() { return SettingsConfiguration.GetGlobalConfigPath(); }

		/// <summary>
		/// Path.GetFileName keeps only the text after the last directory separator, so
		/// "dir\sub\app.cfg" gives "app.cfg". A path ending in a separator gives no file name.
		/// </summary>
		internal static string FileNameOf(string thePath) { return Path.GetFileName(thePath); }

		internal static object UserConfigPath() { return SettingsConfiguration.GetUserConfigPath(); }

		/// <summary>
		/// Resolves a runtime type handle to its Type object. A default, uninitialised handle
		/// yields null instead of throwing.
		/// </summary>
		internal static System.Type TypeFromHandle(RuntimeTypeHandle theHandle) { return System.Type.GetTypeFromHandle(theHandle); }

		/// <summary>
		/// Enum.GetName returns null when the value matches no named constant of the enum. It
		/// throws ArgumentException when the type is not an enum.
		/// </summary>
		internal static string EnumName(System.Type theEnumType, object theValue) { return Enum.GetName(theEnumType, theValue); }

		internal static void MergerStartMerge(SettingsMerger theMerger, string theFirstPath, string theSecondPath, string theThirdPath, bool theFlag) { theMerger.StartMerge(theFirstPath, theSecondPath, theThirdPath, theFlag); }

		/// <summary>
		/// string.Concat treats a null argument as empty, so ConcatStrings(null, "x") gives "x"
		/// instead of throwing.
		/// </summary>
		internal static string ConcatStrings(string theFirst, string theSecond) { return string.Concat(theFirst, theSecond); }

		internal static void MergerPerformAdditionalMerging(SettingsMerger theMerger, string thePath) { theMerger.PerformAdditionalMerging(thePath); }

		internal static void PreferencesSynchronizeToPersistentValues(PreferencesController thePreferences) { thePreferences.SynchronizeToPersistentValues(); }

		/// <summary>
		/// Like most helpers here, this dereferences its argument directly, so a null collection
		/// throws NullReferenceException.
		/// </summary>
		internal static int CollectionCount(ICollection<string> theCollection) { return theCollection.Count; }

		internal static string ConcatStrings(string theFirst, string theSecond, string theThird) { return string.Concat(theFirst, theSecond, theThird); }

		/// <summary>
		/// Returns false once the enumerator is past the last element. On the standard collections
		/// it throws InvalidOperationException if the collection was changed during enumeration.
		/// </summary>
		internal static bool EnumeratorMoveNext(IEnumerator theEnumerator) { return theEnumerator.MoveNext(); }

		internal static void DisposeObject(IDisposable theObject) { theObject.Dispose(); }

		internal static char[] CharsOf(string theText) { return theText.ToCharArray(); }

		/// <summary>
		/// Trim removes leading and trailing characters found in the set but leaves inner ones, so
		/// TrimChars("..a.b..", ['.']) gives "a.b". A null or empty set trims white space instead.
		/// </summary>
		internal static string TrimChars(string theText, char[] theChars) { return theText.Trim(theChars); }

		/// <summary>
		/// Both the context and the formatted result are typed object, so the caller casts the
		/// returned value.
		/// </summary>
		internal static object FormatTranslation(string theText, object theContext, object[] theArguments) { return TranslationController.format(theText, theContext, theArguments); }

		internal static void MainFrameCreateViews(FormMainFrame theMainFrame) { theMainFrame.CreateViews(); }

		internal static void MainFrameUpdateName(FormMainFrame theMainFrame) { theMainFrame.UpdateMainFrameName(); }

		internal static object MainFrameProgressable(FormMainFrame theMainFrame) { return theMainFrame.Progressable; }

		/// <summary>
		/// Enum.GetValues orders the values by their unsigned magnitude. Names that alias the same
		/// value each add an entry, so ArrayLength of the result can exceed the count of distinct
		/// values.
		/// </summary>
		internal static Array EnumValues(System.Type theEnumType) { return Enum.GetValues(theEnumType); }

		internal static int ArrayLength(Array theArray) { return theArray.Length; }

		/// <summary>
		/// Adds the handler and never removes it. Subscribing the same handler twice makes it run
		/// twice on every selection change.
		/// </summary>
		internal static void AddSelectionChangedHandler(SelectionController theSelectionController, EventHandler theHandler) { theSelectionController.SelectionChanged += theHandler; }

		/// <summary>
		/// Delegate.Combine returns the other operand when one is null, and null when both are.
		/// Combining a and b gives a delegate that calls a and then b. Mismatched delegate types
		/// throw ArgumentException.
		/// </summary>
		internal static Delegate CombineDelegates(Delegate theFirst, Delegate theSecond) { return Delegate.Combine(theFirst, theSecond); }

		/// <summary>
		/// The factory helpers return their product as object, so the caller casts it to the stack,
		/// popup or message view type it expects.
		/// </summary>
		internal static object CallCreateOperationStack(UILogicController theController) { return theController.createOperationStack(); }

		internal static object CallCreatePopupController(UILogicController theController, OperationTracker theTracker) { return theController.createPopupController(theTracker); }

		internal static object CallCreateMessageViewController(UILogicController theController) { return theController.createMessageViewController(); }

		/// <summary>
		/// This overload carries no tag. The one further below passes an extra tag object through
		/// to AddMessage.
		/// </summary>
		internal static void MessageViewAddMessage(MessageViewController theMessageView, MSG_TYPE theType, string theMessage) { theMessageView.AddMessage(theType, theMessage); }

		internal static void InstallSelectionViewOn(SelectionController theSelectionController, ISelectionView theView) { theSelectionController.InstallSelectionView(theView); }

		internal static void SetTrackerMessageViewController(OperationTracker theTracker, IMessageController theMessageController) { theTracker.MessageViewController = theMessageController; }

		/// <summary>
		/// Both integers are forwarded in the same order to SetDefaultDocumentParameter.
		/// </summary>
		internal static void PreferencesSetDefaultDocumentParameter(PreferencesController thePreferences, int theFirst, int theSecond) { thePreferences.SetDefaultDocumentParameter(theFirst, theSecond); }

		internal static void CallRegisterParameters(UILogicController theController) { theController.registerParameters(); }

		/// <summary>
		/// The operation is looked up by integer id, and the result is typed object.
		/// </summary>
		internal static object OperationOf(OperationStack theStack, int theOperationId) { return theStack.GetOperation(theOperationId); }

		internal static void SettingsInitUserPreferences(OperationSettings theSettings, PreferencesController thePreferences) { theSettings.InitUserPreferences(thePreferences); }

		/// <summary>
		/// Subscribes to FormClosing, which is raised before the form closes and whose event
		/// arguments can cancel the close.
		/// </summary>
		internal static void AddFormClosingHandler(Form theForm, FormClosingEventHandler theHandler) { theForm.FormClosing += theHandler; }

		internal static SystemConfigurationType SystemConfigurationOf(UILogicController theController) { return theController.SystemConfigurationToolLibrary; }

		/// <summary>
		/// Returns whatever success flag Init reports for the given system configuration and
		/// persistence type.
		/// </summary>
		internal static bool InitToolLibrary(GALDELIOToolLibrary theLibrary, SystemConfigurationType theConfiguration, PersistenceType thePersistence) { return theLibrary.Init(theConfiguration, thePersistence); }

		internal static object TranslateText(string theText, object theContext) { return TranslationController.tr(theText, theContext); }

		internal static void MessageViewAddMessage(MessageViewController theMessageView, MSG_TYPE theType, string theMessage, object theTag) { theMessageView.AddMessage(theType, theMessage, theTag); }

		internal static void CallCreateViewControllers(UILogicController theController) { theController.createViewControllers(); }

		internal static object CallCreateCommandAvailabilityController(UILogicController theController) { return theController.createCommandAvailabilityController(); }

		internal static void CallSetupMainFrame(UILogicController theController) { theController.setupMainFrame(); }

		internal static void CallCheckTemplates(UILogicController theController) { theController.checkTemplates(); }

		/// <summary>
		/// Returns the static HotKeyController as it stands when called, typed object. A member
		/// assigned later is not seen by an earlier result.
		/// </summary>
		internal static object CurrentHotKeyController() { return HotKeyController; }

		/// <summary>
		/// The Boolean result of RegisterHotKey is passed straight back, so the caller decides what
		/// a refused key combination means.
		/// </summary>
		internal static bool RegisterHotKeyWith(HotKeyController theHotKeyController, Keys theKeys, EventHandler theHandler) { return theHotKeyController.RegisterHotKey(theKeys, theHandler); }

		/// <summary>
		/// Timer here is the Windows Forms timer, whose Tick is raised on the UI thread that owns
		/// the message loop.
		/// </summary>
		internal static void AddTimerTickHandler(Timer theTimer, EventHandler theHandler) { theTimer.Tick += theHandler; }

		internal static void CallCreateDefaultDocument(UILogicController theController) { theController.CreateDefaultDocument(); }

		internal static void CallUpdateNumberFormat(PreferencesController thePreferences) { UpdateNumberFormat(thePreferences); }

		/// <summary>
		/// The background and foreground start helpers both pass back the stack's Boolean result
		/// unchanged. Only the foreground one forwards an argument object.
		/// </summary>
		internal static bool StartBackgroundOperationOn(OperationStack theStack, int theOperationId) { return theStack.StartBackgroundOperation(theOperationId); }

		internal static void UpdateAvailability(CommandAvailabilityController theController) { theController.UpdateCommandAvailability(); }

		internal static bool StartOperationOn(OperationStack theStack, int theOperationId, object theArgument) { return theStack.StartOperation(theOperationId, theArgument); }

		internal static object OSDecimalSeparator() { return NumberProvider.OSDecimalSeparator; }

		/// <summary>
		/// Writes the static decimal separator on NumberProvider, so the change affects every later
		/// reader of that property.
		/// </summary>
		internal static void SetDecimalSeparator(string theSeparator) { NumberProvider.DecimalSeparator = theSeparator; }

		internal static void SetUseOSCulture(bool theValue) { NumberProvider.IsUseOSCulture = theValue; }

		internal static object CurrentPreferencesController() { return PreferencesController; }

		/// <summary>
		/// The default is what GetIntegerValue is given to fall back on for the key.
		/// </summary>
		internal static int PreferencesIntegerValue(PreferencesController thePreferences, string theKey, int theDefault) { return thePreferences.GetIntegerValue(theKey, theDefault); }

		/// <summary>
		/// The == operator compares strings ordinally and accepts nulls, so two nulls are equal and
		/// a null never equals a non-null string.
		/// </summary>
		internal static bool StringsEqual(string theFirst, string theSecond) { return theFirst == theSecond; }

		internal static string FileSystemName(FileSystemInfo theInfo) { return theInfo.Name; }

		/// <summary>
		/// FileSystemInfo.Extension includes the leading dot, so "a.txt" gives ".txt". A name with
		/// no dot gives no extension.
		/// </summary>
		internal static string FileSystemExtension(FileSystemInfo theInfo) { return theInfo.Extension; }

		internal static int StringLength(string theText) { return theText.Length; }

		/// <summary>
		/// Substring with a length throws ArgumentOutOfRangeException when start plus length passes
		/// the end, so SubstringOf("abcdef", 2, 3) gives "cde" but ("abcdef", 4, 3) throws.
		/// </summary>
		internal static string SubstringOf(string theText, int theStart, int theLength) { return theText.Substring(theStart, theLength); }

		/// <summary>
		/// The string and integer overloads are chosen at compile time by the static type of the
		/// value argument.
		/// </summary>
		internal static void PreferencesSetValue(PreferencesController thePreferences, string theKey, int theIndex, string theValue) { thePreferences.SetValue(theKey, theIndex, theValue); }

		internal static void PreferencesSetValue(PreferencesController thePreferences, string theKey, int theIndex, int theValue) { thePreferences.SetValue(theKey, theIndex, theValue); }

		internal static object CurrentMenuCustomizer() { return MenuCustomizer; }

		internal static void UpdateMenuLanguageOf(MenuStripController theMenuController) { theMenuController.UpdateMenuLanguage(); }

		internal static object CurrentToolStripCustomizer() { return ToolStripCustomizer; }

		internal static void UpdateToolStripLanguageOf(ToolStripController theToolStripController) { theToolStripController.UpdateToolStripLanguage(); }

		internal static object CurrentMainFrame() { return MainFrame; }

		internal static bool LocalizeForm(FormBase theForm) { return theForm.LocalizeObject(); }

		internal static object CurrentPopupController() { return PopupController; }

		internal static void TranslatePopupMenuItem(PopupController thePopupController) { thePopupController.TranslateMenuItem(); }

		internal static object CurrentOperationStack() { return OperationStack; }

		/// <summary>
		/// The helper has a corrected spelling, but the wrapped method is called by its name as
		/// spelled on OperationSettings.
		/// </summary>
		internal static void TranslateOperationTreeNodes(OperationSettings theSettings) { theSettings.TranslateOperationTtreeNodes(); }

		/// <summary>
		/// Calls a static method of FormMainFrame with the form passed in, not with a main-frame
		/// instance.
		/// </summary>
		internal static void UpdateSandDockToolTips(Form theForm) { FormMainFrame.UpdateSandocToolTips(theForm); }

		internal static void UpdateCustomLayoutsItemsOf(LayoutController theLayoutController) { theLayoutController.UpdateCustomLayoutsItems(); }

		internal static void SwitchHelpToCurrentLanguage(OperationHelp theHelp) { theHelp.SwitchToCurrentLanguage(); }

		internal static void UpdateFormatFileFilters() { FileFormatFilter.UpdateFileFilters(); }

		internal static void UpdateDocumentFileFilters() { OperationDocument.UpdateFileFilters(); }

		internal static void CallUpdateTemplates(UILogicController theController) { theController.updateTemplates(); }

		/// <summary>
		/// SubstringFrom("abcdef", 2) gives "cdef". A start equal to the length gives an empty
		/// string, and a larger start throws.
		/// </summary>
		internal static string SubstringFrom(string theText, int theStart) { return theText.Substring(theStart); }

		internal static void UpdateOccNativeMessages(string theFirst, string theSecond) { OccDocument.UpdateNativeMessages(theFirst, theSecond); }

		/// <summary>
		/// Only the length unit of the operating system's unit system is kept, and the rest of that
		/// object is dropped.
		/// </summary>
		internal static LengthUnits OSUnitSystem() { return UnitSystem.GetOSUnitSystem().LengthUnit; }

		internal static void SetUserLengthUnits(LengthUnits theUnits) { UnitSystem.SetUserUnits(theUnits); }

		/// <summary>
		/// Interval is in milliseconds, and the Windows Forms timer throws
		/// ArgumentOutOfRangeException for values below one.
		/// </summary>
		internal static void SetTimerInterval(Timer theTimer, int theInterval) { theTimer.Interval = theInterval; }

		internal static bool TimerEnabled(Timer theTimer) { return theTimer.Enabled; }

		/// <summary>
		/// Start has the same effect as setting Enabled to true, which TimerEnabled then reports.
		/// </summary>
		internal static void StartTimer(Timer theTimer) { theTimer.Start(); }

		internal static void StopTimer(Timer theTimer) { theTimer.Stop(); }

		internal static void CallInitUICustomization(UILogicController theController) { theController.initUICustomazation(); }

		internal static void LoadFormGeometries(string theGeometries) { CProStyleManager.DeserializeFormGeometries(theGeometries); }

		/// <summary>
		/// The Boolean from SetLayout is returned as is. LayoutErrorMessage reads the controller's
		/// ErrorMessage property, typed object.
		/// </summary>
		internal static bool SetLayoutOf(LayoutController theLayoutController, string theLayout) { return theLayoutController.SetLayout(theLayout); }

		internal static object LayoutErrorMessage(LayoutController theLayoutController) { return theLayoutController.ErrorMessage; }

		internal static void ShowErrorMessage(string theMessage, string theCaption) { CProMessageBox.ShowError(theMessage, theCaption); }

		internal static object DefaultApplicationLayoutName(UICustomizationController theCustomization) { return theCustomization.GetDefaultApplicationLayoutName(); }

		internal static void MainFrameSetLocationSize(FormMainFrame theMainFrame, string theGeometry) { theMainFrame.SetLocationSize(theGeometry); }

		internal static void SetStatusBarVisible(FormMainFrame theMainFrame, bool theValue) { theMainFrame.StatusBarVisible = theValue; }

		internal static object MenuItemOf(MenuStripController theMenuController, string theName) { return theMenuController.GetMenuItem(theName); }

		internal static ToolStripItemCollection DropDownItemsOf(ToolStripDropDownItem theItem) { return theItem.DropDownItems; }

		/// <summary>
		/// The string indexer of ToolStripItemCollection finds an item by its Name, ignoring case,
		/// and returns null when no item matches.
		/// </summary>
		internal static ToolStripItem ItemByKey(ToolStripItemCollection theItems, string theKey) { return theItems[theKey]; }

		internal static void SetMenuItemChecked(ToolStripMenuItem theItem, bool theValue) { theItem.Checked = theValue; }

		internal static void RegisterMessageBoxParent(Form theForm) { CProMessageBox.RegisterGlobalParentForm(theForm); }

		internal static int ListCount(List<string> theList) { return theList.Count; }

		/// <summary>
		/// StartsWith with a single string argument compares by the current culture, not ordinally,
		/// so results can vary with the culture settings.
		/// </summary>
		internal static bool StartsWithText(string theText, string thePrefix) { return theText.StartsWith(thePrefix); }

		internal static void PreferencesSynchronizeToTransientValues(PreferencesController thePreferences, bool theValue) { thePreferences.SynchronizeToTransientValues(theValue); }

		internal static void AddCheckedChangedHandler(ToolStripMenuItem theItem, EventHandler theHandler) { theItem.CheckedChanged += theHandler; }

		/// <summary>
		/// The view is looked up on the main frame by its ViewType and returned typed object.
		/// </summary>
		internal static object ViewOf(FormMainFrame theMainFrame, ViewType theViewType) { return theMainFrame.GetView(theViewType); }

		internal static void AddVisibleChangedHandler(Control theControl, EventHandler theHandler) { theControl.VisibleChanged += theHandler; }

		/// <summary>
		/// The current operation is returned typed object. StateOf needs it cast to
		/// IOperationController to read its State.
		/// </summary>
		internal static object CurrentOperationOf(OperationStack theStack) { return theStack.CurrentOperation; }

		internal static OperationState StateOf(IOperationController theOperation) { return theOperation.State; }

		/// <summary>
		/// The argument object is passed straight through to disconnectAutoSave on the controller
		/// instance.
		/// </summary>
		internal static void CallDisconnectAutoSave(UILogicController theController, object theArgument) { theController.disconnectAutoSave(theArgument); }

#endregion
	}
}
