/*
 * Specialises the plate check for plates with a swivel plate. It defines DPrime and the pile-side
 * bending and shear resistances from the plate, its swivel and its nut. The remaining resistances
 * become auto-properties that return 0 unless a subclass overrides them.
 */
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Shared.Interface;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.InterfacesPlatesWithSwivelPlates;
using System;

namespace Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.PlatesWithSwivelPlates
{
    public abstract class AbstractSwivelPlateEurocodePlateCheck : AbstractEurocodePlateCheck, ISwivelPlateEurocodePlateCheck
    {
        public AbstractSwivelPlateEurocodePlateCheck(IDurabilityScenario scenario, ISheetSection sheetSection,
                                                        IAnchorage anchorage, IWallAnchorParameters wallAnchorParameters,
                                                        IAnchorFixationContext anchorFixationContext, IPlate plate, IGammaFactors gammaFactors) : base(
            scenario, sheetSection, anchorage, wallAnchorParameters, anchorFixationContext, plate, gammaFactors)
        {
        }

        /// <summary>
        /// This is the mean of swivel Dsp and nut Dsg, e.g. 0.10 and 0.08 give 0.09.
        /// </summary>
        public override double DPrime { get { return 0.5 * (Plate.Swivel.Dsp + Plate.Nut.Dsg); } }

        /// <summary>
        /// Bending resistance 2·Ta²·(Ha − D)/(2·Ba − Bsp − D)·Fy/Gamma0, compared with FpEd. It
        /// divides by zero when 2·Ba equals Bsp + D.
        /// </summary>
        public override double FPMRd { get { return 2 * Math.Pow(Plate.Ta, 2) * (Plate.Ha - Plate.D) / (2 * Plate.Ba - Plate.Swivel.Bsp - Plate.D) * Plate.Fy / GammaFactors.Gamma0; } }
        /// <summary>
        /// Example: Ha = 0.2, Ta = 0.03 gives 1.1547·0.006 ≈ 0.00693 times Fy/Gamma0.
        /// </summary>
        public override double FPVRd { get { return 2 / Math.Sqrt(3) * Plate.Ha * Plate.Ta * Plate.Fy / GammaFactors.Gamma0; } }
        public override double FMVRd { get; }
        public override double FRdM { get;  }
        public override double FRdL1 { get; }
        public override double FRdL2 { get; }
        public override double FPMVRd { get;  }
        public override double FWMVRd { get;  }
    }
}
