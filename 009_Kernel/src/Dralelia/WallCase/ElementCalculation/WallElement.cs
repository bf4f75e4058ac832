/*
 * Models one wall segment between a top and a bottom level, with soil on the left (read as
 * passive) and right (read as active) sides, and works out shear, bending moment, axial load,
 * rotation and displacement at its two ends. UpdateWallElement fills the two result levels from
 * the soil elements' design stresses. CalculateDownwards then adds this segment's pressure
 * resultants to totals read from UpperWallElement, so segments must be processed from the top
 * down, each upper one already computed. CalculateUpwards works the other way: it takes bottom
 * values from LowerWallElement's top and evaluates polynomials in the distance from the bottom
 * level at DeltaZ. Two methods rerun the downward pass with an altered copy of the left soil, then
 * restore the soil snapshot taken in the constructor.
 */
using System;
using System.Collections.Generic;
using Business.Dralelia;
using Business.Dralelia.Interface;
using Common.Calculation;
using Kernel.Dralelia.WallCase.ElementCalculation.Soil;
using Kernel.Dralelia.WallCase.ElementCalculation.Soil.Class;
using Kernel.Dralelia.Shared;

namespace Kernel.Dralelia.WallCase.ElementCalculation
{
    public class WallElement : IWallElement
    {
        private readonly List<IBoussinesqLoads> _listBoussinesqLoadsFrontSide;
        private readonly List<IBoussinesqLoads> _listBoussinesqLoadsBackSide;

        /// <summary>
        /// Deep copy of the left soil taken once in the main constructor; the two altered-soil
        /// methods put it back as LeftSoilElement, and UpdateWallElement never refreshes it.
        /// </summary>
        private ISoilElement LeftSoilElementOriginal { get; set; }

        /// <summary>
        /// Its horizontal effective stress is stored as PassiveEarthPressure and subtracted in the
        /// differential horizontal pressure.
        /// </summary>
        public ISoilElement LeftSoilElement { get; set; }

        /// <summary>
        /// Its horizontal effective stress is stored as ActiveEarthPressure and added in the
        /// differential horizontal pressure.
        /// </summary>
        public ISoilElement RightSoilElement { get; set; }

        /// <summary>
        /// Source of the shear, moment, axial load and Pv totals that CalculateDownwards adds to;
        /// UpdateWallElement replaces null with an empty element.
        /// </summary>
        public IWallElement UpperWallElement { get; set; }

        /// <summary>
        /// Level that all moments in the downward pass are taken about; set by each
        /// CalculateDownwards call and reset to 0 by ImposeNullValuesOnTopAndBottomResultsLevels.
        /// </summary>
        public double ReferenceLevelForMomentsCalculation { get; private set; }

        public WallElement()
        {
            TopResultsLevel = new DraleliaLevelResult();
            BottomResultsLevel = new DraleliaLevelResult();
        }

        public WallElement(ISoilElement leftSoilElement, ISoilElement rightSoilElement, double topLevel, double bottomLevel, IWallElement upperWallElement, double ei, List<IBoussinesqLoads> listBoussinesqLoadsFrontSide, List<IBoussinesqLoads> listBoussinesqLoadsBackSide, IDraleliaFactors draleliaFactors)
        {
            _listBoussinesqLoadsFrontSide = listBoussinesqLoadsFrontSide;
            _listBoussinesqLoadsBackSide = listBoussinesqLoadsBackSide;
            // The copy is taken before UpdateWallElement stores the live reference, so later
            // changes to the live soil object do not reach this snapshot.
            LeftSoilElementOriginal = new SoilElement(leftSoilElement.CopyFrom());
            UpdateWallElement(leftSoilElement, rightSoilElement, topLevel, bottomLevel, upperWallElement, ei, draleliaFactors);
        }

        /// <summary>
        /// Can be called again to rebuild the segment for new soil, levels or stiffness; it
        /// replaces both result-level objects, so any values set on the old ones (external or
        /// counter-passive loads, earlier results) are lost.
        /// </summary>
        public void UpdateWallElement(ISoilElement leftSoilElement, ISoilElement rightSoilElement, double topLevel, double bottomLevel, IWallElement upperWallElement, double ei, IDraleliaFactors draleliaFactors)
        {
            LeftSoilElement = leftSoilElement;
            RightSoilElement = rightSoilElement;
            // BoussinesqLoads holds all right-side values first, then all left-side values, each
            // list in the soil element's own order.
            TopResultsLevel = new DraleliaLevelResult
            {
                Z = topLevel,
                PassiveEarthPressure = LeftSoilElement.TopStressesLevel.HorizontalStresses.EffectiveStress.DesignValue,
                ActiveEarthPressure = RightSoilElement.TopStressesLevel.HorizontalStresses.EffectiveStress.DesignValue,
                LeftWaterPressure = LeftSoilElement.TopStressesLevel.WaterPressure.DesignValue,
                RightWaterPressure = RightSoilElement.TopStressesLevel.WaterPressure.DesignValue,
                BoussinesqLoads = GetBoussinesqHorizontalStresses(EnumElementLevel.Top, draleliaFactors)
            };
            BottomResultsLevel = new DraleliaLevelResult
            {
                Z = bottomLevel,
                PassiveEarthPressure = LeftSoilElement.BottomStressesLevel.HorizontalStresses.EffectiveStress.DesignValue,
                ActiveEarthPressure = RightSoilElement.BottomStressesLevel.HorizontalStresses.EffectiveStress.DesignValue,
                LeftWaterPressure = LeftSoilElement.BottomStressesLevel.WaterPressure.DesignValue,
                RightWaterPressure = rightSoilElement.BottomStressesLevel.WaterPressure.DesignValue,
                BoussinesqLoads = GetBoussinesqHorizontalStresses(EnumElementLevel.Bottom, draleliaFactors)
            };
            // Must follow the two level assignments, because it reads their Z values.
            DeltaZ = GetDeltaZ();
            // A null upper element becomes an empty WallElement, so CalculateDownwards can read
            // its totals without a null check.
            UpperWallElement = upperWallElement ?? new WallElement();
            EI = ei;
        }

        /// <summary>
        /// Returns the right-side Boussinesq stresses scaled by GammaPaDst followed by the
        /// left-side ones divided by GammaPb; the list is empty when neither side has any.
        /// </summary>
        private List<double> GetBoussinesqHorizontalStresses(EnumElementLevel elementLevel, IDraleliaFactors draleliaFactors)
        {
            var ret = new List<double>();

            switch (elementLevel)
            {
                case EnumElementLevel.Top:
                    foreach (var boussinesqActive in RightSoilElement.TopStressesLevel.HorizontalStresses.EffectiveBoussinesqStress)
                    {
                        // Example: GammaPaDst = 1.35 and a design value of 10 give 13.5.
                        ret.Add(draleliaFactors.GammaPaDst * boussinesqActive.DesignValue);
                    }
                    foreach (var boussinesqPassive in LeftSoilElement.TopStressesLevel.HorizontalStresses.EffectiveBoussinesqStress)
                    {
                        // Double division, so a GammaPb of zero yields infinity or NaN in the list
                        // rather than an exception.
                        ret.Add(boussinesqPassive.DesignValue / draleliaFactors.GammaPb);
                    }
                    break;
                case EnumElementLevel.Bottom:
                    foreach (var boussinesqActive in RightSoilElement.BottomStressesLevel.HorizontalStresses.EffectiveBoussinesqStress)
                    {
                        ret.Add(draleliaFactors.GammaPaDst * boussinesqActive.DesignValue);
                    }
                    foreach (var boussinesqPassive in LeftSoilElement.BottomStressesLevel.HorizontalStresses.EffectiveBoussinesqStress)
                    {
                        ret.Add(boussinesqPassive.DesignValue / draleliaFactors.GammaPb);
                    }
                    break;
            }

            return ret;
        }

        private double GetDeltaZ()
        {
            // Top Z minus bottom Z; the upward polynomials divide by it and use it as the distance
            // from the bottom to the top, so a zero-height segment gives infinite or NaN factors.
            return TopResultsLevel.Z - BottomResultsLevel.Z;
        }

        private double DeltaZ { get; set; }

        public double EI { get; set; }

        public IDraleliaLevelResult BottomResultsLevel { get; set; }

        public IDraleliaLevelResult TopResultsLevel { get; set; }

        /// <summary>
        /// Every value read from UpperWallElement must already come from its own CalculateDownwards
        /// call with the same reference level; otherwise the accumulated shear, moment and axial
        /// load mix unrelated totals.
        /// </summary>
        public void CalculateDownwards(double referenceLevelForMomentsCalculation)
        {
            ReferenceLevelForMomentsCalculation = referenceLevelForMomentsCalculation;

            // Differential water pressure [kPa, kN/m^2]
            TopResultsLevel.DifferentialWaterPressure = CalculateDifferentialWaterPressureAtTopLevel();
            BottomResultsLevel.DifferentialWaterPressure = CalculateDifferentialWaterPressureAtBottomLevel();

            #region Differential horizontal pressure

            // Must follow the water-pressure lines, because the horizontal pressure adds the
            // DifferentialWaterPressure just stored on each level.
            TopResultsLevel.DifferentialHorizontalPressure = CalculateDifferentialHorizontalPressureTopLevel();
            BottomResultsLevel.DifferentialHorizontalPressure = CalculateDifferentialHorizontalPressureBottomLevel();
            // TotalPressure is set equal to the differential horizontal pressure; nothing else is
            // added to it here.
            TopResultsLevel.TotalPressure = TopResultsLevel.DifferentialHorizontalPressure;
            BottomResultsLevel.TotalPressure = BottomResultsLevel.DifferentialHorizontalPressure;

            #endregion

            #region Results from column pressure

            // The force and its level both depend only on the two differential horizontal
            // pressures, so they must come after those and before the shear and moment steps that
            // use them.
            ResultantHorizontalForce = CalculateResultantHorizontalForce();
            ResultantHorizontalForceLevel = CalculateResultantHorizontalForceLevel();
            // Top shear has to be set before bottom shear, which adds this segment's resultant to
            // it.
            TopResultsLevel.VEd = CalculateShearAtTopLevel();
            BottomResultsLevel.VEd = CalculateShearAtBottomLevel();
            DeltaGlobalMomentum = CalculateDeltaGlobalMomentum();
            // Must precede the global moment line, which adds this value.
            MomentumOfLinearForceFromRefereceLevel = CalculateMomentumOfLinearForceFromRefereceLevel();
            GlobalMomentumFromReferenceLevel = CalculateGlobalMomentumFromReferenceLevel();
            // The top level shares its moment with the bottom of the element above; the bottom
            // value is then rebuilt from the cumulative moment about the reference level.
            TopResultsLevel.GlobalMomentumAtBottomLevel = UpperWallElement.BottomResultsLevel.GlobalMomentumAtBottomLevel;
            BottomResultsLevel.GlobalMomentumAtBottomLevel = CalculateGlobalMomentumAtBottomLevel();

            #endregion

            #region Results from axial load

            // Differential vertical pressure downwards [kPa, kN/m^2]
            TopResultsLevel.DifferentialVerticalPressure = CalculateDifferentialVerticalPressureTopLevel();
            BottomResultsLevel.DifferentialVerticalPressure = CalculateDifferentialVerticalPressureBottomLevel();
            // Needs both differential vertical pressures above and is used in turn by the bottom
            // axial load.
            DeltaAxialLoad = CalculateDeltaAxialLoad();
            // Each Delta is this segment's own contribution; the Pv lines below add it to the
            // upper element's running totals.
            DeltaPvLeft = GetDeltaPvLeft();
            DeltaPvRight = GetDeltaPvRight();
            DeltaPvChd = GetDeltaPvCh();
            DeltaPvExternal = GetDeltaPvExternal();
            DeltaPvDeadWeight = GetDeltaPvDeadWeight();

            // Running sums down the column. Example: PvLeft of 40 above and DeltaPvLeft of 12 here
            // give 52.
            PvLeft = UpperWallElement.PvLeft + DeltaPvLeft;
            PvRight = UpperWallElement.PvRight + DeltaPvRight;
            PvChd = UpperWallElement.PvChd + DeltaPvChd;
            PvExternal = UpperWallElement.PvExternal + DeltaPvExternal;
            PvDeadWeight = UpperWallElement.PvDeadWeight + DeltaPvDeadWeight;
            // The top axial load is the upper element's bottom NEd plus any vertical line load
            // applied at this top level.
            TopResultsLevel.NEd = CalculateAxialLoadAtTopLevelDownwards();
            // Bottom NEd equals top NEd plus DeltaAxialLoad minus the line load, because
            // DeltaAxialLoad already contains that line load once.
            BottomResultsLevel.NEd = CalculateAxialLoadAtBottomLevelDownwards();

            #endregion
        }

        /// <summary>
        /// Resultant of the counter-passive vertical distributed stress between the two result
        /// levels.
        /// </summary>
        private double GetDeltaPvCh()
        {
            return CalculationTools.GetResultantForceFromTrapezoidalDistribution(TopResultsLevel.Z,
                                                                                 BottomResultsLevel.Z,
                                                                                 TopResultsLevel.CounterPassiveReactionVerticalDistributedStress,
                                                                                 BottomResultsLevel.CounterPassiveReactionVerticalDistributedStress);

        }

        /// <summary>
        /// Resultant of the dead-weight vertical distributed stress between the two result levels.
        /// </summary>
        private double GetDeltaPvDeadWeight()
        {
            return CalculationTools.GetResultantForceFromTrapezoidalDistribution(TopResultsLevel.Z,
                                                                                 BottomResultsLevel.Z,
                                                                                 TopResultsLevel.DeadWeightDistributedVerticalStress,
                                                                                 BottomResultsLevel.DeadWeightDistributedVerticalStress);
        }

        /// <summary>
        /// Running total of left-side vertical soil resultants from the top of the column down to
        /// this segment.
        /// </summary>
        public double PvLeft { get; private set; }

        /// <summary>
        /// Resultant of the left soil's vertical design pressure over this segment only.
        /// </summary>
        public double DeltaPvLeft { get; private set; }

        private double GetDeltaPvLeft()
        {
            return CalculationTools.GetResultantForceFromTrapezoidalDistribution(TopResultsLevel.Z,
                                                                                 BottomResultsLevel.Z,
                                                                                 LeftSoilElement.TopStressesLevel.VerticalPressure.DesignValue,
                                                                                 LeftSoilElement.BottomStressesLevel.VerticalPressure.DesignValue);
        }

        public double PvRight { get; private set; }
        /// <summary>
        /// Running total of the counter-passive vertical resultants, built like PvLeft.
        /// </summary>
        public double PvChd { get; private set; }

        public double DeltaPvRight { get; private set; }
        public double DeltaPvChd { get; private set; }

        private double GetDeltaPvRight()
        {
            return CalculationTools.GetResultantForceFromTrapezoidalDistribution(TopResultsLevel.Z,
                                                                                 BottomResultsLevel.Z,
                                                                                 RightSoilElement.TopStressesLevel.VerticalPressure.DesignValue,
                                                                                 RightSoilElement.BottomStressesLevel.VerticalPressure.DesignValue);
        }

        public double PvExternal { get; private set; }

        public double PvDeadWeight { get; private set; }

        public double DeltaPvExternal { get; private set; }

        public double DeltaPvDeadWeight { get; private set; }

        /// <summary>
        /// Adds the point line load at the top level to the resultant of the external distributed
        /// vertical stress.
        /// </summary>
        private double GetDeltaPvExternal()
        {
            return TopResultsLevel.ExternalVerticalLinearForce + CalculationTools.GetResultantForceFromTrapezoidalDistribution(TopResultsLevel.Z,
                                                                                 BottomResultsLevel.Z,
                                                                                 TopResultsLevel.ExternalVerticalDistributedStress,
                                                                                 BottomResultsLevel.ExternalVerticalDistributedStress);
        }

        private double CalculateAxialLoadAtTopLevelDownwards()
        {
            // Line loads are counted at the top, where they act: upper bottom NEd 100 with a line
            // load of 10 gives 110.
            return UpperWallElement.BottomResultsLevel.NEd + TopResultsLevel.ExternalVerticalLinearForce;
        }

        private double CalculateAxialLoadAtBottomLevelDownwards()
        {
            // Continuing the example, DeltaAxialLoad 30 (resultant 20 plus line load 10) gives 110
            // + 30 − 10 = 130, so the line load is counted once.
            return TopResultsLevel.NEd + DeltaAxialLoad - TopResultsLevel.ExternalVerticalLinearForce;
        }


        private double CalculateDifferentialWaterPressureAtTopLevel()
        {
            // Right minus left: positive when the right-side water pressure is higher.
            return RightSoilElement.TopStressesLevel.WaterPressure.DesignValue -
                   LeftSoilElement.TopStressesLevel.WaterPressure.DesignValue;
        }

        private double CalculateDifferentialWaterPressureAtBottomLevel()
        {
            return RightSoilElement.BottomStressesLevel.WaterPressure.DesignValue -
                   LeftSoilElement.BottomStressesLevel.WaterPressure.DesignValue;
        }

        private double CalculateDifferentialHorizontalPressureTopLevel()
        {
            // Right effective stress minus left effective stress, plus the water difference,
            // counter-passive and external horizontal stresses already stored on the top level.
            return RightSoilElement.TopStressesLevel.HorizontalStresses.EffectiveStress.DesignValue - LeftSoilElement.TopStressesLevel.HorizontalStresses.EffectiveStress.DesignValue + TopResultsLevel.DifferentialWaterPressure + TopResultsLevel.CounterPassiveReactionHorizontalDistributedStress + TopResultsLevel.ExternalHorizontalDistributedStress;
        }

        private double CalculateDifferentialHorizontalPressureBottomLevel()
        {
            return RightSoilElement.BottomStressesLevel.HorizontalStresses.EffectiveStress.DesignValue - LeftSoilElement.BottomStressesLevel.HorizontalStresses.EffectiveStress.DesignValue + BottomResultsLevel.DifferentialWaterPressure + BottomResultsLevel.CounterPassiveReactionHorizontalDistributedStress + BottomResultsLevel.ExternalHorizontalDistributedStress;
        }

        public double ResultantHorizontalForce { get; set; }

        private double CalculateResultantHorizontalForce()
        {
            return CalculationTools.GetResultantForceFromTrapezoidalDistribution(TopResultsLevel.Z,
                                                                                 BottomResultsLevel.Z,
                                                                                 TopResultsLevel.DifferentialHorizontalPressure,
                                                                                 BottomResultsLevel.DifferentialHorizontalPressure);
        }

        public double ResultantHorizontalForceLevel { get; set; }

        /// <summary>
        /// Level of the resultant of a linearly varying pressure, the centroid of the trapezoid:
        /// [2(p1·z1 + p2·z2) + (p1·z2 + p2·z1)] / (3(p1 + p2)).
        /// </summary>
        private double CalculateResultantHorizontalForceLevel()
        {
            var topDifferentialPressure = TopResultsLevel.DifferentialHorizontalPressure;
            var bottomDifferentialPressure = BottomResultsLevel.DifferentialHorizontalPressure;
            var z1 = TopResultsLevel.Z;
            var z2 = BottomResultsLevel.Z;

            // Guards the division. Pressures that cancel, such as 5 and −5, also take this branch
            // and return the bottom level even though the resultant is zero.
            if (topDifferentialPressure + bottomDifferentialPressure == 0)
                return z2;
            // Example: p1 = 10 at z1 = 0 and p2 = 20 at z2 = −3 give hK = −150 and divider = 90,
            // so the level is −1.667, nearer the larger pressure.
            var hK = 2 * (topDifferentialPressure * z1 + bottomDifferentialPressure * z2) + (topDifferentialPressure * z2 + bottomDifferentialPressure * z1);
            var divider = 3 * (topDifferentialPressure + bottomDifferentialPressure);
            return hK / divider;
        }


        private double CalculateShearAtTopLevel()
        {
            // The horizontal line load at this top level is added to the shear coming down from
            // the element above.
            return UpperWallElement.BottomResultsLevel.VEd + TopResultsLevel.ExternalHorizontalLinearForce;
        }

        private double CalculateShearAtBottomLevel()
        {
            // Example: top shear 5 and resultant 30 give a bottom shear of 35.
            return TopResultsLevel.VEd + ResultantHorizontalForce;
        }

        public double DeltaGlobalMomentum { get; set; }

        private double CalculateDeltaGlobalMomentum()
        {
            // Moment of this segment's resultant about the reference level; the sign follows level
            // minus reference, so with Z increasing upward a force below the reference gives a
            // negative value.
            return ResultantHorizontalForce * (ResultantHorizontalForceLevel - ReferenceLevelForMomentsCalculation);
        }

        public double GlobalMomentumFromReferenceLevel { get; set; }

        private double CalculateGlobalMomentumFromReferenceLevel()
        {
            // Cumulative moment about the reference level of every resultant and top line load
            // from the top of the column down to this segment.
            return UpperWallElement.GlobalMomentumFromReferenceLevel + DeltaGlobalMomentum + MomentumOfLinearForceFromRefereceLevel;
        }

        /// <summary>
        /// Takes into account loads accumulated on structures above. This method must be called only after calculating down the column.
        /// </summary>
        public double CalculateGlobalMomentumAtBottomLevel()
        {
            // Moves the moment from the reference level to the bottom level. Example: a force of
            // 30 at −1.667 with reference 0 gives −50; adding (0 − (−3))·30 = 90 gives 40, which
            // is 30 × 1.333, the moment about the bottom.
            return GlobalMomentumFromReferenceLevel + (ReferenceLevelForMomentsCalculation - BottomResultsLevel.Z) * BottomResultsLevel.VEd;
        }

        public double MomentumOfLinearForceFromRefereceLevel { get; set; }

        public double CalculateMomentumOfLinearForceFromRefereceLevel()
        {
            // Only the top-level line load is treated here, at the top Z; line loads at the bottom
            // belong to the element below.
            return TopResultsLevel.ExternalHorizontalLinearForce * (TopResultsLevel.Z - ReferenceLevelForMomentsCalculation);
        }


        // Differential vertical pressure downwards [kPa, kN/m^2]
        private double CalculateDifferentialVerticalPressureTopLevel()
        {
            // Adds both sides' vertical pressures together with the dead-weight, counter-passive
            // and external stresses; nothing is subtracted.
            return RightSoilElement.TopStressesLevel.VerticalPressure.DesignValue + LeftSoilElement.TopStressesLevel.VerticalPressure.DesignValue + TopResultsLevel.DeadWeightDistributedVerticalStress + TopResultsLevel.CounterPassiveReactionVerticalDistributedStress + TopResultsLevel.ExternalVerticalDistributedStress;
        }

        private double CalculateDifferentialVerticalPressureBottomLevel()
        {
            return RightSoilElement.BottomStressesLevel.VerticalPressure.DesignValue + LeftSoilElement.BottomStressesLevel.VerticalPressure.DesignValue + BottomResultsLevel.DeadWeightDistributedVerticalStress + BottomResultsLevel.CounterPassiveReactionVerticalDistributedStress + BottomResultsLevel.ExternalVerticalDistributedStress;
        }

        public double DeltaAxialLoad { get; private set; }

        private double CalculateDeltaAxialLoad()
        {
            // DeltaAxialLoad includes the top-level line load, which the bottom NEd and upward top
            // NEd calculations correct for.
            return CalculationTools.GetResultantForceFromTrapezoidalDistribution(TopResultsLevel.Z,
                                                                                 BottomResultsLevel.Z,
                                                                                 TopResultsLevel.DifferentialVerticalPressure,
                                                                                 BottomResultsLevel.DifferentialVerticalPressure) + TopResultsLevel.ExternalVerticalLinearForce;
        }

        /// <summary>
        /// Only replaces the reference; nothing is recomputed, and unlike UpdateWallElement a null
        /// is stored as is, which CalculateDownwards would dereference.
        /// </summary>
        public void UpdateUpperWallElement(IWallElement newUpperWallElement)
        {
            UpperWallElement = newUpperWallElement;
        }

        /// <summary>
        /// Evaluates this segment from its bottom end upward, for use after the element below has
        /// its top results.
        /// </summary>
        public void CalculateUpwards(IWallElement lowerWallElement, bool calculateBottomLevelResults)
        {
            // A null lower element is stored as an empty WallElement, but UpdateBottomLevel
            // dereferences the parameter itself, so a null is only tolerated when
            // calculateBottomLevelResults is false.
            LowerWallElement = lowerWallElement ?? new WallElement();

            // When false, whatever values the bottom level already holds serve as the starting
            // conditions.
            if (calculateBottomLevelResults)
            {
                UpdateBottomLevel(lowerWallElement);
            }
            // The polynomials read the bottom level, so they must be built after UpdateBottomLevel
            // has written it.
            CalculatePolynomialFactors();
            if (calculateBottomLevelResults)
            {
                // Each polynomial's constant term is the bottom value itself, so this writes back
                // the same shear, moment, rotation and displacement.
                CalculateBottomLevelResults();
            }
            CalculateTopLevelResults();
        }

        /// <summary>
        /// Copies the lower element's top results down to this bottom, removing the line loads that
        /// were added at that top so they are not counted twice.
        /// </summary>
        private void UpdateBottomLevel(IWallElement lowerWallElement)
        {
            BottomResultsLevel.VEd = lowerWallElement.TopResultsLevel.VEd - lowerWallElement.TopResultsLevel.ExternalHorizontalLinearForce;
            BottomResultsLevel.MEd = lowerWallElement.TopResultsLevel.MEd;
            BottomResultsLevel.Rotation = lowerWallElement.TopResultsLevel.Rotation;
            BottomResultsLevel.E = lowerWallElement.TopResultsLevel.E;
            BottomResultsLevel.NEd = lowerWallElement.TopResultsLevel.NEd - lowerWallElement.TopResultsLevel.ExternalVerticalLinearForce;
        }

        public IWallElement LowerWallElement { get; set; }

        #region Polynomial factors calculation

        /// <summary>
        /// Index 0: bottom pressure, 1: pressure slope per unit height, 2: bottom shear, 3: bottom
        /// moment, 4: bottom rotation, 5: bottom displacement.
        /// </summary>
        private double[] AlphaFactors { get; set; } = new double[6];

        private void CalculatePolynomialFactors()
        {
            CalculateAlphaPolynomialFactors();
            ShearPolynomialAlphaFactors = CalculateShearPolynomialAlphaFactors();
            BendingPolynomialAlphaFactors = CalculateBendingPolynomialAlphaFactors();
            RotationPolynomialAlphaFactors = CalculateRotationPolynomialAlphaFactors();
            DisplacementPolynomialAlphaFactors = CalculateDisplacementPolynomialAlphaFactors();
        }

        private void CalculateAlphaPolynomialFactors()
        {
            AlphaFactors[0] = BottomResultsLevel.DifferentialHorizontalPressure;
            // Pressure along the segment is modelled as AlphaFactors[0] + AlphaFactors[1]·s, with
            // s measured from the bottom level; DeltaZ of zero makes the slope infinite or NaN.
            AlphaFactors[1] = (TopResultsLevel.DifferentialHorizontalPressure -
                               BottomResultsLevel.DifferentialHorizontalPressure) / DeltaZ;
            AlphaFactors[2] = BottomResultsLevel.VEd;
            AlphaFactors[3] = BottomResultsLevel.MEd;
            AlphaFactors[4] = BottomResultsLevel.Rotation;
            AlphaFactors[5] = BottomResultsLevel.E;
        }

        #region Shear

        public double[] ShearPolynomialAlphaFactors { get; set; }

        private double[] CalculateShearPolynomialAlphaFactors()
        {

            // Shear V(s) = −a0·s − a1·s²/2 + V0; the array keeps the coefficient of s at index 0,
            // s² at 1 and the constant at 2.
            var shearPolynomialFactors = new double[3];
            shearPolynomialFactors[0] = -AlphaFactors[0];
            shearPolynomialFactors[1] = -AlphaFactors[1] / 2;
            shearPolynomialFactors[2] = AlphaFactors[2];

            return shearPolynomialFactors;
        }
        #endregion

        #region Bending

        public double[] BendingPolynomialAlphaFactors { get; set; }

        private double[] CalculateBendingPolynomialAlphaFactors()
        {

            // Bending M(s) = −a0·s²/2 − a1·s³/6 + V0·s + M0, the integral of the shear; indices
            // hold the s², s³, s and constant coefficients in that order.
            var bendingPolynomialFactors = new double[4];
            bendingPolynomialFactors[0] = -AlphaFactors[0] / 2;
            bendingPolynomialFactors[1] = -AlphaFactors[1] / 6;
            bendingPolynomialFactors[2] = AlphaFactors[2];
            bendingPolynomialFactors[3] = AlphaFactors[3];

            return bendingPolynomialFactors;
        }
        #endregion

        #region Rotation

        public double[] RotationPolynomialAlphaFactors { get; set; }

        private double[] CalculateRotationPolynomialAlphaFactors()
        {
            // Rotation θ(s) = θ0 − (1/EI)∫M ds; the indices hold the s³, s⁴, s², s and constant
            // coefficients, so EI of zero gives infinite or NaN factors.
            var rotationPolynomialFactors = new double[5];
            rotationPolynomialFactors[0] = AlphaFactors[0] / 6 / EI;
            rotationPolynomialFactors[1] = AlphaFactors[1] / 24 / EI;
            rotationPolynomialFactors[2] = -AlphaFactors[2] / 2 / EI;
            rotationPolynomialFactors[3] = -AlphaFactors[3] / EI;
            rotationPolynomialFactors[4] = AlphaFactors[4];

            return rotationPolynomialFactors;
        }
        #endregion

        #region Displacement
        public double[] DisplacementPolynomialAlphaFactors { get; set; }

        private double[] CalculateDisplacementPolynomialAlphaFactors()
        {
            // Displacement e(s) = e0 + ∫θ ds; the indices hold the s⁴, s⁵, s³, s², s and constant
            // coefficients.
            var displacementPolynomialFactors = new double[6];
            displacementPolynomialFactors[0] = AlphaFactors[0] / 24/ EI;
            displacementPolynomialFactors[1] = AlphaFactors[1] / 120 / EI;
            displacementPolynomialFactors[2] = -AlphaFactors[2] / 6 / EI;
            displacementPolynomialFactors[3] = -AlphaFactors[3] / 2 / EI;
            displacementPolynomialFactors[4] = AlphaFactors[4];
            displacementPolynomialFactors[5] = AlphaFactors[5];

            return displacementPolynomialFactors;
        }
        #endregion
        #endregion

        /// <summary>
        /// Requires the polynomial factors and LowerWallElement to be set first, as
        /// CalculateUpwards does.
        /// </summary>
        public void CalculateBottomLevelResults()
        {
            BottomResultsLevel.VEd = CalculateShearValueAtBottomLevel();
            BottomResultsLevel.MEd = CalculateBendingValueAtBottomLevel();
            BottomResultsLevel.Rotation = CalculateRotationValueAtBottomLevel();
            BottomResultsLevel.E = CalculateDisplacementValueAtBottomLevel();
            BottomResultsLevel.NEd = CalculateAxialLoadAtBottomLevel();
        }

        private double CalculateShearValueAtBottomLevel()
        {
            return ShearPolynomialAlphaFactors[2];
        }

        private double CalculateBendingValueAtBottomLevel()
        {
            return BendingPolynomialAlphaFactors[3];
        }

        private double CalculateRotationValueAtBottomLevel()
        {
            return RotationPolynomialAlphaFactors[4];
        }

        private double CalculateDisplacementValueAtBottomLevel()
        {
            return DisplacementPolynomialAlphaFactors[5];
        }

        /// <summary>
        /// Same result as UpdateBottomLevel: the lower element's top NEd without its line load.
        /// </summary>
        private double CalculateAxialLoadAtBottomLevel()
        {
            return LowerWallElement.TopResultsLevel.NEd - LowerWallElement.TopResultsLevel.ExternalVerticalLinearForce;
        }

        /// <summary>
        /// Requires the polynomial factors, DeltaZ and a DeltaAxialLoad from an earlier
        /// CalculateDownwards call.
        /// </summary>
        public void CalculateTopLevelResults()
        {
            TopResultsLevel.VEd = CalculateShearValueAtTopLevel();
            TopResultsLevel.MEd = CalculateBendingValueAtTopLevel();
            TopResultsLevel.Rotation = CalculateRotationValueAtTopLevel();
            TopResultsLevel.E = CalculateDisplacementValueAtTopLevel();
            TopResultsLevel.NEd = CalculateAxialLoadAtTopLevel();
        }

        private double CalculateAxialLoadAtTopLevel()
        {
            // Inverse of the downward step: 130 − 30 + 10 = 110 with the numbers used for the
            // downward axial load.
            return BottomResultsLevel.NEd - DeltaAxialLoad + TopResultsLevel.ExternalVerticalLinearForce;
        }

        private double CalculateShearValueAtTopLevel()
        {
            return GetShearValue(DeltaZ);
        }

        private double GetShearValue(double distanceFromBottomLevel)
        {
            // Example: a0 = 10, a1 = 2, V0 = 5 and s = 2 give −20 − 4 + 5 = −19.
            return ShearPolynomialAlphaFactors[0] * distanceFromBottomLevel +
                   ShearPolynomialAlphaFactors[1] * Math.Pow(distanceFromBottomLevel, 2) +
                   ShearPolynomialAlphaFactors[2];
        }

        private double CalculateBendingValueAtTopLevel()
        {
            return GetBendingValue(DeltaZ);
        }

        private double GetBendingValue(double distanceFromBottomLevel)
        {
            // With the same numbers and M0 = 0: −5·4 − (2/6)·8 + 5·2 = −12.667.
            return BendingPolynomialAlphaFactors[0] * Math.Pow(distanceFromBottomLevel, 2) +
                   BendingPolynomialAlphaFactors[1] * Math.Pow(distanceFromBottomLevel, 3) +
                   BendingPolynomialAlphaFactors[2] * distanceFromBottomLevel +
                   BendingPolynomialAlphaFactors[3];
        }

        private double CalculateRotationValueAtTopLevel()
        {
            return GetRotationValue(DeltaZ);
        }

        private double GetRotationValue(double distanceFromBottomLevel)
        {
            return RotationPolynomialAlphaFactors[0] * Math.Pow(distanceFromBottomLevel, 3) +
                   RotationPolynomialAlphaFactors[1] * Math.Pow(distanceFromBottomLevel, 4) +
                   RotationPolynomialAlphaFactors[2] * Math.Pow(distanceFromBottomLevel, 2) +
                   RotationPolynomialAlphaFactors[3] * distanceFromBottomLevel +
                   RotationPolynomialAlphaFactors[4];
        }

        private double CalculateDisplacementValueAtTopLevel()
        {
            return GetDisplacementValue(DeltaZ);
        }

        private double GetDisplacementValue(double distanceFromBottomLevel)
        {
            return DisplacementPolynomialAlphaFactors[0] * Math.Pow(distanceFromBottomLevel, 4) +
                   DisplacementPolynomialAlphaFactors[1] * Math.Pow(distanceFromBottomLevel, 5) +
                   DisplacementPolynomialAlphaFactors[2] * Math.Pow(distanceFromBottomLevel, 3) +
                   DisplacementPolynomialAlphaFactors[3] * Math.Pow(distanceFromBottomLevel, 2) +
                   DisplacementPolynomialAlphaFactors[4] * distanceFromBottomLevel +
                   DisplacementPolynomialAlphaFactors[5];
        }

        /// <summary>
        /// Uses characteristic geostatic left-side stresses and the soil element's own levels, not
        /// the design values or result-level Z values used elsewhere.
        /// </summary>
        public double GetDeltaMomentOfPassiveEarthPressureFromReferenceLevel(double referenceLevel)
        {

            var passiveEarthPressureForce = GetPassiveEarthPressureForce();
            var passiveEarthPressureForceLevel = GetPassiveEarthPressureForceLevel();
            // The lever arm is reference minus force level, the opposite order to
            // CalculateDeltaGlobalMomentum.
            var dstBetweenReferenceLevelAndPassiveEarthPressure = referenceLevel - passiveEarthPressureForceLevel;
            return passiveEarthPressureForce * dstBetweenReferenceLevelAndPassiveEarthPressure;
        }

        private double GetPassiveEarthPressureForce()
        {
            // Resultant of the left soil's characteristic geostatic horizontal stress between its
            // top and bottom stress levels.
            return CalculationTools.GetResultantForceFromTrapezoidalDistribution(LeftSoilElement.TopStressesLevel.Level,
                                                                                 LeftSoilElement.BottomStressesLevel.Level,
                                                                                 LeftSoilElement.TopStressesLevel.HorizontalStresses.EffectiveGeostaticStress.CharacteristicValue,
                                                                                 LeftSoilElement.BottomStressesLevel.HorizontalStresses.EffectiveGeostaticStress.CharacteristicValue);
        }

        private double GetPassiveEarthPressureForceLevel()
        {
            // Same centroid formula as CalculateResultantHorizontalForceLevel, applied to the
            // characteristic left-side stresses.
            var characterisitcTopPassivePressure =
                LeftSoilElement.TopStressesLevel.HorizontalStresses.EffectiveGeostaticStress.CharacteristicValue;
            var characterisitcBottomPassivePressure =
                LeftSoilElement.BottomStressesLevel.HorizontalStresses.EffectiveGeostaticStress.CharacteristicValue;
            var topLevel = LeftSoilElement.TopStressesLevel.Level;
            var bottomLevel = LeftSoilElement.BottomStressesLevel.Level;

            // Pressures summing to exactly zero return the bottom level, avoiding a division by
            // zero.
            if (characterisitcTopPassivePressure + characterisitcBottomPassivePressure == 0)
                return bottomLevel;
            var hK = 2 * (characterisitcTopPassivePressure * topLevel +
                characterisitcBottomPassivePressure * bottomLevel) +
                (characterisitcTopPassivePressure * bottomLevel +
                characterisitcBottomPassivePressure * topLevel);
            var divider = 3 * (characterisitcTopPassivePressure + characterisitcBottomPassivePressure);
            return hK / divider;
        }

        public double GetDeltaResultantPassiveEarthPressure()
        {
            // Same resultant as the force used in the passive moment calculation.
            return GetPassiveEarthPressureForce();
        }

        /// <summary>
        /// Returns nothing; the results of the rerun stay in the result levels and the totals from
        /// CalculateDownwards.
        /// </summary>
        public void GetGlobalMomentOfAllButPassiveEarthPressureFromReferenceLevel(double referenceLevelForMomentEquilibrium)
        {
            // Works on a copy so the live left soil is not modified.
            var alteredLeftSoilElement = new SoilElement(LeftSoilElement.CopyFrom());
            // The factor is set on both levels before the effective stresses are recalculated from
            // them.
            alteredLeftSoilElement.TopStressesLevel.HorizontalStresses.EffectiveGeostaticStress.PonderationFactor =
                1e+11;
            alteredLeftSoilElement.BottomStressesLevel.HorizontalStresses.EffectiveGeostaticStress.PonderationFactor =
                1e+11;
            alteredLeftSoilElement.TopStressesLevel.HorizontalStresses.EffectiveStress =
                alteredLeftSoilElement.TopStressesLevel.HorizontalStresses.CalculateEffectiveStress();
            alteredLeftSoilElement.BottomStressesLevel.HorizontalStresses.EffectiveStress =
                alteredLeftSoilElement.BottomStressesLevel.HorizontalStresses.CalculateEffectiveStress();
            // CalculateDownwards reads LeftSoilElement, so the swap has to happen before the call;
            // PassiveEarthPressure on the levels is not recomputed and keeps its earlier value.
            LeftSoilElement = alteredLeftSoilElement;
            CalculateDownwards(referenceLevelForMomentEquilibrium);
            // Restores the constructor snapshot, not the soil that was in place before the call,
            // so a soil set later by UpdateWallElement is dropped here.
            LeftSoilElement = LeftSoilElementOriginal;
        }

        public void CalculateElementToGetGlobalHorizontalForceOfAllButPassiveEarthPressure()
        {
            var alteredLeftSoilElement = new SoilElement(LeftSoilElement.CopyFrom());
            alteredLeftSoilElement.TopStressesLevel.HorizontalStresses.EffectiveGeostaticStress.PonderationFactor =
                1e+11;
            alteredLeftSoilElement.BottomStressesLevel.HorizontalStresses.EffectiveGeostaticStress.PonderationFactor =
                1e+11;
            alteredLeftSoilElement.TopStressesLevel.HorizontalStresses.EffectiveStress =
                alteredLeftSoilElement.TopStressesLevel.HorizontalStresses.CalculateEffectiveStress();
            alteredLeftSoilElement.BottomStressesLevel.HorizontalStresses.EffectiveStress =
                alteredLeftSoilElement.BottomStressesLevel.HorizontalStresses.CalculateEffectiveStress();
            LeftSoilElement = alteredLeftSoilElement;
            // Same steps as the method above, but moments are taken about the reference level kept
            // from the last downward pass, or 0 after a reset.
            CalculateDownwards(ReferenceLevelForMomentsCalculation);
            LeftSoilElement = LeftSoilElementOriginal;
        }

        /// <summary>
        /// Resets only the level results and the downward moment, force and axial terms; Pv totals,
        /// EI, polynomial factors and neighbours are left as they are.
        /// </summary>
        public void ImposeNullValuesOnTopAndBottomResultsLevels()
        {
            // Both levels are replaced by fresh objects that keep only Z, so load inputs stored on
            // them are also discarded.
            TopResultsLevel = GetNullResultsLevel(TopResultsLevel);
            BottomResultsLevel = GetNullResultsLevel(BottomResultsLevel);
            GlobalMomentumFromReferenceLevel = 0;
            ReferenceLevelForMomentsCalculation = 0;
            ResultantHorizontalForce = 0;
            ResultantHorizontalForceLevel = 0;
            DeltaGlobalMomentum = 0;
            MomentumOfLinearForceFromRefereceLevel = 0;
            GlobalMomentumFromReferenceLevel = 0;
            DeltaAxialLoad = 0;
        }

        private IDraleliaLevelResult GetNullResultsLevel(IDraleliaLevelResult draleliaLevelResult)
        {
            var level = draleliaLevelResult.Z;

            // A new object rather than cleared fields, so anything still holding the old level
            // object keeps its values.
            return new DraleliaLevelResult {Z = level};
        }
    }
}
