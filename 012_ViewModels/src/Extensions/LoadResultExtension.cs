/*
 * Turns a kernel durability check into a LoadResultViewModel for the results screen. MapBack
 * chooses the mapping by runtime type. A SheetPileEurocode35Check fills the EC3 pass, needed and
 * show flags plus their intermediate values, and any other check is read as a SheetPileAsdCheck
 * for the ASD layout. Both branches build the view model with the messenger taken from the service
 * locator and convert raw kernel numbers into UnitsNet quantities. When the view model then
 * exposes a SheetPile, they pass the underlying section to SheetPileExtension.MapBackToReduce so
 * the reduced-section values are filled in too.
 */
using System;
using Business.Shared;
using CommonServiceLocator;
using GalaSoft.MvvmLight.Messaging;
using Kernel.Durability.SheetPileAsdMethod;
using Kernel.Durability.SheetPileEurocode35Method;
using UnitsNet;
using ViewModels.ViewModels.Durability.Results.Data;

namespace ViewModels.Extensions
{
    /// <summary>
    /// Extension for LoadResult
    /// </summary>
    public static class LoadResultExtension
    {
        #region Methods

        /// <summary>
        /// Extension for LoadResult
        /// </summary>
        /// <param name="check">Check type</param>
        /// <returns>LoadResultViewModel</returns>
        public static LoadResultViewModel MapBack(this IDurabilityCheck check)
        {
            // The 'as' cast returns null instead of throwing, so the null test below is what
            // selects the Eurocode branch; a null check argument also falls through to the ASD
            // branch.
            var computation1 = check as SheetPileEurocode35Check;
            if (computation1 != null)
            {
                // From here on computation is the Eurocode check. Its _loadCase supplies the load
                // number, NEd, VEd, MEdAbs and Z, and local water-pressure effects are shown only
                // for Z-type sheet piles.
                var computation = computation1;
                // Forces and moments from the kernel are multiplied by 1000 before
                // FromKilonewtons, and all of them, moments included, are stored as a Force; for
                // example McRd = 0.35 gives 350 kN. VEd and MEdAbs go through Math.Abs so the
                // screen shows magnitudes, while NEd keeps its sign. Stresses are read as
                // megapascals, W as cubic metres and Z as metres, and _alpha is the fixed 0.76
                // rather than a kernel result. The two flags read DesignSheetSectionEC35.RhoP:
                // zero sets BtMinEpsilonTooHigh, and any value other than 1 shows the
                // bt-min-epsilon value, whereas _rhoP comes from SheetSection.RhoP.
                var viewModel = new LoadResultViewModel(ServiceLocator.Current.GetInstance<IMessenger>()) {
                    CalculationMethod = Common.Enums.CalculationMethod.EC3,
                    Number = computation._loadCase.Number,
                    IsComputationValid = computation.Valid,
                    IsBendingOk = computation.Bending.Valid,
                    _btMinEpsilon = computation.DesignSheetSectionEC35.SheetSection.BTMinTimesEpsilon,
                    BtMinEpsilonTooHigh = computation.DesignSheetSectionEC35.RhoP == 0,
                    _showBtMinEpsilon = computation.DesignSheetSectionEC35.RhoP != 1,
                    IsBendingNeeded = computation.Bending.Needed,
                    ShowLocalEffectsOfWaterPressure = computation.DesignSheetSectionEC35.SheetSection.Type == Common.Enums.SheetPileType.ZPile,
                    //BendingShear
                    IsBendingAndShearOk = computation.BendingShear.Valid,
                    IsBendingShearNeeded = computation.BendingShear.Needed,
                    IsBendingShearMReductionNeeded = computation.BendingShear.MReductionNeeded,
                    IsBendingAndShearComparisonOnMOk = computation.BendingShear.ComparisonOnM,
                    IsBendingAndShearComparisonOnMNeeded = computation.BendingShear.ShowComparisonOnM,
                    IsBendingAndShearComparisonOnVOk = computation.BendingShear.ComparisonOnV,
                    //WebShearBuckling
                    IsWebShearBucklingOk = computation.WebShearBuckling.Valid,
                    IsWebShearBucklingNeeded = computation.WebShearBuckling.Needed,
                    ShowWebShearBucklingCriterion2 = computation.WebShearBuckling.ShowComparaisonOnV,
                    ShowWebShearBucklingLambdaAndFbv = computation.WebShearBuckling.ShowRestOfCheck,
                    //BucklingBendingAxial
                    IsBucklingOk = computation.BucklingBendingAxial.Valid,
                    IsBucklingNeeded = computation.BucklingBendingAxial.Needed,
                    IsBucklingCriterion1Ok = computation.BucklingBendingAxial.Criterion1,
                    IsBucklingCriterion2Ok = computation.BucklingBendingAxial.Criterion2,
                    IsBucklingCriterion3Ok = computation.BucklingBendingAxial.Criterion3,
                    ShowBucklingCriterion3 = computation.BucklingBendingAxial.ShowCriterion3,
                    ShowBucklingCriterion3MEd = computation.BucklingBendingAxial.ShowCriterion3MEd,
                    ShowBucklingCriterion3NEd = computation.BucklingBendingAxial.ShowCriterion3NEd,
                    ShowBucklingCriterion3Full = computation.BucklingBendingAxial.ShowCriterion3Full,
                    ShowBucklingCriterion2 = computation.BucklingBendingAxial.ShowCriterion2,
                    //BendingAxial
                    IsBendingAxialOk = computation.BendingAxial.Valid,
                    IsBendingAxialNeeded = computation.BendingAxial.Needed,
                    IsBendingAxialCriterion1Ok = computation.BendingAxial.Criterion1,
                    IsBendingAxialCriterion2Ok = computation.BendingAxial.Criterion2,
                    IsBendingAxialCriterion3Ok = computation.BendingAxial.Criterion3,
                    //BendingShearAxial
                    IsBendingShearAndAxialOk = computation.BendingShearAxial.Valid,
                    IsBendingShearAndAxialNeeded = computation.BendingShearAxial.ShowThisCheck,
                    BendingShearAndAxialShowLine1 = computation.BendingShearAxial.ShowLine1,
                    BendingShearAndAxialShowLine2 = computation.BendingShearAxial.ShowLine2,
                    BendingShearAndAxialShowLine3 = computation.BendingShearAxial.ShowLine3,
                    BendingShearAndAxialShowLine4 = computation.BendingShearAxial.ShowLine4,
                    _bendingShearAndAxialFyred = Pressure.FromMegapascals(computation.BendingShearAxial.FyRed),
                    //Others
                    Sf = computation.Uf,
                    Modulus = computation.DesignSheetSectionEC35.SheetSection.ResistantModulusUsed,
                    _mvRd = Force.FromKilonewtons(computation.BendingShear.MvRd * 1000),
                    _mcRd= Force.FromKilonewtons(computation.Bending.McRd * 1000),
                    _vplRd= Force.FromKilonewtons(computation.DesignSheetSectionEC35.VplRd * 1000),
                    _vbRd = Force.FromKilonewtons(computation.DesignSheetSectionEC35.VbRd * 1000),
                    _w= Volume.FromCubicMeters(computation.DesignSheetSectionEC35.W),
                    _rho = computation.BendingShear.Rho,
                    _rhoP = computation.DesignSheetSectionEC35.SheetSection.RhoP,
                    _fbv = Pressure.FromMegapascals(computation.DesignSheetSectionEC35.Fvb),
                    _nplRd = Force.FromKilonewtons(computation.DesignSheetSectionEC35.NplRd * 1000),
                    _ncr = Force.FromKilonewtons(computation.DesignSheetSectionEC35.Ncr * 1000),
                    _nedNcr = Force.FromKilonewtons(computation.BucklingBendingAxial.NcrProduct * 1000),
                    _cTwEpsilon = computation.WebShearBuckling.FirstQuotient,
                    _lambdaBar = computation.DesignSheetSectionEC35.LambdaBarre,
                    _lambda = computation.DesignSheetSectionEC35.Lambda,
                    _alpha = 0.76,
                    _phi = computation.DesignSheetSectionEC35.Phi,
                    _xi = computation.DesignSheetSectionEC35.Xi,
                    _k1 = computation.BendingAxial.K1,
                    _k2 = computation.BendingAxial.K2,
                    _fyred = Pressure.FromMegapascals(computation.DesignSheetSectionEC35.FyReductionWater),
                    _mcRdred = Force.FromKilonewtons(computation.BendingShearAxial.McRdRed * 1000),
                    _nplRdred = Force.FromKilonewtons(computation.BendingShearAxial.NplRdRed * 1000),
                    _mNRdred = Force.FromKilonewtons(computation.BendingShearAxial.MNRdRed * 1000),
                    _k1nplRd = Force.FromKilonewtons(computation.BendingAxial.K1NplRd * 1000),
                    _mNRd = Force.FromKilonewtons(computation.BendingAxial.MNRd * 1000),
                    _bucklingCriterionLeft = computation.BucklingBendingAxial.Criterion3LeftSide,
                    _bucklingCriterionRight = computation.BucklingBendingAxial.Criterion3RightSide,
                    _nEd = Force.FromKilonewtons(computation._loadCase.NEd * 1000),
                    _vEd = Force.FromKilonewtons(Math.Abs(computation._loadCase.VEd * 1000)),
                    _mEd = Force.FromKilonewtons(Math.Abs(computation._loadCase.MEdAbs * 1000)),
                    _z = Length.FromMeters(computation._loadCase.Z)
                };

                // LoadResultViewModel decides whether SheetPile exists right after construction.
                // When it does, the EC3 overload of MapBackToReduce sets the section and copies
                // the reduced and class-3 values onto it. When it is null, those values stay
                // unset.
                if (viewModel.SheetPile != null)
                    viewModel.SheetPile.MapBackToReduce(computation.DesignSheetSectionEC35);
                return viewModel;
            }
            else
            {
                // Every check that is not a SheetPileEurocode35Check ends up here. If it is not a
                // SheetPileAsdCheck either, the cast gives null and reading computation._loads
                // throws a NullReferenceException.
                var computation2 = check as SheetPileAsdCheck;
                var computation = computation2;
                // In the ASD layout, IsAsdValid and IsComputationValid both mirror Valid, and
                // _inputSf and _fs both take the check's _fs. Only MEd is made absolute, while NEd
                // keeps its sign. Area, Wel and yield strength come from the check's _ssp section,
                // and stresses are in megapascals. Forces use the same times-1000 kilonewton
                // conversion, so MEd = -0.12 becomes 120 kN.
                var viewModel = new LoadResultViewModel(ServiceLocator.Current.GetInstance<IMessenger>())
                {
                    CalculationMethod = Common.Enums.CalculationMethod.ASD,
                    Number = computation._loads.Number,
                    IsAsdValid = computation.Valid,
                    IsComputationValid = computation.Valid,
                    Sf = computation.Sf,
                    _inputSf = computation._fs,
                    IsASDVisible = computation.Needed,
                    _mEd = Force.FromKilonewtons(Math.Abs(computation._loads.MEd) * 1000),
                    _nEd = Force.FromKilonewtons(computation._loads.NEd * 1000),
                    _a = Area.FromSquareMeters(computation._ssp.Area),
                    _w = Volume.FromCubicMeters(computation._ssp.Wel),
                    _e = Length.FromMeters(computation.Ecc),
                    _sigmaApplied = Pressure.FromMegapascals(computation.SigmaApplied),
                    _fy = Pressure.FromMegapascals(computation._ssp.Grade.Fy),
                    _fs = computation._fs,
                    _sigmaAllowable = Pressure.FromMegapascals(computation.SigmaAllowable),
                    _z = Length.FromMeters(computation._loads.Z)
                };

                // Because _ssp is passed here, the plain ISheetSection overload is chosen. It only
                // assigns the section and leaves the EC3 reduced and class-3 fields untouched for
                // ASD results.
                if (viewModel.SheetPile != null)
                    viewModel.SheetPile.MapBackToReduce(computation._ssp);
                return viewModel;
            }
        }

        #endregion
    }
}
