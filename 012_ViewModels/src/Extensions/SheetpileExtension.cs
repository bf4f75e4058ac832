/*
 * Copies sheet-section data onto a reduced sheet-pile view model once a durability check has been
 * mapped. The ISheetSection overload only stores the section. The DesignSheetSectionEC35 overload
 * first calls it with the design's SheetSection, then copies the reduced yield strengths,
 * epsilons, class-3 factors and section classes, so the section and those values end up on the
 * same view model.
 */
using Kernel.Durability.SheetPileEurocode35Method;
using UnitsNet;
using UnitsNet.Units;
using ViewModels.ViewModels.Durability.Results.Data;
using Business.Shared.Interface;
using Common.Utils;

namespace ViewModels.Extensions
{
    /// <summary>
    /// Extension for SheetPile
    /// </summary>
    public static class SheetPileExtension
    {
        #region Methods

        /// <summary>
        /// Extension for <see cref="IReducedSheetPileViewModel"/>
        /// </summary>
        /// <param name="viewModel">In parameter</param>
        /// <param name="model">In the model</param>
        public static void MapBackToReduce(this IReducedSheetPileViewModel viewModel, ISheetSection model)
        {
            viewModel.SheetPile = model;
        }

        /// <summary>
        /// Extension for <see cref="IReducedSheetPileViewModel"/>
        /// </summary>
        /// <param name="viewModel">Input parameter</param>
        /// <param name="model">IVM</param>
        public static void MapBackToReduce(this IReducedSheetPileViewModel viewModel, DesignSheetSectionEC35 model)
        {
            // Calling this first replaces viewModel.SheetPile with the design's section before the
            // derived values below are written.
            viewModel.MapBackToReduce(model.SheetSection);

            // _fyred receives the yield strength from before the class-3 reduction, while FyRed
            // goes to _fyRedAnchor; each megapascal number becomes a UnitsNet Pressure.
            viewModel._fyred = Pressure.FromMegapascals(model.FyReducedBeforeReductionClass3);
            viewModel._epsilonRed = model.EpsilonRed;
            viewModel._fyClass3 = Pressure.FromMegapascals(model.FyReducedClass3);
            viewModel._fyRedAnchor = Pressure.FromMegapascals(model.FyRed);
            viewModel._epsilonClass3 = model.EpsilonReducedClass3;
            viewModel._bTfEpsilonClass3 = model.FactorClass3;
            viewModel._classClass3 = model.ClassReducedClass3;
            viewModel._fyIniClass3 = Pressure.FromMegapascals(model.FyIniClass3);
            viewModel._epsilonIniClass3 = model.EpsilonIniClass3;
            viewModel._bTfEpsilonIniClass3 = model.BTfEpsilonIniClass3;
            viewModel._classIniClass3 = model.ClassIniClass3;
        }

        #endregion
    }
}
