/*
 * Camera variant whose fiducial search is an edge-and-blob search. It is created on first read and
 * kept after that; any other helpers come from Camera_Pritalio.
 */
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client;
using GALDELIO.Core.CAAManager;
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Device;
using DeviceError;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Pritalio.Machines.Machine;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.Camera
{
    public class Camera_SMCU4_E44 : Camera_Pritalio
    {
        public Camera_SMCU4_E44(GALDELIO.Pritalio.Machines.Machine.PritalioController thePritalio)
            : base(thePritalio)
        {
        }

        public override FiducialSearch SearchController
        {
            get
            {
                if (m_FiducialSearch == null)
                {
                    m_FiducialSearch = new FiducialSearch_IP_EdgeBlob(this);
                }
                return m_FiducialSearch;
            }
            set
            {
                // A value that is not a FiducialSearch_IP_EdgeBlob becomes null, so the next read
                // creates a new default edge-and-blob search.
                m_FiducialSearch = value as FiducialSearch_IP_EdgeBlob;
            }
        }
    }
}
