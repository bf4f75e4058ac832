/*
 * Holds three settable anchor factor values; Copyfrom returns another IAnchorSfFactors.
 */
using Business.Shared.Interface;
using System.Diagnostics.CodeAnalysis;

namespace Business.Durability.Anchor
{
    public interface IAnchorSfFactors
    {
        IAnchorSfFactors Copyfrom();

        double SfAsdoShaft { get; set; }

        double SfAsdoThread { get; set; }

        double SfTorrevanNetArea { get; set; }
    }
}
