/*
 * Computes seismic earth-pressure coefficients for one soil layer: passive only for the front
 * side, passive and active for the back side. Each public call stores its conditions and layer in
 * fields. PrepareIntermediateParameters then derives friction angles, wall inclination psi, slope
 * beta and seismic angle Theta in radians, and writes the seismic wall-friction values back into
 * the layer. GetSeismicCoefficients evaluates the formulas with Theta and again with Theta 0, and
 * adds that difference to the layer's static design coefficients. CalculationMethod selects
 * Mononobe or Lancellotta formulas.
 */
using System;
using Business.Dralelia;
using Business.Dralelia.Interface;
using Business.Shared.Interface;
using Common.Enums;
using Common.Extensions;
using Kernel.Dralelia.Utils;

namespace Kernel.Dralelia.Shared
{
    public class SeismicCoefficientsService : ISeismicCoefficientsService
    {
        #region Private properties and methods

        /// <summary>
        /// Set at the start of every public call and read by all the private formulas, so each call
        /// overwrites what the previous one left.
        /// </summary>
        private ISeismicConditions _seismicConditions { get; set; }

        private IGeometry _geometry { get; }

        private INaturalGroundLevel _naturalGroundLevel { get; }

        public IDraleliaFactors _draleliaFactors { get; }

        private ISoilLayer _soilLayer { get; set; }

        private double _gammaPhi { get; set; }

        /// <summary>
        /// Sol soutènement - angle de frottement (radians)
        /// </summary>
        private double _phiD { get; set; }

        /// <summary>
        /// Paroi/sol soutènement - angle de frottement (radians)
        /// </summary>
        private double _deltaD { get; set; }

        /// <summary>
        /// Inclinaison du soutènement (radians)
        /// </summary>
        private double _psi { get; set; }

        /// <summary>
        /// Pente du remblai amont (radians)
        /// </summary>
        private double _beta { get; set; }

        /// <summary>
        /// Seismic angle in radians from the last call. After GetSeismicCoefficients it reads 0,
        /// because the without-earthquake pass clears it.
        /// </summary>
        public double Theta { get; internal set; }

        /// <summary>
        /// epsilon star = beta - theta (en radians)
        /// </summary>
        private double _epsilonStar { get; set; }
        #endregion

        /// <summary>
        /// Holds only the dependencies that stay fixed across calls; the per-call inputs arrive
        /// through GetTheta and GetSeismicCoefficients.
        /// </summary>
        public SeismicCoefficientsService(IGeometry geometry, INaturalGroundLevel naturalGroundLevel, IDraleliaFactors draleliaFactors)
        {
            _geometry = geometry;
            _naturalGroundLevel = naturalGroundLevel;
            _draleliaFactors = draleliaFactors;
        }

        /// <summary>
        /// Runs the same preparation as GetSeismicCoefficients, including the write-back into
        /// soilLayer, and returns the angle. For Kh 0.1 and Kv 0, a non-Monobe method gives
        /// atan(0.1), about 0.0997 rad.
        /// </summary>
        public double GetTheta(ISeismicConditions seismicConditions, ISoilLayer soilLayer, SideType side)
        {
            _seismicConditions = seismicConditions;
            _soilLayer = soilLayer;

            PrepareIntermediateParameters(side);

            if (_seismicConditions.CalculationMethod != SeismicCalculationMethod.Monobe)
                return GetLancellotaTheta();

            return GetMononobeTheta(side);
        }

        public ISeismicCoefficients GetSeismicCoefficients(ISeismicConditions seismicConditions, ISoilLayer soilLayer, SideType side)
        {
            _seismicConditions = seismicConditions;
            _soilLayer = soilLayer;
            PrepareIntermediateParameters(side);

            // Stops when the seismic angle exceeds the design friction angle. PhiD 30° is 0.5236
            // rad, so a Theta of 0.6 throws ThetaBiggerThanPhi.
            if (Theta > _phiD)
                throw new DraleliaCalculationStoppedException(DraleliaKernelErrorType.ThetaBiggerThanPhi);

            _epsilonStar = _seismicConditions.CalculationMethod == SeismicCalculationMethod.LancellottaMonobe ? GetLancelottaEpsilonStar() : 0;

            ISeismicCoefficients seismicCoefficientsWithEarthquake = new SeismicCoefficients();
            ISeismicCoefficients seismicCoefficientsWithoutEarthquake = new SeismicCoefficients();

            var finalSeismicCoefficients = new SeismicCoefficients();

            // This pass must come first: the without-earthquake pass sets Theta to 0, and these
            // formulas read Theta.
            seismicCoefficientsWithEarthquake = GetSeismicCoefficientsWithEarthquake(side);
            seismicCoefficientsWithoutEarthquake = GetSeismicCoefficientsWithoutEarthquake(side);

            return GetFinalSeismicCoefficientsByIncrement(seismicCoefficientsWithEarthquake, seismicCoefficientsWithoutEarthquake,
                side);
        }

        /// <summary>
        /// Returns PhiD in radians, the bound checked against Theta in GetSeismicCoefficients; 30°
        /// gives about 0.5236.
        /// </summary>
        public static double GetThetaMax(ISoilLayer soilLayer, IDraleliaFactors factors)
        {
            return soilLayer.PhiD.ToRadians();
        }

        #region Private methods

        /// <summary>
        /// Must run before any formula, since they all read the fields set here.
        /// </summary>
        private void PrepareIntermediateParameters(SideType side)
        {
            _gammaPhi = _soilLayer.Drained ? _draleliaFactors.Drained.GammaPhi : _draleliaFactors.Undrained.GammaPhi;

            _phiD = _soilLayer.PhiD.ToRadians();

            // Stays 0 if side matches neither case below.
            _deltaD = 0;

            switch (side)
            {
                case SideType.FrontSide:
                    // The seismic friction ratio is copied from the static one, and DeltaK and
                    // DeltaD are that ratio times PhiK or PhiD in radians. These values land in
                    // the caller's layer object. With ratio 2/3 and PhiD 30°, DeltaD is about
                    // 0.349 rad.
                    _soilLayer.SeismicPassive.DeltaPhi = _soilLayer.StaticPassive.DeltaPhi;
                    _soilLayer.SeismicPassive.DeltaK = _soilLayer.SeismicPassive.DeltaPhi * _soilLayer.PhiK.ToRadians();
                    _soilLayer.SeismicPassive.DeltaD = _soilLayer.SeismicPassive.DeltaPhi * _soilLayer.PhiD.ToRadians();
                    _deltaD = _soilLayer.SeismicPassive.DeltaD;
                    break;

                case SideType.BackSide:
                    _soilLayer.SeismicActive.DeltaPhi = _soilLayer.StaticActive.DeltaPhi;
                    _soilLayer.SeismicActive.DeltaK = _soilLayer.SeismicActive.DeltaPhi * _soilLayer.PhiK.ToRadians();
                    _soilLayer.SeismicActive.DeltaD = _soilLayer.SeismicActive.DeltaPhi * _soilLayer.PhiD.ToRadians();
                    _deltaD = _soilLayer.SeismicActive.DeltaD;
                    break;

            }

            // Lambda 0° gives psi π/2 and Lambda 10° about 1.396 rad. At Lambda 90° psi is 0, and
            // the sin(psi) factors in the Kagd and Kpgd denominators become 0.
            _psi = Math.PI / 2 - _geometry.Lambda.ToRadians();

            // Only an inclined natural ground level contributes a slope; any other type counts as
            // flat.
            _beta = _naturalGroundLevel.Type == NGLType.Inclined
                ? _naturalGroundLevel.Beta.ToRadians()
                : 0;

            // Monobe weights the acceleration ratio by soil unit weights; every other method uses
            // plain atan(Kh / (1 + Kv)).
            Theta = _seismicConditions.CalculationMethod == SeismicCalculationMethod.Monobe ? GetMononobeTheta(side) : GetLancellotaTheta();
        }

        /// <summary>
        /// Each result is the static design coefficient plus the seismic increment (with earthquake
        /// minus without), floored at 0. For a static KGamma of 3.0, a seismic Kpgd of 3.8 and a
        /// Theta-0 Kpgd of 3.0, Kpgd is 3.8. An increment of -4 would give 0.
        /// </summary>
        private ISeismicCoefficients GetFinalSeismicCoefficientsByIncrement(
            ISeismicCoefficients coefficientsWithEarthquake, ISeismicCoefficients coefficientsWithoutEarthquake, SideType side)
        {
            ISeismicCoefficients finalCoefficients = new SeismicCoefficients();
            // The front side takes passive static values. The back side takes active ones here and
            // reads passive ones from StaticPassiveDesign below.
            IEarthPressureParameters staticDesign = side == SideType.FrontSide
                                                  ? _soilLayer.StaticPassiveDesign
                                                  : _soilLayer.StaticActiveDesign;

            switch (side)
            {
                case SideType.FrontSide:

                    finalCoefficients.Kpgd = Math.Max(0, staticDesign.KGamma + coefficientsWithEarthquake.Kpgd - coefficientsWithoutEarthquake.Kpgd);

                    finalCoefficients.Kpcd = Math.Max(0, staticDesign.KC + coefficientsWithEarthquake.Kpcd - coefficientsWithoutEarthquake.Kpcd);

                    break;

                case SideType.BackSide:

                    IEarthPressureParameters staticPassive = _soilLayer.StaticPassiveDesign;

                    finalCoefficients.Kpgd = Math.Max(0, staticPassive.KGamma + coefficientsWithEarthquake.Kpgd - coefficientsWithoutEarthquake.Kpgd);

                    finalCoefficients.Kpcd = Math.Max(0, staticPassive.KC + coefficientsWithEarthquake.Kpcd - coefficientsWithoutEarthquake.Kpcd);

                    finalCoefficients.Kagd = Math.Max(0, staticDesign.KGamma + coefficientsWithEarthquake.Kagd - coefficientsWithoutEarthquake.Kagd);

                    finalCoefficients.Kacd = Math.Max(0, staticDesign.KC + coefficientsWithEarthquake.Kacd - coefficientsWithoutEarthquake.Kacd);

                    break;
            }

            return finalCoefficients;
        }

        private ISeismicCoefficients GetSeismicCoefficientsWithEarthquake(SideType side)
        {
            return GetSeismicCoefficients(side);
        }

        private ISeismicCoefficients GetSeismicCoefficientsWithoutEarthquake(SideType side)
        {
            Theta = 0;

            return GetSeismicCoefficients(side);
        }


        /// <summary>
        /// Chooses formulas by CalculationMethod and side. Each cohesion coefficient is 2 times the
        /// square root of its gamma coefficient. A method or side matching no case returns all four
        /// at 0.
        /// </summary>
        private ISeismicCoefficients GetSeismicCoefficients(SideType side)
        {
            ISeismicCoefficients seismicCoefficients = new SeismicCoefficients();

            switch (_seismicConditions.CalculationMethod)
            {
                case SeismicCalculationMethod.Monobe:
                    switch (side)
                    {
                        case SideType.FrontSide:
                            seismicCoefficients.Kpgd = GetMononobeKpgD();
                            seismicCoefficients.Kpcd = GetMononobeKpcD(seismicCoefficients.Kpgd);
                            break;

                        case SideType.BackSide:
                            seismicCoefficients.Kpgd = GetMononobeKpgD();
                            seismicCoefficients.Kpcd = GetMononobeKpcD(seismicCoefficients.Kpgd);

                            seismicCoefficients.Kagd = GetMononobeKagD();
                            seismicCoefficients.Kacd = GetMononobeKacD(seismicCoefficients.Kagd);
                            break;
                    }
                    break;

                case SeismicCalculationMethod.LancellottaMonobe:
                    switch (side)
                    {
                        case SideType.FrontSide:
                            seismicCoefficients.Kpgd = GetLancellottaKpgD();
                            seismicCoefficients.Kpcd = GetMononobeKpcD(seismicCoefficients.Kpgd);
                            break;
                        case SideType.BackSide:
                            seismicCoefficients.Kpgd = GetLancellottaKpgD();
                            seismicCoefficients.Kpcd = GetMononobeKpcD(seismicCoefficients.Kpgd);

                            seismicCoefficients.Kagd = GetMononobeKagD();
                            seismicCoefficients.Kacd = GetMononobeKacD(seismicCoefficients.Kagd);
                            break;
                    }
                    break;

            }

            return seismicCoefficients;
        }


        private double GetMononobeTheta(SideType side)
        {
            // Kh 0.1 with Kv 0 gives 0.1. A Kv of -1 divides by zero, gives infinity and throws
            // below.
            double kRatio = _seismicConditions.Kh / (1 + _seismicConditions.Kv);

            double soilGammaSoilStar = GetMononobeSoilGammaSoilStar(side);

            // The weight term must be positive: a drained or undrained layer needs Gamma above 10,
            // and a behaviour matching no case gives 0 and always throws here.
            if (double.IsInfinity(kRatio) || soilGammaSoilStar <= 0)
                throw new DraleliaCalculationStoppedException(DraleliaKernelErrorType.ThetaIllDefined);

            double theta = 0;

            // For a ratio of 0.1, non-operational gives atan(0.1) ≈ 0.0997 rad. Drained with
            // GammaDry 18 and Gamma 20 gives 18 / 10 × 0.1 = 0.18, so about 0.178 rad.
            switch (_soilLayer.SeismicBehaviour)
            {
                case SeismicBehaviorType.NonOperational:
                    theta = kRatio;
                    break;

                case SeismicBehaviorType.Drained:
                    theta = _soilLayer.GammaDry / soilGammaSoilStar * kRatio;
                    break;

                case SeismicBehaviorType.Undrained:
                    theta = _soilLayer.Gamma / soilGammaSoilStar * kRatio;
                    break;

            }

            return Math.Atan(theta);
        }

        private double GetMononobeSoilGammaSoilStar(SideType side)
        {
            const double waterDensity = 10;

            double soilGammaSoilStar = 0;

            // Gamma 20 gives 10 for drained or undrained layers, while non-operational keeps Gamma
            // unchanged.
            switch (_soilLayer.SeismicBehaviour)
            {
                case SeismicBehaviorType.NonOperational:
                    soilGammaSoilStar = _soilLayer.Gamma;
                    break;

                case SeismicBehaviorType.Drained:
                    soilGammaSoilStar = _soilLayer.Gamma - waterDensity;
                    break;

                case SeismicBehaviorType.Undrained:
                    soilGammaSoilStar = _soilLayer.Gamma - waterDensity;
                    break;

            }

            return soilGammaSoilStar;
        }

        /// <summary>
        /// With Theta, beta and delta 0 and psi π/2, this reduces to (1 − sin φ) / (1 + sin φ), so
        /// PhiD 30° gives 1/3.
        /// </summary>
        private double GetMononobeKagD()
        {
            // Past this bound, phiD − beta − Theta is negative and its sine would put a negative
            // value under the square root, so the second branch leaves that term out.
            if (_beta <= _phiD - Theta)
            {
                var numerateur = Math.Pow(Math.Sin(_psi + _phiD - Theta), 2);
                var denominateur = Math.Cos(Theta) * Math.Pow(Math.Sin(_psi), 2) * Math.Sin(_psi - Theta - _deltaD);
                var diviseur = Math.Pow(1 + Math.Sqrt(Math.Sin(_phiD + _deltaD) * Math.Sin(_phiD - _beta - Theta) /
                    Math.Sin(_psi - Theta - _deltaD) / Math.Sin(_psi + _beta)), 2);

                return numerateur / (denominateur * diviseur);
            }
            else
            {
                var numerateur = Math.Pow(Math.Sin(_psi + _phiD - Theta), 2);
                var denominateur = Math.Cos(Theta) * Math.Pow(Math.Sin(_psi), 2);
                var diviseur = Math.Sin(_psi - Theta - _deltaD);

                return numerateur / (denominateur * diviseur);
            }
        }

        /// <summary>
        /// Kagd 1/3 gives about 1.155.
        /// </summary>
        private double GetMononobeKacD(double kagd)
        {
            return 2 * Math.Sqrt(kagd);
        }

        /// <summary>
        /// Uses no slope branch and no wall friction. With Theta and beta 0 and psi π/2, it reduces
        /// to (1 + sin φ) / (1 − sin φ), so PhiD 30° gives 3 and Kpcd about 3.46.
        /// </summary>
        private double GetMononobeKpgD()
        {
            var numerateur = Math.Pow(Math.Sin(_psi + _phiD - Theta), 2);
            var denominateur = Math.Cos(Theta) * Math.Pow(Math.Sin(_psi), 2) * Math.Sin(_psi + Theta);
            var diviseur = Math.Pow(1 - Math.Sqrt(Math.Sin(_phiD) * Math.Sin(_phiD + _beta - Theta) / Math.Sin(_psi + _beta) / Math.Sin(_psi + Theta)), 2);

            return numerateur / (denominateur * diviseur);
        }

        private double GetMononobeKpcD(double kpgd)
        {
            return 2 * Math.Sqrt(kpgd);
        }

        private double GetLancellotaTheta()
        {
            return Math.Atan(_seismicConditions.Kh / (1 + _seismicConditions.Kv));
        }

        /// <summary>
        /// With flat ground and Theta 0.1, epsilon star is −0.1.
        /// </summary>
        private double GetLancelottaEpsilonStar()
        {
            return _beta - Theta;
        }

        /// <summary>
        /// Product of three factors. With PhiD 30° and delta, epsilon star and Theta all 0, they
        /// are 2, 1.5 and exp(0) = 1, giving 3, the same as GetMononobeKpgD.
        /// </summary>
        private double GetLancellottaKpgD()
        {
            // Throws ThetaOutOfRange when sin²φ < sin²ε*, which puts a negative under the root,
            // when the first factor's denominator is 0, or when tan φ is 0.
            if (Math.Pow(Math.Sin(_phiD), 2) - Math.Pow(Math.Sin(_epsilonStar), 2) < 0 ||
                Math.Pow(Math.Sin(_phiD), 2) + Math.Pow(Math.Sin(_deltaD), 2) < 0 ||
                Math.Cos(_epsilonStar) - Math.Sqrt(Math.Pow(Math.Sin(_phiD), 2) - Math.Pow(Math.Sin(_epsilonStar), 2)) == 0 ||
                Math.Tan(_phiD) == 0)
                throw new DraleliaCalculationStoppedException(DraleliaKernelErrorType.ThetaOutOfRange);

            var primCore =
                Math.Cos(_deltaD) /
                (Math.Cos(_epsilonStar) - Math.Sqrt(Math.Pow(Math.Sin(_phiD), 2) - Math.Pow(Math.Sin(_epsilonStar), 2)));

            var secCore = Math.Cos(_deltaD) + Math.Sqrt(Math.Pow(Math.Sin(_phiD), 2) - Math.Pow(Math.Sin(_deltaD), 2));

            var in1 = Math.Asin(Math.Sin(_deltaD) / Math.Sin(_phiD));
            var in2 = Math.Asin(Math.Sin(_epsilonStar) / Math.Sin(_phiD));

            var thiCore = Math.Exp((in1 + in2 + _deltaD + _epsilonStar + 2 * Theta) * Math.Tan(_phiD));

            return primCore * secCore * thiCore;
        }
        #endregion
    }
}
