using GALDELIO.Pritalio.Machines.Machine;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.Laser
{
    /// <summary>Class for the none beam feature.</summary>
	internal class Beam_PritalioNone : Beam_Pritalio
    {
        #region Constructor

        /// <summary>Initializes a new instance of the <see cref="Beam_PritalioNone"/> class.</summary>
        /// <param name="thePritalio">The pritalio.</param>
        public Beam_PritalioNone(PritalioController thePritalio)
            : base(thePritalio) { }

        #endregion
    }
	
}
