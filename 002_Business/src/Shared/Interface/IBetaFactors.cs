using System;

namespace Business.Shared.Interface
{
    /// <summary>
    /// Definition of the correction factors under the line of dredge.
    /// This instance is allowed to be copied.
    /// </summary>
    public interface IBetaFactors
    {
        /// <summary>
        /// Returns an independent copy of the correction factors.
        /// </summary>
        IBetaFactors CopyFrom();
        Double BetaB { get; set; }
        Double BetaD { get; set; }
    }
}
