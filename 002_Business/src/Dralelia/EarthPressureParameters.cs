/*
 * Stores six earth-pressure coefficients as plain numbers with no checks of their own. CopyFrom
 * returns a new instance with each of the six copied by value, and the range checks are done by
 * EarthPressureParametersValidatable.
 */
using Business.Dralelia.Interface;
using Business.Shared;
using Business.Shared.Validation;
using Common.Language;
using Common.Extensions;
using Common.Enums;

namespace Business.Dralelia
{
    public class EarthPressureParameters : IEarthPressureParameters
    {
        public IEarthPressureParameters CopyFrom()
        {
            return new EarthPressureParameters()
            {
                DeltaPhi = DeltaPhi,
                DeltaK = DeltaK,
                DeltaD = DeltaD,
                KGamma = KGamma,
                KC = KC,
                KMin = KMin,
            };
        }

        public double DeltaPhi { get; set; }

        public double DeltaK { get; set; }

        public double DeltaD { get; set; }

        public double KGamma { get; set; }

        public double KC { get; set; }

        public double KMin { get; set; }
    }
}
