/*
 * A polyline creation form that lays out its own controls and starts with no aperture defined.
 */
namespace GALDELIO.Pritalio.UI
{
    public partial class FormCreatePolygon : FormCreatePolyline
    {
        public FormCreatePolygon()
        {
            InitializeComponent();
            IsApertureDefined = false;
        }


        public override void InitDefault()
        {
            base.InitDefault();
        }
    }
}
