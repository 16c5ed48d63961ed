/*
 * Joins plugin initialisation with the beam contract, adding InitEx with plugin parameters and an
 * instance index.
 */
using GALDELIO.Core.Client;
namespace Laser
{
    using System;

    using Laser;
    using Infrastructure;
    
    public interface IBeamIO : IInitPlugin, IBeam
    {
        void InitEx(GALDELIOLaserPluginInitParam pInitParam, Int32 nInstanceIndex);
    }
}
