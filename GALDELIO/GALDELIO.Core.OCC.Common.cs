using System;
using System.IO;
using GALDELIO.Core.OCC.Common;
using IContracts = GALDELIO.Core.IContracts;

internal partial class Module1
{
  internal static unsafe void* bsg(Handle_Poly_PolyCurve2d* i, uint t)
  {
    Module1.brb(i);

    // Bit 0 of t asks for the handle's own 4-byte storage to be freed after release. In every case
    // the pointer is returned unchanged, and when the bit is set it no longer points to valid
    // storage.
    if ((t & 1u) != 0u)
    {
      Module1.arf((void*)i, 4u);
    }

    void* x = (void*)i;
    return x;
  }
}

internal partial class Module1
{
  internal static unsafe Standard_Transient* bsh(Handle_Standard_Transient* i)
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
  internal static unsafe void* bsi(uint size)
  {
    void* i =
      Module1.cwx(size);

    return i;
  }
}

partial class Module1
{
  internal static unsafe Handle_Message_Printer* atx(Handle_Message_Printer* i)
  {
    Module1.arg((Handle_MMgt_TShared*)i);

    return i;
  }

  internal static unsafe Handle_Message_Printer* atx(
    Handle_Message_Printer* i,
    Message_Printer* anItem)
  {
    Module1.arg(
      (Handle_MMgt_TShared*)i,
      (MMgt_TShared*)anItem);

    return i;
  }

  internal static unsafe Handle_Message_Printer* bsj(
    Handle_Message_Printer* i,
    Handle_Message_Printer* aHandle)
  {
    // The source object is fetched first and then assigned through cvp. Self-assignment passes the
    // same object back in.
    Module1.cvp(
      (Handle_Standard_Transient*)i,
      Module1.ard((Handle_Standard_Transient*)aHandle));

    Handle_Message_Printer* t = i;
    return t;
  }

  internal static unsafe Handle_Standard_Type* arj(
    Handle_Standard_Type* i,
    Standard_Type* anItem)
  {
    Module1.ara(
      (Handle_Standard_Transient*)i,
      (Standard_Transient*)anItem);

    return i;
  }
}

partial class Module1
{
  internal static unsafe void bsk(
    TCollection_ExtendedString* i,
    TCollection_ExtendedString* fromwhere)
  {
    Module1.don(i, fromwhere);
  }
}

partial class Module1
{
  internal static unsafe void bsl(
    TCollection_AsciiString* i,
    TCollection_AsciiString* fromwhere)
  {
    Module1.dog(i, fromwhere);
  }
}

partial class Module1
{
  internal static unsafe int bsm(TCollection_AsciiString* i)
  {
    int t = *(int*)((IntPtr)i + 4);

    return t;
  }
}

partial class Module1
{
  internal static unsafe void bss(Message_Printer* i)
  {
    Module1.azw((MMgt_TShared*)i);
  }
}

partial class Module1
{
  internal static unsafe void bst(MessageUPrinter* i)
  {
    Module1.bss((Message_Printer*)i);
  }
}

partial class Module1
{
  internal static unsafe Handle_MessageUPrinter* bsv(
    Handle_MessageUPrinter* i)
  {
    Module1.atx((Handle_Message_Printer*)i);

    return i;
  }

  internal static unsafe Handle_MessageUPrinter* bsv(
    Handle_MessageUPrinter* i,
    Handle_MessageUPrinter* aHandle)
  {
    Module1.atx(
      (Handle_Message_Printer*)i,
      (Handle_Message_Printer*)aHandle);

    return i;
  }

  internal static unsafe Handle_MessageUPrinter* bsw(
    Handle_MessageUPrinter* i,
    Handle_MessageUPrinter* aHandle)
  {
    Module1.cvp(
      (Handle_Standard_Transient*)i,
      Module1.ard((Handle_Standard_Transient*)aHandle));

    Handle_MessageUPrinter* t = i;
    return t;
  }

  internal static unsafe void bsx(Handle_Message_Printer* i)
  {
    Module1.ari((Handle_MMgt_TShared*)i);
  }
}

partial class Module1
{
  internal static unsafe void bsz(Handle_MessageUPrinter* i)
  {
    Module1.bsx((Handle_Message_Printer*)i);
  }
}

partial class Module1
{
  internal static unsafe Handle_Standard_Type* bta(MessageUPrinter* i)
  {
    Handle_Standard_Type* t = MessageUPrinter_Type_();

    return t;
  }
}

partial class Module1
{
  internal static unsafe void* btf(Handle_Message_Printer* i, uint t)
  {
    Module1.bsx(i);

    // Same contract as bsg: the handle is released first, and its 4-byte storage is freed only
    // when bit 0 is set.
    if ((t & 1u) != 0u)
    {
      Module1.arf((void*)i, 4u);
    }

    void* x = (void*)i;
    return x;
  }
}

partial class Module1
{
  internal static unsafe Handle_CDM_MessageDriver* bgw(Handle_CDM_MessageDriver* i)
  {
    Module1.ara((Handle_Standard_Transient*)i);

    return i;
  }

  internal static unsafe Handle_CDM_MessageDriver* bgw(
    Handle_CDM_MessageDriver* i,
    CDM_MessageDriver* anItem)
  {
    Module1.ara(
      (Handle_Standard_Transient*)i,
      (Standard_Transient*)anItem);

    return i;
  }
}

partial class Module1
{
  internal static unsafe Handle_DataModel_MessageDriver* btg(
    Handle_DataModel_MessageDriver* i)
  {
    Module1.bgw((Handle_CDM_MessageDriver*)i);

    return i;
  }

  internal static unsafe Handle_DataModel_MessageDriver* btg(
    Handle_DataModel_MessageDriver* i,
    DataModel_MessageDriver* anItem)
  {
    Module1.bgw(
      (Handle_CDM_MessageDriver*)i,
      (CDM_MessageDriver*)anItem);

    return i;
  }

  internal static unsafe Handle_DataModel_MessageDriver* bth(
    Handle_DataModel_MessageDriver* i,
    Handle_DataModel_MessageDriver* aHandle)
  {
    Module1.cvp(
      (Handle_Standard_Transient*)i,
      Module1.ard((Handle_Standard_Transient*)aHandle));

    Handle_DataModel_MessageDriver* t = i;
    return t;
  }
}

partial class Module1
{
  internal static unsafe void bti(Handle_CDM_MessageDriver* i)
  {
    Module1.arb((Handle_Standard_Transient*)i);
  }
}

partial class Module1
{
  internal static unsafe void btj(Handle_DataModel_MessageDriver* i)
  {
    Module1.bti((Handle_CDM_MessageDriver*)i);
  }
}

partial class Module1
{
  internal static unsafe void* btk(
    Handle_DataModel_MessageDriver* i,
    uint t)
  {
    Module1.btj(i);

    // Same contract as bsg: the handle is released, and its storage is freed only when bit 0 is
    // set.
    if ((t & 1u) != 0u)
    {
      Module1.arf((void*)i, 4u);
    }

    void* x = (void*)i;
    return x;
  }
}

partial class Module1
{
  internal static unsafe Handle_CDM_Document* bht(Handle_CDM_Document* i)
  {
    Module1.ara((Handle_Standard_Transient*)i);

    return i;
  }
}

partial class Module1
{
  internal static unsafe Handle_TDocStd_Document* bhu(Handle_TDocStd_Document* i)
  {
    Module1.bht((Handle_CDM_Document*)i);

    return i;
  }
}

partial class Module1
{
  internal static unsafe Handle_CDM_Application* atu(
    Handle_CDM_Application* i,
    CDM_Application* anItem)
  {
    Module1.ara(
      (Handle_Standard_Transient*)i,
      (Standard_Transient*)anItem);

    return i;
  }
}

partial class Module1
{
  internal static unsafe Handle_DataModel_Document* btl(
    Handle_DataModel_Document* i)
  {
    Module1.bhu((Handle_TDocStd_Document*)i);

    return i;
  }
}

partial class Module1
{
  internal static unsafe Handle_Message_Messenger* btm(Handle_Message_Messenger* i)
  {
    Module1.arg((Handle_MMgt_TShared*)i);

    return i;
  }

  internal static unsafe Handle_Message_Messenger* btn(
    Handle_Message_Messenger* i,
    Handle_Message_Messenger* aHandle)
  {
    Module1.cvp(
      (Handle_Standard_Transient*)i,
      Module1.ard((Handle_Standard_Transient*)aHandle));

    Handle_Message_Messenger* t = i;
    return t;
  }

  internal static unsafe Handle_Message_Messenger* btn(
    Handle_Message_Messenger* i,
    Message_Messenger* anItem)
  {
    Module1.cvp(
      (Handle_Standard_Transient*)i,
      (Standard_Transient*)anItem);

    Handle_Message_Messenger* t = i;
    return t;
  }
}

partial class Module1
{
  internal static unsafe Handle_DataModel_IDataModel* aty(
    Handle_DataModel_IDataModel* i)
  {
    Module1.ara((Handle_Standard_Transient*)i);

    return i;
  }

  internal static unsafe Handle_DataModel_IDataModel* bto(
    Handle_DataModel_IDataModel* i,
    DataModel_IDataModel* anItem)
  {
    Module1.cvp(
      (Handle_Standard_Transient*)i,
      (Standard_Transient*)anItem);

    Handle_DataModel_IDataModel* t = i;
    return t;
  }
}

partial class Module1
{
  internal static unsafe Handle_DataModel_Document* btp(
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
  internal static unsafe void btq(
    DataModel_IDataModel* i,
    Handle_Message_Messenger* theMessenger)
  {
    // The messenger handle lives at offset 108 of the data model and is replaced there by
    // assignment.
    Module1.btn(
      (Handle_Message_Messenger*)((IntPtr)i + 108),
      theMessenger);
  }
}

partial class Module1
{
  internal static unsafe Handle_CDF_Application* bgt(
    Handle_CDF_Application* i,
    CDF_Application* anItem)
  {
    Module1.atu(
      (Handle_CDM_Application*)i,
      (CDM_Application*)anItem);

    return i;
  }

  internal static unsafe Handle_TDocStd_Application* bgu(
    Handle_TDocStd_Application* i,
    TDocStd_Application* anItem)
  {
    Module1.bgt(
      (Handle_CDF_Application*)i,
      (CDF_Application*)anItem);

    return i;
  }

  internal static unsafe Handle_StdAppNative* bgx(
    Handle_StdAppNative* i,
    StdAppNative* anItem)
  {
    Module1.bgu(
      (Handle_TDocStd_Application*)i,
      (TDocStd_Application*)anItem);

    return i;
  }
}

partial class Module1
{
  internal static unsafe StdAppNative* btr(
    Handle_StdAppNative* i)
  {
    StdAppNative* t =
      (StdAppNative*)Module1.are(
        (Handle_Standard_Transient*)i);

    return t;
  }
}

partial class Module1
{
  internal static unsafe Handle_Message_PrinterOStream*
    bts(Handle_Message_PrinterOStream* i, Message_PrinterOStream* anItem)
  {
    Module1.atx((Handle_Message_Printer*)i, (Message_Printer*)anItem);

    return i;
  }
}

partial class Module1
{
  internal static unsafe Message_PrinterOStream* btt(
    Handle_Message_PrinterOStream* i)
  {
    Message_PrinterOStream* t =
      (Message_PrinterOStream*)Module1.are(
        (Handle_Standard_Transient*)i);

    return t;
  }
}

partial class Module1
{
  internal static unsafe void btu(
    Message_PrinterOStream* i,
    uint useUtf8)
  {
    *(int*)((IntPtr)i + 20) = (int)useUtf8;
  }
}

partial class Module1
{
  internal static unsafe void btx(
    Handle_StdAppNative* i)
  {
    Module1.bgy((Handle_TDocStd_Application*)i);
  }
}

partial class Module1
{
  internal static unsafe void bua(Handle_Message_Messenger* i)
  {
    Module1.ari((Handle_MMgt_TShared*)i);
  }
}

partial class Module1
{
  internal static unsafe void bub(Handle_Message_PrinterOStream* i)
  {
    Module1.bsx((Handle_Message_Printer*)i);
  }
}

partial class Module1
{
  internal static unsafe void bud(
    Handle_DataModel_Document* i)
  {
    Module1.atw((Handle_TDocStd_Document*)i);
  }
}

partial class Module1
{
  internal static unsafe int buh(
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
    Module1.drh(i, other);
  }
}

partial class Module1
{
  internal static unsafe uint buk(
    TCollection_AsciiString* i,
    TCollection_AsciiString* other)
  {
    uint t = Module1.dpd(i, other);

    return t;
  }
}

partial class Module1
{
  internal static unsafe void bum(
    TColStd_SequenceOfExtendedString* i)
  {
    Module1.drd(i);
  }
}

partial class Module1
{
  internal static unsafe TCollection_ExtendedString* bun(
    TColStd_SequenceOfExtendedString* i,
    int Index)
  {
    TCollection_ExtendedString* t = Module1.drg(i, Index);

    return t;
  }
}

partial class Module1
{
  internal static unsafe TColStd_SequenceOfExtendedString* buo(
    TColStd_SequenceOfExtendedString* i)
  {
    Module1.cyw((TCollection_BaseSequence*)i);

    return i;
  }
}

partial class Module1
{
  internal static unsafe void bup(
    TColStd_ListOfInteger* i)
  {
    Module1.dpg(i);
  }
}

partial class Module1
{
  internal static unsafe DataModel_Document*
    buq(Handle_DataModel_Document* i)
  {
    DataModel_Document* t =
      (DataModel_Document*)Module1.are(
        (Handle_Standard_Transient*)i);

    return t;
  }
}

partial class Module1
{
  internal static unsafe Message_Messenger*
    bur(Handle_Message_Messenger* i)
  {
    Message_Messenger* t =
      (Message_Messenger*)Module1.are(
        (Handle_Standard_Transient*)i);

    return t;
  }
}

partial class Module1
{
  internal static unsafe PCDM_ReaderStatus bus(ModelNative* i)
  {
    // The reader status is read from offset 4 of the native model object.
    PCDM_ReaderStatus t = (PCDM_ReaderStatus)(*((int*)((IntPtr)i + 4)));
    return t;
  }

  internal static void but()
  {
    Module1.vh = Module1.atc();
  }

  internal static void buu()
  {
    // vi holds the square of the value that atc returns, recomputed on each call.
    Module1.vi = Module1.atc() * Module1.atc();
  }

  internal static unsafe Handle_BinMDF_ADriver*
    buv(Handle_BinMDF_ADriver* i)
  {
    Module1.arg((Handle_MMgt_TShared*)i);

    return i;
  }

  internal static unsafe Handle_BinMDF_ADriver* buw(
    Handle_BinMDF_ADriver* i,
    Handle_BinMDF_ADriver* aHandle)
  {
    Module1.cvp(
      (Handle_Standard_Transient*)i,
      Module1.ard((Handle_Standard_Transient*)aHandle));

    Handle_BinMDF_ADriver* t = i;
    return t;
  }

  internal static unsafe Handle_DataModel_AttCurveDriver* bux(
    Handle_DataModel_AttCurveDriver* i)
  {
    Module1.buv((Handle_BinMDF_ADriver*)i);

    return i;
  }

  internal static unsafe DataModel_AttCurveDriver* buy(
    Handle_DataModel_AttCurveDriver* i)
  {
    DataModel_AttCurveDriver* t =
      (DataModel_AttCurveDriver*)Module1.are(
        (Handle_Standard_Transient*)i);

    return t;
  }

  internal static unsafe void buz(
    Handle_BinMDF_ADriver* i)
  {
    Module1.ari((Handle_MMgt_TShared*)i);
  }

  internal static unsafe Handle_DataModel_AttCurve3dDriver*
    bva(Handle_DataModel_AttCurve3dDriver* i)
  {
    Module1.buv((Handle_BinMDF_ADriver*)i);

    return i;
  }

  internal static unsafe DataModel_AttCurve3dDriver* bvb(
    Handle_DataModel_AttCurve3dDriver* i)
  {
    DataModel_AttCurve3dDriver* t =
      (DataModel_AttCurve3dDriver*)Module1.are(
        (Handle_Standard_Transient*)i);

    return t;
  }

  internal static unsafe BinMDF_ADriverTable*
    bvc(Handle_BinMDF_ADriverTable* i)
  {
    BinMDF_ADriverTable* t =
      (BinMDF_ADriverTable*)Module1.are(
        (Handle_Standard_Transient*)i);

    return t;
  }

  internal static unsafe DataModel_INest*
    bvd(Handle_DataModel_INest* i)
  {
    DataModel_INest* t =
      (DataModel_INest*)Module1.are(
        (Handle_Standard_Transient*)i);

    return t;
  }

  internal static unsafe DataModel_IGroup*
    bve(Handle_DataModel_IGroup* i)
  {
    DataModel_IGroup* t =
      (DataModel_IGroup*)Module1.are(
        (Handle_Standard_Transient*)i);

    return t;
  }

  internal static unsafe DataModel_IPhase*
    bvf(Handle_DataModel_IPhase* i)
  {
    DataModel_IPhase* t =
      (DataModel_IPhase*)Module1.are(
        (Handle_Standard_Transient*)i);

    return t;
  }

  internal static unsafe DataModel_IPose*
    bvg(Handle_DataModel_IPose* i)
  {
    DataModel_IPose* t =
      (DataModel_IPose*)Module1.are(
        (Handle_Standard_Transient*)i);

    return t;
  }

  internal static unsafe void bvh(
    Handle_DataModel_IPose* i)
  {
    Module1.asf((Handle_DataModel_INestable*)i);
  }

  internal static unsafe DataModel_IAlgoContainer*
    bvi(Handle_DataModel_IAlgoContainer* i)
  {
    DataModel_IAlgoContainer* t =
      (DataModel_IAlgoContainer*)Module1.are(
        (Handle_Standard_Transient*)i);

    return t;
  }

  internal static unsafe DataModel_IGroupsContainer* bvk(
    Handle_DataModel_IGroupsContainer* i)
  {
    DataModel_IGroupsContainer* t =
      (DataModel_IGroupsContainer*)Module1.are(
        (Handle_Standard_Transient*)i);

    return t;
  }

  internal static unsafe Handle_DataModel_IParameter* bvl(
    Handle_DataModel_IParameter* i,
    Handle_DataModel_IParameter* aHandle)
  {
    Module1.arv(
      (Handle_DataModel_IObject*)i,
      (Handle_DataModel_IObject*)aHandle);

    return i;
  }

  internal static unsafe Handle_DataModel_IParametersContainer* bvm(
    Handle_DataModel_IParametersContainer* i,
    Handle_DataModel_IParametersContainer* aHandle)
  {
    Module1.asl(
      (Handle_DataModel_BaseContainer*)i,
      (Handle_DataModel_BaseContainer*)aHandle);

    return i;
  }

  internal static unsafe Handle_DataModel_IPreferencesContainer* bvn(
    Handle_DataModel_IPreferencesContainer* i,
    Handle_DataModel_IPreferencesContainer* aHandle)
  {
    Module1.asl(
      (Handle_DataModel_BaseContainer*)i,
      (Handle_DataModel_BaseContainer*)aHandle);

    return i;
  }

  internal static unsafe DataModel_IShapesContainer* bvo(
    Handle_DataModel_IShapesContainer* i)
  {
    DataModel_IShapesContainer* t =
      (DataModel_IShapesContainer*)Module1.are(
        (Handle_Standard_Transient*)i);

    return t;
  }

  internal static unsafe Handle_DataModel_ITextObject* bvp(
    Handle_DataModel_ITextObject* i,
    Handle_DataModel_ITextObject* aHandle)
  {
    Module1.asa(
      (Handle_DataModel_IGroupable*)i,
      (Handle_DataModel_IGroupable*)aHandle);

    return i;
  }

  internal static unsafe DataModel_ITextObject* bvq(
    Handle_DataModel_ITextObject* i)
  {
    DataModel_ITextObject* t =
      (DataModel_ITextObject*)Module1.are(
        (Handle_Standard_Transient*)i);

    return t;
  }

  internal static unsafe DataModel_ITextContainer* bvr(
    Handle_DataModel_ITextContainer* i)
  {
    DataModel_ITextContainer* t =
      (DataModel_ITextContainer*)Module1.are(
        (Handle_Standard_Transient*)i);

    return t;
  }

  internal static unsafe DataModel_IToolpathContainer* bvs(
    Handle_DataModel_IToolpathContainer* i)
  {
    DataModel_IToolpathContainer* t =
      (DataModel_IToolpathContainer*)Module1.are(
        (Handle_Standard_Transient*)i);

    return t;
  }

  internal static unsafe DataModel_ITool*
    bvt(
      Handle_DataModel_ITool* i)
  {
    DataModel_ITool* t =
      (DataModel_ITool*)Module1.are(
        (Handle_Standard_Transient*)i);

    return t;
  }

  internal static unsafe DataModel_IToolsContainer*
    bvu(
      Handle_DataModel_IToolsContainer* i)
  {
    DataModel_IToolsContainer* t =
      (DataModel_IToolsContainer*)Module1.are(
        (Handle_Standard_Transient*)i);

    return t;
  }

  internal static unsafe DataModel_INestsContainer*
    bvv(
      Handle_DataModel_INestsContainer* i)
  {
    DataModel_INestsContainer* t =
      (DataModel_INestsContainer*)Module1.are(
        (Handle_Standard_Transient*)i);

    return t;
  }

  internal static unsafe DataModel_IPoseContainer*
    bvw(
      Handle_DataModel_IPoseContainer* i)
  {
    DataModel_IPoseContainer* t =
      (DataModel_IPoseContainer*)Module1.are(
        (Handle_Standard_Transient*)i);

    return t;
  }

  internal static unsafe Handle_DataModel_IPhaseContainer* bvx(
    Handle_DataModel_IPhaseContainer* i,
    Handle_DataModel_IPhaseContainer* aHandle)
  {
    Module1.asl(
      (Handle_DataModel_BaseContainer*)i,
      (Handle_DataModel_BaseContainer*)aHandle);

    return i;
  }

  internal static unsafe DataModel_IPhaseContainer* bvy(
    Handle_DataModel_IPhaseContainer* i)
  {
    DataModel_IPhaseContainer* t =
      (DataModel_IPhaseContainer*)Module1.are(
        (Handle_Standard_Transient*)i);

    return t;
  }

  internal static unsafe DataModel_IFiducial* bvz(
    Handle_DataModel_IFiducial* i)
  {
    DataModel_IFiducial* t =
      (DataModel_IFiducial*)Module1.are(
        (Handle_Standard_Transient*)i);

    return t;
  }

  internal static unsafe DataModel_IGeom25Container* bwa(
    Handle_DataModel_IGeom25Container* i)
  {
    DataModel_IGeom25Container* t =
      (DataModel_IGeom25Container*)Module1.are(
        (Handle_Standard_Transient*)i);

    return t;
  }

  internal static unsafe DataModel_IMachineEntity* bwb(
    Handle_DataModel_IMachineEntity* i)
  {
    DataModel_IMachineEntity* t =
      (DataModel_IMachineEntity*)Module1.are(
        (Handle_Standard_Transient*)i);

    return t;
  }

  internal static unsafe void bwf(
    Handle_DataModel_IMachineEntity* i)
  {
    Module1.asf((Handle_DataModel_INestable*)i);
  }

  internal static unsafe DataModel_IMachineEntityContainer* bwg(
    Handle_DataModel_IMachineEntityContainer* i)
  {
    DataModel_IMachineEntityContainer* t =
      (DataModel_IMachineEntityContainer*)Module1.are(
        (Handle_Standard_Transient*)i);

    return t;
  }

  internal static unsafe void bwh(
    Handle_DataModel_IFiducial* i)
  {
    Module1.asb((Handle_DataModel_IGroupable*)i);
  }

  internal static unsafe Handle_BinMDF_ADriver*
    bwi(
      BinMDF_TypeADriverMap* i,
      Handle_Standard_Type* K)
  {
    Handle_BinMDF_ADriver* t = Module1.dso(i, K);

    return t;
  }

  internal static unsafe int bwj(
    BinMDF_ADriverTable* i,
    Handle_Standard_Type* theType,
    Handle_BinMDF_ADriver* theDriver)
  {
    int t = 0;

    // The driver is looked up first and the type id only after; 0 is returned when the type has no
    // driver or no id. theDriver is assigned only when the type is found in the driver map.
    if (Module1.dsn((BinMDF_TypeADriverMap*)((IntPtr)i + 8), theType) != 0u)
    {
      Module1.buw(
        theDriver,
        Module1.bwi((BinMDF_TypeADriverMap*)((IntPtr)i + 8), theType));

      if (Module1.dqb((BinMDF_TypeIdMap*)((IntPtr)i + 32), theType) != 0u)
      {
        // The id map sits 32 bytes into the table and the driver map 8 bytes in. Both offsets must
        // match the native layout of the table.
        t = *(Module1.dqc((BinMDF_TypeIdMap*)((IntPtr)i + 32), theType));
      }
    }

    int x = t;
    return x;
  }

  internal static unsafe uint bwk(TColStd_ListIteratorOfListOfInteger* i)
  {
    // The iterator has more items while its current-node pointer at offset 0 is non-null.
    int x = (*(int *)((IntPtr)i + 0) != 0) ? 1 : 0;
    uint t = (uint)x;

    return t;
  }

  internal static unsafe CDF_Session* bwl(Handle_CDF_Session* i)
  {
    CDF_Session* t =
      (CDF_Session*)Module1.are(
        (Handle_Standard_Transient*)i);

    return t;
  }

  internal static unsafe void* bwm(ModelNative* i, uint t)
  {
    Module1.bue(i);

    // The native object is destroyed with bue first, and its memory is freed only when bit 0 of t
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

    return codedfileName;
  }

  // Gets the CustomDataID in the form of ".../tempFile.tmp.custom_id.-1563".
  internal static int getCustomDataID(string theCodedFileName)
  {
    int customDataID;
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
    string tempFilePath = null;
    System.IO.FileInfo info = null;

    // GetTempFileName creates an empty file to reserve the name, and that file is deleted right
    // away, so only the name and directory are handed out. The file does not exist when this
    // method returns.
    tempFilePath = System.IO.Path.GetTempFileName();
    System.IO.File.Delete(tempFilePath);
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
      filepath = System.IO.Path.Combine(new string(theDir), new string(theFileName));

      if (System.IO.File.Exists(filepath))
      {
        System.IO.File.Delete(filepath);
      }
    }
  }

  internal static unsafe void bwn(
    Handle_BinMDF_ADriverTable* i)
  {
    Module1.ari((Handle_MMgt_TShared*)i);
  }

  internal static unsafe void bwo(
    Handle_DataModel_AttCurveDriver* i)
  {
    Module1.buz((Handle_BinMDF_ADriver*)i);
  }

  internal static unsafe void bwp(
    Handle_DataModel_AttCurve3dDriver* i)
  {
    Module1.buz((Handle_BinMDF_ADriver*)i);
  }

  internal static unsafe void bwq(
    Handle_DataModel_IMachineEntityContainer* i)
  {
    Module1.asn((Handle_DataModel_BaseContainer*)i);
  }

  internal static unsafe void bwr(
    Handle_DataModel_IShapesContainer* i)
  {
    Module1.asn((Handle_DataModel_BaseContainer*)i);
  }

  internal static unsafe void bws(
    Handle_DataModel_IGroupsContainer* i)
  {
    Module1.asn((Handle_DataModel_BaseContainer*)i);
  }

  internal static unsafe void bwt(
    Handle_DataModel_IToolsContainer* i)
  {
    Module1.asn((Handle_DataModel_BaseContainer*)i);
  }

  internal static unsafe void bwu(
    Handle_DataModel_ITool* i)
  {
    Module1.ary((Handle_DataModel_IObject*)i);
  }

  internal static unsafe void bwv(
    Handle_DataModel_IFiducialContainer* i)
  {
    Module1.asn((Handle_DataModel_BaseContainer*)i);
  }

  internal static unsafe void bww(
    Handle_DataModel_ITextContainer* i)
  {
    Module1.asn((Handle_DataModel_BaseContainer*)i);
  }

  internal static unsafe void bwx(
    Handle_DataModel_ITextObject* i)
  {
    Module1.asb((Handle_DataModel_IGroupable*)i);
  }

  internal static unsafe void bwy(
    Handle_DataModel_INestsContainer* i)
  {
    Module1.asn((Handle_DataModel_BaseContainer*)i);
  }

  internal static unsafe void bwz(
    Handle_DataModel_INest* i)
  {
    Module1.ary((Handle_DataModel_IObject*)i);
  }

  internal static unsafe void bxa(
    Handle_DataModel_IPoseContainer* i)
  {
    Module1.asn((Handle_DataModel_BaseContainer*)i);
  }

  internal static unsafe void bxb(
    Handle_DataModel_IPhaseContainer* i)
  {
    Module1.asn((Handle_DataModel_BaseContainer*)i);
  }

  internal static unsafe void bxc(
    Handle_DataModel_IGeom25Container* i)
  {
    Module1.asn((Handle_DataModel_BaseContainer*)i);
  }

  internal static unsafe void bxf(
    Handle_CDF_Session* i)
  {
    Module1.arb((Handle_Standard_Transient*)i);
  }

  internal static unsafe Handle_DataModel_BaseContainer* 
    bxg(cf* i)
  {
    // The container handle is reached through the pointer stored at offset 4 of the cf object,
    // followed by a further offset of 4 inside ch.
    Handle_DataModel_BaseContainer* t =
      Module1.bxh((ch*)*(int*)((IntPtr)i + 4));

    return t;
  }

  internal static unsafe Handle_DataModel_BaseContainer*
    bxh(ch* i)
  {
    Handle_DataModel_BaseContainer* t =
      (Handle_DataModel_BaseContainer*)((IntPtr)i + 4);

    return t;
  }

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
    int x = (One == Two) ? 1 : 0;

    uint t = (uint)x;
    return t;
  }

  internal static unsafe Handle_DataModel_IObject*
    arv(
      Handle_DataModel_IObject* i,
      DataModel_IObject* anItem)
  {
    Module1.ara(
      (Handle_Standard_Transient*)i,
      (Standard_Transient*)anItem);

    return i;
  }

  internal static unsafe uint 
    bxj(
      NCollection_BaseMap.Iterator* i)
  {
    // The map iterator is still valid while the field at offset 12 is non-zero.
    int x = (*(int *)((IntPtr)i + 12) != 0) ? 1 : 0;
    uint t = (uint)x;

    return t;
  }

  internal static unsafe int
    bxl(
      NCollection_BaseMap* i)
  {
    int t =
      *(int *)((IntPtr)i + 16);

    return t;
  }

  internal static unsafe int
    bxm(
      NCollection_BaseMap* i)
  {
    int t =
      *(int *)((IntPtr)i + 20);

    return t;
  }

  internal static unsafe uint
    bxn(
      NCollection_BaseMap* i)
  {
    int x = (*(int *)((IntPtr)i + 20) == 0) ? 1 : 0;

    uint t = (uint)x;

    return t;
  }
  /// <summary>
  /// Resets the map header in place: offsets 0, 4 and 12 are zeroed, the bucket count goes to 16,
  /// and the extent at 20 starts at 0.
  /// </summary>
  internal static unsafe NCollection_BaseMap*
    bxo(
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

      return i;
  }

  internal static unsafe uint
    bxp(
      NCollection_BaseMap* i)
  {
    // The result defaults to 1, and an empty map always keeps it.
    uint x = 1u;

    if (Module1.bxn(i) == 0u)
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

  internal static unsafe void
    bxq(
      NCollection_BaseMap* i)
  {
    *(int *)((IntPtr)i + 20) =
      *((int*)((IntPtr)i + 20)) + 1;
  }

  internal static unsafe void
    bxr(
      NCollection_BaseMap* i)
  {
      *(int *)((IntPtr)i + 20) =
        *((int*)((IntPtr)i + 20)) - 1;
  }

  internal static unsafe Handle_DataModel_IPhase*
    asc(
      Handle_DataModel_IPhase* i,
      DataModel_IPhase* anItem)
  {
    Module1.arv(
      (Handle_DataModel_IObject*)i,
      (DataModel_IObject*)anItem);

    return i;
  }

  internal static unsafe Handle_DataModel_IPhaseContainer*
    bvx(
      Handle_DataModel_IPhaseContainer* i)
  {
    Module1.asl(
      (Handle_DataModel_BaseContainer*)i);

    return i;
  }

  internal static unsafe Handle_DataModel_ITool*
    asx(
      Handle_DataModel_ITool* i)
  {
    Module1.arv(
      (Handle_DataModel_IObject*)i);

    return i;
  }

  internal static unsafe Handle_DataModel_ITool*
    bxs(
      Handle_DataModel_ITool* i,
      Handle_DataModel_ITool* aHandle)
  {
    Module1.cvp(
      (Handle_Standard_Transient*)i,
      ard((Handle_Standard_Transient*)aHandle));

    Handle_DataModel_ITool* t = i;
    return t;
  }

  internal static unsafe Handle_DataModel_IToolpath*
    ata(
      Handle_DataModel_IToolpath* i)
  {
    Module1.asa(
      (Handle_DataModel_IGroupable*)i);

    return i;
  }

  internal static unsafe Handle_DataModel_IToolpath*
    bxt(
      Handle_DataModel_IToolpath* i,
      Handle_DataModel_IToolpath* aHandle)
  {
    Module1.cvp(
      (Handle_Standard_Transient*)i,
      ard((Handle_Standard_Transient*)aHandle));

    Handle_DataModel_IToolpath* t = i;
    return t;
  }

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
    bxw(
      et* i)
  {
    Module1.byu(
      (ey.Iterator*) i);
  }
  internal static unsafe void
    bxx(
      eu* i)
  {
    Module1.bza(
      (ex.Iterator*) i);
  }
  internal static unsafe void
    bxy(
      ev.Iterator* i)
  {
    Module1.bzr(
      (ez.Iterator*) i);
  }
  internal static unsafe int
    bya(
      ew* i)
  {
    int t = Module1.bqa((NCollection_BaseList*)((IntPtr)i + 12));

    return t;
  }
  internal static unsafe ex.Iterator*
    byf(
      ew* i)
  {
    eu* t;

    ew* x;
    // The 12-byte iterator is allocated from the list's own allocator. If that allocation fails
    // the result is null and no iterator is built.
    eu* y = (eu*)Module1.car(12u, Module1.caj((ex*)i));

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

      t = Module1.byv(y, (NCollection_BaseList*)x);
    }
    else
    {
      t = null;
    }

    ex.Iterator* z = (ex.Iterator*)t;

    return z;
  }

  internal static unsafe int
    byi(
      es* i)
  {
    int t = Module1.bqa((NCollection_BaseList*)((IntPtr)i + 12));

    return t;
  }
  internal static unsafe ey.Iterator*
    byn(
      es* i)
  {
    et* t;

    es* x;
    // Same pattern as byf: a 12-byte iterator is allocated from the list's allocator, and a null
    // owner is passed on as a null list.
    et* y = (et*)Module1.cap(12u, Module1.cao((ey*)i));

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

      t = Module1.byp(y, (NCollection_BaseList*)x);
    }
    else
    {
      t = null;
    }

    ey.Iterator* z = (ey.Iterator*)t;

    return z;
  }
  internal static unsafe uint
    byq(et* i)
  {
    // The list iterator has a current node while offset 4 is non-null.
    int x = (*(int *)((IntPtr)i + 4) != 0) ? 1 : 0;

    uint t = (uint)x;
    return t;
  }

  internal static unsafe void
    byr(et* i)
  {
      *(int *)((IntPtr)i + 8) =
        *(int *)((IntPtr)i + 4);

      *(int*)((IntPtr)i + 4) =
        *(int *)Module1.avx(*(int*)((IntPtr)i + 4));
  }
}
