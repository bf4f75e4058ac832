/*
 * Declares the contract for the main Dralelia module view model. It is a parent module view model
 * over IDraleliaScenario with one child view model per tab, plus print wizard, footnotes and
 * drawing cut children. Callers start a calculation with LaunchCalculation and can then read
 * IsCalculationFinished.
 */
using System;
using ViewModels.Shared;
using ViewModels.ViewModels.Dralelia.Hydraulic;
using ViewModels.ViewModels.Dralelia.Loads;
using ViewModels.ViewModels.Dralelia.Project;
using ViewModels.ViewModels.Dralelia.Results;
using ViewModels.ViewModels.Dralelia.ScenarioSynthesis;
using ViewModels.ViewModels.Dralelia.Seismic;
using ViewModels.ViewModels.Dralelia.SheetPile;
using ViewModels.ViewModels.Dralelia.Shared;
using ViewModels.ViewModels.Dralelia.Soil;
using ViewModels.ViewModels.Shared;
using Business.Dralelia.Interface;

namespace ViewModels.ViewModels.Dralelia
{
    /// <summary>
    /// Interfaces that describes the behaviour of the main view for the Dralelia module.
    /// </summary>
    public interface IDraleliaViewModel : IParentMainModuleViewModel<IDraleliaScenario, IDraleliaViewModel>
    {
        #region Properties

        #region Child VMs

        /// <summary>
        /// Every child slot has a setter, so each child can be assigned or replaced from outside
        /// the implementing class. Each slot is typed by an interface.
        /// </summary>
        IDraleliaPrintWizardViewModel PrintWizard { get; set; }
        IDraleliaFootNotesViewModel FootNotesViewModel { get; set; }
        IDraleliaProjectTabViewModel ProjectTab { get; set; }
        IDraleliaSheetPileTabViewModel SheetPileTab { get; set; }
        ISoilTabViewModel SoilTab { get; set; }
        IHydraulicTabViewModel HydraulicTab { get; set; }
        IDraleliaLoadsTabViewModel LoadsTab { get; set; }
        IDraleliaSeismicTabViewModel SeismicTab { get; set; }
        IDraleliaResultTabViewModel ResultTab { get; set; }
        IDraleliaScenarioSynthesisTabViewModel ScenarioSynthesis { get; set; }
        IDraleliaDrawingCutViewModel DrawingCut { get; set; }

        #endregion

        #endregion

        /// <summary>
        /// The callback defaults to null, so callers that need no follow-up action can omit it.
        /// </summary>
        void LaunchCalculation(Action toDoAfterCalculation = null);

        bool IsCalculationFinished { get; }

        /// <summary>
        /// This is a settable flag, unlike IsCalculationFinished, which callers can only read.
        /// </summary>
        bool UpdateDrawingCut { get; set; }
    }
}
