/*
 * Derives characteristic and design earth-pressure coefficients for one soil layer and stores them
 * on that layer. FillSoil first sets the design friction angle PhiD. It then drives one
 * SelnozaAbsiWizard through four runs: the active and passive horizontal coefficients at PhiK,
 * then both again at PhiD. The layer's GetKac and GetKpc supply the matching cohesion terms for
 * each angle. Each wizard run uses whatever inputs were set on it before, so the steps must stay
 * in this order. The wall's SoilLayer value decides whether the results replace the layer's
 * coefficients or only rescale its design values.
 */
using Business.Interfaces;
using Business.Dralelia.Interface;
using Business.Shared.Interface;
using Common.Enums;

namespace Providers.File.SelnozaAbsi
{
    using System;
    using Business;
    using Common;
    using Common.Extensions;
    using Common.Logging;
    using Kernel.Dralelia.Utils;
    using SelnozaAbsiWizardLibrary;

    /// <summary>
    /// Holds no state; each call builds its own wizard, so calls never share intermediate results.
    /// </summary>
    public class SelnozaAbsiProvider : ISelnozaAbsiProvider
    {
        /// <summary>
        /// Any exception is logged and reported as a stopped calculation, so the caller learns that
        /// the layer may be partly updated.
        /// </summary>
        public void FillSoil(Business.Dralelia.Interface.IDraleliaScenario scenario, Business.Shared.Interface.IWall wall, Business.Dralelia.Interface.ISoil soil, Business.Dralelia.Interface.ISoilLayer soilLayer)
        {
            try
            {
                // A fresh wizard per call. KayWizard and KpyWizard keep the inputs set on them, so
                // each later run only changes the inputs that differ.
                var wizard = new SelnozaAbsiWizard(new SelnozaAbsiReader());
                // Under Eurocode7, tan(PhiK) is divided by the partial factor GammaPhi, chosen
                // from the drained or undrained set by soilLayer.Drained. For PhiK = 30° and
                // GammaPhi = 1.25: tan 30° = 0.577, / 1.25 = 0.462, and atan gives about 24.8°.
                if (scenario.CalculationMethod == DraleliaCalculationMethod.Eurocode7)
                {
                    if (soilLayer.Drained)
                    {
                        soilLayer.PhiD = Math.Atan(Math.Tan(soilLayer.PhiK.ToRadians())/scenario.Factors.Drained.GammaPhi).FromRadians();
                    }
                    else
                    {
                        soilLayer.PhiD =Math.Atan(Math.Tan(soilLayer.PhiK.ToRadians())/scenario.Factors.Undrained.GammaPhi).FromRadians();
                    }
                }
                else
                {
                    // Any other method uses the characteristic angle unchanged, so the PhiD runs
                    // below repeat the PhiK results.
                    soilLayer.PhiD = soilLayer.PhiK;
                }

                double kay, kac, kd, kacD, kpy, kpc, kpd, kpcD;
                // Ground inclination enters only when UseBeta is set. Otherwise it stays 0, and
                // the ratio passed to the wizard is 0 in every run.
                var deltaH = 0.0;
                if (soil.GroundLevel.UseBeta)
                {
                    deltaH = soil.GroundLevel.Beta;
                }

                wizard.KayWizard.SoilFrictionAngle = soilLayer.PhiK;
                wizard.KayWizard.WallInclination = wall.Geometry.Lambda;
                wizard.KayWizard.SoilPressureObliquity = soilLayer.StaticActive.DeltaPhi;
                // The ratio is taken against the angle used in the same run, so it is recomputed
                // whenever the friction angle changes.
                wizard.KayWizard.RatioBetweenSoilInclinationAndFrictionAngle = deltaH / soilLayer.PhiK;

                kay = wizard.GetHorizontalValue(SelnozaAbsiWizard.EnumConditions.ActivePressureWeighingCondition);
                // Each coefficient is kept to three decimals, e.g. 0.33349 → 333.49 → 333 → 0.333.
                // Math.Round rounds midpoints to even by default.
                kay = Math.Round(kay * 1000) / 1000;

                kac = soilLayer.GetKac(soilLayer.PhiK);
                kac = Math.Round(kac * 1000) / 1000;

                // The second active run keeps the wall inclination and obliquity set above and
                // changes only the angle and ratio, giving the design value kd.
                wizard.KayWizard.SoilFrictionAngle = soilLayer.PhiD;
                wizard.KayWizard.RatioBetweenSoilInclinationAndFrictionAngle = deltaH / soilLayer.PhiD;

                kd = wizard.GetHorizontalValue(SelnozaAbsiWizard.EnumConditions.ActivePressureWeighingCondition);
                kd = Math.Round(kd * 1000) / 1000;

                kacD = soilLayer.GetKac(soilLayer.PhiD);
                kacD = Math.Round(kacD * 1000) / 1000;

                if (wall.SoilLayer == SoiLayerType.LayerBehindGuideSpace)
                {
                    // Behind the guide space, the stored characteristic coefficients are kept and
                    // the design ones are scaled by the design-to-characteristic ratio. KGamma
                    // 0.30 with kay 0.333 and kd 0.400 gives 0.30 × 0.400 / 0.333 ≈ 0.360.
                    soilLayer.StaticActiveDesign.KGamma = soilLayer.StaticActive.KGamma*kd/kay;
                    soilLayer.StaticActiveDesign.KC = soilLayer.StaticActive.KC*kacD/kac;
                }

                wizard.KpyWizard.SoilFrictionAngle = soilLayer.PhiK;
                wizard.KayWizard.RatioBetweenSoilInclinationAndFrictionAngle = deltaH / soilLayer.PhiK;
                // The passive run uses the wall inclination with its sign reversed, together with
                // the passive obliquity.
                wizard.KpyWizard.WallInclination = -wall.Geometry.Lambda;
                wizard.KpyWizard.SoilPressureObliquity = soilLayer.StaticPassive.DeltaPhi;
                wizard.KpyWizard.RatioBetweenSoilInclinationAndFrictionAngle = deltaH / soilLayer.PhiK;

                kpy = wizard.GetHorizontalValue(SelnozaAbsiWizard.EnumConditions.PassivePressureWeighingCondition);
                kpy = Math.Round(kpy * 1000) / 1000;

                kpc = soilLayer.GetKpc(soilLayer.PhiK);
                kpc = Math.Round(kpc * 1000) / 1000;


                // As on the active side, only the angle and ratio change for the design passive
                // run.
                wizard.KpyWizard.SoilFrictionAngle = soilLayer.PhiD;
                wizard.KpyWizard.RatioBetweenSoilInclinationAndFrictionAngle = deltaH / soilLayer.PhiD;

                kpd = wizard.GetHorizontalValue(SelnozaAbsiWizard.EnumConditions.PassivePressureWeighingCondition);
                kpd = Math.Round(kpd * 1000) / 1000;

                kpcD = soilLayer.GetKpc(soilLayer.PhiD);
                kpcD = Math.Round(kpcD * 1000) / 1000;

                if (wall.SoilLayer == SoiLayerType.LayerBehindGuideSpace)
                {
                    soilLayer.StaticPassiveDesign.KGamma = soilLayer.StaticPassive.KGamma * kpd / kpy;
                    soilLayer.StaticPassiveDesign.KC = soilLayer.StaticPassive.KC * kpcD / kpc;
                }

                // In the guide space all eight coefficients are replaced by the computed values.
                // For any other SoilLayer value, only PhiD has been written.
                if (wall.SoilLayer == SoiLayerType.LayerInGuideSpace)
                {
                    soilLayer.StaticActive.KGamma = kay;
                    soilLayer.StaticActive.KC = kac;
                    soilLayer.StaticActiveDesign.KGamma = kd;
                    soilLayer.StaticActiveDesign.KC = kacD;
                    soilLayer.StaticPassive.KGamma = kpy;
                    soilLayer.StaticPassive.KC = kpc;
                    soilLayer.StaticPassiveDesign.KGamma = kpd;
                    soilLayer.StaticPassiveDesign.KC = kpcD;
                }
            }
            catch (Exception ex)
            {
                // Only the message text is logged, and the new exception is built from the error
                // type alone.
                Logging.Error(ex.Message);
                throw new DraleliaCalculationStoppedException(DraleliaKernelErrorType.Other);
            }
        }

    }
}
