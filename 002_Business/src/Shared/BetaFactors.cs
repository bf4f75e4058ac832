using System;
using Business.Shared.Interface;

namespace Business.Shared
{
    /// <summary>
    /// Correction factors of bending (BetaB) and of stiffness (BetaD); 1 leaves the section as it is.
    /// </summary>
    public class BetaFactors : IBetaFactors
    {
        public BetaFactors() : this(1, 1)
        {
        }

        public BetaFactors(Double betaB, Double betaD)
        {
            BetaB = betaB;
            BetaD = betaD;
        }

        public IBetaFactors CopyFrom()
        {
            return new BetaFactors(BetaB, BetaD);
        }

        public Double BetaB { get; set; }

        public Double BetaD { get; set; }
    }
}
