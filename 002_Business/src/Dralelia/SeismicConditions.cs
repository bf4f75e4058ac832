/*
 * Holds one scenario's seismic inputs: a calculation method, the Kh and Kv coefficients, four
 * theta angles and a flag for inertial force in wall equilibrium. CopyFrom builds a new instance
 * carrying the method, both coefficients and the flag.
 */
using Business.Interfaces;
using Business.Dralelia.Interface;
using Business.Shared.Interface;
using Business.Shared.Validation;
using Common.Enums;

namespace Business.Dralelia
{
    public class SeismicConditions : ISeismicConditions
    {
        public ISeismicConditions CopyFrom()
        {
            return new SeismicConditions
            {
                CalculationMethod = CalculationMethod,
                Kh = Kh,
                Kv = Kv,
                InertialForceWallEquilibrium = InertialForceWallEquilibrium
            };
        }

        public SeismicCalculationMethod CalculationMethod { get; set; }
        public double Kh { get; set; }
        /// <summary>
        /// When seismic calculation is on, SeismicConditionsValidatable accepts Kv only strictly
        /// between -1 and 1.
        /// </summary>
        public double Kv { get; set; }
        public double ThetaLeftUp { get; set; }
        public double ThetaLeftDown { get; set; }
        public double ThetaRightUp { get; set; }
        public double ThetaRightDown { get; set; }

        public bool InertialForceWallEquilibrium { get; set; }
    }
}
