/*
 * Settable earth-pressure inputs DeltaPhi, DeltaK, DeltaD, KGamma, KC and KMin, with a
 * parameterless CopyFrom that returns the same contract.
 */
namespace Business.Dralelia.Interface
{
    public interface IEarthPressureParameters
    {
        IEarthPressureParameters CopyFrom();

        double DeltaPhi { get; set; }

        double DeltaK { get; set; }

        double DeltaD { get; set; }

        double KGamma { get; set; }

        double KC { get; set; }

        double KMin { get; set; }
    }
}
