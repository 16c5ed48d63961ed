/*
 * Wraps native handle-based objects for managed code through unsafe pointer helpers. Typed handle
 * constructors, assignments and destructors cast their pointers down a chain of base handle types
 * until they reach a shared routine such as ConstructTransientHandle, ConstructSharedHandle,
 * AssignTransientObject, DestroySharedHandle or ReleaseTransientHandle, so each typed call gets
 * the base behavior with no logic of its own. Accessors read or write fields at fixed byte offsets
 * inside native objects, and the Delete methods release a handle or object before they may free
 * its storage. A few managed helpers build and parse temporary file names that carry a custom data
 * ID, and others keep the counters of a base map and step list iterators.
 */
using System;
using System.IO;
using GALDELIO.Core.OCC.Common;
using IContracts = GALDELIO.Core.IContracts;

internal partial class Module1
{
  internal static unsafe void* DeletePolyCurve2dHandle(Handle_Poly_PolyCurve2d* i, uint t)
  {
    // The handle is released before any storage is freed, because releasing has to read the slot
    // that DeleteSizedMemory would otherwise have handed back already.
    Module1.DestroyPolyCurve2dHandle(i);

    // Bit 0 of t asks for the handle's own 4-byte storage to be freed after release. In every case
    // the pointer is returned unchanged, and when the bit is set it no longer points to valid
    // storage.
    if ((t & 1u) != 0u)
    {
      Module1.DeleteSizedMemory((void*)i, 4u);
    }

    void* x = (void*)i;
    return x;
  }
}

internal partial class Module1
{
  /// <summary>
  /// Reads the object pointer out of a handle and makes no call, so no reference count changes. The
  /// raw pointer it returns is only as long-lived as the object the handle keeps alive.
  /// </summary>
  internal static unsafe Standard_Transient* TransientHandleObject(Handle_Standard_Transient* i)
  {
    // A handle is a single pointer-sized slot. A zero slot yields a null object rather than a
    // dereference.
    Standard_Transient* t =
      *(int*)i != (int)IntPtr.Zero
        ? *(Standard_Transient**)i
        : (Standard_Transient*)IntPtr.Zero;

    return t;
  }
}

internal partial class Module1
{
  /// <summary>
  /// The size goes straight to AllocateStandardMemory. Nothing here checks the size or the result,
  /// so whatever that call returns reaches the caller unchanged.
  /// </summary>
  internal static unsafe void* AllocateStandard(uint size)
  {
    void* i =
      Module1.AllocateStandardMemory(size);

    return i;
  }
}

partial class Module1
{
  /// <summary>
  /// Initializes an empty handle in storage the caller provides, through the shared-handle base.
  /// Returning i lets the call be used directly as an expression.
  /// </summary>
  internal static unsafe Handle_Message_Printer* ConstructMessagePrinterHandle(Handle_Message_Printer* i)
  {
    Module1.ConstructSharedHandle((Handle_MMgt_TShared*)i);

    return i;
  }

  /// <summary>
  /// Binds anItem to the new handle at the MMgt_TShared level. A pointer cast does not move the
  /// address, so this relies on a Message_Printer starting where its MMgt_TShared part starts.
  /// </summary>
  internal static unsafe Handle_Message_Printer* ConstructMessagePrinterHandle(
    Handle_Message_Printer* i,
    Message_Printer* anItem)
  {
    Module1.ConstructSharedHandle(
      (Handle_MMgt_TShared*)i,
      (MMgt_TShared*)anItem);

    return i;
  }

  internal static unsafe Handle_Message_Printer* AssignMessagePrinterHandle(
    Handle_Message_Printer* i,
    Handle_Message_Printer* aHandle)
  {
    // The source object is fetched first and then assigned through AssignTransientObject. Self-assignment passes the
    // same object back in.
    Module1.AssignTransientObject(
      (Handle_Standard_Transient*)i,
      Module1.TransientHandleRawAccess((Handle_Standard_Transient*)aHandle));

    // The destination is returned so that assignments can be chained, as in a = b = c.
    Handle_Message_Printer* t = i;
    return t;
  }

  /// <summary>
  /// Binds anItem at the Standard_Transient level. Standard type handles therefore go through the
  /// transient routine, not the shared-handle one the printer handles use.
  /// </summary>
  internal static unsafe Handle_Standard_Type* ConstructStandardTypeHandle(
    Handle_Standard_Type* i,
    Standard_Type* anItem)
  {
    Module1.ConstructTransientHandle(
      (Handle_Standard_Transient*)i,
      (Standard_Transient*)anItem);

    return i;
  }
}

partial class Module1
{
  internal static unsafe void CopyExtendedStringFrom(
    TCollection_ExtendedString* i,
    TCollection_ExtendedString* fromwhere)
  {
    // i receives a copy built from fromwhere. Both pointers are passed on as they are, and nothing
    // is checked here.
    Module1.ExtendedStringCopyConstructor(i, fromwhere);
  }
}

partial class Module1
{
  internal static unsafe void CopyAsciiStringFrom(
    TCollection_AsciiString* i,
    TCollection_AsciiString* fromwhere)
  {
    Module1.AsciiStringCopyConstructor(i, fromwhere);
  }
}

partial class Module1
{
  /// <summary>
  /// The length is not found by scanning characters. It is the int stored 4 bytes into the string
  /// object, so the result is only as current as that field.
  /// </summary>
  internal static unsafe int AsciiStringLength(TCollection_AsciiString* i)
  {
    int t = *(int*)((IntPtr)i + 4);

    return t;
  }
}

partial class Module1
{
  internal static unsafe void DestroyMessagePrinter(Message_Printer* i)
  {
    // Destruction is handed to the MMgt_TShared level. The cast does not move the address.
    Module1.DestroySharedObject((MMgt_TShared*)i);
  }
}

partial class Module1
{
  internal static unsafe void DestroyMessageUPrinter(MessageUPrinter* i)
  {
    // A MessageUPrinter is destroyed as a Message_Printer, which in turn goes to
    // DestroySharedObject.
    Module1.DestroyMessagePrinter((Message_Printer*)i);
  }
}

partial class Module1
{
  internal static unsafe Handle_MessageUPrinter* ConstructMessageUPrinterHandle(
    Handle_MessageUPrinter* i)
  {
    // Delegates to the printer handle constructor, which ends in ConstructSharedHandle, so both
    // handle kinds start out the same way.
    Module1.ConstructMessagePrinterHandle((Handle_Message_Printer*)i);

    return i;
  }

  internal static unsafe Handle_MessageUPrinter* ConstructMessageUPrinterHandle(
    Handle_MessageUPrinter* i,
    Handle_MessageUPrinter* aHandle)
  {
    // Both handles are cast to the Message_Printer handle type and passed on. Nothing else is done
    // here.
    Module1.ConstructMessagePrinterHandle(
      (Handle_Message_Printer*)i,
      (Handle_Message_Printer*)aHandle);

    return i;
  }

  internal static unsafe Handle_MessageUPrinter* AssignMessageUPrinterHandle(
    Handle_MessageUPrinter* i,
    Handle_MessageUPrinter* aHandle)
  {
    // Same pattern as AssignMessagePrinterHandle: the object held by aHandle is read raw and then
    // assigned into i at the Standard_Transient level.
    Module1.AssignTransientObject(
      (Handle_Standard_Transient*)i,
      Module1.TransientHandleRawAccess((Handle_Standard_Transient*)aHandle));

    Handle_MessageUPrinter* t = i;
    return t;
  }

  /// <summary>
  /// Shared by DeleteMessagePrinterHandle and by the MessageUPrinter and PrinterOStream destroy
  /// methods, so every printer handle kind is released through DestroySharedHandle.
  /// </summary>
  internal static unsafe void DestroyMessagePrinterHandle(Handle_Message_Printer* i)
  {
    Module1.DestroySharedHandle((Handle_MMgt_TShared*)i);
  }
}

partial class Module1
{
  internal static unsafe void DestroyMessageUPrinterHandle(Handle_MessageUPrinter* i)
  {
    Module1.DestroyMessagePrinterHandle((Handle_Message_Printer*)i);
  }
}

partial class Module1
{
  internal static unsafe Handle_Standard_Type* MessageUPrinterDynamicType(MessageUPrinter* i)
  {
    // i is never read. Every MessageUPrinter instance gets the same type handle from
    // MessageUPrinter_Type_, whatever its address.
    Handle_Standard_Type* t = MessageUPrinter_Type_();

    return t;
  }
}

partial class Module1
{
  internal static unsafe void* DeleteMessagePrinterHandle(Handle_Message_Printer* i, uint t)
  {
    Module1.DestroyMessagePrinterHandle(i);

    // Same contract as DeletePolyCurve2dHandle: the handle is released first, and its 4-byte storage is freed only
    // when bit 0 is set.
    if ((t & 1u) != 0u)
    {
      Module1.DeleteSizedMemory((void*)i, 4u);
    }

    void* x = (void*)i;
    return x;
  }
}

partial class Module1
{
  internal static unsafe Handle_CDM_MessageDriver* ConstructCdmMessageDriverHandle(Handle_CDM_MessageDriver* i)
  {
    // CDM message driver handles are built at the Standard_Transient level, unlike the printer
    // handles, which go through ConstructSharedHandle.
    Module1.ConstructTransientHandle((Handle_Standard_Transient*)i);

    return i;
  }

  internal static unsafe Handle_CDM_MessageDriver* ConstructCdmMessageDriverHandle(
    Handle_CDM_MessageDriver* i,
    CDM_MessageDriver* anItem)
  {
    // Binds anItem without any type check. The cast assumes a CDM_MessageDriver starts with its
    // Standard_Transient part.
    Module1.ConstructTransientHandle(
      (Handle_Standard_Transient*)i,
      (Standard_Transient*)anItem);

    return i;
  }
}

partial class Module1
{
  internal static unsafe Handle_DataModel_MessageDriver* ConstructDataModelMessageDriverHandle(
    Handle_DataModel_MessageDriver* i)
  {
    // A DataModel driver handle is built as a CDM driver handle, which reaches
    // ConstructTransientHandle one level further down.
    Module1.ConstructCdmMessageDriverHandle((Handle_CDM_MessageDriver*)i);

    return i;
  }

  internal static unsafe Handle_DataModel_MessageDriver* ConstructDataModelMessageDriverHandle(
    Handle_DataModel_MessageDriver* i,
    DataModel_MessageDriver* anItem)
  {
    // Both pointers are cast down one level and passed on, so the DataModel driver handle holds
    // anItem as a CDM_MessageDriver.
    Module1.ConstructCdmMessageDriverHandle(
      (Handle_CDM_MessageDriver*)i,
      (CDM_MessageDriver*)anItem);

    return i;
  }

  internal static unsafe Handle_DataModel_MessageDriver* AssignDataModelMessageDriverHandle(
    Handle_DataModel_MessageDriver* i,
    Handle_DataModel_MessageDriver* aHandle)
  {
    // Reads the object from aHandle first and then assigns it into i, the same two-step assignment
    // the other Assign methods use.
    Module1.AssignTransientObject(
      (Handle_Standard_Transient*)i,
      Module1.TransientHandleRawAccess((Handle_Standard_Transient*)aHandle));

    Handle_DataModel_MessageDriver* t = i;
    return t;
  }
}

partial class Module1
{
  internal static unsafe void DestroyCdmMessageDriverHandle(Handle_CDM_MessageDriver* i)
  {
    // ReleaseTransientHandle pairs with the ConstructTransientHandle call that builds these
    // handles, so construction and release stay on the same base.
    Module1.ReleaseTransientHandle((Handle_Standard_Transient*)i);
  }
}

partial class Module1
{
  internal static unsafe void DestroyDataModelMessageDriverHandle(Handle_DataModel_MessageDriver* i)
  {
    // Release runs through the CDM level and ends in ReleaseTransientHandle.
    Module1.DestroyCdmMessageDriverHandle((Handle_CDM_MessageDriver*)i);
  }
}

partial class Module1
{
  internal static unsafe void* DeleteDataModelMessageDriverHandle(
    Handle_DataModel_MessageDriver* i,
    uint t)
  {
    // Runs the same release chain as DestroyDataModelMessageDriverHandle before the storage
    // decision below.
    Module1.DestroyDataModelMessageDriverHandle(i);

    // Same contract as DeletePolyCurve2dHandle: the handle is released, and its storage is freed only when bit 0 is
    // set.
    if ((t & 1u) != 0u)
    {
      Module1.DeleteSizedMemory((void*)i, 4u);
    }

    void* x = (void*)i;
    return x;
  }
}

partial class Module1
{
  internal static unsafe Handle_CDM_Document* ConstructCdmDocumentHandle(Handle_CDM_Document* i)
  {
    // The root of the document handle chain: DataModel and TDocStd document handles both end here,
    // in ConstructTransientHandle.
    Module1.ConstructTransientHandle((Handle_Standard_Transient*)i);

    return i;
  }
}

partial class Module1
{
  internal static unsafe Handle_TDocStd_Document* ConstructTDocStdDocumentHandle(Handle_TDocStd_Document* i)
  {
    // A TDocStd document handle is built as a CDM document handle.
    Module1.ConstructCdmDocumentHandle((Handle_CDM_Document*)i);

    return i;
  }
}

partial class Module1
{
  internal static unsafe Handle_CDM_Application* ConstructCdmApplicationHandle(
    Handle_CDM_Application* i,
    CDM_Application* anItem)
  {
    // Binds anItem at the Standard_Transient level. CDF, TDocStd and StdAppNative application
    // handles all end in this call.
    Module1.ConstructTransientHandle(
      (Handle_Standard_Transient*)i,
      (Standard_Transient*)anItem);

    return i;
  }
}

partial class Module1
{
  internal static unsafe Handle_DataModel_Document* ConstructDataModelDocumentHandle(
    Handle_DataModel_Document* i)
  {
    // Starts the chain DataModel, then TDocStd, then CDM, then ConstructTransientHandle.
    Module1.ConstructTDocStdDocumentHandle((Handle_TDocStd_Document*)i);

    return i;
  }
}

partial class Module1
{
  internal static unsafe Handle_Message_Messenger* ConstructMessengerHandle(Handle_Message_Messenger* i)
  {
    // Messenger handles start out through the shared-handle base, like the printer handles.
    Module1.ConstructSharedHandle((Handle_MMgt_TShared*)i);

    return i;
  }

  internal static unsafe Handle_Message_Messenger* AssignMessengerHandleFrom(
    Handle_Message_Messenger* i,
    Handle_Message_Messenger* aHandle)
  {
    // Used when the source is itself a handle. The object is fetched raw from aHandle and then
    // assigned.
    Module1.AssignTransientObject(
      (Handle_Standard_Transient*)i,
      Module1.TransientHandleRawAccess((Handle_Standard_Transient*)aHandle));

    Handle_Message_Messenger* t = i;
    return t;
  }

  /// <summary>
  /// Takes the object pointer directly, so no raw-access step on a source handle is needed.
  /// </summary>
  internal static unsafe Handle_Message_Messenger* AssignMessengerHandleFrom(
    Handle_Message_Messenger* i,
    Message_Messenger* anItem)
  {
    Module1.AssignTransientObject(
      (Handle_Standard_Transient*)i,
      (Standard_Transient*)anItem);

    Handle_Message_Messenger* t = i;
    return t;
  }
}

partial class Module1
{
  internal static unsafe Handle_DataModel_IDataModel* ConstructIDataModelHandle(
    Handle_DataModel_IDataModel* i)
  {
    // Leaves i as an empty handle at the Standard_Transient level.
    Module1.ConstructTransientHandle((Handle_Standard_Transient*)i);

    return i;
  }

  internal static unsafe Handle_DataModel_IDataModel* AssignIDataModelHandle(
    Handle_DataModel_IDataModel* i,
    DataModel_IDataModel* anItem)
  {
    // Rebinds i to anItem with no type check on the object.
    Module1.AssignTransientObject(
      (Handle_Standard_Transient*)i,
      (Standard_Transient*)anItem);

    Handle_DataModel_IDataModel* t = i;
    return t;
  }
}

partial class Module1
{
  internal static unsafe Handle_DataModel_Document* IDataModelDocumentHandle(
    DataModel_IDataModel* i)
  {
    // The document handle is embedded 8 bytes into the data model object. This returns its address
    // without adding a reference.
    Handle_DataModel_Document* t = (Handle_DataModel_Document*)((IntPtr)i + 8);

    return t;
  }
}

partial class Module1
{
  internal static unsafe void SetIDataModelMessenger(
    DataModel_IDataModel* i,
    Handle_Message_Messenger* theMessenger)
  {
    // The messenger handle lives at offset 108 of the data model and is replaced there by
    // assignment.
    Module1.AssignMessengerHandleFrom(
      (Handle_Message_Messenger*)((IntPtr)i + 108),
      theMessenger);
  }
}

partial class Module1
{
  /// <summary>
  /// Each application handle level casts one step down, ending in ConstructCdmApplicationHandle.
  /// </summary>
  internal static unsafe Handle_CDF_Application* ConstructCdfApplicationHandle(
    Handle_CDF_Application* i,
    CDF_Application* anItem)
  {
    Module1.ConstructCdmApplicationHandle(
      (Handle_CDM_Application*)i,
      (CDM_Application*)anItem);

    return i;
  }

  internal static unsafe Handle_TDocStd_Application* ConstructTDocStdApplicationHandle(
    Handle_TDocStd_Application* i,
    TDocStd_Application* anItem)
  {
    // A TDocStd application handle is built as a CDF one, so the object is bound at the CDM level.
    Module1.ConstructCdfApplicationHandle(
      (Handle_CDF_Application*)i,
      (CDF_Application*)anItem);

    return i;
  }

  internal static unsafe Handle_StdAppNative* ConstructStdAppNativeHandle(
    Handle_StdAppNative* i,
    StdAppNative* anItem)
  {
    // Binds a StdAppNative through three base levels before ConstructTransientHandle does the
    // work.
    Module1.ConstructTDocStdApplicationHandle(
      (Handle_TDocStd_Application*)i,
      (TDocStd_Application*)anItem);

    return i;
  }
}

partial class Module1
{
  internal static unsafe StdAppNative* StdAppNativeFromHandle(
    Handle_StdAppNative* i)
  {
    // The cast is not checked, so the handle must really hold a StdAppNative. An empty handle
    // yields whatever AccessTransientObject gives for it.
    StdAppNative* t =
      (StdAppNative*)Module1.AccessTransientObject(
        (Handle_Standard_Transient*)i);

    return t;
  }
}

partial class Module1
{
  internal static unsafe Handle_Message_PrinterOStream*
    ConstructPrinterOStreamHandle(Handle_Message_PrinterOStream* i, Message_PrinterOStream* anItem)
  {
    // A PrinterOStream handle is built as a Message_Printer handle with anItem, so it ends in
    // ConstructSharedHandle.
    Module1.ConstructMessagePrinterHandle((Handle_Message_Printer*)i, (Message_Printer*)anItem);

    return i;
  }
}

partial class Module1
{
  internal static unsafe Message_PrinterOStream* PrinterOStreamFromHandle(
    Handle_Message_PrinterOStream* i)
  {
    // Returns the raw object held by the handle. The caller must not outlive the handle's
    // reference.
    Message_PrinterOStream* t =
      (Message_PrinterOStream*)Module1.AccessTransientObject(
        (Handle_Standard_Transient*)i);

    return t;
  }
}

partial class Module1
{
  /// <summary>
  /// useUtf8 is written as an int at offset 20 exactly as given. It is not turned into 0 or 1, so a
  /// value of 2 is stored as 2.
  /// </summary>
  internal static unsafe void SetPrinterOStreamUseUtf8(
    Message_PrinterOStream* i,
    uint useUtf8)
  {
    *(int*)((IntPtr)i + 20) = (int)useUtf8;
  }
}

partial class Module1
{
  internal static unsafe void DestroyStdAppNativeHandle(
    Handle_StdAppNative* i)
  {
    // A StdAppNative handle is released as a TDocStd application handle.
    Module1.DestroyTDocStdApplicationHandle((Handle_TDocStd_Application*)i);
  }
}

partial class Module1
{
  internal static unsafe void DestroyMessengerHandle(Handle_Message_Messenger* i)
  {
    // The messenger handle release pairs with the ConstructSharedHandle call in
    // ConstructMessengerHandle.
    Module1.DestroySharedHandle((Handle_MMgt_TShared*)i);
  }
}

partial class Module1
{
  internal static unsafe void DestroyPrinterOStreamHandle(Handle_Message_PrinterOStream* i)
  {
    // A PrinterOStream handle is released as a printer handle, which ends in DestroySharedHandle.
    Module1.DestroyMessagePrinterHandle((Handle_Message_Printer*)i);
  }
}

partial class Module1
{
  internal static unsafe void DestroyDataModelDocumentHandle(
    Handle_DataModel_Document* i)
  {
    // A DataModel document handle is released at the TDocStd document level.
    Module1.DestroyTDocStdDocumentHandle((Handle_TDocStd_Document*)i);
  }
}

partial class Module1
{
  /// <summary>
  /// Each slot is read as a 4-byte int, which matches the 4-byte handle storage the Delete methods
  /// free.
  /// </summary>
  internal static unsafe int TransientHandlesDiffer(
    Handle_Standard_Transient* i,
    Handle_Standard_Transient* right)
  {
    // Handles are compared by the pointer they hold, not by the objects they point to. The result
    // is 1 when the pointers differ and 0 when they match.
    int x = (*(int*)i != *(int*)right) ? 1 : 0;
    int t = x;

    return t;
  }
}

partial class Module1
{
  internal static unsafe void bui(
    TCollection_ExtendedString* i,
    TCollection_ExtendedString* other)
  {
    // Forwards both strings to drh with no other step.
    Module1.drh(i, other);
  }
}

partial class Module1
{
  internal static unsafe uint buk(
    TCollection_AsciiString* i,
    TCollection_AsciiString* other)
  {
    // Returns dpd's result unchanged.
    uint t = Module1.dpd(i, other);

    return t;
  }
}

partial class Module1
{
  internal static unsafe void DestroyExtendedStringSequence(
    TColStd_SequenceOfExtendedString* i)
  {
    // The sequence is torn down by clearing it. No other step is taken.
    Module1.ClearExtendedStringSequence(i);
  }
}

partial class Module1
{
  internal static unsafe TCollection_ExtendedString* GetExtendedStringSequenceValue(
    TColStd_SequenceOfExtendedString* i,
    int Index)
  {
    // Index goes to ExtendedStringSequenceValue as it is. Nothing here checks its range.
    TCollection_ExtendedString* t = Module1.ExtendedStringSequenceValue(i, Index);

    return t;
  }
}

partial class Module1
{
  internal static unsafe TColStd_SequenceOfExtendedString* ConstructExtendedStringSequence(
    TColStd_SequenceOfExtendedString* i)
  {
    // The sequence is constructed as a base sequence. The cast does not move the address.
    Module1.ConstructBaseSequence((TCollection_BaseSequence*)i);

    return i;
  }
}

partial class Module1
{
  internal static unsafe void DestroyIntegerList(
    TColStd_ListOfInteger* i)
  {
    // The list is torn down by clearing it through ClearIntegerList.
    Module1.ClearIntegerList(i);
  }
}

partial class Module1
{
  internal static unsafe DataModel_Document*
    DataModelDocumentFromHandle(Handle_DataModel_Document* i)
  {
    // Returns the raw DataModel_Document with an unchecked cast. The handle keeps the object
    // alive.
    DataModel_Document* t =
      (DataModel_Document*)Module1.AccessTransientObject(
        (Handle_Standard_Transient*)i);

    return t;
  }
}

partial class Module1
{
  internal static unsafe Message_Messenger*
    MessengerFromHandle(Handle_Message_Messenger* i)
  {
    // Returns the raw messenger with an unchecked cast.
    Message_Messenger* t =
      (Message_Messenger*)Module1.AccessTransientObject(
        (Handle_Standard_Transient*)i);

    return t;
  }
}

partial class Module1
{
  internal static unsafe PCDM_ReaderStatus ModelReaderStatus(ModelNative* i)
  {
    // The reader status is read from offset 4 of the native model object.
    PCDM_ReaderStatus t = (PCDM_ReaderStatus)(*((int*)((IntPtr)i + 4)));
    return t;
  }

  internal static void InitCoreConfusionTolerance()
  {
    // Stores the current precision value in a static field, so later reads of
    // CoreConfusionTolerance do not need the call.
    Module1.CoreConfusionTolerance = Module1.CorePrecisionConfusion();
  }

  internal static void InitCoreSquareConfusionTolerance()
  {
    // CoreSquareConfusionTolerance holds the square of the value that CorePrecisionConfusion returns, recomputed on each call.
    Module1.CoreSquareConfusionTolerance = Module1.CorePrecisionConfusion() * Module1.CorePrecisionConfusion();
  }

  internal static unsafe Handle_BinMDF_ADriver*
    ConstructADriverHandle(Handle_BinMDF_ADriver* i)
  {
    // Driver handles start out through the shared-handle base.
    Module1.ConstructSharedHandle((Handle_MMgt_TShared*)i);

    return i;
  }

  internal static unsafe Handle_BinMDF_ADriver* AssignADriverHandle(
    Handle_BinMDF_ADriver* i,
    Handle_BinMDF_ADriver* aHandle)
  {
    // Assigns the object held by aHandle into i. GetADriverAndTypeId uses this to fill its
    // theDriver out-parameter.
    Module1.AssignTransientObject(
      (Handle_Standard_Transient*)i,
      Module1.TransientHandleRawAccess((Handle_Standard_Transient*)aHandle));

    Handle_BinMDF_ADriver* t = i;
    return t;
  }

  internal static unsafe Handle_DataModel_AttCurveDriver* ConstructAttCurveDriverHandle(
    Handle_DataModel_AttCurveDriver* i)
  {
    // Curve driver handles are built as plain ADriver handles.
    Module1.ConstructADriverHandle((Handle_BinMDF_ADriver*)i);

    return i;
  }

  internal static unsafe DataModel_AttCurveDriver* AttCurveDriverFromHandle(
    Handle_DataModel_AttCurveDriver* i)
  {
    // Returns the raw curve driver with an unchecked cast.
    DataModel_AttCurveDriver* t =
      (DataModel_AttCurveDriver*)Module1.AccessTransientObject(
        (Handle_Standard_Transient*)i);

    return t;
  }

  internal static unsafe void DestroyADriverHandle(
    Handle_BinMDF_ADriver* i)
  {
    // Releases the handle through DestroySharedHandle. Both curve driver destroy methods reach
    // this call.
    Module1.DestroySharedHandle((Handle_MMgt_TShared*)i);
  }

  internal static unsafe Handle_DataModel_AttCurve3dDriver*
    ConstructAttCurve3dDriverHandle(Handle_DataModel_AttCurve3dDriver* i)
  {
    // Built the same way as the 2D curve driver handle, at the ADriver level.
    Module1.ConstructADriverHandle((Handle_BinMDF_ADriver*)i);

    return i;
  }

  internal static unsafe DataModel_AttCurve3dDriver* AttCurve3dDriverFromHandle(
    Handle_DataModel_AttCurve3dDriver* i)
  {
    DataModel_AttCurve3dDriver* t =
      (DataModel_AttCurve3dDriver*)Module1.AccessTransientObject(
        (Handle_Standard_Transient*)i);

    return t;
  }

  internal static unsafe BinMDF_ADriverTable*
    ADriverTableFromHandle(Handle_BinMDF_ADriverTable* i)
  {
    // Returns the raw driver table. GetADriverAndTypeId reads its two maps at offsets 8 and 32
    // from such a pointer.
    BinMDF_ADriverTable* t =
      (BinMDF_ADriverTable*)Module1.AccessTransientObject(
        (Handle_Standard_Transient*)i);

    return t;
  }

  internal static unsafe DataModel_INest*
    INestFromHandle(Handle_DataModel_INest* i)
  {
    // Returns the raw object with an unchecked cast, like the other FromHandle accessors below.
    // The handle must hold an object of the named type.
    DataModel_INest* t =
      (DataModel_INest*)Module1.AccessTransientObject(
        (Handle_Standard_Transient*)i);

    return t;
  }

  internal static unsafe DataModel_IGroup*
    IGroupFromHandle(Handle_DataModel_IGroup* i)
  {
    DataModel_IGroup* t =
      (DataModel_IGroup*)Module1.AccessTransientObject(
        (Handle_Standard_Transient*)i);

    return t;
  }

  internal static unsafe DataModel_IPhase*
    IPhaseFromHandle(Handle_DataModel_IPhase* i)
  {
    DataModel_IPhase* t =
      (DataModel_IPhase*)Module1.AccessTransientObject(
        (Handle_Standard_Transient*)i);

    return t;
  }

  internal static unsafe DataModel_IPose*
    IPoseFromHandle(Handle_DataModel_IPose* i)
  {
    DataModel_IPose* t =
      (DataModel_IPose*)Module1.AccessTransientObject(
        (Handle_Standard_Transient*)i);

    return t;
  }

  internal static unsafe void DestroyIPoseHandle(
    Handle_DataModel_IPose* i)
  {
    // Pose handles are released at the INestable level, as are machine entity handles.
    Module1.DestroyINestableHandle((Handle_DataModel_INestable*)i);
  }

  internal static unsafe DataModel_IAlgoContainer*
    IAlgoContainerFromHandle(Handle_DataModel_IAlgoContainer* i)
  {
    DataModel_IAlgoContainer* t =
      (DataModel_IAlgoContainer*)Module1.AccessTransientObject(
        (Handle_Standard_Transient*)i);

    return t;
  }

  internal static unsafe DataModel_IGroupsContainer* IGroupsContainerFromHandle(
    Handle_DataModel_IGroupsContainer* i)
  {
    DataModel_IGroupsContainer* t =
      (DataModel_IGroupsContainer*)Module1.AccessTransientObject(
        (Handle_Standard_Transient*)i);

    return t;
  }

  internal static unsafe Handle_DataModel_IParameter* ConstructIParameterHandle(
    Handle_DataModel_IParameter* i,
    Handle_DataModel_IParameter* aHandle)
  {
    // The parameter handle is built from aHandle at the IObject level.
    Module1.ConstructIObjectHandle(
      (Handle_DataModel_IObject*)i,
      (Handle_DataModel_IObject*)aHandle);

    return i;
  }

  internal static unsafe Handle_DataModel_IParametersContainer* ConstructIParametersContainerHandle(
    Handle_DataModel_IParametersContainer* i,
    Handle_DataModel_IParametersContainer* aHandle)
  {
    // The container handle is built from aHandle at the BaseContainer level. The preferences and
    // phase container handles use the same call.
    Module1.ConstructBaseContainerHandle(
      (Handle_DataModel_BaseContainer*)i,
      (Handle_DataModel_BaseContainer*)aHandle);

    return i;
  }

  internal static unsafe Handle_DataModel_IPreferencesContainer* ConstructIPreferencesContainerHandle(
    Handle_DataModel_IPreferencesContainer* i,
    Handle_DataModel_IPreferencesContainer* aHandle)
  {
    Module1.ConstructBaseContainerHandle(
      (Handle_DataModel_BaseContainer*)i,
      (Handle_DataModel_BaseContainer*)aHandle);

    return i;
  }

  internal static unsafe DataModel_IShapesContainer* IShapesContainerFromHandle(
    Handle_DataModel_IShapesContainer* i)
  {
    DataModel_IShapesContainer* t =
      (DataModel_IShapesContainer*)Module1.AccessTransientObject(
        (Handle_Standard_Transient*)i);

    return t;
  }

  internal static unsafe Handle_DataModel_ITextObject* ConstructITextObjectHandle(
    Handle_DataModel_ITextObject* i,
    Handle_DataModel_ITextObject* aHandle)
  {
    // Text object handles are built at the IGroupable level, the same level that
    // DestroyITextObjectHandle releases at.
    Module1.ConstructIGroupableHandle(
      (Handle_DataModel_IGroupable*)i,
      (Handle_DataModel_IGroupable*)aHandle);

    return i;
  }

  internal static unsafe DataModel_ITextObject* ITextObjectFromHandle(
    Handle_DataModel_ITextObject* i)
  {
    DataModel_ITextObject* t =
      (DataModel_ITextObject*)Module1.AccessTransientObject(
        (Handle_Standard_Transient*)i);

    return t;
  }

  internal static unsafe DataModel_ITextContainer* ITextContainerFromHandle(
    Handle_DataModel_ITextContainer* i)
  {
    DataModel_ITextContainer* t =
      (DataModel_ITextContainer*)Module1.AccessTransientObject(
        (Handle_Standard_Transient*)i);

    return t;
  }

  internal static unsafe DataModel_IToolpathContainer* IToolpathContainerFromHandle(
    Handle_DataModel_IToolpathContainer* i)
  {
    DataModel_IToolpathContainer* t =
      (DataModel_IToolpathContainer*)Module1.AccessTransientObject(
        (Handle_Standard_Transient*)i);

    return t;
  }

  internal static unsafe DataModel_ITool*
    IToolFromHandle(
      Handle_DataModel_ITool* i)
  {
    DataModel_ITool* t =
      (DataModel_ITool*)Module1.AccessTransientObject(
        (Handle_Standard_Transient*)i);

    return t;
  }

  internal static unsafe DataModel_IToolsContainer*
    IToolsContainerFromHandle(
      Handle_DataModel_IToolsContainer* i)
  {
    DataModel_IToolsContainer* t =
      (DataModel_IToolsContainer*)Module1.AccessTransientObject(
        (Handle_Standard_Transient*)i);

    return t;
  }

  internal static unsafe DataModel_INestsContainer*
    INestsContainerFromHandle(
      Handle_DataModel_INestsContainer* i)
  {
    DataModel_INestsContainer* t =
      (DataModel_INestsContainer*)Module1.AccessTransientObject(
        (Handle_Standard_Transient*)i);

    return t;
  }

  internal static unsafe DataModel_IPoseContainer*
    IPoseContainerFromHandle(
      Handle_DataModel_IPoseContainer* i)
  {
    DataModel_IPoseContainer* t =
      (DataModel_IPoseContainer*)Module1.AccessTransientObject(
        (Handle_Standard_Transient*)i);

    return t;
  }

  internal static unsafe Handle_DataModel_IPhaseContainer* ConstructIPhaseContainerHandle(
    Handle_DataModel_IPhaseContainer* i,
    Handle_DataModel_IPhaseContainer* aHandle)
  {
    Module1.ConstructBaseContainerHandle(
      (Handle_DataModel_BaseContainer*)i,
      (Handle_DataModel_BaseContainer*)aHandle);

    return i;
  }

  internal static unsafe DataModel_IPhaseContainer* IPhaseContainerFromHandle(
    Handle_DataModel_IPhaseContainer* i)
  {
    DataModel_IPhaseContainer* t =
      (DataModel_IPhaseContainer*)Module1.AccessTransientObject(
        (Handle_Standard_Transient*)i);

    return t;
  }

  internal static unsafe DataModel_IFiducial* IFiducialFromHandle(
    Handle_DataModel_IFiducial* i)
  {
    DataModel_IFiducial* t =
      (DataModel_IFiducial*)Module1.AccessTransientObject(
        (Handle_Standard_Transient*)i);

    return t;
  }

  internal static unsafe DataModel_IGeom25Container* IGeom25ContainerFromHandle(
    Handle_DataModel_IGeom25Container* i)
  {
    DataModel_IGeom25Container* t =
      (DataModel_IGeom25Container*)Module1.AccessTransientObject(
        (Handle_Standard_Transient*)i);

    return t;
  }

  internal static unsafe DataModel_IMachineEntity* IMachineEntityFromHandle(
    Handle_DataModel_IMachineEntity* i)
  {
    DataModel_IMachineEntity* t =
      (DataModel_IMachineEntity*)Module1.AccessTransientObject(
        (Handle_Standard_Transient*)i);

    return t;
  }

  internal static unsafe void DestroyIMachineEntityHandle(
    Handle_DataModel_IMachineEntity* i)
  {
    // Released at the INestable level, like pose handles.
    Module1.DestroyINestableHandle((Handle_DataModel_INestable*)i);
  }

  internal static unsafe DataModel_IMachineEntityContainer* IMachineEntityContainerFromHandle(
    Handle_DataModel_IMachineEntityContainer* i)
  {
    DataModel_IMachineEntityContainer* t =
      (DataModel_IMachineEntityContainer*)Module1.AccessTransientObject(
        (Handle_Standard_Transient*)i);

    return t;
  }

  internal static unsafe void DestroyIFiducialHandle(
    Handle_DataModel_IFiducial* i)
  {
    // Fiducial handles are released at the IGroupable level.
    Module1.DestroyIGroupableHandle((Handle_DataModel_IGroupable*)i);
  }

  internal static unsafe Handle_BinMDF_ADriver*
    FindADriverOfType(
      BinMDF_TypeADriverMap* i,
      Handle_Standard_Type* K)
  {
    // GetADriverAndTypeId calls this only after ADriverMapIsBound has reported the type as
    // present.
    Handle_BinMDF_ADriver* t = Module1.ADriverMapFind(i, K);

    return t;
  }

  internal static unsafe int GetADriverAndTypeId(
    BinMDF_ADriverTable* i,
    Handle_Standard_Type* theType,
    Handle_BinMDF_ADriver* theDriver)
  {
    int t = 0;

    // The driver is looked up first and the type id only after; 0 is returned when the type has no
    // driver or no id. theDriver is assigned only when the type is found in the driver map.
    if (Module1.ADriverMapIsBound((BinMDF_TypeADriverMap*)((IntPtr)i + 8), theType) != 0u)
    {
      Module1.AssignADriverHandle(
        theDriver,
        Module1.FindADriverOfType((BinMDF_TypeADriverMap*)((IntPtr)i + 8), theType));

      // If the type is in the driver map but not in the id map, theDriver is still filled in while
      // the result stays 0. A result of 0 alone therefore does not tell the caller whether
      // theDriver was set.
      if (Module1.TypeIdMapIsBound((BinMDF_TypeIdMap*)((IntPtr)i + 32), theType) != 0u)
      {
        // The id map sits 32 bytes into the table and the driver map 8 bytes in. Both offsets must
        // match the native layout of the table.
        t = *(Module1.TypeIdMapFind((BinMDF_TypeIdMap*)((IntPtr)i + 32), theType));
      }
    }

    int x = t;
    return x;
  }

  internal static unsafe uint IntegerListIteratorMore(TColStd_ListIteratorOfListOfInteger* i)
  {
    // The iterator has more items while its current-node pointer at offset 0 is non-null.
    int x = (*(int *)((IntPtr)i + 0) != 0) ? 1 : 0;
    uint t = (uint)x;

    return t;
  }

  internal static unsafe CDF_Session* CdfSessionFromHandle(Handle_CDF_Session* i)
  {
    // Returns the raw CDF_Session with an unchecked cast.
    CDF_Session* t =
      (CDF_Session*)Module1.AccessTransientObject(
        (Handle_Standard_Transient*)i);

    return t;
  }

  internal static unsafe void* DeleteModelNative(ModelNative* i, uint t)
  {
    // The object is destroyed while its memory is still valid; freeing first would leave the
    // destroy step reading freed storage.
    Module1.DestroyModelNative(i);

    // The native object is destroyed with DestroyModelNative first, and its memory is freed only when bit 0 of t
    // is set.
    if ((t & 1u) != 0u)
    {
      delete(i);
    }

    void* x = (void*)i;
    return x;
  }

  internal static string getFileNameCodeCustomDataID(
      string theTempDir,
      string theOriginalFilePath,
      int theCustomDataID
    )
  {
    System.IO.FileInfo info = null;

    // FileInfo is used only for its Name, and it does not need the file to exist. A null path
    // throws ArgumentNullException and an empty one throws ArgumentException.
    info = new System.IO.FileInfo(theOriginalFilePath);

    // This is the inverse of getCustomDataID: only the file name of the original path is kept, and
    // ".custom_id.<id>" is appended so that the ID is the text after the last dot. For example dir
    // "C:\t", file "x.tmp" and id 7 give "C:\t\x.tmp.custom_id.7".
    string codedfileName =
      string.Format(
        "{0}{1}{2}.custom_id.{3}",
        theTempDir,
        Path.DirectorySeparatorChar,
        info.Name,
        theCustomDataID
      );

    // A separator is always added, so a theTempDir that already ends in one gives a doubled
    // separator in the result.
    return codedfileName;
  }

  // Gets the CustomDataID in the form of ".../tempFile.tmp.custom_id.-1563".
  internal static int getCustomDataID(string theCodedFileName)
  {
    int customDataID;
    // A null theCodedFileName throws NullReferenceException at the LastIndexOf call. A name ending
    // in "." leaves an empty string, which fails to parse and gives -1.
    string _customDataID = null;

    // Everything after the last dot is parsed, so a name with no dot is parsed whole. For
    // "a.tmp.custom_id.-1563" the text parsed is "-1563" and the result is -1563.
    _customDataID =
      theCodedFileName.Substring(theCodedFileName.LastIndexOf('.') + 1);

    customDataID = -1;

    // TryParse sets its out value to 0 on failure, so -1 is assigned again here. An ID of -1 and
    // an unreadable suffix therefore give the same result.
    if (!int.TryParse(_customDataID, out customDataID))
    {
      customDataID = -1;
    }

    return customDataID;
  }

  internal static unsafe string getTempFileName(
    char* theOutFile, char* theOutDir)
  {
    // Returns the full path, while the native buffers get the file name and the directory
    // separately.
    string tempFilePath = null;
    System.IO.FileInfo info = null;

    // GetTempFileName creates an empty file to reserve the name, and that file is deleted right
    // away, so only the name and directory are handed out. The file does not exist when this
    // method returns.
    tempFilePath = System.IO.Path.GetTempFileName();
    System.IO.File.Delete(tempFilePath);
    // FileInfo still reports Name and Directory for the deleted path, because it reads them from
    // the path string and does not need the file.
    info = new System.IO.FileInfo(tempFilePath);

    // Both native buffers must hold at least 2048 chars, which is the limit passed to
    // ConvertToUni.
    Util.ConvertToUni(info.Name, 2048, theOutFile);
    Util.ConvertToUni(info.Directory.FullName, 2048, theOutDir);

    return tempFilePath;
  }

  internal static unsafe void removeFile(char *theDir, char *theFileName)
  {
    string filepath = null;

    // Null pointers mean there is nothing to remove. A missing file is skipped rather than making
    // Delete fail.
    if (theDir != null && theFileName != null)
    {
      // new string(char*) reads up to the first null char, so both native buffers must be
      // null-terminated.
      filepath = System.IO.Path.Combine(new string(theDir), new string(theFileName));

      if (System.IO.File.Exists(filepath))
      {
        System.IO.File.Delete(filepath);
      }
    }
  }

  internal static unsafe void DestroyADriverTableHandle(
    Handle_BinMDF_ADriverTable* i)
  {
    // The driver table handle is released directly through DestroySharedHandle.
    Module1.DestroySharedHandle((Handle_MMgt_TShared*)i);
  }

  internal static unsafe void DestroyAttCurveDriverHandle(
    Handle_DataModel_AttCurveDriver* i)
  {
    // Both curve driver handle kinds are released as ADriver handles.
    Module1.DestroyADriverHandle((Handle_BinMDF_ADriver*)i);
  }

  internal static unsafe void DestroyAttCurve3dDriverHandle(
    Handle_DataModel_AttCurve3dDriver* i)
  {
    Module1.DestroyADriverHandle((Handle_BinMDF_ADriver*)i);
  }

  internal static unsafe void DestroyIMachineEntityContainerHandle(
    Handle_DataModel_IMachineEntityContainer* i)
  {
    // Container handles, such as machine entity, shapes, groups, tools, texts, nests, poses,
    // phases and geometry containers, are released at the BaseContainer level.
    Module1.DestroyBaseContainerHandle((Handle_DataModel_BaseContainer*)i);
  }

  internal static unsafe void DestroyIShapesContainerHandle(
    Handle_DataModel_IShapesContainer* i)
  {
    Module1.DestroyBaseContainerHandle((Handle_DataModel_BaseContainer*)i);
  }

  internal static unsafe void DestroyIGroupsContainerHandle(
    Handle_DataModel_IGroupsContainer* i)
  {
    Module1.DestroyBaseContainerHandle((Handle_DataModel_BaseContainer*)i);
  }

  internal static unsafe void DestroyIToolsContainerHandle(
    Handle_DataModel_IToolsContainer* i)
  {
    Module1.DestroyBaseContainerHandle((Handle_DataModel_BaseContainer*)i);
  }

  internal static unsafe void DestroyIToolHandle(
    Handle_DataModel_ITool* i)
  {
    // Tool and nest handles are released at the IObject level, not at the container level.
    Module1.DestroyIObjectHandle((Handle_DataModel_IObject*)i);
  }

  internal static unsafe void DestroyIFiducialContainerHandle(
    Handle_DataModel_IFiducialContainer* i)
  {
    Module1.DestroyBaseContainerHandle((Handle_DataModel_BaseContainer*)i);
  }

  internal static unsafe void DestroyITextContainerHandle(
    Handle_DataModel_ITextContainer* i)
  {
    Module1.DestroyBaseContainerHandle((Handle_DataModel_BaseContainer*)i);
  }

  internal static unsafe void DestroyITextObjectHandle(
    Handle_DataModel_ITextObject* i)
  {
    Module1.DestroyIGroupableHandle((Handle_DataModel_IGroupable*)i);
  }

  internal static unsafe void DestroyINestsContainerHandle(
    Handle_DataModel_INestsContainer* i)
  {
    Module1.DestroyBaseContainerHandle((Handle_DataModel_BaseContainer*)i);
  }

  internal static unsafe void DestroyINestHandle(
    Handle_DataModel_INest* i)
  {
    Module1.DestroyIObjectHandle((Handle_DataModel_IObject*)i);
  }

  internal static unsafe void DestroyIPoseContainerHandle(
    Handle_DataModel_IPoseContainer* i)
  {
    Module1.DestroyBaseContainerHandle((Handle_DataModel_BaseContainer*)i);
  }

  internal static unsafe void DestroyIPhaseContainerHandle(
    Handle_DataModel_IPhaseContainer* i)
  {
    Module1.DestroyBaseContainerHandle((Handle_DataModel_BaseContainer*)i);
  }

  internal static unsafe void DestroyIGeom25ContainerHandle(
    Handle_DataModel_IGeom25Container* i)
  {
    Module1.DestroyBaseContainerHandle((Handle_DataModel_BaseContainer*)i);
  }

  internal static unsafe void DestroyCdfSessionHandle(
    Handle_CDF_Session* i)
  {
    // The session handle is released with ReleaseTransientHandle, like the CDM message driver
    // handles.
    Module1.ReleaseTransientHandle((Handle_Standard_Transient*)i);
  }

  internal static unsafe Handle_DataModel_BaseContainer* 
    ContainerListIteratorValue(ContainerListIterator* i)
  {
    // The container handle is reached through the pointer stored at offset 4 of the iterator,
    // followed by a further offset of 4 inside that node.
    Handle_DataModel_BaseContainer* t =
      Module1.ContainerListNodeValue((ContainerListNode*)*(int*)((IntPtr)i + 4));

    return t;
  }

  /// <summary>
  /// Returns an address inside the node, not a copy, and takes no reference. The result stays valid
  /// only while the node does.
  /// </summary>
  internal static unsafe Handle_DataModel_BaseContainer*
    ContainerListNodeValue(ContainerListNode* i)
  {
    Handle_DataModel_BaseContainer* t =
      (Handle_DataModel_BaseContainer*)((IntPtr)i + 4);

    return t;
  }

  /// <summary>
  /// For a positive key the result is the remainder plus one: me = 23 and Upper = 10 gives 3 + 1 =
  /// 4. With Upper = 1 every key gives 1, and Upper = 0 throws DivideByZeroException.
  /// </summary>
  internal static int HashCode 
    (
      int          me, 
      int          Upper
    )
  {
    // Masking with 0x7fffffff clears the sign bit so negative keys still give a non-negative
    // remainder; the result lies in 1..Upper. For example me = -5 and Upper = 10 gives (0x7ffffffb
    // % 10) + 1 = 8. Upper must be positive or the modulo throws.
    int hash = ((me & 0x7fffffff) % Upper) + 1;

    return hash;
  }

  internal static uint IsEqual
    (
      int          One,
      int          Two
    )
  {
    // Returns 1 or 0 as a uint, the same boolean-as-uint convention the other predicates here use.
    int x = (One == Two) ? 1 : 0;

    uint t = (uint)x;
    return t;
  }

  internal static unsafe Handle_DataModel_IObject*
    ConstructIObjectHandle(
      Handle_DataModel_IObject* i,
      DataModel_IObject* anItem)
  {
    // Binds anItem at the Standard_Transient level. The IPhase handle constructor reaches this
    // call.
    Module1.ConstructTransientHandle(
      (Handle_Standard_Transient*)i,
      (Standard_Transient*)anItem);

    return i;
  }

  internal static unsafe uint 
    BaseMapIteratorHasMore(
      NCollection_BaseMap.Iterator* i)
  {
    // The map iterator is still valid while the field at offset 12 is non-zero.
    int x = (*(int *)((IntPtr)i + 12) != 0) ? 1 : 0;
    uint t = (uint)x;

    return t;
  }

  internal static unsafe int
    MapNbBuckets(
      NCollection_BaseMap* i)
  {
    // Offset 16 holds the bucket count that InitBaseMap stores from NbBuckets.
    int t =
      *(int *)((IntPtr)i + 16);

    return t;
  }

  internal static unsafe int
    MapExtent(
      NCollection_BaseMap* i)
  {
    // Offset 20 is the element count that MapIncrement and MapDecrement change and that
    // InitBaseMap sets to 0.
    int t =
      *(int *)((IntPtr)i + 20);

    return t;
  }

  internal static unsafe uint
    MapIsEmpty(
      NCollection_BaseMap* i)
  {
    // This tests the same offset 20 that MapExtent reads. Only an exact 0 counts as empty, so a
    // negative count counts as not empty.
    int x = (*(int *)((IntPtr)i + 20) == 0) ? 1 : 0;

    uint t = (uint)x;

    return t;
  }
  /// <summary>
  /// Resets the map header in place: offsets 0, 4 and 12 are zeroed, the bucket count goes to 16,
  /// and the extent at 20 starts at 0.
  /// </summary>
  internal static unsafe NCollection_BaseMap*
    InitBaseMap(
      NCollection_BaseMap* i,
      int                  NbBuckets,
      uint                 single)
  {
      *(int *)((IntPtr)i + 0) = 0;

      *(int *)((IntPtr)i + 4) = 0;

      // The flag stored at offset 8 is the inverse of single: 1 when single is 0, and 0 otherwise.
      uint x = (single == 0) ? 1u : 0u;

      *(int *)((IntPtr)i + 8) = (int)x;

      *(int *)((IntPtr)i + 12) = 0;

      *(int *)((IntPtr)i + 16) = NbBuckets;

      *(int *)((IntPtr)i + 20) = 0;

      // Offset 16 gets NbBuckets as passed, with no check. For example InitBaseMap(m, 101, 0)
      // leaves 101 buckets, the flag at 8 set to 1 and an extent of 0, and returns m so the call
      // can be chained.
      return i;
  }

  internal static unsafe uint
    MapResizable(
      NCollection_BaseMap* i)
  {
    // The result defaults to 1, and an empty map always keeps it.
    uint x = 1u;

    // Example: with 16 buckets and offset 12 equal to 0, an extent of 17 gives 1 and an extent of
    // 16 gives 0. A non-zero offset 12 gives 0 for any non-empty map.
    if (Module1.MapIsEmpty(i) == 0u)
    {
      // Returns 1 when the map is empty (extent 0), or when the value at offset 12 is 0 and the
      // extent is greater than the bucket count. Otherwise it returns 0.
      if (*(int *)((IntPtr)i + 12) != 0 ||
          *(int *)((IntPtr)i + 20) <= *(int *)((IntPtr)i + 16))
      {
        x = 0u;
      }
    }

    uint t = x;
    return t;
  }

  /// <summary>
  /// Adds 1 to the count at offset 20 that MapExtent and MapIsEmpty read. No upper bound is
  /// applied.
  /// </summary>
  internal static unsafe void
    MapIncrement(
      NCollection_BaseMap* i)
  {
    *(int *)((IntPtr)i + 20) =
      *((int*)((IntPtr)i + 20)) + 1;
  }

  /// <summary>
  /// Subtracts 1 with no floor, so a decrement at 0 leaves -1, which MapIsEmpty then reports as not
  /// empty.
  /// </summary>
  internal static unsafe void
    MapDecrement(
      NCollection_BaseMap* i)
  {
      *(int *)((IntPtr)i + 20) =
        *((int*)((IntPtr)i + 20)) - 1;
  }

  internal static unsafe Handle_DataModel_IPhase*
    ConstructIPhaseHandle(
      Handle_DataModel_IPhase* i,
      DataModel_IPhase* anItem)
  {
    // The phase handle is bound at the IObject level, which ends in ConstructTransientHandle.
    Module1.ConstructIObjectHandle(
      (Handle_DataModel_IObject*)i,
      (DataModel_IObject*)anItem);

    return i;
  }

  internal static unsafe Handle_DataModel_IPhaseContainer*
    ConstructIPhaseContainerHandle(
      Handle_DataModel_IPhaseContainer* i)
  {
    // Leaves i as an empty BaseContainer-level handle, unlike the two-argument overload, which
    // builds from another handle.
    Module1.ConstructBaseContainerHandle(
      (Handle_DataModel_BaseContainer*)i);

    return i;
  }

  internal static unsafe Handle_DataModel_ITool*
    ConstructIToolHandle(
      Handle_DataModel_ITool* i)
  {
    // Builds an empty tool handle at the IObject level.
    Module1.ConstructIObjectHandle(
      (Handle_DataModel_IObject*)i);

    return i;
  }

  internal static unsafe Handle_DataModel_ITool*
    AssignIToolHandle(
      Handle_DataModel_ITool* i,
      Handle_DataModel_ITool* aHandle)
  {
    // The object is read from aHandle and assigned into i, the same two-step pattern as the other
    // Assign methods.
    Module1.AssignTransientObject(
      (Handle_Standard_Transient*)i,
      TransientHandleRawAccess((Handle_Standard_Transient*)aHandle));

    Handle_DataModel_ITool* t = i;
    return t;
  }

  internal static unsafe Handle_DataModel_IToolpath*
    ConstructIToolpathHandle(
      Handle_DataModel_IToolpath* i)
  {
    // Toolpath handles are built at the IGroupable level, unlike tool handles, which use IObject.
    Module1.ConstructIGroupableHandle(
      (Handle_DataModel_IGroupable*)i);

    return i;
  }

  internal static unsafe Handle_DataModel_IToolpath*
    AssignIToolpathHandle(
      Handle_DataModel_IToolpath* i,
      Handle_DataModel_IToolpath* aHandle)
  {
    // Assigns the object held by aHandle into i and returns i for chaining.
    Module1.AssignTransientObject(
      (Handle_Standard_Transient*)i,
      TransientHandleRawAccess((Handle_Standard_Transient*)aHandle));

    Handle_DataModel_IToolpath* t = i;
    return t;
  }

  /// <summary>
  /// The result is the signed value of Order.CompareTo: negative when theObj1 has the lower order,
  /// positive when it has the higher one.
  /// </summary>
  internal static int compareOrders
  (
    PhaseDescriptorObject theObj1, 
    PhaseDescriptorObject theObj2
  )
  {
    // Phases sort in ascending Order. Equal orders compare as 0, so their relative position
    // depends on the sort used.
    int retVal = theObj1.Order.CompareTo(theObj2.Order);
    
    return retVal;
  }

  internal static unsafe void
    DestroyEtIterator(
      et* i)
  {
    // The pointer is cast to ey.Iterator* and forwarded. The cast does not move the address, and
    // the two sibling destroy methods below follow the same pattern.
    Module1.DestroyEyIterator(
      (ey.Iterator*) i);
  }
  internal static unsafe void
    DestroyEuIterator(
      eu* i)
  {
    Module1.DestroyExIterator(
      (ex.Iterator*) i);
  }
  internal static unsafe void
    DestroyEvIterator(
      ev.Iterator* i)
  {
    Module1.DestroyEzIterator(
      (ez.Iterator*) i);
  }
  internal static unsafe int
    EwExtent(
      ew* i)
  {
    // Counts the list stored 12 bytes into i through BaseListExtent. CreateEwIterator uses the
    // same offset.
    int t = Module1.BaseListExtent((NCollection_BaseList*)((IntPtr)i + 12));

    return t;
  }
  internal static unsafe ex.Iterator*
    CreateEwIterator(
      ew* i)
  {
    eu* t;

    ew* x;
    // The 12-byte iterator is allocated from the list's own allocator. If that allocation fails
    // the result is null and no iterator is built.
    eu* y = (eu*)Module1.AllocateEuIterator(12u, Module1.ExAllocator((ex*)i));

    if (y != null)
    {
      // The list sits 12 bytes into the owner. A null owner is passed on as null rather than as
      // the address 12.
      if (i != null)
      {
        x = (ew*)((IntPtr)i + 12);
      }
      else
      {
        x = null;
      }

      t = Module1.ConstructEuIterator(y, (NCollection_BaseList*)x);
    }
    else
    {
      t = null;
    }

    // The iterator is returned as ex.Iterator*, and a failed allocation stays null through the
    // cast.
    ex.Iterator* z = (ex.Iterator*)t;

    return z;
  }

  internal static unsafe int
    EsExtent(
      es* i)
  {
    // Reads the extent of the list 12 bytes into i, the same offset CreateEsIterator hands to the
    // iterator.
    int t = Module1.BaseListExtent((NCollection_BaseList*)((IntPtr)i + 12));

    return t;
  }
  internal static unsafe ey.Iterator*
    CreateEsIterator(
      es* i)
  {
    et* t;

    es* x;
    // Same pattern as CreateEwIterator: a 12-byte iterator is allocated from the list's allocator, and a null
    // owner is passed on as a null list.
    et* y = (et*)Module1.AllocateEtIterator(12u, Module1.EyAllocator((ey*)i));

    if (y != null)
    {
      if (i != null)
      {
        x = (es*)((IntPtr)i + 12);
      }
      else
      {
        x = null;
      }

      t = Module1.ConstructEtIterator(y, (NCollection_BaseList*)x);
    }
    else
    {
      t = null;
    }

    // Returned as ey.Iterator*; a null iterator from a failed allocation is passed through
    // unchanged.
    ey.Iterator* z = (ey.Iterator*)t;

    return z;
  }
  internal static unsafe uint
    EtIteratorMore(et* i)
  {
    // The list iterator has a current node while offset 4 is non-null.
    int x = (*(int *)((IntPtr)i + 4) != 0) ? 1 : 0;

    uint t = (uint)x;
    return t;
  }

  /// <summary>
  /// Moves the node at offset 4 into offset 8 first and only then advances offset 4 to the next
  /// node from ListNodeNextPointer. In the other order the node being left would be lost. Calling
  /// this when EtIteratorMore returns 0 passes a null node to ListNodeNextPointer.
  /// </summary>
  internal static unsafe void
    EtIteratorNext(et* i)
  {
      *(int *)((IntPtr)i + 8) =
        *(int *)((IntPtr)i + 4);

      *(int*)((IntPtr)i + 4) =
        *(int *)Module1.ListNodeNextPointer(*(int*)((IntPtr)i + 4));
  }
}
