/*
 * Computes a lower and an upper bound for a sheet-pile anchoring detail from the pile type (Z or
 * U), a Eurocode anchoring case, and whether a bolt and a back plate are used. GetMax scales
 * baValue by 1.5 or 2.5, adds wallingSpace to twice widthFlangeMm, or returns a fixed value.
 * GetMin takes dsgValue plus twice taValue, and in many cases raises that to at least wallingSpace
 * plus 60. Each method is a list of condition blocks, and some blocks call the same method again
 * with changed flags to reuse another block's formula. A null input that the matched block needs
 * throws ArgumentNullException, and a combination that no block matches returns double.MaxValue
 * from GetMax and 0 from GetMin.
 */
using System;
using Application_.Calculators;
using Business.Durability.Anchor;
using Common.Enums;
using JetBrains.Annotations;
using Unity;

namespace BootStrap.Calculators
{
    /// <summary>
    /// Has no fields, so every call depends only on its arguments, and GetMax and GetMin never call
    /// each other.
    /// </summary>
    internal class HaIntervalValidityCalculator : IHaIntervalValidityCalculator
    {
        /// <summary>
        /// The constructor takes no parameters, so the Unity container can build the class without
        /// resolving any dependencies.
        /// </summary>
        [InjectionConstructor]
        public HaIntervalValidityCalculator()
        {
            
        }

        /// <summary>
        /// Every flag is a nullable value compared with ==, so a null isBolt or isBackPlate never
        /// equals true or false and cannot match a block that tests it. No two block conditions can
        /// both hold, so the result does not depend on the order of the blocks. Each recursive call
        /// sets isBolt to false or targets Case76, which reaches a block that returns directly, so
        /// the recursion is at most two calls deep.
        /// </summary>
        public double GetMax([CanBeNull] EnumEurocodeAnchoringCase? anchoringcase = null,
                             [CanBeNull] SheetPileType? sheetPileType = null,
                             [CanBeNull] double? widthFlangeMm = null,
                             [CanBeNull] double? wallingSpace = null,
                             [CanBeNull] bool? isBackPlate = null,
                             [CanBeNull] double? baValue = null,
                             [CanBeNull] bool? isBolt = null)
        {
            // The rules below are checked in this order. Z with Case74 and a bolt is handled further
            // down, after the U rules.
            if(sheetPileType == SheetPileType.ZPile && 
                (anchoringcase == EnumEurocodeAnchoringCase.Case74 || anchoringcase == EnumEurocodeAnchoringCase.Case75a) && 
                isBolt == false)
            {
                // baValue is checked only inside a matched block, so callers may leave it null for
                // combinations that never read it, such as Z with Case75a_Swivel. Example: baValue
                // 200 gives 300.
                if (baValue == null) throw new ArgumentNullException("baValue");
                return 1.5 * baValue.Value;
            }

            if(sheetPileType == SheetPileType.ZPile && 
                anchoringcase == EnumEurocodeAnchoringCase.Case74_Swivel && 
                isBolt == true)
            {
                if (baValue == null) throw new ArgumentNullException("baValue");
                // Z with Case74_Swivel gives 1.5 * baValue here and in the block below, whether or
                // not there is a bolt, and it never reads isBackPlate.
                return 1.5 * baValue.Value;
            }

            if(sheetPileType == SheetPileType.ZPile && 
                anchoringcase == EnumEurocodeAnchoringCase.Case74_Swivel && 
                isBolt == false)
            {
                if (baValue == null) throw new ArgumentNullException("baValue");
                return baValue.Value * 1.5;
            }

            if(sheetPileType == SheetPileType.ZPile && 
                anchoringcase == EnumEurocodeAnchoringCase.Case75a_Swivel)
            {
                // Returns a fixed value for every bolt and back plate setting and checks no
                // argument for null.
                return 800;
            }

            if(sheetPileType == SheetPileType.ZPile && 
                anchoringcase == EnumEurocodeAnchoringCase.Case76 && 
                isBolt == false)
            {
                if (baValue == null) throw new ArgumentNullException("baValue");
                // Example: baValue 200 gives 500.
                return baValue.Value * 2.5;
            }

            if(sheetPileType == SheetPileType.UPile && 
                anchoringcase == EnumEurocodeAnchoringCase.Case74 && 
                isBolt == false)
            {
                if (baValue == null) throw new ArgumentNullException("baValue");
                // This is also the target of the U, Case74, bolt without back plate block below,
                // so a change here changes both cases.
                return baValue.Value * 1.5;
            }

            if(sheetPileType == SheetPileType.UPile && 
                anchoringcase == EnumEurocodeAnchoringCase.Case74 && 
                isBolt == true && 
                isBackPlate == false)
            {
                 // Reduces to the U, Case74, no-bolt rule above, so the result is 1.5 * baValue.
                 // isBackPlate and wallingSpace are not passed because that rule does not read
                 // them.
                 return GetMax(anchoringcase: EnumEurocodeAnchoringCase.Case74, 
                               sheetPileType: SheetPileType.UPile, 
                               widthFlangeMm: widthFlangeMm, 
                               baValue: baValue, 
                               isBolt: false);
            }

            if(sheetPileType == SheetPileType.UPile && 
                anchoringcase == EnumEurocodeAnchoringCase.Case74 && 
                isBolt == true && 
                isBackPlate == true)
            {
                // wallingSpace is checked before baValue, so when both are null the exception
                // names wallingSpace.
                if (wallingSpace == null) throw new ArgumentNullException("wallingSpace");
                if (baValue == null) throw new ArgumentNullException("baValue");

                double bP2 = wallingSpace.Value + 30;
                double bP1 = 1.5 * baValue.Value;
                // The larger of the two terms wins. Example: wallingSpace 100 and baValue 80 give
                // 130 and 120, so the result is 130. With baValue 100, 150 wins.
                return Math.Max(bP2, bP1);
            }

            if(sheetPileType == SheetPileType.UPile && 
                anchoringcase == EnumEurocodeAnchoringCase.Case75a_Swivel)
            {
                if (wallingSpace == null) throw new ArgumentNullException("wallingSpace");
                if (widthFlangeMm == null) throw new ArgumentNullException("widthFlangeMm");

                // isBolt and isBackPlate are not read here. Example: wallingSpace 100 and
                // widthFlangeMm 40 give 100 + 80 = 180.
                return wallingSpace.Value + 2 * widthFlangeMm.Value;
            }

            if(sheetPileType == SheetPileType.UPile && 
                anchoringcase == EnumEurocodeAnchoringCase.Case75a)
            {
                if (baValue == null) throw new ArgumentNullException("baValue");

                // U with Case75a returns 1.5 * baValue for every bolt and back plate setting.
                return 1.5 * baValue.Value;
            }

            if(sheetPileType == SheetPileType.UPile && 
                anchoringcase == EnumEurocodeAnchoringCase.Case74_Swivel)
            {
                if (baValue == null) throw new ArgumentNullException("baValue");

                // U with Case74_Swivel uses the same formula as U with Case75a, again for every
                // flag value.
                return 1.5 * baValue.Value;
            }
            
            if(sheetPileType == SheetPileType.ZPile &&
                anchoringcase == EnumEurocodeAnchoringCase.Case76 &&
                isBolt == true &&
                isBackPlate == false)
            {
                // Reduces to the Z, Case76, no-bolt rule above, giving 2.5 * baValue. This call does
                // not throw if wallingSpace is null, because that rule ignores it.
                return GetMax(anchoringcase: EnumEurocodeAnchoringCase.Case76,
                              sheetPileType: SheetPileType.ZPile,
                              wallingSpace: wallingSpace,
                              baValue: baValue,
                              isBolt: false);
            }

            if(sheetPileType == SheetPileType.ZPile &&
                anchoringcase == EnumEurocodeAnchoringCase.Case76 &&
                isBolt == true &&
                isBackPlate == true)
            {
                if (baValue == null) throw new ArgumentNullException("baValue");
                // Computed directly, with the same result as the Z, Case76, no-bolt block, so the
                // back plate makes no difference to the upper bound for Z with Case76.
                return baValue.Value * 2.5;
            }

            if(sheetPileType == SheetPileType.ZPile &&
                anchoringcase == EnumEurocodeAnchoringCase.Case75b &&
                isBolt == true &&
                isBackPlate == false)
            {
                // Case75b with a bolt reuses the Case76 rules. With isBackPlate false, this
                // reaches the rule that drops the bolt, which ends at 2.5 * baValue.
                return GetMax(anchoringcase: EnumEurocodeAnchoringCase.Case76,
                              sheetPileType: SheetPileType.ZPile,
                              wallingSpace: wallingSpace,
                              isBackPlate: false,
                              baValue: baValue,
                              isBolt: true);
            }

            if(sheetPileType == SheetPileType.ZPile &&
                anchoringcase == EnumEurocodeAnchoringCase.Case75b &&
                isBolt == true &&
                isBackPlate == true)
            {
                // Reuses the Z, Case76, bolt and back plate rule, also 2.5 * baValue.
                return GetMax(anchoringcase: EnumEurocodeAnchoringCase.Case76,
                              sheetPileType: SheetPileType.ZPile,
                              wallingSpace: wallingSpace,
                              isBackPlate: true,
                              baValue: baValue,
                              isBolt: true);
            }

            if(sheetPileType == SheetPileType.ZPile &&
               anchoringcase == EnumEurocodeAnchoringCase.Case74 &&
               isBolt == true &&
               isBackPlate == false)
            {
                // Reduces to the first rule (Z, Case74 or Case75a, no bolt), giving 1.5 * baValue. The
                // wallingSpace argument is passed as null on purpose, since that rule does not use
                // it.
                return GetMax(anchoringcase: EnumEurocodeAnchoringCase.Case74,
                              sheetPileType: SheetPileType.ZPile,
                              wallingSpace: null,
                              baValue: baValue,
                              isBolt: false);
            }

            if(sheetPileType == SheetPileType.ZPile &&
               anchoringcase == EnumEurocodeAnchoringCase.Case74 &&
               isBolt == true &&
               isBackPlate == true)
            {
                if (baValue == null) throw new ArgumentNullException("baValue");
                // Same 1.5 * baValue as the no-bolt Z, Case74 rule, so for Z with Case74 neither
                // the bolt nor the back plate changes the result.
                return 1.5 * baValue.Value;
            }

            if(sheetPileType == SheetPileType.ZPile &&
                anchoringcase == EnumEurocodeAnchoringCase.Case75b &&
                isBolt == false)
            {
                if (baValue == null) throw new ArgumentNullException("baValue");
                // Case75b without a bolt is computed directly with the 2.5 factor, which matches
                // the result of the bolted Case75b blocks that go through Case76.
                return baValue.Value * 2.5;
            }            

            // Reached by every unmatched combination, including a null sheetPileType or
            // anchoringcase, any U pile with Case75b or Case76, and any block whose flags are
            // null. Together with 0 from GetMin, this leaves the range unbounded.
            return double.MaxValue;
        }

        /// <summary>
        /// Built the same way as GetMax, with the same set of disjoint conditions. The flags are
        /// compared with == in the same way, and the recursive blocks pass their arguments by
        /// position instead of by name.
        /// </summary>
        public double GetMin([CanBeNull] EnumEurocodeAnchoringCase? anchoringcase = null,
                             [CanBeNull] SheetPileType? sheetPileType = null,
                             [CanBeNull] double? wallingSpace = null,
                             [CanBeNull] bool? isBackPlate = null,
                             [CanBeNull] double? dsgValue = null,
                             [CanBeNull] double? taValue = null,
                             [CanBeNull] bool? isBolt = null)
        {
            if(sheetPileType == SheetPileType.ZPile && 
                (anchoringcase == EnumEurocodeAnchoringCase.Case74 || anchoringcase == EnumEurocodeAnchoringCase.Case75a) && 
                isBolt == false)
            {
                // All three inputs are checked before any arithmetic, in the order wallingSpace,
                // dsgValue, taValue, which decides which name the exception reports when several
                // are null.
                if (wallingSpace == null) throw new ArgumentNullException("wallingSpace");
                if (dsgValue == null) throw new ArgumentNullException("dsgValue");
                if (taValue == null) throw new ArgumentNullException("taValue");

                double bP1 = dsgValue.Value + 2 * taValue.Value;
                double bP2 = wallingSpace.Value + 60;
                // Example: dsgValue 26 and taValue 10 give 46, and wallingSpace 100 gives 160, so
                // the lower bound is 160. With wallingSpace -20, 46 wins.
                return Math.Max(bP1, bP2);
            }

            if(sheetPileType == SheetPileType.ZPile && 
                anchoringcase == EnumEurocodeAnchoringCase.Case74_Swivel && 
                isBolt == true)
            {
                if (dsgValue == null) throw new ArgumentNullException("dsgValue");
                if (taValue == null) throw new ArgumentNullException("taValue");

                // Z with Case74_Swivel ignores wallingSpace and does not require it, and the block
                // below gives the same result without a bolt.
                return dsgValue.Value + 2 * taValue.Value;
            }

            if(sheetPileType == SheetPileType.ZPile && 
                anchoringcase == EnumEurocodeAnchoringCase.Case74_Swivel && 
                isBolt == false)
            {
                if (dsgValue == null) throw new ArgumentNullException("dsgValue");
                if (taValue == null) throw new ArgumentNullException("taValue");

                return dsgValue.Value + 2 * taValue.Value;
            }
            
            if(sheetPileType == SheetPileType.ZPile && 
                anchoringcase == EnumEurocodeAnchoringCase.Case75a_Swivel)
            {
                if (wallingSpace == null) throw new ArgumentNullException("wallingSpace");
                if (dsgValue == null) throw new ArgumentNullException("dsgValue");
                if (taValue == null) throw new ArgumentNullException("taValue");

                double bP1 = dsgValue.Value + 2 * taValue.Value;
                double bP2 = wallingSpace.Value + 60;
                // Unlike GetMax, where Z with Case75a_Swivel returns a fixed value, the lower
                // bound here depends on all three inputs.
                return Math.Max(bP1, bP2);
            }

            if(sheetPileType == SheetPileType.ZPile && 
               anchoringcase == EnumEurocodeAnchoringCase.Case76 && 
               isBolt == false)
            {
                if (wallingSpace == null) throw new ArgumentNullException("wallingSpace");
                if (dsgValue == null) throw new ArgumentNullException("dsgValue");
                if (taValue == null) throw new ArgumentNullException("taValue");

                double bP1 = dsgValue.Value + 2 * taValue.Value;
                double bP2 = wallingSpace.Value + 60;
                // This is also the target of the Z, Case76, bolt without back plate block and,
                // through that block, of Z with Case75b, bolt and no back plate.
                return Math.Max(bP1, bP2);
            }

            if(sheetPileType == SheetPileType.UPile && 
               anchoringcase == EnumEurocodeAnchoringCase.Case74 && 
               isBolt == false)
            {
                if (wallingSpace == null) throw new ArgumentNullException("wallingSpace");
                if (dsgValue == null) throw new ArgumentNullException("dsgValue");
                if (taValue == null) throw new ArgumentNullException("taValue");

                double bP1 = dsgValue.Value + 2 * taValue.Value;
                double bP2 = wallingSpace.Value + 60;
                // This is the target of the U, Case74, bolt without back plate block, so both U
                // Case74 cases with isBackPlate false share this formula.
                return Math.Max(bP1, bP2);
            }

            if(sheetPileType == SheetPileType.UPile &&
               anchoringcase == EnumEurocodeAnchoringCase.Case74 && 
               isBolt == true && 
               isBackPlate == false)
            {
                // The arguments are positional, in the order anchoringcase, sheetPileType,
                // wallingSpace, isBackPlate, dsgValue, taValue, isBolt. This reduces to the U,
                // Case74, no-bolt rule with isBackPlate null.
                return GetMin(EnumEurocodeAnchoringCase.Case74, 
                              SheetPileType.UPile, 
                              wallingSpace, 
                              null, 
                              dsgValue, 
                              taValue, 
                              false);
            }

            if(sheetPileType == SheetPileType.UPile && 
               anchoringcase == EnumEurocodeAnchoringCase.Case74 && 
               isBolt == true && 
               isBackPlate == true)
            {
                if (wallingSpace == null) throw new ArgumentNullException("wallingSpace");
                if (dsgValue == null) throw new ArgumentNullException("dsgValue");
                if (taValue == null) throw new ArgumentNullException("taValue");

                double bP1 = dsgValue.Value + 2 * taValue.Value;
                double bP2 = wallingSpace.Value + 60;
                // Gives the same formula as the no-bolt U Case74 block, so the bolt and back plate
                // flags do not change the lower bound for U with Case74.
                return Math.Max(bP1, bP2);
            }

            if(sheetPileType == SheetPileType.UPile && 
               anchoringcase == EnumEurocodeAnchoringCase.Case75a_Swivel)
            {
                if (wallingSpace == null) throw new ArgumentNullException("wallingSpace");
                if (dsgValue == null) throw new ArgumentNullException("dsgValue");
                if (taValue == null) throw new ArgumentNullException("taValue");

                double bP1 = dsgValue.Value + 2 * taValue.Value;
                double bP2 = wallingSpace.Value + 60;
                return Math.Max(bP1, bP2);
            }

            if(sheetPileType == SheetPileType.UPile && 
               anchoringcase == EnumEurocodeAnchoringCase.Case75a)
            {
                if (dsgValue == null) throw new ArgumentNullException("dsgValue");
                if (taValue == null) throw new ArgumentNullException("taValue");

                // U with Case75a uses no wallingSpace term and does not require wallingSpace to be
                // set.
                return dsgValue.Value + 2 * taValue.Value;
            }

            if(sheetPileType == SheetPileType.UPile && 
               anchoringcase == EnumEurocodeAnchoringCase.Case74_Swivel)
            {
                if (dsgValue == null) throw new ArgumentNullException("dsgValue");
                if (taValue == null) throw new ArgumentNullException("taValue");

                // U with Case74_Swivel matches U with Case75a: only dsgValue and taValue matter,
                // whatever the flags are.
                return dsgValue.Value + 2 * taValue.Value;
            }

            if(sheetPileType == SheetPileType.ZPile && 
               anchoringcase == EnumEurocodeAnchoringCase.Case76 && 
               isBolt == true && 
               isBackPlate == false)
            {
                // Reduces to the Z, Case76, no-bolt rule above, the larger of dsgValue + 2 * taValue
                // and wallingSpace + 60.
                return GetMin(EnumEurocodeAnchoringCase.Case76, 
                              SheetPileType.ZPile, 
                              wallingSpace, 
                              null, 
                              dsgValue, 
                              taValue, 
                              false);
            }

            if(sheetPileType == SheetPileType.ZPile && 
               anchoringcase == EnumEurocodeAnchoringCase.Case76 && 
               isBolt == true && 
               isBackPlate == true)
            {
                if (wallingSpace == null) throw new ArgumentNullException("wallingSpace");
                if (dsgValue == null) throw new ArgumentNullException("dsgValue");
                if (taValue == null) throw new ArgumentNullException("taValue");
                
                double bP1 = dsgValue.Value + 2 * taValue.Value;
                double bP2 = wallingSpace.Value + 60;
                // This is also the target of the Z, Case75b, bolt and back plate block below.
                return Math.Max(bP1, bP2);
            }

            if(sheetPileType == SheetPileType.ZPile && 
               anchoringcase == EnumEurocodeAnchoringCase.Case75b && 
               isBolt == true && 
               isBackPlate == false)
            {
                // Case75b with a bolt reuses the Case76 rules. The third-from-last positional
                // argument is isBackPlate, and false here reaches the rule that drops the bolt.
                return GetMin(EnumEurocodeAnchoringCase.Case76, 
                              SheetPileType.ZPile, 
                              wallingSpace, 
                              false, 
                              dsgValue, 
                              taValue, 
                              true);
            }

            if(sheetPileType == SheetPileType.ZPile && 
               anchoringcase == EnumEurocodeAnchoringCase.Case75b && 
               isBolt == true && 
               isBackPlate == true)
            {
                // Reuses the Z, Case76, bolt and back plate rule.
                return GetMin(EnumEurocodeAnchoringCase.Case76, 
                              SheetPileType.ZPile, 
                              wallingSpace, 
                              true, 
                              dsgValue, 
                              taValue, 
                              true);
            }
            
            if(sheetPileType == SheetPileType.ZPile && 
               anchoringcase == EnumEurocodeAnchoringCase.Case74 && 
               isBolt == true && 
               isBackPlate == false)
            {
                // Reduces to the first rule (Z, Case74 or Case75a, no bolt). isBackPlate is passed as
                // null because that rule does not test it.
                return GetMin(EnumEurocodeAnchoringCase.Case74, 
                              SheetPileType.ZPile, 
                              wallingSpace, 
                              null, 
                              dsgValue, 
                              taValue, 
                              false);
            }

            if(sheetPileType == SheetPileType.ZPile && 
               anchoringcase == EnumEurocodeAnchoringCase.Case74 && 
               isBolt == true && 
               isBackPlate == true)
            {
                if (wallingSpace == null) throw new ArgumentNullException("wallingSpace");
                if (dsgValue == null) throw new ArgumentNullException("dsgValue");
                if (taValue == null) throw new ArgumentNullException("taValue");

                double bP1 = dsgValue.Value + 2 * taValue.Value;
                // Only this block maps a NaN term to 0. Math.Max returns NaN when either argument
                // is NaN, so in the other blocks a NaN input carries through to the result. Here
                // the other term is returned instead, or 0 if that term is negative.
                if (double.IsNaN(bP1)) bP1 = 0;
                double bP2 = wallingSpace.Value + 60;
                if (double.IsNaN(bP2)) bP2 = 0;
                return Math.Max(bP1, bP2);
            }

            if(sheetPileType == SheetPileType.ZPile && 
               anchoringcase == EnumEurocodeAnchoringCase.Case75b && 
               isBolt == false)
            {
                if (wallingSpace == null) throw new ArgumentNullException("wallingSpace");
                if (dsgValue == null) throw new ArgumentNullException("dsgValue");
                if (taValue == null) throw new ArgumentNullException("taValue");

                double bP1 = dsgValue.Value + 2 * taValue.Value;
                double bP2 = wallingSpace.Value + 60;
                // Case75b without a bolt has the same formula as the bolted Case75b blocks, which
                // reach it through the Case76 rules.
                return Math.Max(bP1, bP2);
            }

            // Reached by every unmatched combination, for example U piles with Case76 or Case75b,
            // or any block whose bolt or back plate flag is null.
            return 0;
        }
    }
}
