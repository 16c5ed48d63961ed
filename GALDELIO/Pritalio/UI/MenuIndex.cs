namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// Keys of the popup menu entries that the machine UI adds: the id of the operation an entry
    /// starts where that operation exists (editing a geometry, the placement, deactivating a
    /// toolpath), else a key of its own.
    /// </summary>
    public enum MenuIndex
    {
        GEOMETRY_PARAMETER = OperationID.EditGeometry,
        CAPTURE_TILE = OperationID.Placement,
        DEACTIVATE_WORKER_FKT = 1164,
        ACTIVATE_WORKER_FKT = 3000,
        MEASURE_H_BOARD,
        PRITALIO_MILLING_3D_PREVIEW,
        PRITALIO_MILLING_3D_PREVIEW_ANGLE,
        FIT_TO_BOARD,
        MACHINE_MANAGE_BEAM_PROFILES,
        GEOMETRY25_CREATE,
        GEOMETRY25D_PARAMETER,
        MACHINE_INI_EXPORT,
    }
}
