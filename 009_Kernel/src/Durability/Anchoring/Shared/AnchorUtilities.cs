/*
 * Static helpers that turn the anchorage's reactions per unit length into forces per anchor, per
 * bolt or per system, plus extension methods that round a double to a number of decimals. The
 * horizontal part is the axial reaction times cos(Beta). That value is multiplied by a length:
 * either one section width Bd or the spacing from GetSpacing, which is N widths. Per-anchor values
 * then divide by NumberOfAnchor, and per-bolt values divide by the case's NumberOfBolt.
 */
using System;
using Business.Durability;
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Shared.Interface;
using Common.Extensions;

namespace Kernel.Durability.Anchoring.Shared
{
    public static class AnchorUtilities
    {
        /// <summary>
        /// Spacing between anchors as N section widths, with N forced to 1 when the anchorage
        /// reports it for the scenario's method. For example, N = 3 and Bd = 0.6 give 1.8.
        /// </summary>
        public static double GetSpacing(IDurabilityScenario scenario, IAnchorage anchorage, ISheetSection sheetSection, IAnchorCase anchorCase)
        {
            var n = anchorage.IsNEqualTo1(scenario.AnchorCalculationMethod) ? 1 : anchorCase.N;
            
            if (sheetSection == null || anchorage == null)
                return 0;

            // An N of int.MaxValue or a NaN width gives a spacing of 0, and so does a null
            // section, which makes every reaction built on the spacing 0.
            if (n == int.MaxValue || double.IsNaN(sheetSection.Bd))
                return 0;

            return n * sheetSection.Bd;
        }


        public static double ReactionSlsAxialPerAnchor(IDurabilityScenario scenario, IAnchorage anchorage, ISheetSection sheetSection, IAnchorCase anchorCase)
        {
            // The axial reaction over the spacing is shared among the anchors: 100 per unit
            // length, spacing 1.2 and 2 anchors give 60. The numerator is a double, so zero
            // anchors gives infinity or NaN rather than an exception.
            return (anchorage.ReactionSlsAxialPerUnitLength * GetSpacing(scenario, anchorage, sheetSection, anchorCase)) / anchorage.NumberOfAnchor;
        }

        public static double ReactionSlsHorizontalPerAnchor(IDurabilityScenario scenario, IAnchorage anchorage, ISheetSection sheetSection, IAnchorCase anchorCase)
        {
            // Equals the axial value times the cosine of Beta after ToRadians, so a Beta of 60
            // degrees halves it.
            return anchorage.ReactionSlsAxialPerUnitLength * Math.Cos(anchorage.Beta.ToRadians()) * GetSpacing(scenario, anchorage, sheetSection, anchorCase) / anchorage.NumberOfAnchor;
        }

        public static double ReactionUlsAxialPerAnchor(IDurabilityScenario scenario, IAnchorage anchorage, ISheetSection sheetSection, IAnchorCase anchorCase)
        {
            return (anchorage.ReactionUlsAxialPerUnitLength * GetSpacing(scenario, anchorage, sheetSection, anchorCase)) / anchorage.NumberOfAnchor;
        }

        public static double ReactionUlsHorizontalPerAnchor(IDurabilityScenario scenario, IAnchorage anchorage, ISheetSection sheetSection, IAnchorCase anchorCase)
        {
            return anchorage.ReactionUlsAxialPerUnitLength * Math.Cos(anchorage.Beta.ToRadians()) * GetSpacing(scenario, anchorage, sheetSection, anchorCase) / anchorage.NumberOfAnchor;
        }

        public static double ReactionUlsHorizontalPerAnchorAppliedOnThePile(IDurabilityScenario scenario, IAnchorage anchorage, ISheetSection sheetSection, IAnchorCase anchorCase)
        {
            var n = anchorage.IsNEqualTo1(scenario.AnchorCalculationMethod) ? 1 : anchorCase.N;

            // The pile carries 1/n of the per-anchor horizontal value, scaled by NumberOfAnchor;
            // with n = 1 that is the whole reaction.
            return ReactionUlsHorizontalPerAnchor(scenario, anchorage, sheetSection, anchorCase) / n * anchorage.NumberOfAnchor;
        }

        public static double ReactionUlsHorizontalPerAnchorAppliedOnThewaling(IDurabilityScenario scenario, IAnchorage anchorage, ISheetSection sheetSection, IAnchorCase anchorCase)
        {
            var n = anchorage.IsNEqualTo1(scenario.AnchorCalculationMethod) ? 1 : anchorCase.N;

            // The waling takes the remaining (n - 1)/n, so the pile and waling shares add up to
            // the per-anchor value times NumberOfAnchor. For example, n = 4 splits it 25% to the
            // pile and 75% to the waling, and n = 1 gives the waling nothing.
            return ReactionUlsHorizontalPerAnchor(scenario, anchorage, sheetSection, anchorCase) * (n - 1) / n * anchorage.NumberOfAnchor;
        }

        public static double ReactionUlsHorizontalPerMeter(IAnchorage anchorage)
        {
            return anchorage.ReactionUlsAxialPerUnitLength * Math.Cos(anchorage.Beta.ToRadians());
        }

        public static double ReactionUlsHorizontalPerBolt(IDurabilityScenario scenario, IAnchorage anchorage, ISheetSection sheetSection, IAnchorCase anchorCase)
        {
            // Takes the per-system value with a waling, that is over one width Bd, and splits it
            // evenly among the case's bolts.
            return ReactionUlsHorizontalPerSystem(scenario, anchorage, sheetSection, anchorCase, true) / anchorCase.NumberOfBolt;
        }

        public static double ReactionSlsHorizontalPerBolt(IDurabilityScenario scenario, IAnchorage anchorage, ISheetSection sheetSection, IAnchorCase anchorCase)
        {
            return ReactionSlsHorizontalPerSystem(scenario, anchorage, sheetSection, anchorCase, true) / anchorCase.NumberOfBolt;
        }

        public static double ReactionUlsHorizontalPerSystem(IDurabilityScenario scenario, IAnchorage anchorage, ISheetSection sheetSection, IAnchorCase anchorCase, bool isWalingPresent)
        {
            double reaction = 0;

            if (sheetSection == null)
                return reaction;

            if (sheetSection is { Type: Common.Enums.SheetPileType.UPile } && anchorage.AnchorFixationType == Common.Enums.EccentricDetailsDisplayType.Bolt)
            {
                var ba = anchorage?.BoltContext?.BackPlate?.Ba ?? 0;

                if (isWalingPresent)
                    reaction = ba * Math.Cos(anchorage.Beta.ToRadians()) * sheetSection.Bd;
                else
                    reaction = ba * Math.Cos(anchorage.Beta.ToRadians()) * GetSpacing(scenario, anchorage, sheetSection, anchorCase);
            }

            // The returned value comes from the axial ULS reaction per unit length times
            // cos(Beta). It is taken over one width Bd when a waling is present, otherwise over
            // the GetSpacing length.
            if (isWalingPresent)
                reaction = anchorage.ReactionUlsAxialPerUnitLength * Math.Cos(anchorage.Beta.ToRadians()) * sheetSection.Bd;
            else
                reaction = anchorage.ReactionUlsAxialPerUnitLength * Math.Cos(anchorage.Beta.ToRadians()) * GetSpacing(scenario, anchorage, sheetSection, anchorCase);

            return reaction;
        }

        public static double ReactionSlsHorizontalPerSystem(IDurabilityScenario scenario, IAnchorage anchorage, ISheetSection sheetSection, IAnchorCase anchorCase, bool isWalingPresent)
        {
            if (sheetSection == null)
                return 0;

            // Without a waling the reaction spans the spacing of N widths; with one, it spans a
            // single width Bd.
            if (!isWalingPresent)
                return anchorage.ReactionSlsAxialPerUnitLength * Math.Cos(anchorage.Beta.ToRadians()) * GetSpacing(scenario, anchorage, sheetSection, anchorCase);

            return anchorage.ReactionSlsAxialPerUnitLength * Math.Cos(anchorage.Beta.ToRadians()) * sheetSection.Bd;
        }

        /// <summary>
        /// For positive values this rounds up at numberOfDecimals places. A scaled remainder no
        /// larger than 10^-numberOfDecimals counts as exact, which absorbs floating error. For
        /// example, 2.341 with 2 decimals scales to 234.1, whose remainder 0.1 exceeds 0.01, so the
        /// result is 2.35, while 2.34005 stays 2.34.
        /// </summary>
        public static double RoundUpNumberOfDecimals(this double value, int numberOfDecimals)
        {
            var mult = Math.Pow(10, numberOfDecimals);
            var periodicity = Math.Pow(10, -numberOfDecimals);

            var rest = Math.Abs(mult * value - Math.Truncate(mult * value));

            if (rest <= periodicity)
            {
                return Math.Round(Math.Truncate(mult * value) / mult, numberOfDecimals);
            }
            else
            {
                return Math.Round((1 + Math.Truncate(mult * value)) / mult, numberOfDecimals);
            }
        }

        /// <summary>
        /// Returns the value truncated toward zero at numberOfDecimals places. For example, 2.347
        /// with 2 decimals gives 2.34 and -2.347 gives -2.34.
        /// </summary>
        public static double RoundDownNumberOfDecimals(this double value, int numberOfDecimals)
        {
            var mult = Math.Pow(10, numberOfDecimals);
            var periodicity = Math.Pow(10, -numberOfDecimals);

            var rest = Math.Abs(mult * value - Math.Truncate(mult * value));

            if (rest <= periodicity)
            {
                return Math.Round(Math.Truncate(mult * value) / mult, numberOfDecimals);
            }
            else
            {
                return Math.Round(Math.Truncate(mult * value) / mult, numberOfDecimals);
            }
        }

    }
}
