/*
 * Most helpers here take their targets as plain object, cast them to a concrete type, and make a
 * single call, property read or property write on the result. Callers can reach documents, files,
 * menus, views, operations and settings this way, and pass the returned objects on to later
 * helpers. For example, GetArrayEnumerator feeds GetEnumeratorCurrent, and GetDocumentFileName
 * feeds GetAutoSaveDocumentName. NoInlining keeps each helper as its own method rather than
 * folding it into the caller. No state is kept here. An argument of the wrong runtime type throws
 * InvalidCastException at the cast, before any member is touched.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility.EventArgs;
using PopupEventArgs = GALDELIO.Core.IContracts.EventArgs.PopupEventArgs;

namespace GALDELIO.Core.UI
{
	public abstract partial class UILogicController
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool CallIsIdle(object theController)
		{
			// The cast accepts any subclass of the abstract controller, and the instance's own
			// isIdle gives the answer. Any other object throws InvalidCastException before isIdle
			// runs.
			return ((UILogicController)theController).isIdle();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void CallConnectAutoSave(object theController)
		{
			((UILogicController)theController).connectAutoSave();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CallGetDefaultParameterValue(object theController, int theParameter)
		{
			// Returns the instance's default for the parameter id, boxed as object. Callers
			// needing a number can pass the result through ConvertToInt32.
			return ((UILogicController)theController).GetDefaultParameterValue(theParameter);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int ConvertToInt32(object theValue)
		{
			// Convert.ToInt32 returns 0 for null and rounds fractional values half to even, so 2.5
			// becomes 2 and 3.5 becomes 4. It throws OverflowException outside the Int32 range,
			// and InvalidCastException for objects that are not IConvertible.
			return Convert.ToInt32(theValue);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetCurrentDocument()
		{
			// Reads the class-wide static Document, so the result does not depend on any
			// controller instance.
			return Document;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool IsDocumentModified(object theDocument)
		{
			// The argument must implement IDocument, and the document itself decides what counts
			// as modified.
			return ((IDocument)theDocument).IsModified();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetDocumentFileName(object theDocument)
		{
			// FileName is returned as object so it can flow into StringContains,
			// GetAutoSaveDocumentName or SetDocumentOriginalPath without a typed local.
			return ((IDocument)theDocument).FileName;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetDocumentOriginalPath(object theDocument, object thePath)
		{
			((IDocument)theDocument).OriginalPath = (string)thePath;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetAutoSaveDocumentName(object theFileName)
		{
			// The settings layer derives the auto-save name from the file name it is given.
			// Passing null is cast through unchanged, and what happens then is up to
			// GetAutoSaveDocumentName.
			return SettingsConfiguration.GetAutoSaveDocumentName((string)theFileName);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetDocumentFileName(object theDocument, object theFileName)
		{
			((IDocument)theDocument).FileName = (string)theFileName;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool SaveDocument(object theDocument)
		{
			// Returns the document's own success flag from Save. The modified flag is set
			// separately through SetDocumentModified, so callers choose whether a save clears it.
			return ((IDocument)theDocument).Save();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetDocumentModified(object theDocument, bool isModified)
		{
			((IDocument)theDocument).SetModified(isModified);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetDocumentOriginalPath(object theDocument)
		{
			return ((IDocument)theDocument).OriginalPath;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool StringContains(object theText, object theValue)
		{
			// string.Contains compares ordinally and case-sensitively. A null theText throws
			// NullReferenceException.
			return ((string)theText).Contains((string)theValue);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetFileAttributes(object thePath, FileAttributes theAttributes)
		{
			// File.SetAttributes replaces the whole attribute set rather than adding to it.
			// Passing FileAttributes.Normal, for instance, clears ReadOnly and Hidden together.
			File.SetAttributes((string)thePath, theAttributes);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetSettingsUserDocumentsPath()
		{
			return SettingsConfiguration.GetUserDocumentsPath();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool FileSystemEntryExists(object theEntry)
		{
			// FileSystemInfo.Exists is cached when the info object first refreshes. It can
			// therefore stay stale after the file is created or deleted, unless Refresh is called
			// on the same object.
			return ((FileSystemInfo)theEntry).Exists;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetSettingsCurrentProcessID()
		{
			// Returns the process id as the settings layer reports it. Callers can compare it with
			// ids recorded elsewhere.
			return SettingsConfiguration.GetCurrentProcessID();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetDirectoryFiles(object theDirectory, object thePattern)
		{
			// Returns the FileInfo array from DirectoryInfo.GetFiles, boxed. The pattern accepts *
			// and ? wildcards, and an array with no elements comes back when nothing matches.
			return ((DirectoryInfo)theDirectory).GetFiles((string)thePattern);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetIntListCount(object theList)
		{
			// The list must be exactly List<int>; other int collections go through
			// GetIntCollectionCount instead.
			return ((List<int>)theList).Count;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetFullName(object theEntry)
		{
			// FullName gives the absolute path, so the result is independent of the current
			// directory.
			return ((FileSystemInfo)theEntry).FullName;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetFileDictionaryCount(object theDictionary)
		{
			// The cast needs exactly Dictionary<FileInfo, string>. The count is the number of
			// distinct FileInfo keys.
			return ((Dictionary<FileInfo, string>)theDictionary).Count;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static DateTime GetLastWriteTime(object theEntry)
		{
			return ((FileSystemInfo)theEntry).LastWriteTime;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool IsEarlier(DateTime theFirst, DateTime theSecond)
		{
			// The comparison is strict, so equal times give false. DateTime comparison uses ticks
			// only and ignores Kind, so both values should come from the same clock, such as two
			// LastWriteTime reads.
			return theFirst < theSecond;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static DialogResult ShowMessageTopMost(object theTitle, object theMessage, MessageBoxButtons theButtons, MessageBoxIcon theIcon)
		{
			// The title comes first and the message second, in the order
			// CProMessageBox.ShowDialogTopMost takes them. The returned DialogResult tells which
			// button was pressed.
			return CProMessageBox.ShowDialogTopMost((string)theTitle, (string)theMessage, theButtons, theIcon);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetOwnerItem(object theItem)
		{
			// OwnerItem is null for an item placed directly on a tool strip rather than inside a
			// drop-down.
			return ((ToolStripItem)theItem).OwnerItem;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetArrangedElementCount(object theCollection)
		{
			// ToolStripItemCollection derives from ArrangedElementCollection. The same collection
			// object can therefore be counted here and then indexed with GetToolStripItem.
			return ((System.Windows.Forms.Layout.ArrangedElementCollection)theCollection).Count;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetToolStripItem(object theCollection, int theIndex)
		{
			// An index outside 0 to Count-1 throws ArgumentOutOfRangeException.
			return ((ToolStripItemCollection)theCollection)[theIndex];
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetToolStripItemVisible(object theItem, bool isVisible)
		{
			((ToolStripItem)theItem).Visible = isVisible;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool IsToolStripItemVisible(object theItem)
		{
			// ToolStripItem.Visible reads false while the item's parent is not shown, even if it
			// was set to true. This getter can therefore disagree with the last
			// SetToolStripItemVisible call.
			return ((ToolStripItem)theItem).Visible;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetControlName(object theControl, object theName)
		{
			((Control)theControl).Name = (string)theName;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetLayoutModifiedHandler(object theMainFrame, object theHandler)
		{
			((FormMainFrame)theMainFrame).SetLayoutModifiedEventHandler((EventHandler)theHandler);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddLayoutReplacedHandler(object theLayoutController, object theHandler)
		{
			((LayoutController)theLayoutController).LayoutReplaced += (EventHandler)theHandler;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool LoadUICustomization(object theCustomizer, object theItemCheck)
		{
			// The cast needs a real UICustomizationController.IsItemOk delegate. A different
			// delegate type with the same signature still throws InvalidCastException. The bool
			// result is the customizer's own load outcome, and GetCustomizationErrorMessage can
			// read its ErrorMessage.
			return ((UICustomizationController)theCustomizer).Load((UICustomizationController.IsItemOk)theItemCheck);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetCustomizationErrorMessage(object theCustomization)
		{
			return ((UICustomazationBase)theCustomization).ErrorMessage;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetPopupUICustomizer(object thePopupController, object theCustomizer)
		{
			((PopupController)thePopupController).UICustomizer = (UICustomizationController)theCustomizer;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetMainFrameHotKeyController(object theMainFrame, object theHotKeyController)
		{
			((FormMainFrame)theMainFrame).HotKeyController = (HotKeyController)theHotKeyController;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object FormatString(object theFormat, object theFirstArg, object theSecondArg)
		{
			// The format may use only {0} and {1}; a higher index such as {2} throws
			// FormatException. Null arguments format as nothing.
			return string.Format((string)theFormat, theFirstArg, theSecondArg);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void EnableRecentFile(object theTracker, int theIndex, bool isEnabled)
		{
			((OperationTracker)theTracker).EnableRecentFile(theIndex, isEnabled);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetMaxNumberOfRecentFiles(object theTracker, int theCount)
		{
			((OperationTracker)theTracker).SetCommandParameterCount(theCount);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddRecentFile(object theTracker, int theIndex, object theFileName, object thePreferences, bool theFlag)
		{
			((OperationTracker)theTracker).AddRecentFile(theIndex, (string)theFileName, (PreferencesController)thePreferences, theFlag);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetPropertyFactory(object thePropertyView, object theFactory)
		{
			((PropertyViewController)thePropertyView).PropertyFactory = (IPropertyFactory)theFactory;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetFrameTreeView(object theFrameData)
		{
			return ((ViewFrameData)theFrameData).TreeView;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void InstallDisplayView(object theDisplayController, object theDisplayView)
		{
			((DisplayController)theDisplayController).InstallDisplayView((IDisplayView)theDisplayView);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetTabWindowView(object theTabWindow)
		{
			return ((TabWindow)theTabWindow).View;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetViewPort(object theViewWindow)
		{
			return ((ViewWindow)theViewWindow).GetViewPort();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetViewIsPritalio(object theViewController, bool isPritalio)
		{
			((ViewController)theViewController).IsPritalio = isPritalio;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void CreateViewContexts(object theViewController, bool isNIS, bool isPritalio)
		{
			((ViewController)theViewController).CreateContexts(isNIS, isPritalio);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetViewTolerances(object theViewController, PerformanceQualitySettings theSettings, object theProgress)
		{
			((ViewController)theViewController).SetTolerances(theSettings, (IProgressable)theProgress);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CallCreateGraphicViewControllerInternal(object theController, object theTabWindow, ViewType theViewType, bool isNIS, bool isPritalio)
		{
			// Reaches the instance-level creator with the window, view type and both flags. It
			// returns whatever controller that method builds, typed as object.
			return ((UILogicController)theController).createGraphicViewControllerInternal((TabWindow)theTabWindow, theViewType, isNIS, isPritalio);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SupportPolygonSelection(object theViewController, object theViewWindow, bool isEnabled)
		{
			((ViewController)theViewController).SupportPolygonSelection((ViewWindow)theViewWindow, isEnabled);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetViewIsTPJumps(object theViewController, bool isTPJumps)
		{
			((ViewController)theViewController).IsTPJumps = isTPJumps;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddSelectionModeChangedHandler(object theViewController, object theHandler)
		{
			((ViewController)theViewController).SelectionModeChanged += (EventHandler)theHandler;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static ObjectModifiedEventArgs.ViewUpdateType GetModifiedUpdateType(object theArgs)
		{
			// Reads the update kind from the event data so a handler can pass it to view logic
			// without referring to ObjectModifiedEventArgs.
			return ((ObjectModifiedEventArgs)theArgs).UpdateType;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static ViewType GetModifiedViewType(object theArgs)
		{
			return ((ObjectModifiedEventArgs)theArgs).ViewType;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SyncSelectedView(object theSelectionController, ViewType theViewType)
		{
			((SelectionController)theSelectionController).SyncSelected(theViewType);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void CallDisplayNewObjects(object theController, object theSender, object theArgs)
		{
			((UILogicController)theController).DisplayNewObjects(theSender, (ObjectCollectionEventArgs)theArgs);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void UpdateUndoRedoStatus()
		{
			OperationUndoRedo.UpdateAvailableStatus();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void CollectGarbage()
		{
			// GC.Collect with no arguments forces a blocking collection of every generation, so
			// calling it stalls the caller until the collection finishes.
			GC.Collect();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetPreferencesDocument(object thePreferences, object theDocument)
		{
			((PreferencesController)thePreferences).SetDocument((IDocument)theDocument);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool CallSetDocument(object theController, object theDocument, bool isQuietMode)
		{
			// Returns the instance's setDocument result; isQuietMode is forwarded unchanged.
			return ((UILogicController)theController).setDocument((IDocument)theDocument, isQuietMode);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetStackOperation(object theStack, int theOperationId, bool theForceCreate)
		{
			// The force flag is passed through, and whether an operation is created on a miss is
			// decided by OperationStack. The result may need a cast to OperationAssignTool before
			// SetAutoAssignResult or GetAutoAssignResult can use it.
			return ((OperationStack)theStack).GetOperation(theOperationId, theForceCreate);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetAutoAssignResult(object theOperation, bool theValue)
		{
			((OperationAssignTool)theOperation).AutoAssignResult = theValue;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void CallOnPreferencesChanged(object theController, bool theDocChanged)
		{
			((UILogicController)theController).onPreferencesChanged(theDocChanged);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool GetAutoAssignResult(object theOperation)
		{
			return ((OperationAssignTool)theOperation).AutoAssignResult;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetSelectionViewCount(object theCollection)
		{
			return ((ICollection<ISelectionView>)theCollection).Count;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void RefreshPropertyView(object thePropertyView)
		{
			((PropertyViewController)thePropertyView).Refresh();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetAvailabilityOfOperation(object theTracker, bool isAvailable, int theOperationId)
		{
			((OperationTracker)theTracker).SetAvailabilityOfOperation(isAvailable, theOperationId);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetLoadedDocument(object theOperation)
		{
			// Reads the document held by a load operation. GetNewDocument does the same for a
			// new-document operation, and both results can be passed to CallSetDocument.
			return ((OperationLoadDocument)theOperation).Document;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetNewDocument(object theOperation)
		{
			return ((OperationNewDocument)theOperation).Document;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetEventId(object theArgs)
		{
			return ((IdEventArgs)theArgs).ID;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool CallCheckAccessRights(object theController, int theOperationID)
		{
			// Access checking belongs to the instance. This only forwards the operation id and
			// returns its verdict.
			return ((UILogicController)theController).checkAccessRights(theOperationID);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool StartStackOperation(object theStack, int theOperationId)
		{
			// Returns the stack's own start outcome for the operation id.
			return ((OperationStack)theStack).StartOperation(theOperationId);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AbortOperation(object theOperationController)
		{
			((IOperationController)theOperationController).Abort();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ResetProgress(object theProgressable)
		{
			((IProgressable)theProgressable).Reset();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetMainFrameStatusMessage(object theMainFrame, object theMessage)
		{
			((FormMainFrame)theMainFrame).SetStatusMessage((string)theMessage);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void RemoveStackOperation(object theStack, int theOperationID)
		{
			((OperationStack)theStack).RemoveOperation(theOperationID);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetUserData(object theArgs)
		{
			// UserData is whatever object the event raiser attached, returned untyped.
			return ((UserDataEventArgs)theArgs).UserData;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SwitchModeOnOff(object theVariform, int theMode, bool isOn)
		{
			((IVariform)theVariform).SwitchModeOnOff(theMode, isOn);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void UpdateTrackerOperationModes(object theTracker, int theOperationID)
		{
			((OperationTracker)theTracker).UpdateOperationModes(theOperationID);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool IsModeOnOff(object theVariform, int theMode)
		{
			// Reads a mode flag from any IVariform. It pairs with SwitchModeOnOff, which sets the
			// same mode number.
			return ((IVariform)theVariform).IsModeOnOff(theMode);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool IsOperationRunning(object theOperationController)
		{
			return ((IOperationController)theOperationController).IsRunning();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void RequestPopup(object thePopupController, object theSender, object theArgs)
		{
			((PopupController)thePopupController).OnPopupRequested(theSender, (PopupEventArgs)theArgs);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetRecentFileName(object theArgs)
		{
			return ((RecentFileEventArgs)theArgs).FileName;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void FillDropDown(object theDropDown, object theItem)
		{
			((IDropDown)theDropDown).FillDropDown((ToolStripDropDownItem)theItem);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetCurrentAccessController()
		{
			// Reads the class-wide static AccessController. The result can go straight into
			// IsOperationValid.
			return AccessController;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool IsOperationValid(object theAccessController, int theOperationId, object theOperationName)
		{
			// Both the id and the name are checked by the access controller. The name can come
			// from GetStackOperationName for the same id.
			return ((AccessController)theAccessController).IsOperationValid(theOperationId, (string)theOperationName);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetStackOperationName(object theStack, int theOperationId)
		{
			return ((OperationStack)theStack).OperationName(theOperationId);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object SerializeFormGeometries()
		{
			return CProStyleManager.SerializeFormGeometries();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool CanQuit(object theOperation)
		{
			return ((OperationExit)theOperation).CanQuit;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetCancel(object theArgs, bool isCancelled)
		{
			((CancelEventArgs)theArgs).Cancel = isCancelled;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Color GetPreferencesColorValue(object thePreferences, object theName, int theIndex)
		{
			// Reads one color from preferences by name and index. The value can be handed to
			// SetViewBackground.
			return ((PreferencesController)thePreferences).GetColorValue((string)theName, theIndex);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetViewBackground(object theViewControl, Color theColor)
		{
			((ViewControl)theViewControl).SetBackground(theColor);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetArrayEnumerator(object theArray)
		{
			// Returns the array's enumerator. Callers must call MoveNext before
			// GetEnumeratorCurrent, because Current before the first MoveNext, or after the last
			// element, throws InvalidOperationException.
			return ((Array)theArray).GetEnumerator();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetEnumeratorCurrent(object theEnumerator)
		{
			return ((IEnumerator)theEnumerator).Current;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetObjectTypeListCount(object theCollection)
		{
			// Counts key/value pairs, which is the number of object types, not the total of ints
			// in their lists. For example, {A:[1,2,3], B:[4]} gives 2.
			return ((ICollection<KeyValuePair<ObjectType, IList<int>>>)theCollection).Count;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetIntCollectionCount(object theCollection)
		{
			return ((ICollection<int>)theCollection).Count;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetObjectTypeDictionaryCount(object theDictionary)
		{
			// The cast needs exactly Dictionary<ObjectType, int>. The count is the number of
			// distinct object-type keys.
			return ((Dictionary<ObjectType, int>)theDictionary).Count;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetMessageTypeActive(object theMessageView, MSG_TYPE theType, bool isActive)
		{
			((MessageViewController)theMessageView).SetMessageTypeActive(theType, isActive);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetDocumentUndoLimit(object theDocument, int theLimit)
		{
			((IDocument)theDocument).SetUndoLimit(theLimit);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void CallUpdateUserUnits(object theController)
		{
			((UILogicController)theController).updateUserUnits();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetPopupLevel(object theMessageView, MSG_TYPE theLevel)
		{
			((MessageViewController)theMessageView).PopupLevel = theLevel;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetPopupLevelWithoutView(object theMessageView, MSG_TYPE theLevel)
		{
			((MessageViewController)theMessageView).PopupLevelWithoutView = theLevel;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetGlobalProfilePath()
		{
			// Returns the profile path as the settings layer builds it, boxed as object for path
			// helpers above.
			return SettingsConfiguration.GetGlobalProfilePath();
		}
	}   // public abstract partial class UILogicController
}
