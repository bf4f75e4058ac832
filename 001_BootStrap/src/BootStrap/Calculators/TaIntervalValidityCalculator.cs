/*
 * Computes anchor spacing bounds from the sheet section type, anchoring case, bolt flag and back
 * plate flag. GetMax and GetMin test these inputs independently and share no state, so they can be
 * called in any order. Only bolted UPile sections get limits; any other combination gets
 * double.MaxValue as the maximum and 0 as the minimum.
 */
using System;
using System.Linq;
using Application_.Calculators;
using Business.Durability.Anchor;
using Business.Shared.Interface;
using Common.Enums;
using Unity;

namespace BootStrap.Calculators
{
    /// <summary>
    /// Gives anchor spacing bounds; only bolted UPile sections get limits, every other
    /// combination is left unbounded.
    /// </summary>
    class TaIntervalValidityCalculator : ITaIntervalValidityCalculator
    {
        [InjectionConstructor]
        public TaIntervalValidityCalculator()
        {
        }

        /// <summary>
        /// Returns 40 for bolted UPile in Double_Case_C_A_E whether or not a back plate is
        /// used, otherwise double.MaxValue as no upper limit.
        /// </summary>
        public double GetMax(EnumEurocodeAnchoringCase? anchoringcase = null, ISheetSection sheetSection = null, bool? isBackPlate = null, double? daValue = null, bool? isBolt = null)
        {
            // Both branches return 40, so the back plate flag only has to be non-null; a null
            // isBackPlate skips both and leaves the maximum unbounded.
            if (sheetSection?.Type == SheetPileType.UPile
                && anchoringcase == EnumEurocodeAnchoringCase.Double_Case_C_A_E
                && isBolt == true
               && isBackPlate == false)
            {
                return 40;
            }

            if (sheetSection?.Type == SheetPileType.UPile
               && anchoringcase == EnumEurocodeAnchoringCase.Double_Case_C_A_E
               && isBolt == true
              && isBackPlate == true)
            {
                return 40;
            }

            return double.MaxValue;
        }

        /// <summary>
        /// Returns 0 as no lower limit unless a bolted UPile branch matches; those branches
        /// require their dimensions and throw ArgumentNullException when one is missing.
        /// </summary>
        public double GetMin(EnumEurocodeAnchoringCase? anchoringcase = null, ISheetSection sheetSection = null, bool? isBackPlate = null, double? dsgValue = null, double? daValue = null, double? dValue = null, bool? isBolt = null)
        {

            // Case74 is bounded only from below, because GetMax has no Case74 branch and returns
            // double.MaxValue for it.
            if (sheetSection?.Type == SheetPileType.UPile
                && anchoringcase == EnumEurocodeAnchoringCase.Case74
                && isBolt == true
               && isBackPlate == true)
            {
                if (dsgValue == null)
                {
                    throw new ArgumentNullException(nameof(dsgValue));
                }

                if (daValue == null)
                {
                    throw new ArgumentNullException(nameof(daValue));
                }

                if (dValue == null)
                {
                    throw new ArgumentNullException(nameof(dValue));
                }

                // The null checks above make the fallbacks to 0 unreachable. For example, da=90,
                // dsg=20 and d=10 give a=30 and b=√3·(400−100)/(2·√2·20)≈9.19, so the result is
                // 30.
                var (a, b) = ((daValue ?? 0) / 3, Math.Sqrt(3) * (Math.Pow(dsgValue ?? 0, 2) - Math.Pow(dValue ?? 0, 2)) / (2 * Math.Sqrt(2) * (dsgValue ?? 0)));
                return Math.Max(a, b);
            }


            if (
                sheetSection?.Type == SheetPileType.UPile
                && anchoringcase == EnumEurocodeAnchoringCase.Double_Case_C_A_E
                && isBolt == true
               && isBackPlate == false
               )
            {
                // sheetSection is non-null here, because the Type test above fails on a null
                // section.
                if (daValue == null)
                {
                    throw new ArgumentNullException(nameof(daValue));
                }

                // For example, da=60 and Tf=0.012 give a=20 and b=24, so the result is 24.
                var (a, b) = ((daValue ?? 0) / 3, sheetSection.Tf * 2 * 1000);
                return Math.Max(a, b);
            }

            // This branch matches the one above and gives the same result, so the back plate flag
            // only has to be non-null.
            if (sheetSection?.Type == SheetPileType.UPile
                && anchoringcase == EnumEurocodeAnchoringCase.Double_Case_C_A_E
                && isBolt == true
               && isBackPlate == true)
            {
                if (daValue == null)
                {
                    throw new ArgumentNullException(nameof(daValue));
                }

                var (a, b) = ((daValue ?? 0) / 3, sheetSection.Tf * 2 * 1000);
                return Math.Max(a, b);
            }

            return 0;
        }
    }
}
