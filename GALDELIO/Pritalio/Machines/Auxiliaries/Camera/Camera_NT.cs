/*
 * Defines an abstract Pritalio camera base that exposes its machine as a PritalioController, plus
 * the Camera_NT variant. Camera_NT builds its fiducial search, imaging and focus helpers on first
 * read and reuses them after that. Each getter creates its default only while the backing field is
 * null, so once a helper exists, later reads return the same object.
 */
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using GALDELIO.Pritalio.Machines.Machine;
using System.Runtime.InteropServices;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.Camera
{
    [ComVisible(false)]
    public abstract class Camera : CameraController
    {
        protected Camera(GALDELIO.Pritalio.Machines.Machine.PritalioController thePritalio)
            : base(thePritalio)
        {
        }

        /// <summary>
        /// The cast gives null when m_Machine is not a PritalioController, so members that
        /// dereference it would fail for such a machine.
        /// </summary>
        protected PritalioController m_Pritalio => m_Machine as PritalioController;
    }

    /// <summary>
    /// Camera variant with no fiducial search, image search through Imaging_Pritalio and focus
    /// chosen by machine support.
    /// </summary>
    public class Camera_NT : Camera_Pritalio
    {
        public Camera_NT(PritalioController thePritalio)
            : base(thePritalio)
        {
        }

        public override FiducialSearch SearchController
        {
            get
            {
                if (m_FiducialSearch == null)
                {
                    m_FiducialSearch = new FiducialSearch_None_NT(this);
                }
                return m_FiducialSearch;
            }
            set
            {
                // A value of any other type becomes null through the as cast, so the next read
                // creates a fresh FiducialSearch_None_NT.
                m_FiducialSearch = value as FiducialSearch_None_NT;
            }
        }

        public override Imaging_Base SearchControllerNT
        {
            get
            {
                if (m_Imaging == null)
                {
                    // The imaging setter stores any value as given, including null, which makes
                    // the next read create a new Imaging_Pritalio.
                    m_Imaging = new Imaging_Pritalio(m_Pritalio);
                }
                return m_Imaging;
            }
            set
            {
                m_Imaging = value;
            }
        }

        public override Focus FocusController
        {
            get
            {
                if (m_Focus == null)
                {
                    // Support is checked only on the first read. A later change to
                    // SupportsAutoFocus does not replace the focus object already stored.
                    if (m_Pritalio.SupportsAutoFocus)
                    {
                        m_Focus = new Focus_Pritalio(this);
                    }
                    else
                    {
                        m_Focus = new Focus_Pritalio_None(this);
                    }
                }

                return m_Focus;
            }
        }
    }
}
