using System;
using System.Collections.Generic;

using Business.Shared;
using Business.Shared.Interface;
using Business.Interfaces;
using Business.Durability.Interface;
using Business.Durability.Anchor;
using Business.Durability.EPD;
using Business.Dralelia.Interface;

using Common.Configuration;

using GalaSoft.MvvmLight.Messaging;

using Providers.Calculation;
using Providers.Configuration;
using Providers.BusinessDataProvider.Durability;
using Providers.BusinessDataProvider.Durability.Anchor;
using Providers.BusinessDataProvider.Durability.EPD;
using Providers.BusinessDataProvider.Shared;
using Providers.BusinessDataProvider.Dralelia;

using Unity;
namespace Providers.BusinessDataProvider
{
    /// <summary>
    /// Data helper class.
    /// </summary>
    public class DataHelper
    {
        /// <summary>
        /// Gets or sets the sheet pile provider.
        /// </summary>
        /// <value>
        /// The sheet pile provider.
        /// </value>
        public static ISheetPileProvider SheetPileProvider { get; set; }

        /// <summary>
        /// Gets or sets the configuration provider.
        /// </summary>
        /// <value>
        /// The configuration provider.
        /// </value>
        public static IConfigurationProvider ConfigurationProvider { get; set; }

        /// <summary>
        /// Gets or sets the messenger.
        /// </summary>
        /// <value>
        /// The messenger.
        /// </value>
        public static IMessenger Messenger { get; set; }

        /// <summary>
        /// Gets or sets the anchor provider.
        /// </summary>
        /// <value>
        /// The anchor provider.
        /// </value>
        public static IAnchorCalculationProvider AnchorProvider { get; set; }

        /// <summary>
        /// Map the types of the business objects with their data provider.
        /// </summary>
        static readonly IDictionary<Type, Object> map = new Dictionary<Type, Object>
        {
            //shared
            { typeof(IWall), new WallDataProvider() },
            { typeof(IGammaFactors), new GammaFactorsDataProvider() },
            { typeof(IGammaStandard), new GammaStandardDataProvider() },
            { typeof(IDurabilityScenario), new DurabilityScenarioDataProvider() },
            { typeof(IScenarioManager<IDurabilityScenario>), new DurabilityDataProvider() },
            { typeof(IBetaFactors), new BetaFactorsDataProvider() },
            { typeof(ISteelQuantities), new SteelQuantitiesDataProvider() },
            { typeof(IGeometry), new GeometryDataProvider() },
            { typeof(ISheetSection), new SheetSectionDataProvider() },
            { typeof(IFilterSheetPile), new FilterSheetPileDataProvider() },
            { typeof(ILoads), new LoadsDataProvider() },
            { typeof(ICorrosionRates), new CorrosionRatesDataProvider() },
            { typeof(ICorrosionValue), new CorrosionValueDataProvider() },
            { typeof(ISheetPilePicker), new SheetPilePickerDataProvider() },
            { typeof(IBucklingLengthLine), new BucklingLengthLineDataProvider() },
            { typeof(IEPDTransport), new EPDTransportDataProvider() },

            // EPD
            { typeof(IEPDWallParameters), new EPDWallParametersDataProvider() },
            { typeof(IEPDScenario), new EPDScenarioDataProvider() },

            // Durability Anchor
            { typeof(IBoltContext), new BoltContextDataProvider() },
            { typeof(IAnchorContext), new AnchorContextDataProvider() },
            { typeof(INut), new NutDataProvider() },
            { typeof(IWalingContext), new WalingContextDataProvider() },
            { typeof(IWallAnchorParameters), new WallAnchorParametersDataProvider() },

            { typeof(IBolt), new BoltDataProvider() },
            { typeof(IAnchorage), new AnchorageDataProvider() },
            { typeof(IAnchor), new AnchorDataProvider() },

            { typeof(IPlate), new PlateDataProvider() },
            { typeof(ISwivel), new SwivelDataProvider() },

            { typeof(IFilterAnchor), new FilterAnchorDataProvider() },
            { typeof(IAnchorSfFactors), new AnchorSfFactorsDataProvider() },

            // dralelia
            { typeof(IScenarioManager<IDraleliaScenario>), new DraleliaDataProvider() },
            { typeof(IDraleliaScenario), new DraleliaScenarioDataProvider() },
            { typeof(ISideWallProperties), new SideWallPropertiesDataProvider() },
            { typeof(IWaveLoads), new WaveLoadsDataProvider() },
            { typeof(ILinearLoads), new LinearLoadsDataProvider() },
            { typeof(IDistributedLoads), new DistributedLoadsDataProvider() },
            { typeof(IDraleliaFactors), new DraleliaFactorsDataProvider() },
            { typeof(IStrut), new StrutDataProvider() },
            { typeof(ISeismicConditions), new SeismicConditionsDataProvider() },
            { typeof(IDraleliaDrawingCutOption), new DraleliaDrawingCutOptionDataProvider() },
            { typeof(IHydraulicCondition), new HydraulicConditionDataProvider() },
            { typeof(ICaquotSoilLoads), new CaquotSoilLoadsDataProvider() },
            { typeof(IBoussinesqLoads), new BoussinesqLoadsDataProvider() },
            { typeof(ISoil), new SoilDataProvider() },
            { typeof(IPressure), new PressureDataProvider()},
            { typeof(INaturalGroundLevel), new NaturalGroundLevelDataProvider() },
            { typeof(ISoilLayer), new SoilLayerDataProvider()},
            { typeof(IEarthPressureParameters), new EarthPressureParametersDataProvider()},
            { typeof(IHzmAzCombination), new HzmAzCombinationDataProvider()}
        };

        /// <summary> 
        /// Gets a concrete instance of the data provider corresponding to the type <code>T</code> given.
        /// </summary>
        /// <typeparam name="T">
        /// The type of the business object to create.
        /// </typeparam>
        /// <returns>
        /// A IDataProvider object of the dynamic type given
        /// </returns>
        /// <exception cref="EntryPointNotFoundException">
        /// If there is no entry for the given type.
        /// </exception> 
        public static DataProvider<T> GetInstance<T>() where T : class
        {
            object instance = null;
            // A type with no entry throws EntryPointNotFoundException instead of returning null.
            if (!map.TryGetValue(typeof(T), out instance))
                throw new EntryPointNotFoundException("Cannot find the entry point of type " + typeof(T).ToString());
            // The "as" cast yields null if the stored provider is not a DataProvider of T, so a
            // wrong pairing in the map surfaces as null for the caller.
            return instance as DataProvider<T>;
        }
    }
}
