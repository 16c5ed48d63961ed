using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{

	/// <summary>
	/// Makes theTarget share the object held by aHandle and returns theTarget so calls can be
	/// chained.
	/// </summary>
	internal unsafe static Handle_DataModel_IWorkPlane* cum(Handle_DataModel_IWorkPlane* theTarget, Handle_DataModel_IWorkPlane* aHandle)
	{
		AssignTransientObject((Handle_Standard_Transient*)theTarget, TransientHandleRawAccess((Handle_Standard_Transient*)aHandle));
		return theTarget;
	}

	/// <summary>
	/// Returns the raw object pointer held by the handle without changing its reference count.
	/// </summary>
	internal unsafe static DataModel_IWorkPlane* cun(Handle_DataModel_IWorkPlane* theHandle)
	{
		return (DataModel_IWorkPlane*)AccessTransientObject((Handle_Standard_Transient*)theHandle);
	}

	internal unsafe static void cuo(Handle_TDataStd_IntegerArray* theHandle)
	{
		aro((Handle_TDF_Attribute*)theHandle);
	}

	internal unsafe static void cup(Handle_TDataStd_RealArray* theHandle)
	{
		aro((Handle_TDF_Attribute*)theHandle);
	}

	/// <summary>
	/// Sets the direction to the unit X axis (1, 0, 0) in place and returns the same pointer.
	/// </summary>
	internal unsafe static gp_Dir* bcm(gp_Dir* theDir)
	{
		asy((gp_XYZ*)theDir, 1.0, 0.0, 0.0);
		return theDir;
	}

	internal unsafe static DataModel_IScanField* cuq(Handle_DataModel_IScanField* theHandle)
	{
		return (DataModel_IScanField*)AccessTransientObject((Handle_Standard_Transient*)theHandle);
	}

	internal unsafe static void cur(Handle_DataModel_IWorkPlane* theHandle)
	{
		asz((Handle_DataModel_ILayer*)theHandle);
	}

	/// <summary>
	/// The handle field sits 4 bytes into the location object, just past the first 32-bit slot.
	/// </summary>
	internal unsafe static void cuu(DataModel_Location* theLocation)
	{
		cuk((Handle_DataModel_AttLocation*)((byte*)theLocation + 4));
	}

	/// <summary>
	/// Same 4-byte offset as in cuu, here reaching the attribute handle inside the polymorph.
	/// </summary>
	internal unsafe static void cuv(DataModel_Polymorph* thePolymorph)
	{
		cuw((Handle_TDataStd_UAttribute*)((byte*)thePolymorph + 4));
	}

	internal unsafe static void cuw(Handle_TDataStd_UAttribute* theHandle)
	{
		aro((Handle_TDF_Attribute*)theHandle);
	}

	internal unsafe static void cux(Handle_DataModel_IScanField* theHandle)
	{
		DestroyIPoseHandle((Handle_DataModel_IPose*)theHandle);
	}
}
