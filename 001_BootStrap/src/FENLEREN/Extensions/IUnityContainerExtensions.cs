/*
 * Wires the application's interfaces to their implementations in a Unity container through one
 * chained call that returns the same container, so more registrations can follow. Most types use
 * ContainerControlledLifetimeManager and share one instance per container. The settings provider
 * uses SingletonLifetimeManager instead. The three interval validity calculators are registered
 * without a lifetime manager.
 */
using Application_.Calculators;
using Application_.Providers;
using Application_.Services;
using BootStrap.Calculators;
using BootStrap.Providers;
using BootStrap.Services;
using Business.Interfaces;
using Unity;
using Unity.Lifetime;
using Providers.BusinessDataProvider;
using Providers.BusinessIntegrityRules;
using Providers.Calculation;
using Providers.Configuration;
using Providers.Database;
using Providers.File;
using Providers.File.Excel.Durability;
using Providers.File.SelnozaAbsi;

namespace FENLEREN.Extensions
{
    public static class IUnityContainerExtensions
    {
        /// <summary>
        /// Call this before resolving any of these interfaces. Registering the same interface again
        /// without a name replaces the mapping made here.
        /// </summary>
        public static IUnityContainer AddInfrastructure(this IUnityContainer unityContainer)
        {
            return unityContainer
                  .RegisterType<ILanguageService, LanguageService>(new ContainerControlledLifetimeManager())
                  .RegisterType<IAppSettingsProvider, AppSettingsProvider>(new SingletonLifetimeManager())
                  .RegisterType<ISheetPileProvider, SheetPileDatabaseProvider>(new ContainerControlledLifetimeManager())
                  .RegisterType<IDataProvider, DataProvider>(new ContainerControlledLifetimeManager())
                  .RegisterType<ISelnozaAbsiProvider, SelnozaAbsiProvider>(new ContainerControlledLifetimeManager())
                  .RegisterType<IConfigurationProvider, ConfigurationProvider>(new ContainerControlledLifetimeManager())
                  .RegisterType<IExportProvider, ExportProvider>(new ContainerControlledLifetimeManager())
                  .RegisterType<IDurabilityExcelProvider, DurabilityExcelProvider>(new ContainerControlledLifetimeManager())
                  .RegisterType<IAnchorCalculationProvider, AnchorCalculationProvider>(new ContainerControlledLifetimeManager())
                  .RegisterType<IDurabilityCalculationProvider, DurabilityCalculationProvider>(new ContainerControlledLifetimeManager())
                  .RegisterType<IBaIntervalValidityCalculator,BaIntervalValidityCalculator>()
                  .RegisterType<ITaIntervalValidityCalculator,TaIntervalValidityCalculator>()
                  .RegisterType<IHaIntervalValidityCalculator,HaIntervalValidityCalculator>()
                  .RegisterType<IDurabilityBusinessIntegrityRulesProvider, DurabilityBusinessIntegrityRulesProvider>(new ContainerControlledLifetimeManager());
        }
    }
}
