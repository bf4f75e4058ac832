/*
 * Builds default business objects by asking DataHelper for the DataProvider<T> mapped to a type
 * and calling its Get. The injection constructor stores the services in DataHelper's static
 * fields, where the per-type providers read them. Durability scenarios can take shared settings
 * from a project's first scenario. A missing mapper is reported through the messenger instead of
 * being thrown.
 */
#region Usings

using System;
using System.Windows;
using Business;
using Business.Durability;
using Business.Durability.Anchor;
using Business.Durability.EPD;
using Business.Durability.Interface;
using Business.Interfaces;
using Business.Dralelia.Interface;
using Business.Shared;
using Business.Shared.Interface;
using Common.Messages;
using GalaSoft.MvvmLight.Messaging;
using Providers.BusinessDataProvider.Durability;
using Providers.Calculation;
using Providers.Configuration;
using Unity;

#endregion

namespace Providers.BusinessDataProvider
{
    public class DataProvider : IDataProvider
    {
        /// <summary>
        /// Sets nothing, so DataHelper keeps whatever services an earlier injected construction
        /// stored.
        /// </summary>
        public DataProvider()
        {
            // Leaves the shared providers as the injected constructor set them.
        }

        /// <summary>
        /// Unity uses this constructor. The fields it sets are static, so each new construction
        /// replaces the services for every provider.
        /// </summary>
        [InjectionConstructor]
        public DataProvider(ISheetPileProvider sheetPileProvider, IConfigurationProvider configurationProvider, IAnchorCalculationProvider anchorProvider, IMessenger messenger)
        {
            DataHelper.SheetPileProvider = sheetPileProvider;
            DataHelper.ConfigurationProvider = configurationProvider;
            DataHelper.Messenger = messenger;
            DataHelper.AnchorProvider = anchorProvider;
        }

        public IAnchorage GetAnchorLevel(IDurabilityScenario scenario)
        {
            IAnchorage result = DataHelper.GetInstance<IAnchorage>().Get();
            // The anchor provider fills the fresh anchorage for this scenario in place, and that
            // same object is returned.
            DataHelper.AnchorProvider.GetRecommandedAnchorage(scenario, result);
            return result;
        }

        public IEPDScenario GetEPDScenario(IDurabilityScenario scenario)
        {
            IEPDScenario result = DataHelper.GetInstance<IEPDScenario>().Get();
            // The head wall and anchor wall each take their initial length from their own LSsp
            // steel quantity.
            result.HeadWallParameters.InitialLength = scenario.HeadWall.SteelQuantities.LSsp;
            result.RealAnchorWallParameters.InitialLength = scenario.AnchorWall.SteelQuantities.LSsp;
            return result;
        }

        public ICorrosionValue GetCorrosion(ICorrosionTable table)
        {
            // The cast needs the ICorrosionValue mapping to be CorrosionValueDataProvider. The
            // table must also be set before Get, because Get reads table.Lines[1].
            DataProvider<ICorrosionValue> provider = DataHelper.GetInstance<ICorrosionValue>();
            ((CorrosionValueDataProvider) provider).table = table;
            return provider.Get();
        }

        public IScenarioManager<T> GetProject<T>(bool containsScenario = true) where T : class, IScenario
        {
            IScenarioManager<T> result = Get<IScenarioManager<T>>();
            // With containsScenario false, this method adds no scenario and sets no current one.
            if (!containsScenario)
                return result;
            T scenario = DataHelper.GetInstance<T>().Get();
            result.Scenarios.Add(scenario);
            result.CurrentScenario = scenario;
            return result;
        }

        public IDraleliaScenario GetScenario(IDraleliaProject project)
        {
            // The project argument is not read.
            return Get<IDraleliaScenario>();
        }

        public IDurabilityScenario GetScenario(IDurabilityProject project)
        {
            IDurabilityScenario result = Get<IDurabilityScenario>();
            // A null project, a null list or an empty list leaves the plain default. Otherwise
            // each Is...Common flag takes one group of settings from Scenarios[0].
            if (project == null || project.Scenarios == null || project.Scenarios.Count <= 0)
                return result;
            if (project.IsPartialSafetyCommon)
            {
                result.GammaStandard = project.Scenarios[0].GammaStandard.CopyFrom();
                result.SpecificGammaFactors = project.Scenarios[0].SpecificGammaFactors.CopyFrom();
                // For the project-specific standard, the new GammaFactor is set to this scenario's
                // own SpecificGammaFactors rather than to the first scenario's.
                if (project.Scenarios[0].GammaStandard.Id == Common.Constants.ProjectSpecificGammaStandard)
                    result.GammaStandard.GammaFactor = result.SpecificGammaFactors;
            }
            if (project.IsReductionFactorsCommon)
                result.HeadWall.BetaFactors = project.Scenarios[0].HeadWall.BetaFactors.CopyFrom();
            // Assigned directly, not through CopyFrom.
            if (project.IsServiceLifeCommon)
                result.ServiceLife = project.Scenarios[0].ServiceLife;
            if (project.IsSteelQuantitiesCommon)
                result.HeadWall.SteelQuantities = project.Scenarios[0].HeadWall.SteelQuantities.CopyFrom();
            return result;
        }

        public T Get<T>() where T : class
        {
            try
            {
                return DataHelper.GetInstance<T>().Get();
            }
            catch (EntryPointNotFoundException ex)
            {
                // Only EntryPointNotFoundException is caught. It sends an error dialog with no
                // owner window and returns null, so callers must handle null. Other exceptions
                // propagate.
                DataHelper.Messenger.Send(new OnErrorDialogMessage("Internal problem. Cannot find mapper. " + ex.Message, (Window) null));
                return null;
            }
        }
    }

    /// <summary>
    /// Base of the builders that DataHelper.GetInstance returns. Each subclass's Get supplies the
    /// default for T.
    /// </summary>
    public abstract class DataProvider<T> where T : class
    {
        public abstract T Get();
    }
}
