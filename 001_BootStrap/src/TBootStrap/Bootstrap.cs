/*
 * Builds the application's Unity dependency-injection container, maps each view-model and provider
 * interface to a concrete class, and then publishes the container through the CommonServiceLocator
 * static so other code can resolve from it. All of this work happens in the constructor. The
 * container is created, filled with registrations in one pass, and installed as the current
 * locator only after the last registration. Registrations without a lifetime manager are transient
 * and give a fresh instance on each resolve. Those with a ContainerControlledLifetimeManager are
 * shared for the life of the container. The HomeViewModel property pulls the root view model back
 * out of the installed locator.
 */
using FENLEREN.Extensions;
using Common.Extensions;

using Common.Logging;

using CommonServiceLocator;

using GalaSoft.MvvmLight.Messaging;

using Providers.BusinessIntegrityRules;
using Providers.Calculation;
using Providers.Conversion;
using Providers.File;
using Providers.File.PelviRen;
using Providers.File.Excel.Dralelia;

using Unity;
using Unity.Lifetime;
using Unity.Resolution;
using Unity.ServiceLocation;

using ViewModels.ViewModels;
using ViewModels.ViewModels.Durability;
using ViewModels.ViewModels.Durability.Anchor;
using ViewModels.ViewModels.Durability.Anchor.AnchorAndBolt;
using ViewModels.ViewModels.Durability.Anchor.SheetPilesAndPlates;
using ViewModels.ViewModels.Durability.Charts;
using ViewModels.ViewModels.Durability.Corrosion;
using ViewModels.ViewModels.Durability.EPD;
using ViewModels.ViewModels.Durability.Results;
using ViewModels.ViewModels.Durability.Results.Data;
using ViewModels.ViewModels.Durability.Shared;
using ViewModels.ViewModels.Durability.Shared.Print;
using ViewModels.ViewModels.Durability.SheetPile;
using ViewModels.ViewModels.Durability.SheetPile.Interfaces;
using ViewModels.ViewModels.Durability.Summary;
using ViewModels.ViewModels.Durability.Synthesis;

using ViewModels.ViewModels.Dralelia;
using ViewModels.ViewModels.Dralelia.Hydraulic;
using ViewModels.ViewModels.Dralelia.Loads;
using ViewModels.ViewModels.Dralelia.Project;
using ViewModels.ViewModels.Dralelia.Results;
using ViewModels.ViewModels.Dralelia.ScenarioSynthesis;
using ViewModels.ViewModels.Dralelia.Seismic;
using ViewModels.ViewModels.Dralelia.Shared;
using ViewModels.ViewModels.Dralelia.SheetPile;
using ViewModels.ViewModels.Dralelia.Soil;
using ViewModels.ViewModels.Shared;

namespace TBootStrap
{
    /// <summary>
    /// Holds no fields; its only lasting effect is the static locator provider that the constructor
    /// installs and the HomeViewModel property reads back.
    /// </summary>
    public class Bootstrap
    {
        /// <summary>
        /// Constructing a second Bootstrap builds a new, separate container and replaces the static
        /// locator provider. Later lookups then go to the new container, and shared instances
        /// created by the previous one are no longer returned.
        /// </summary>
        public Bootstrap()
        {
            // AddInfrastructure is applied to the fresh container before any registration below,
            // and the container it returns is the one every later call registers into.
            var unityContainer = new UnityContainer().AddInfrastructure();
            Logging.Trace("Init bootstrap");

            // Bootstrap

            unityContainer.RegisterType<HomeViewModel>(new ContainerControlledLifetimeManager());
            // HomeViewModel and IMainViewModel are both container singletons, so every constructor
            // that asks for IMainViewModel receives the same MainViewModel instance. Registering
            // the concrete HomeViewModel type with this lifetime is what makes repeated resolves
            // return one object; Unity would otherwise build an unregistered concrete class anew
            // on each resolve.
            unityContainer.RegisterType<IMainViewModel, MainViewModel>(new ContainerControlledLifetimeManager());

            // Shared
            unityContainer.RegisterType<IDurabilityFootNotesViewModel, DurabilityFootNotesViewModel>();
            // The footnote view models are transient: each consumer that depends on one gets its
            // own instance, so footnote state is not shared between them.
            unityContainer.RegisterType<IDraleliaFootNotesViewModel, DraleliaFootNotesViewModel>();
            // The two closed generic interfaces are separate registration keys.
            // IScenarioViewModel<IDraleliaViewModel> and IScenarioViewModel<IDurabilityViewModel>
            // resolve to different classes and never collide.
            unityContainer.RegisterType<IScenarioViewModel<IDraleliaViewModel>, DraleliaScenarioViewModel>();
            unityContainer.RegisterType<IScenarioViewModel<IDurabilityViewModel>, DurabilityScenarioViewModel>();
            // Durability Print
            unityContainer.RegisterType<IDurabilityPrintViewModel, DurabilityPrintViewModel>();

            // Infrastructure -> ImportWizard
            unityContainer.RegisterType<IExcelImportWizardViewModel, ExcelImportWizardViewModel>();
            // Business -> IPelviRenProvider
            unityContainer.RegisterType<IPelviRenProvider, PelviRenProvider>();
            // Business -> IConversionProvider
            unityContainer.RegisterType<IConversionProvider, ConversionProvider>();
            // Application
            unityContainer.RegisterType<IAboutWindowViewModel, AboutWindowViewModel>();
            // Dralelia
            unityContainer.RegisterType<IDraleliaViewModel, DraleliaViewModel>();
            // The cut-option view model is a container singleton while the cut view model on the
            // next line is transient. Several DraleliaDrawingCutViewModel instances can therefore
            // all be injected with the one shared IDraleliaDrawingCutOptionViewModel and share
            // whatever state it holds.
            unityContainer.RegisterType<IDraleliaDrawingCutOptionViewModel, DraleliaDrawingCutOptionViewModel>(new ContainerControlledLifetimeManager());
            unityContainer.RegisterType<IDraleliaDrawingCutViewModel, DraleliaDrawingCutViewModel>();

            // Project
            unityContainer.RegisterType<IDraleliaProjectTabViewModel, DraleliaProjectTabViewModel>();
            // Transient like most registrations here: the project tab and any other consumer
            // resolving IDraleliaFactorsViewModel each get a separate instance.
            unityContainer.RegisterType<IDraleliaFactorsViewModel, DraleliaFactorsViewModel>();

            // SheetPile
            unityContainer.RegisterType<IDraleliaSheetPileTabViewModel, DraleliaSheetPileTabViewModel>();
            // Strut, tie-rod and anchor view models are transient, so each consumer built by the
            // container receives its own set rather than sharing them.
            unityContainer.RegisterType<IStrutViewModel, StrutViewModel>();
            unityContainer.RegisterType<ITieRodViewModel, TieRodViewModel>();
            unityContainer.RegisterType<IAnchorTieRodViewModel, AnchorTieRodViewModel>();
            unityContainer.RegisterType<IDraleliaAnchorViewModel, DraleliaAnchorViewModel>();

            // Soil
            unityContainer.RegisterType<ISoilTabViewModel, SoilTabViewModel>();
            // The front, back, copy and head-wall variants each get their own interface and
            // therefore their own registration key. Mapping two classes to one interface without a
            // name would leave only the last registration resolvable.
            unityContainer.RegisterType<IFrontNaturalGroundLevelViewModel, FrontNaturalGroundLevelViewModel>();
            unityContainer.RegisterType<IBackNaturalGroundLevelViewModel, BackNaturalGroundLevelViewModel>();
            unityContainer.RegisterType<IFrontSoilLayerListViewModel, FrontSoilLayerListViewModel>();
            unityContainer.RegisterType<IHeadWallFrontSoilLayerListViewModel, HeadWallFrontSoilLayerListViewModel>();
            unityContainer.RegisterType<ICopyFrontSoilLayerListViewModel, CopyFrontSoilLayerListViewModel>();
            unityContainer.RegisterType<IBackSoilLayerListViewModel, BackSoilLayerListViewModel>();
            unityContainer.RegisterType<ICopyBackSoilLayerListViewModel, CopyBackSoilLayerListViewModel>();
            unityContainer.RegisterType<IHeadWallBackSoilLayerListViewModel, HeadWallBackSoilLayerListViewModel>();
            unityContainer.RegisterType<IDatabaseSoilLayerListViewModel, DatabaseSoilLayerListViewModel>();
            unityContainer.RegisterType<ISelnozaAbsiImageViewModel, SelnozaAbsiImageViewModel>();
            unityContainer.RegisterType<ISoilDatabaseViewModel, SoilDatabaseViewModel>();

            // Hydraulic
            unityContainer.RegisterType<IHydraulicTabViewModel, HydraulicTabViewModel>();
            // Front and back hydraulic conditions are separate interfaces, so a consumer selects
            // the side it needs through the parameter type of its constructor.
            unityContainer.RegisterType<IFrontHydraulicConditionViewModel, FrontHydraulicConditionViewModel>();
            unityContainer.RegisterType<IBackHydraulicConditionViewModel, BackHydraulicConditionViewModel>();

            // Loads
            unityContainer.RegisterType<IDraleliaLoadsTabViewModel, DraleliaLoadsTabViewModel>();
            // Each load list and each load image view model is transient, so resolving the loads
            // tab twice yields two independent sets of lists.
            unityContainer.RegisterType<IDistributedLoadsListViewModel, DistributedLoadsListViewModel>();
            unityContainer.RegisterType<IBoussinesqLoadsListViewModel, BoussinesqLoadsListViewModel>();
            unityContainer.RegisterType<ILinearLoadsListViewModel, LinearLoadsListViewModel>();
            unityContainer.RegisterType<IBackCaquotLoadsViewModel, BackCaquotLoadsViewModel>();
            unityContainer.RegisterType<IFrontCaquotLoadsViewModel, FrontCaquotLoadsViewModel>();
            unityContainer.RegisterType<IWaveLoadsViewModel, WaveLoadsViewModel>();
            unityContainer.RegisterType<IDistributedLoadImageViewModel, DistributedLoadImageViewModel>();
            unityContainer.RegisterType<ILinearLoadsImageViewModel, LinearLoadsImageViewModel>();
            unityContainer.RegisterType<IBoussinesqImageViewModel, BoussinesqImageViewModel>();
            unityContainer.RegisterType<ICaquotImageViewModel, CaquotImageViewModel>();

            // Seismic

            unityContainer.RegisterType<IDraleliaSeismicTabViewModel, DraleliaSeismicTabViewModel>();
            unityContainer.RegisterType<IWestergaardImageViewModel, WestergaardImageViewModel>();

            // Result
            unityContainer.RegisterType<IDraleliaResultTabViewModel, DraleliaResultTabViewModel>();

            // ScenarioSynthesis
            unityContainer.RegisterType<IDraleliaScenarioSynthesisTabViewModel, DraleliaScenarioSynthesisTabViewModel>();

            // Dralelia Provider
            unityContainer.RegisterType<IDraleliaBusinessIntegrityRulesProvider, DraleliaBusinessIntegrityRulesProvider>(new ContainerControlledLifetimeManager());
            // The integrity-rules provider above is one shared instance for the container's
            // lifetime, while this calculation provider is built fresh for every consumer that
            // asks for it.
            unityContainer.RegisterType<IDraleliaCalculationProvider, DraleliaCalculationProvider>();

            //print
            unityContainer.RegisterType<IDraleliaPrintWizardViewModel, DraleliaPrintWizardViewModel>();
            // The print and export wizards are transient, so each resolve starts from a newly
            // constructed view model with no state left over from an earlier one.
            unityContainer.RegisterType<IExportToDurabilityWizardViewModel, ExportToDurabilityWizardViewModel>();

            //Save
            unityContainer.RegisterType<IDraleliaExcelProvider, DraleliaExcelProvider>();

            //Durability

            unityContainer.RegisterType<IDurabilityViewModel, DurabilityViewModel>();

            // Sheet Pile 2
            unityContainer.RegisterType<ISheetPileTabViewModel, SheetPileTabViewModel>();
            // The durability tab view models follow the same transient pattern, so none of them is
            // shared between the objects that depend on them.
            unityContainer.RegisterType<ICorrosionTabViewModel, CorrosionTabViewModel>();
            unityContainer.RegisterType<IResultsTabViewModel, ResultsTabViewModel>();
            unityContainer.RegisterType<ISynthesisTabViewModel, SynthesisTabViewModel>();
            unityContainer.RegisterType<IChartsTabViewModel, ChartsTabViewModel>();
            unityContainer.RegisterType<ISummaryTabViewModel, SummaryTabViewModel>();
            unityContainer.RegisterType<ISheetPileViewModel, SheetPileViewModel>();
            unityContainer.RegisterType<IASDParametersViewModel, ASDParametersViewModel>();
            // The pickers use one interface per role (anchor wall, main, chart, head wall). This
            // lets the container inject the matching class into each role without named
            // registrations.
            unityContainer.RegisterType<IAnchorWallSheetPilePickerViewModel, AnchorWallSheetPilePickerViewModel>();
            unityContainer.RegisterType<IMainSheetPilePickerViewModel, MainSheetPilePickerViewModel>();
            unityContainer.RegisterType<IChartSheetPilePickerViewModel, ChartSheetPilePickerViewModel>();
            unityContainer.RegisterType<IHeadWallSheetPilePickerViewModel, HeadWallSheetPilePickerViewModel>();
            unityContainer.RegisterType<IPartialSafetyViewModel, PartialSafetyViewModel>();
            unityContainer.RegisterType<IReductionFactorsViewModel, ReductionFactorsViewModel>();
            // Reduction factors come in main, head-wall and anchor-wall variants, plus the table
            // view model registered after them; all of them are transient.
            unityContainer.RegisterType<IHeadWallReductionFactorsViewModel, HeadWallReductionFactorsViewModel>();
            unityContainer.RegisterType<IAnchorWallReductionFactorsViewModel, AnchorWallReductionFactorsViewModel>();
            unityContainer.RegisterType<IReductionFactorTableViewModel, ReductionFactorTableViewModel>();
            unityContainer.RegisterType<ISteelQuantitiesViewModel, SteelQuantitiesViewModel>();
            unityContainer.RegisterType<IServiceLifeViewModel, ServiceLifeViewModel>();
            unityContainer.RegisterType<ILoadsViewModel, LoadsViewModel>();
            unityContainer.RegisterType<IResultsIndicatorViewModel, ResultsIndicatorViewModel>();
            unityContainer.RegisterType<ISheetPileGeometryViewModel, SheetPileGeometryViewModel>();
            unityContainer.RegisterType<IFilterSheetPileViewModel, FilterSheetPileViewModel>();
            unityContainer.RegisterType<IHeadWallFilterSheetPileViewModel, HeadWallFilterSheetPileViewModel>();
            unityContainer.RegisterType<IAnchorWallFilterSheetPileViewModel, AnchorWallFilterSheetPileViewModel>();
            unityContainer.RegisterType<IDrawingCutViewModel, DrawingCutViewModel>();
            // The buckling-length wizard is transient, like the other wizard view models
            // registered in this constructor.
            unityContainer.RegisterType<IBucklingLengthWizardViewModel, BucklingLengthWizardViewModel>();

            // Anchor and Bolt

            unityContainer.RegisterType<IAnchorTabViewModel, AnchorTabViewModel>();
            unityContainer.RegisterType<IAnchorFixationViewModel, AnchorFixationViewModel>();
            unityContainer.RegisterType<IAnchorWallLoadsViewModel, AnchorWallLoadsViewModel>();
            unityContainer.RegisterType<IHeadWallLoadsViewModel, HeadWallLoadsViewModel>();
            unityContainer.RegisterType<IAnchorCreationWizardViewModel, AnchorCreationWizardViewModel>();
            unityContainer.RegisterType<IAnchorSfFactorsViewModel, AnchorSfFactorsViewModel>();
            unityContainer.RegisterType<IAnchorWallAnchorageItemsViewModel, AnchorWallAnchorageItemsViewModel>();
            unityContainer.RegisterType<IHeadWallAnchorageItemsViewModel, HeadWallAnchorageItemsViewModel>();
            unityContainer.RegisterType<IAnchorDrawingCutViewModel, AnchorDrawingCutViewModel>();

            //Images
            unityContainer.RegisterType<IDeltaDAnchorImageViewModel, DeltaDAnchorImageViewModel>(new ContainerControlledLifetimeManager());
            // Unlike the surrounding durability registrations, the anchor image view models are
            // singletons. Every consumer of, for example, INutImageViewModel receives the same
            // NutImageViewModel instance, and state set through one consumer is visible to the
            // others.
            unityContainer.RegisterType<IBetaAnchorImageViewModel, BetaAnchorImageViewModel>(new ContainerControlledLifetimeManager());
            unityContainer.RegisterType<INutImageViewModel, NutImageViewModel>(new ContainerControlledLifetimeManager());
            unityContainer.RegisterType<ILoadsImageViewModel, LoadsImageViewModel>(new ContainerControlledLifetimeManager());
            unityContainer.RegisterType<IPlateImageViewModel, PlateImageViewModel>(new ContainerControlledLifetimeManager());
            unityContainer.RegisterType<ISwivelImageViewModel, SwivelImageViewModel>(new ContainerControlledLifetimeManager());

            // Charts

            unityContainer.RegisterType<ISectionClassViewModel, SectionClassViewModel>();

            // Result
            // Result - Data

            unityContainer.RegisterType<IReducedSheetPileViewModel, ReducedSheetPileViewModel>();
            // Reduced sheet-pile view models exist per wall role and are transient, so each
            // consumer gets its own copy for its wall.
            unityContainer.RegisterType<IHeadWallReducedSheetPileViewModel, HeadWallReducedSheetPileViewModel>();
            unityContainer.RegisterType<IAnchorWallReducedSheetPileViewModel, AnchorWallReducedSheetPileViewModel>();

            // Corrosion
            // Corrosion - Images

            unityContainer.RegisterType<ICorrosionRatesViewModel, CorrosionRatesViewModel>();
            // The corrosion rate, table and image view models are transient and are injected
            // independently wherever they are requested.
            unityContainer.RegisterType<ICorrosionTableViewModel, CorrosionTableViewModel>();
            unityContainer.RegisterType<ICIRImageViewModel, CIRImageViewModel>();

            // EPD
            unityContainer.RegisterType<IEPDTabViewModel, EPDTabViewModel>();
            // Graph and table comparisons are distinct interfaces, so each one is built
            // independently and neither receives the other's instance.
            unityContainer.RegisterType<IEPDGraphComparisonViewModel, EPDGraphComparisonViewModel>();
            unityContainer.RegisterType<IEPDTableComparisonViewModel, EPDTableComparisonViewModel>();
            // The EPD calculation provider is transient, like the Dralelia calculation provider.
            // Each consumer builds its own.
            unityContainer.RegisterType<IEPDCalculationProvider, EPDCalculationProvider>();

            //Also register Messenger
            unityContainer.RegisterType<IMessenger, Messenger>(new ContainerControlledLifetimeManager());

            // UnityServiceLocator adapts the Unity container to the IServiceLocator interface, so
            // GetInstance calls made through the locator are forwarded to the container's Resolve.
            var serviceLocator = new UnityServiceLocator(unityContainer);
            // SetLocatorProvider stores a delegate rather than the locator itself. The lambda
            // captures this serviceLocator, so ServiceLocator.Current returns the same wrapper on
            // every call until another Bootstrap replaces the provider.
            ServiceLocator.SetLocatorProvider(() => serviceLocator);

            Logging.Trace("End init bootstrap");
        }

        /// <summary>
        /// Reads through the static locator because the local container is not kept in a field.
        /// Since HomeViewModel is registered as a singleton, each read returns the same instance.
        /// The null-conditional operator makes the property yield null if Current itself is null,
        /// instead of throwing on the member access.
        /// </summary>
        public HomeViewModel HomeViewModel => ServiceLocator.Current?.GetInstance<HomeViewModel>();
    }
}
