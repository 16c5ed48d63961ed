/*
 * Interop helpers that cast typed handle pointers to their base handle types and forward to shared
 * routines. Assignment and access go through the transient-handle routines, and destruction goes
 * through the attribute, layer, pose or location destructors. Because each helper works by pointer
 * cast, each derived handle must share its base handle's layout.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{

	internal unsafe static Handle_DataModel_IWorkPlane* AssignWorkPlaneHandle(Handle_DataModel_IWorkPlane* theTarget, Handle_DataModel_IWorkPlane* aHandle)
	{
		// Reads the raw object from aHandle and assigns it into theTarget, then returns theTarget
		// so calls can chain.
		AssignTransientObject((Handle_Standard_Transient*)theTarget, TransientHandleRawAccess((Handle_Standard_Transient*)aHandle));
		return theTarget;
	}

	internal unsafe static DataModel_IWorkPlane* WorkPlaneFromHandle(Handle_DataModel_IWorkPlane* theHandle)
	{
		return (DataModel_IWorkPlane*)AccessTransientObject((Handle_Standard_Transient*)theHandle);
	}

	internal unsafe static void DestroyIntegerArrayAttributeHandle(Handle_TDataStd_IntegerArray* theHandle)
	{
		DestroyAttributeHandle((Handle_TDF_Attribute*)theHandle);
	}

	internal unsafe static void DestroyRealArrayHandle(Handle_TDataStd_RealArray* theHandle)
	{
		DestroyAttributeHandle((Handle_TDF_Attribute*)theHandle);
	}

	internal unsafe static gp_Dir* SetDirToXAxis(gp_Dir* theDir)
	{
		// Writes (1, 0, 0) through a gp_XYZ view of the direction; that vector already has unit
		// length.
		ConstructXYZ((gp_XYZ*)theDir, 1.0, 0.0, 0.0);
		return theDir;
	}

	internal unsafe static DataModel_IScanField* IScanFieldFromHandle(Handle_DataModel_IScanField* theHandle)
	{
		return (DataModel_IScanField*)AccessTransientObject((Handle_Standard_Transient*)theHandle);
	}

	internal unsafe static void DestroyWorkPlaneHandle(Handle_DataModel_IWorkPlane* theHandle)
	{
		// A work-plane handle is destroyed as a layer handle.
		DestroyILayerHandle((Handle_DataModel_ILayer*)theHandle);
	}

	internal unsafe static void DestroyLocation(DataModel_Location* theLocation)
	{
		// The attribute handle sits 4 bytes into the location, and that member is what gets
		// destroyed here.
		DestroyAttLocationHandle((Handle_DataModel_AttLocation*)((byte*)theLocation + 4));
	}

	/// <summary>
	/// Same 4-byte offset as in DestroyLocation, here reaching the attribute handle inside the polymorph.
	/// </summary>
	internal unsafe static void DestroyPolymorph(DataModel_Polymorph* thePolymorph)
	{
		DestroyUAttributeHandle((Handle_TDataStd_UAttribute*)((byte*)thePolymorph + 4));
	}

	internal unsafe static void DestroyUAttributeHandle(Handle_TDataStd_UAttribute* theHandle)
	{
		DestroyAttributeHandle((Handle_TDF_Attribute*)theHandle);
	}

	internal unsafe static void DestroyScanFieldHandle(Handle_DataModel_IScanField* theHandle)
	{
		DestroyIPoseHandle((Handle_DataModel_IPose*)theHandle);
	}
}
