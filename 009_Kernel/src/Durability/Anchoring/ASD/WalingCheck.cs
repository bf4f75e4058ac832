/*
 * Checks a waling beam in bending under allowable stress design and gives bounds SMin and SMax.
 * The applied moment comes from the horizontal ULS reaction per metre and the anchor spacing. The
 * allowable moment is the combined section modulus of all profiles times Fy over a safety factor,
 * raised by 1.3 when seismic. SMin and SMax come from plate and waling geometry and are not part
 * of Valid.
 */
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Shared.Interface;
using Common;
using Common.Extensions;
using Kernel.Durability.Anchoring.ASD.Interfaces;
using Kernel.Durability.Anchoring.Shared;
using System;
using System.Collections.Generic;

namespace Kernel.Durability.Anchoring.ASD
{
    public class WalingCheck : IWalingCheck
    {
        #region .ctor
        public WalingCheck(IDurabilityScenario scenario, IWalingContext walingContext, IAnchorage anchorage, ISheetSection sheetSection, IWalingSfFactor walingSfFactor = null)
        {
            _scenario = scenario;
            WalingContext = walingContext;
            Anchorage = anchorage;
            SheetSection = sheetSection;
            // The factor is optional here, but AllowableStress reads its Sf, so BendingAllowable
            // and Valid need it to be supplied.
            WallingSfFactor = walingSfFactor;
        }
        #endregion


        #region Properties
        public List<string> Errors { get; set; } = new List<string>();
        public IDurabilityScenario _scenario { get; }
        public IWalingContext WalingContext { get; }
        public IAnchorage Anchorage { get; }
        private ISheetSection SheetSection { get; }
        private IWalingSfFactor WallingSfFactor { get; }
        public bool Needed => WalingContext.CheckWaling;
        public double ReactionUlsHorizontalPerMeter => AnchorUtilities.ReactionUlsHorizontalPerMeter(Anchorage);
        public double Spacing
        {
            get
            {
                // The EC35 anchor method takes the spacing from the head wall's Eurocode case; any
                // other method uses the eccentric case.
                IAnchorCase anchorCase = null;
                if (_scenario.AnchorCalculationMethod == AnchorCalculationMethod.EC35)
                    anchorCase = Anchorage.HeadWallParameters.EurocodeCase;
                else
                {
                    anchorCase = Anchorage.HeadWallParameters.EccentricCase;
                }
                return AnchorUtilities.GetSpacing(_scenario, Anchorage, SheetSection, anchorCase);
            }
        }
        /// <summary>
        /// Moment taken as q·L²/10: a reaction of 100 per metre and a spacing of 2 give 100 × 4 /
        /// 10 = 40.
        /// </summary>
        public double BendingApplied => ReactionUlsHorizontalPerMeter * Math.Pow(Spacing, 2) / 10;
        public double SeismicFactor
        {
            get
            {
                if (!WalingContext.IsSeismic) return 1;
                return 1.3;
            }
        }

        public double AllowableStress => SeismicFactor * WalingContext.SteelGrade.Fy / WallingSfFactor.Sf;
        public double SectionModulusDesignValue => WalingContext.NumberOfProfiles * WalingContext.Waling.Wy;
        public double SectionAreaDesignValue => WalingContext.NumberOfProfiles * WalingContext.Waling.A;

        public double BendingAllowable => SectionModulusDesignValue * AllowableStress;

        public bool Valid => BendingAllowable >= BendingApplied;

        public double SMin
        {
            get
            {
                // Returns 0 when the anchor has no fixation. Otherwise it adds three terms: tan of
                // Beta (converted from degrees) times the waling height, the upset thread
                // diameter, and a fixed margin.
                if (Anchorage.AnchorContext.AnchorFixation == null)
                    return 0;
                return Math.Tan(Anchorage.Beta.ToRadians()) * WalingContext.Waling.Height + Anchorage.AnchorContext.AnchorFixation.UpsetThreadDiameter + Constants.SminLengthDelta;
            }
        }
        public double SMax(bool hasBackPlate, bool hasBolt)
        {
            double sMax;
            if (!hasBackPlate)
            {
                sMax = Anchorage.AnchorContext.FrontPlate.Ha - Constants.SmaxLenghtDelta1;
            }
            else
            {
                sMax = Anchorage.AnchorContext.BackPlate.Ha - Constants.SmaxLenghtDelta2;
            }

            if (hasBolt)
            {
                sMax = Math.Min(sMax, Anchorage.BoltContext.FrontPlate.Ha - Constants.SmaxLenghtDelta1);
                sMax = Math.Min(sMax, Anchorage.BoltContext.BackPlate.Ha - Constants.SmaxLenghtDelta2);
            }

            // SMax is never below SMin plus 0.06. With a bolt it is also limited by both bolt
            // plates, whatever hasBackPlate says.
            sMax = Math.Max(SMin + 0.06, sMax);
            if (!double.IsNaN(sMax))
            {
                return sMax;
            }
            // A NaN result, which Math.Max passes through, is replaced by 99999.
            return 99999;
        }
        #endregion
    }
}
