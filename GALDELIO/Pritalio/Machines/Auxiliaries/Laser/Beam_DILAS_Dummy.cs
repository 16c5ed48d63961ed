using System.Collections.Generic;
using System.Linq;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Beam;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Pritalio.Machines.Machine;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.Laser
{
    /// <summary>Dummy for some DILAS lasers, which have no digital power control, only a relays power supply with boolean enable and disable functionality. The defined real DILAS behavior (e.g. mapping) are realized here. Could be also used for other lasers like Onis.</summary>
    public class Beam_DILAS_Dummy : Beam_Pritalio
    {
        public Beam_DILAS_Dummy(GALDELIO.Pritalio.Machines.Machine.PritalioController thePritalio)
            : base(thePritalio)
        {
        }

        private bool m_LaserPowerCircuitActive;
        private List<PowerPair> m_PowerMap;

        /// <summary>Get the LaserType of the device.</summary>
        public override ToolType LaserType => ToolType.LaserToolDummy;

        /// <summary>Disconnects the communication to the laser power supply.</summary>
        /// <returns>always disconnected.</returns>
        public override Result Disconnect()
        {
            m_LaserPowerCircuitActive = false;
            m_LaserStatus = LaserState.NOT_INITIALIZED;
            return Result.Disconnected;
        }

        /// <summary>Try to connect the communication to the laser power supply.</summary>
        /// <returns>always connected.</returns>
        public override Result Connect()
        {
            m_LaserPowerCircuitActive = true;
            m_LaserStatus = LaserState.READY;

            return Result.Connected;
        }

        /// <summary>Enable or disable the laser.</summary>
        /// <param name="theSwitch">on/off switch true = on.</param>
        /// <param name="theMode">mode to be enabled.</param>
        /// <returns>Success for on and off.</returns>
        public override Result EnableLaser(bool theSwitch, int theMode)
        {
            return EnableLaser(theSwitch, theMode, false);
        }

        public override Result EnableLaser(bool theSwitch, int theMode, bool isForceEnable)
        {
            // Enabling an already emission-ready laser returns at once, so repeated enable
            // requests leave the state untouched.
            if (m_LaserStatus == LaserState.EMISSIONREADY && theSwitch)
            {
                return Result.Success;
            }

            if (theSwitch)
            {
                m_LaserStatus = LaserState.EMISSIONREADY;
                m_LaserPowerCircuitActive = true;
            }
            else
            {
                m_LaserStatus = LaserState.READY;
                // Disconnect then sets the status to NOT_INITIALIZED and opens the power circuit,
                // so switching off ends with the laser not initialized rather than READY.
                Disconnect();
            }

            return Result.Success;
        }

        /// <summary>Waiting for laser is ready.</summary>
        /// <returns>success.</returns>
        public override Result WaitUntilWarmUpReady()
        {
            return Result.Success;
        }

        /// <summary>Query if laser state is in warm up to be ready.</summary>
        public override bool WarmUpIsReady => true;

        /// <summary>Read status whether laser has enabled power connection.</summary>
        /// <param name="theForceRead">do force read or read from buffer.</param>
        /// <returns>enabled.</returns>
        public override Result GetLaserCircuitPowerStatus(bool theForceRead)
        {
            // The result only mirrors the flag set by Connect, Disconnect and EnableLaser, so
            // theForceRead has no effect here.
            Result result;

            if (m_LaserPowerCircuitActive)
            {
                result = Result.LaserPowerEnabled;
            }
            else
            {
                result = Result.LaserPowerDisabled;
            }

            return result;
        }

        /// <summary>Read the mapping status whether the set power is inside the hardware specific mapping limits.</summary>
        /// <param name="theNominalPower_mW">required power to be set at laser.</param>
        /// <param name="theSetPower_mW">the power which is set at laser (has to be determined within function).</param>
        /// <returns>success if the power could be mapped.</returns>
        public override Result PowerMapLinear(double theNominalPower_mW, out double theSetPower_mW)
        {
            PowerPair pairL = null;
            PowerPair pairU = null;

            // do mapping initialization if not done already
            if (m_PowerMap.Count == 0)
            {
                // Each pair maps a requested power MP_mW to the setting NP_mW sent to the laser;
                // entries ascend in both columns and are looked up by MP_mW.
                m_PowerMap.Add(new PowerPair {NP_mW = 0, MP_mW = 0});
                m_PowerMap.Add(new PowerPair {NP_mW = 2000, MP_mW = 2500});
                m_PowerMap.Add(new PowerPair {NP_mW = 4000, MP_mW = 4600});
                m_PowerMap.Add(new PowerPair {NP_mW = 6000, MP_mW = 6800});
                m_PowerMap.Add(new PowerPair {NP_mW = 8000, MP_mW = 9000});
                m_PowerMap.Add(new PowerPair {NP_mW = 10000, MP_mW = 11100});
                m_PowerMap.Add(new PowerPair {NP_mW = 20000, MP_mW = 30000});
            }

            // -1 is what callers receive on every path that does not map the power.
            theSetPower_mW = -1;

            // if no power is set, mapping is not of major importance
            if (theNominalPower_mW <= 0)
            {
                return Result.NoSuccess;
            }

            // find nominal power exactly inside pair list
            PowerPair pairExact = m_PowerMap.Find(x => x.MP_mW == theNominalPower_mW);
            if (pairExact != null)
            {
                theSetPower_mW = pairExact.NP_mW;
                return Result.Success;
            }

            // search closest pair U (mapped larger power) inside map list
            pairU = m_PowerMap.Aggregate((x,y) => x.MP_mW - theNominalPower_mW < y.MP_mW - theNominalPower_mW ? (x.MP_mW > theNominalPower_mW ? x : y) : (y.MP_mW > theNominalPower_mW ? y : x));

            // search closest bound pair L (mapped smaller power) inside map list
            pairL = m_PowerMap.Aggregate((x,y) => theNominalPower_mW - x.MP_mW < theNominalPower_mW - y.MP_mW ? (theNominalPower_mW - x.MP_mW > 0 ? x : y) : (theNominalPower_mW - y.MP_mW > 0 ? y : x));

            if (pairL == null || pairU == null)
            {
                return Result.LaserPowerMapNotPossible;
            }

            // use the pair below U when L and U are the same bound
            if (pairL.MP_mW == pairU.MP_mW)
            {
                pairL = m_PowerMap.Aggregate((x,y) => pairU.MP_mW - x.MP_mW < pairU.MP_mW - y.MP_mW ? (pairU.MP_mW - x.MP_mW > 0 ? x : y) : (pairU.MP_mW - y.MP_mW > 0 ? y : x));
            }

            // linear interpolation between L and U
            theSetPower_mW = pairL.NP_mW + (pairU.NP_mW - pairL.NP_mW) * (theNominalPower_mW - pairL.MP_mW) / (pairU.MP_mW - pairL.MP_mW);

            return Result.Success;
        }
    }
}
