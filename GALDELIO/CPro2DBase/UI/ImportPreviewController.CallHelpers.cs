/*
 * Static forwarding helpers for the import preview controller. Each method takes loosely typed
 * object arguments and casts them to the concrete type expected by the import form, the preview,
 * the import model, a collection or a string API. It then performs a single member access or
 * operation on them. None of them holds state or checks its input, so a wrong runtime type fails
 * at the cast with InvalidCastException and a null receiver fails at the call with
 * NullReferenceException. Every method is marked MethodImplOptions.NoInlining, which keeps the JIT
 * from folding it into its caller, so each call keeps its own stack frame.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Windows.Forms;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.OCC.Algo;
namespace GALDELIO.CPro2DBase.UI
{
    public partial class ImportPreviewController : IDisposable
    {
        /// <summary>
        /// Casts the descriptor to LayerColorDescriptor and writes Order. Assigning a property
        /// through a cast result only compiles for a reference type, so the caller's own instance
        /// is changed, not a copy.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetLayerColorOrder(object descriptor, int order)
        {
            ((global::GALDELIO.CPro2DBase.OCC.Algo.LayerColorDescriptor)descriptor).Order = order;
        }

        /// <summary>
        /// Looks up a colour in the preferences controller by key; the key is cast to string and
        /// the int fallback is handed unchanged to GetColorValue.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static global::System.Drawing.Color GetPreferenceColor(object preferences, object key, int fallback)
        {
            return ((global::GALDELIO.Core.UI.Common.PreferencesController)preferences).GetColorValue((string)key, fallback);
        }

        /// <summary>
        /// Attaches an OccDocument to a BaseModel. A non-null document of another type throws
        /// InvalidCastException before anything is assigned, while null casts cleanly and is
        /// assigned as null.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetModelDocument(object model, object document)
        {
            ((global::GALDELIO.Core.OCC.Common.BaseModel)model).Document = (global::GALDELIO.Core.OCC.Common.OccDocument)document;
        }

        /// <summary>
        /// Empties the preview through PreviewController.Clear; what that releases is decided
        /// inside PreviewController.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ClearPreview(object preview)
        {
            ((global::GALDELIO.CPro2DBase.OCC.Algo.PreviewController)preview).Clear();
        }

        /// <summary>
        /// Dictionary.Clear removes every entry but keeps the allocated capacity, so refilling it
        /// with a similar number of keys does not reallocate.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ClearIndexMap(object map)
        {
            ((global::System.Collections.Generic.Dictionary<string, int>)map).Clear();
        }

        /// <summary>
        /// Forces a full blocking collection of all generations. Unreachable objects that have
        /// finalizers are only queued here; WaitForFinalizers is the step that blocks until those
        /// finalizers have run.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void CollectGarbage()
        {
            global::System.GC.Collect();
        }

        /// <summary>
        /// Blocks the calling thread until the finalizer queue is drained. Objects freed by
        /// finalizers during this wait are only reclaimed by a later collection, so a second
        /// CollectGarbage afterwards is needed if that memory must be returned too.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void WaitForFinalizers()
        {
            global::System.GC.WaitForPendingFinalizers();
        }

        /// <summary>
        /// Clears the map from aperture-list descriptors to their aperture lists. Only the
        /// dictionary entries are removed; the descriptors and IList values stay alive while
        /// anything else references them.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ClearApertureMap(object map)
        {
            ((global::System.Collections.Generic.Dictionary<global::GALDELIO.Core.OCC.Common.ApertureListDescriptorObject, global::System.Collections.Generic.IList<global::GALDELIO.CPro2DBase.OCC.Algo.ApertureDescriptorObject>>)map).Clear();
        }

        /// <summary>
        /// Hands a native handle to ImportModel.DeleteModel. The IntPtr is passed by value, so the
        /// caller's variable keeps its old value after the call.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DeleteImportModel(object model, global::System.IntPtr handle)
        {
            ((global::GALDELIO.CPro2DBase.OCC.Algo.ImportModel)model).DeleteModel(handle);
        }

        /// <summary>
        /// Same pattern as DeleteImportModel, but the handle goes to DeleteApertureListPtr instead.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DeleteApertureListHandle(object model, global::System.IntPtr handle)
        {
            ((global::GALDELIO.CPro2DBase.OCC.Algo.ImportModel)model).DeleteApertureListPtr(handle);
        }

        /// <summary>
        /// Empties the string-keyed map of ImportModelDescriptor values; GetModelDescriptorCount on
        /// the same dictionary returns 0 afterwards.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ClearModelDescriptors(object map)
        {
            ((global::System.Collections.Generic.Dictionary<string, ImportModelDescriptor>)map).Clear();
        }

        /// <summary>
        /// Empties the string-keyed map of assignment lists. The IList values are dropped from the
        /// map, not cleared themselves.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ClearAssignments(object map)
        {
            ((global::System.Collections.Generic.Dictionary<string, global::System.Collections.Generic.IList<ImportAssignmentDescriptor>>)map).Clear();
        }

        /// <summary>
        /// Returns the message controller held by UILogicController as object, leaving the cast to
        /// IMessageController to AddMessage and AddMessageWithData.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetMessageController()
        {
            return global::GALDELIO.Core.UI.UILogicController.MessageController;
        }

        /// <summary>
        /// Posts a message of the given MSG_TYPE. The text is cast to string, so a null text
        /// reaches IMessageController.AddMessage as null.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddMessage(object controller, global::GALDELIO.Core.IContracts.MSG_TYPE type, object text)
        {
            ((global::GALDELIO.Core.IContracts.IMessageController)controller).AddMessage(type, (string)text);
        }

        /// <summary>
        /// Builds a DecompressedFileDescriptor through its static Create from a path string and a
        /// FormatDescriptor, returning the result as object.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object CreateDecompressedFile(object path, object format)
        {
            return global::GALDELIO.CPro2DBase.UI.DecompressedFileDescriptor.Create((string)path, (global::GALDELIO.CPro2DBase.OCC.Algo.FormatDescriptor)format);
        }

        /// <summary>
        /// The + operator treats null as empty: ConcatStrings(null, "gbr") returns "gbr", and two
        /// nulls give an empty string instead of throwing.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ConcatStrings(object first, object second)
        {
            return (string)first + (string)second;
        }

        /// <summary>
        /// Ordinal, case-sensitive substring test. A null value throws ArgumentNullException, and
        /// an empty value returns true for any non-null text.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool StringContains(object text, object value)
        {
            return ((string)text).Contains((string)value);
        }

        /// <summary>
        /// Returns FileDescriptor.GetRealName for the file as object.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetRealName(object file)
        {
            return ((global::GALDELIO.CPro2DBase.UI.FileDescriptor)file).GetRealName();
        }

        /// <summary>
        /// Passes a key, a single argument and an argument array to TranslationController.format.
        /// The arguments must be an object[] or null, otherwise the cast throws.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object FormatTranslation(object key, object argument, object arguments)
        {
            return global::GALDELIO.Core.Utility.TranslationController.format((string)key, argument, (object[])arguments);
        }

        /// <summary>
        /// Returns ImportAssignmentsController's supported formats; GetFormatCount can read them
        /// only if they implement ICollection of FormatDescriptor.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetSupportedFormats()
        {
            return global::GALDELIO.CPro2DBase.UI.ImportAssignmentsController.GetSupportedFormats();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetFormatCount(object formats)
        {
            return ((global::System.Collections.Generic.ICollection<global::GALDELIO.CPro2DBase.OCC.Algo.FormatDescriptor>)formats).Count;
        }

        /// <summary>
        /// Reads BaseModel.ErrorMessage as object; null or empty messages are passed through
        /// unchecked.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetModelErrorMessage(object model)
        {
            return ((global::GALDELIO.Core.OCC.Common.BaseModel)model).ErrorMessage;
        }

        /// <summary>
        /// Reads FormImport.ApertureListFormat as object.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetApertureListFormat(object form)
        {
            return ((global::GALDELIO.CPro2DBase.UI.FormImport)form).ApertureListFormat;
        }

        /// <summary>
        /// Same as AddMessage, but an extra data object is passed uncast to the three-argument
        /// AddMessage overload.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddMessageWithData(object controller, global::GALDELIO.Core.IContracts.MSG_TYPE type, object text, object data)
        {
            ((global::GALDELIO.Core.IContracts.IMessageController)controller).AddMessage(type, (string)text, data);
        }

        /// <summary>
        /// Asks FormImport.GetFileFormat for the format of a file name; the lookup itself happens
        /// in the form.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetFileFormat(object form, object fileName)
        {
            return ((global::GALDELIO.CPro2DBase.UI.FormImport)form).GetFileFormat((string)fileName);
        }

        /// <summary>
        /// Reads FormImport.UndefinedFormat as object.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetUndefinedFormat(object form)
        {
            return ((global::GALDELIO.CPro2DBase.UI.FormImport)form).UndefinedFormat;
        }

        /// <summary>
        /// Calls Withdraw on the file descriptor and returns its result as object.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object WithdrawFile(object file)
        {
            return ((global::GALDELIO.CPro2DBase.UI.FileDescriptor)file).Withdraw();
        }

        /// <summary>
        /// Reads FormImport.LoadedFiles as object.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetLoadedFiles(object form)
        {
            return ((global::GALDELIO.CPro2DBase.UI.FormImport)form).LoadedFiles;
        }

        /// <summary>
        /// Reads the IsGerberX2 flag of a FileDescriptor.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsGerberX2File(object file)
        {
            return ((global::GALDELIO.CPro2DBase.UI.FileDescriptor)file).IsGerberX2;
        }

        /// <summary>
        /// Ordinal, case-sensitive equality. A null text throws NullReferenceException, while a
        /// null value simply gives false; AreStringsEqual tolerates nulls on both sides.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool StringEquals(object text, object value)
        {
            return ((string)text).Equals((string)value);
        }

        /// <summary>
        /// StartsWith(string) without a StringComparison compares under the current culture, so
        /// results can depend on the machine's settings. A null value throws ArgumentNullException,
        /// and an empty value returns true.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool StringStartsWith(object text, object value)
        {
            return ((string)text).StartsWith((string)value);
        }

        /// <summary>
        /// Returns the tail from start: SubstringFrom("D10", 1) gives "10". A start equal to the
        /// length gives an empty string; a larger or negative start throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object SubstringFrom(object text, int start)
        {
            return ((string)text).Substring(start);
        }

        /// <summary>
        /// Counts the entries of an int-keyed SortedList of strings.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetSortedListCount(object list)
        {
            return ((global::System.Collections.Generic.SortedList<int, string>)list).Count;
        }

        /// <summary>
        /// Composite formatting under the current culture with one argument: FormatString("{0}
        /// files", 3) gives "3 files". Any placeholder index above 0 throws FormatException.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object FormatString(object format, object argument)
        {
            return string.Format((string)format, argument);
        }

        /// <summary>
        /// Asks the form for the default parameters of a FormatDescriptor.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetDefaultParameters(object form, object format)
        {
            return ((global::GALDELIO.CPro2DBase.UI.FormImport)form).GetDefaultParameters((global::GALDELIO.CPro2DBase.OCC.Algo.FormatDescriptor)format);
        }

        /// <summary>
        /// Ordinal search for one character that returns -1 when it is absent: IndexOfChar("X2:3",
        /// ':') gives 2.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int IndexOfChar(object text, char value)
        {
            return ((string)text).IndexOf(value);
        }

        /// <summary>
        /// bool.Parse accepts "True" or "False" in any letter case, ignoring surrounding
        /// whitespace. Any other text throws FormatException, and null throws
        /// ArgumentNullException.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool ParseBool(object text)
        {
            return bool.Parse((string)text);
        }

        /// <summary>
        /// Reads the IsExcellon flag of a FileDescriptor.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsExcellonFile(object file)
        {
            return ((global::GALDELIO.CPro2DBase.UI.FileDescriptor)file).IsExcellon;
        }

        /// <summary>
        /// IndexOf(string) without a StringComparison is culture-sensitive, unlike the ordinal
        /// IndexOfChar. An empty value returns 0, and a null value throws ArgumentNullException.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int IndexOfString(object text, object value)
        {
            return ((string)text).IndexOf((string)value);
        }

        /// <summary>
        /// int.Parse uses the current culture and allows surrounding whitespace and a leading sign.
        /// Other text throws FormatException, and values beyond the Int32 range throw
        /// OverflowException.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int ParseInt(object text)
        {
            return int.Parse((string)text);
        }

        /// <summary>
        /// Reads the IsGerber flag of a FileDescriptor.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsGerberFile(object file)
        {
            return ((global::GALDELIO.CPro2DBase.UI.FileDescriptor)file).IsGerber;
        }

        /// <summary>
        /// Reads the IsValid flag of a FileDescriptor.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsValidFile(object file)
        {
            return ((global::GALDELIO.CPro2DBase.UI.FileDescriptor)file).IsValid;
        }

        /// <summary>
        /// Reads the FileName of an aperture-list descriptor.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetApertureListFileName(object apertureList)
        {
            return ((global::GALDELIO.Core.OCC.Common.ApertureListDescriptorObject)apertureList).FileName;
        }

        /// <summary>
        /// Reads the Name of a FormatDescriptor.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetFormatName(object format)
        {
            return ((global::GALDELIO.CPro2DBase.OCC.Algo.FormatDescriptor)format).Name;
        }

        /// <summary>
        /// Path.GetFileName keeps only what follows the last directory separator: for in\top.gbr it
        /// returns top.gbr. A path ending in a separator gives an empty string, and null gives
        /// null.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetFileName(object path)
        {
            return System.IO.Path.GetFileName((string)path);
        }

        /// <summary>
        /// Reads the Format member of a FormatDescriptor as object.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetFormatKind(object format)
        {
            return ((global::GALDELIO.CPro2DBase.OCC.Algo.FormatDescriptor)format).Format;
        }

        /// <summary>
        /// Copies every string of the collection into the target array, starting at index. The
        /// array must have room for Count elements from that index, or ArgumentException is thrown.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void CopyStringsTo(object collection, object target, int index)
        {
            ((global::System.Collections.Generic.ICollection<string>)collection).CopyTo((string[])target, index);
        }

        /// <summary>
        /// Counts the aperture-list descriptors in a collection; this count sizes the array that
        /// CopyApertureListsTo fills.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetApertureListCount(object collection)
        {
            return ((global::System.Collections.Generic.ICollection<ApertureListDescriptorObject>)collection).Count;
        }

        /// <summary>
        /// Copies the aperture-list descriptors into an existing array from index, with the same
        /// room requirement as CopyStringsTo.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void CopyApertureListsTo(object collection, object target, int index)
        {
            ((global::System.Collections.Generic.ICollection<ApertureListDescriptorObject>)collection).CopyTo((ApertureListDescriptorObject[])target, index);
        }

        /// <summary>
        /// Ordinal search from the end for one character, returning -1 when it is absent:
        /// LastIndexOfChar("a.b.gbr", '.') gives 3.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int LastIndexOfChar(object text, char value)
        {
            return ((string)text).LastIndexOf(value);
        }

        /// <summary>
        /// Takes length characters from start: SubstringRange("top.gbr", 0, 3) gives "top". If
        /// start plus length runs past the string, ArgumentOutOfRangeException is thrown.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object SubstringRange(object text, int start, int length)
        {
            return ((string)text).Substring(start, length);
        }

        /// <summary>
        /// ToLower without arguments uses the current culture, so some letters can map differently
        /// than under the invariant culture.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ToLowerString(object text)
        {
            return ((string)text).ToLower();
        }

        /// <summary>
        /// Counts the apertures in a collection of ApertureDescriptorObject.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetApertureCount(object apertures)
        {
            return ((global::System.Collections.Generic.ICollection<global::GALDELIO.CPro2DBase.OCC.Algo.ApertureDescriptorObject>)apertures).Count;
        }

        /// <summary>
        /// Returns NumberProvider's default precision for the given MeasureType.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetDefaultPrecision(global::GALDELIO.Core.Utility.MeasureType measureType)
        {
            return global::GALDELIO.Core.Utility.NumberProvider.GetDefaultPrecision(measureType);
        }

        /// <summary>
        /// Converts an internal value of the given MeasureType to the user's unit through
        /// UnitSystem; GetUnitNotation takes the same MeasureType to give the unit label.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double ConvertToUserValue(double value, global::GALDELIO.Core.Utility.MeasureType measureType)
        {
            return global::GALDELIO.Core.Utility.UnitSystem.ConvertToUserValue(value, measureType);
        }

        /// <summary>
        /// Turns a double into text through NumberProvider with the given precision.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object DoubleToString(double value, int precision)
        {
            return global::GALDELIO.Core.Utility.NumberProvider.DoubleToString(value, precision);
        }

        /// <summary>
        /// Returns UnitSystem's unit notation for a MeasureType as object.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetUnitNotation(global::GALDELIO.Core.Utility.MeasureType measureType)
        {
            return global::GALDELIO.Core.Utility.UnitSystem.GetUnitNotation(measureType);
        }

        /// <summary>
        /// Three-argument composite formatting under the current culture. FormatString("{0}: {1}
        /// {2}", "X", 2.5, "mm") gives "X: 2.5 mm" only where the culture uses a point as decimal
        /// separator; FormatWithProvider removes that dependence.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object FormatString(object format, object first, object second, object third)
        {
            return string.Format((string)format, first, second, third);
        }

        /// <summary>
        /// Forwards a file's name, loaded flag, order, description and code page to
        /// FormImport.DisplayFile, casting the two string arguments from object.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DisplayFile(object form, object fileName, bool theLoaded, int theOrder, object description, int theCodePage)
        {
            ((global::GALDELIO.CPro2DBase.UI.FormImport)form).DisplayFile((string)fileName, theLoaded, theOrder, (string)description, theCodePage);
        }

        /// <summary>
        /// Reads FormImport.CurrentFile as object.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetCurrentFile(object form)
        {
            return ((global::GALDELIO.CPro2DBase.UI.FormImport)form).CurrentFile;
        }

        /// <summary>
        /// Array.CopyTo copies all of source into target from index. A target that is too short
        /// throws ArgumentException, and incompatible element types throw
        /// ArrayTypeMismatchException or InvalidCastException.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void CopyArray(object source, object target, int index)
        {
            ((global::System.Array)source).CopyTo((global::System.Array)target, index);
        }

        /// <summary>
        /// JoinStrings(", ", ["L1", "L2"]) gives "L1, L2". A null separator acts as empty, and a
        /// null array throws ArgumentNullException.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object JoinStrings(object separator, object values)
        {
            return string.Join((string)separator, (string[])values);
        }

        /// <summary>
        /// Shows the layer names for a file with three flags. The layers must already be a
        /// string[]; a List&lt;string&gt; would fail the cast and first needs ToStringArray.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DisplayFileLayers(object form, object fileName, object layers, object selectedLayer, bool theLayerFromFile, bool theLayerSelectable, bool theLayerEditable)
        {
            ((global::GALDELIO.CPro2DBase.UI.FormImport)form).DisplayFileLayers((string)fileName, (string[])layers, (string)selectedLayer, theLayerFromFile, theLayerSelectable, theLayerEditable);
        }

        /// <summary>
        /// Reads FormImport.SelectApertureList as object.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetSelectApertureList(object form)
        {
            return ((global::GALDELIO.CPro2DBase.UI.FormImport)form).SelectApertureList;
        }

        /// <summary>
        /// Operator == on strings is ordinal and null-tolerant: two nulls are equal, and null never
        /// equals a non-null string.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool AreStringsEqual(object first, object second)
        {
            return (string)first == (string)second;
        }

        /// <summary>
        /// Shows the aperture lists for a file. The lists must already be an
        /// ApertureListDescriptorObject[], such as one filled by CopyApertureListsTo, together with
        /// the selected entry and a selectable flag.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DisplayFileApertureLists(object form, object fileName, object apertureLists, object selectedApertureList, bool theApertureListSelectable)
        {
            ((global::GALDELIO.CPro2DBase.UI.FormImport)form).DisplayFileApertureLists((string)fileName, (global::GALDELIO.Core.OCC.Common.ApertureListDescriptorObject[])apertureLists, (global::GALDELIO.Core.OCC.Common.ApertureListDescriptorObject)selectedApertureList, theApertureListSelectable);
        }

        /// <summary>
        /// Counts entries of the string-keyed ImportModelDescriptor map, the same dictionary type
        /// that ClearModelDescriptors empties.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetModelDescriptorCount(object map)
        {
            return ((global::System.Collections.Generic.Dictionary<string, ImportModelDescriptor>)map).Count;
        }

        /// <summary>
        /// Sets FormImport.CurrentFile from a string cast from object.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetCurrentFile(object form, object fileName)
        {
            ((global::GALDELIO.CPro2DBase.UI.FormImport)form).CurrentFile = (string)fileName;
        }

        /// <summary>
        /// Reads FormImport.CurrentFormat as object.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetCurrentFormat(object form)
        {
            return ((global::GALDELIO.CPro2DBase.UI.FormImport)form).CurrentFormat;
        }

        /// <summary>
        /// TabControl.SelectedIndex is -1 when no tab is selected.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetSelectedTabIndex(object tabs)
        {
            return ((global::System.Windows.Forms.TabControl)tabs).SelectedIndex;
        }

        /// <summary>
        /// Shows a preview model by its integer id and returns the bool reported by
        /// PreviewController.DisplayModel.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool DisplayPreviewModel(object preview, int modelId)
        {
            return ((global::GALDELIO.CPro2DBase.OCC.Algo.PreviewController)preview).DisplayModel(modelId);
        }

        /// <summary>
        /// Hands a FileDescriptor to FormImport.DisplayTextFile.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DisplayTextFile(object form, object file)
        {
            ((global::GALDELIO.CPro2DBase.UI.FormImport)form).DisplayTextFile((global::GALDELIO.CPro2DBase.UI.FileDescriptor)file);
        }

        /// <summary>
        /// Replaces the form's Parameters with a string[]; any other array type fails the cast.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetParameters(object form, object parameters)
        {
            ((global::GALDELIO.CPro2DBase.UI.FormImport)form).Parameters = (string[])parameters;
        }

        /// <summary>
        /// Selects a tab by index; TabControl throws ArgumentOutOfRangeException for values below
        /// -1.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetSelectedTabIndex(object tabs, int index)
        {
            ((global::System.Windows.Forms.TabControl)tabs).SelectedIndex = index;
        }

        /// <summary>
        /// Application.UseWaitCursor switches the wait cursor for all open forms of the
        /// application. It stays on until it is set back to false, so each true needs a matching
        /// later false.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetUseWaitCursor(bool useWaitCursor)
        {
            global::System.Windows.Forms.Application.UseWaitCursor = useWaitCursor;
        }

        /// <summary>
        /// Application.DoEvents processes queued window messages at once so the UI can repaint
        /// during long work. It can also run other event handlers re-entrantly before it returns.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DoEvents()
        {
            global::System.Windows.Forms.Application.DoEvents();
        }

        /// <summary>
        /// List&lt;string&gt;.ToArray creates a new array, so later changes to the list do not show
        /// in it.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ToStringArray(object list)
        {
            return ((global::System.Collections.Generic.List<string>)list).ToArray();
        }

        /// <summary>
        /// Reads FormImport.CurrentApertureList as object.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetCurrentApertureList(object form)
        {
            return ((global::GALDELIO.CPro2DBase.UI.FormImport)form).CurrentApertureList;
        }

        /// <summary>
        /// Reads FormImport.Parameters as object.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetParameters(object form)
        {
            return ((global::GALDELIO.CPro2DBase.UI.FormImport)form).Parameters;
        }

        /// <summary>
        /// Reads the form's IsCurrentAdjustExcel flag.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsCurrentAdjustExcel(object form)
        {
            return ((global::GALDELIO.CPro2DBase.UI.FormImport)form).IsCurrentAdjustExcel;
        }

        /// <summary>
        /// Instance validity check on a Point2D; IsValidPoint calls the static overload instead.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsPointValid(object point)
        {
            return ((global::GALDELIO.Core.Utility.Point2D)point).IsValid();
        }

        /// <summary>
        /// Reads the X coordinate of a Point2D.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double GetPointX(object point)
        {
            return ((global::GALDELIO.Core.Utility.Point2D)point).X;
        }

        /// <summary>
        /// Math.Min returns NaN if either argument is NaN, so one NaN coordinate carries into the
        /// result.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double Min(double first, double second)
        {
            return global::System.Math.Min(first, second);
        }

        /// <summary>
        /// Point2D must be a reference type for this assignment through a cast to compile, so the
        /// caller's point is changed in place.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetPointX(object point, double value)
        {
            ((global::GALDELIO.Core.Utility.Point2D)point).X = value;
        }

        /// <summary>
        /// Reads the Y coordinate of a Point2D.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double GetPointY(object point)
        {
            return ((global::GALDELIO.Core.Utility.Point2D)point).Y;
        }

        /// <summary>
        /// Writes Y in place on the caller's Point2D, as SetPointX does for X.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetPointY(object point, double value)
        {
            ((global::GALDELIO.Core.Utility.Point2D)point).Y = value;
        }

        /// <summary>
        /// Math.Max, like Min, returns NaN when either argument is NaN.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double Max(double first, double second)
        {
            return global::System.Math.Max(first, second);
        }

        /// <summary>
        /// Static Point2D.IsValid check, the counterpart of the instance call in IsPointValid.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsValidPoint(object point)
        {
            return global::GALDELIO.Core.Utility.Point2D.IsValid((global::GALDELIO.Core.Utility.Point2D)point);
        }

        /// <summary>
        /// Returns the culture-independent NumberFormatInfo. Used as the provider for
        /// FormatWithProvider, it formats decimals with a point whatever the machine's culture.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetInvariantNumberFormat()
        {
            return global::System.Globalization.NumberFormatInfo.InvariantInfo;
        }

        /// <summary>
        /// Composite formatting with an explicit provider: with the invariant info, "{0}" and an
        /// array holding 0.5 give "0.5" on any machine. A null arguments array throws
        /// ArgumentNullException.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object FormatWithProvider(object provider, object format, object arguments)
        {
            return string.Format((global::System.IFormatProvider)provider, (string)format, (object[])arguments);
        }

        /// <summary>
        /// Reads FormImport.DisplayedFiles as object.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetDisplayedFiles(object form)
        {
            return ((global::GALDELIO.CPro2DBase.UI.FormImport)form).DisplayedFiles;
        }

        /// <summary>
        /// Resets a progress display with a caption and a maximum; SetProgressValue then moves it,
        /// and ClearProgress calls the argument-less Reset.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ResetProgress(object progress, object text, int maximum)
        {
            ((global::GALDELIO.Core.IContracts.IProgressable)progress).Reset((string)text, maximum);
        }

        /// <summary>
        /// Reads FormImport.GerberOptions as object.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetGerberOptions(object form)
        {
            return ((global::GALDELIO.CPro2DBase.UI.FormImport)form).GerberOptions;
        }

        /// <summary>
        /// Asks the form which aperture list is selected for a file name.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetSelectedApertureList(object form, object fileName)
        {
            return ((global::GALDELIO.CPro2DBase.UI.FormImport)form).GetSelectedApertureList((string)fileName);
        }

        /// <summary>
        /// Moves an IProgressable to the given value.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetProgressValue(object progress, int value)
        {
            ((global::GALDELIO.Core.IContracts.IProgressable)progress).SetValue(value);
        }

        /// <summary>
        /// Calls the argument-less Reset of an IProgressable.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ClearProgress(object progress)
        {
            ((global::GALDELIO.Core.IContracts.IProgressable)progress).Reset();
        }

        /// <summary>
        /// Reads the Prefix of an aperture-list descriptor.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetApertureListPrefix(object apertureList)
        {
            return ((global::GALDELIO.Core.OCC.Common.ApertureListDescriptorObject)apertureList).Prefix;
        }

        /// <summary>
        /// Reads the ApertureType of an aperture descriptor.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static global::GALDELIO.CPro2DBase.OCC.Algo.ApertureType GetApertureType(object aperture)
        {
            return ((global::GALDELIO.CPro2DBase.OCC.Algo.ApertureDescriptorObject)aperture).Type;
        }

        /// <summary>
        /// Writes the aperture type in place; the assignment through a cast shows
        /// ApertureDescriptorObject is a reference type.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetApertureType(object aperture, global::GALDELIO.CPro2DBase.OCC.Algo.ApertureType type)
        {
            ((global::GALDELIO.CPro2DBase.OCC.Algo.ApertureDescriptorObject)aperture).Type = type;
        }

        /// <summary>
        /// Reads the Rotation of an aperture descriptor as a double.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double GetApertureRotation(object aperture)
        {
            return ((global::GALDELIO.CPro2DBase.OCC.Algo.ApertureDescriptorObject)aperture).Rotation;
        }

        /// <summary>
        /// Forwards a rotation value to Util.ToRadiant and returns its result.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double ToRadiant(double degrees)
        {
            return global::GALDELIO.Core.OCC.Common.Util.ToRadiant(degrees);
        }

        /// <summary>
        /// Writes Rotation in place on the caller's aperture descriptor.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetApertureRotation(object aperture, double rotation)
        {
            ((global::GALDELIO.CPro2DBase.OCC.Algo.ApertureDescriptorObject)aperture).Rotation = rotation;
        }

        /// <summary>
        /// Counts the entries of a List&lt;string&gt;.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetStringListCount(object list)
        {
            return ((global::System.Collections.Generic.List<string>)list).Count;
        }

        /// <summary>
        /// Recolours a preview model by id for a layer name; the highlighted flag is passed through
        /// to PreviewController.UpdateModelColors.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void UpdateModelColors(object preview, int modelId, object layerName, bool highlighted)
        {
            ((global::GALDELIO.CPro2DBase.OCC.Algo.PreviewController)preview).UpdateModelColors(modelId, (string)layerName, highlighted);
        }

        /// <summary>
        /// Reads FormImport.HighlightedFiles as object.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetHighlightedFiles(object form)
        {
            return ((global::GALDELIO.CPro2DBase.UI.FormImport)form).HighlightedFiles;
        }

        /// <summary>
        /// Removes a preview model by its integer id through PreviewController.RemoveModel.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void RemovePreviewModel(object preview, int modelId)
        {
            ((global::GALDELIO.CPro2DBase.OCC.Algo.PreviewController)preview).RemoveModel(modelId);
        }

        /// <summary>
        /// Removes files from the form by name; the names must be a string[].
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void RemoveFiles(object form, object fileNames)
        {
            ((global::GALDELIO.CPro2DBase.UI.FormImport)form).RemoveFiles((string[])fileNames);
        }

        /// <summary>
        /// Returns the static Profiler.ProfilingController.Instance as object.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetProfilingController()
        {
            return global::GALDELIO.Core.Utility.Profiler.ProfilingController.Instance;
        }

    }
}
