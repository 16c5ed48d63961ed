namespace GALDELIO.Core.OCC.Common
{
    using GALDELIO.Core.IContracts;

    /// <summary>
    /// Reads the 2.5D geometry objects of a document.
    /// </summary>
    public class GeomModel : BaseModel
    {
        public GeomModel(OccDocument theDocument)
            : base(theDocument)
        {
        }

        /// <summary>
        /// The kind of a 2.5D geometry object; Unknown for an unknown object.
        /// </summary>
        public Geom25Type GetType(int theObjectID)
        {
            return (Geom25Type)getValue(getObject(theObjectID, ObjectType.Geom25DObject), "Geom25Type", (int)Geom25Type.Unknown);
        }
    }
}
