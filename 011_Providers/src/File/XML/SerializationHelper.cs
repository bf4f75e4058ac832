/*
 * Connects each business interface to the serializer that handles it. XMLHelper holds a static
 * table with one serializer instance per interface. GetInstance points that serializer's Item at
 * the object given, and the caller then runs ReadXml or WriteXml on it. Serializers call
 * GetInstance for their nested objects, so the table is the single registry for every type that
 * can be nested. The static provider properties are set from outside and read by serializers that
 * resolve data during reading.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Business;
using Business.Durability.Interface;
using Business.Interfaces;
using Business.Dralelia.Interface;
using Business.Shared.Interface;
using Providers.Calculation;
using Providers.Configuration;
using GalaSoft.MvvmLight.Messaging;
using Providers.File.XML.Durability;
using Business.Durability.EPD;
using Providers.File.XML.Dralelia;
using Providers.File.XML.Shared;
using Business.Durability.Anchor;


namespace Providers.File.XML
{
    public class XMLHelper
    {

        /// <summary>
        /// Read by HzmAzCombinationXMLSerializer to turn a stored name back into a combination.
        /// While it is null, that serializer leaves Item as GetInstance set it.
        /// </summary>
        public static ISheetPileProvider SheetPileProvider { get; set; }
        public static IConfigurationProvider ConfigurationProvider { get; set; }
        public static IMessenger Messenger { get; set; }
        public static IAnchorCalculationProvider AnchorCalculationProvider { get; set; }

        /// <summary>
        /// Keyed by interface type. Each value is one serializer object shared by every caller for
        /// that type.
        /// </summary>
        private static IDictionary<Type, object> map;

        /// <summary>
        /// Runs once, before the first use of XMLHelper. A type missing from this list cannot be
        /// serialized through GetInstance.
        /// </summary>
        static XMLHelper()
        {
            map = new Dictionary<Type, object>
            {
                //Project
                {typeof(IProject), new ProjectXMLSerializer()},

                //Durability
                {typeof(IDurabilityProject), new DurabilityProjectXMLSerializer()},
                {typeof(IDurabilityScenario), new ScenarioXMLSerializer()},
                {typeof(IGammaStandard), new GammaStandardXMLSerializer()},
                {typeof(IGammaFactors), new GammaFactorsXMLSerializer()},
                {typeof(IBetaFactors), new BetaFactorsXMLSerializer()},
                {typeof(ISteelQuantities), new SteelQuantitiesXMLSerializer()},
                {typeof(IGeometry), new GeometryXMLSerializer()},
                {typeof(ISheetSection), new SheetSectionXMLSerializer()},
                {typeof(IFilterSheetPile), new FilterSheetPileXMLSerializer()},
                {typeof(ILoads), new LoadsXMLSerializer()},
                {typeof(ICorrosionRates), new CorrosionRatesXMLSerializer()},
                {typeof(ICorrosionValue), new CorrosionXMLSerializer()},
                {typeof(IWall), new WallXMLSerializer()},
                {typeof(ISheetPilePicker), new SheetPilePickerXMLSerializer()},
                {typeof(IBucklingLengthLine), new BucklingLengthLineXMLSerializer()},

                //Anchor
                {typeof(IAnchorFixationContext), new AnchorFixationContextXMLSerializer()},
                {typeof(INut), new NutXMLSerializer()},
                {typeof(IWallAnchorParameters), new WallAnchorParametersXMLSerializer()},
                {typeof(IWalingContext), new WalingContextXMLSerializer()},
                {typeof(IAnchorFixation), new AnchorFixationXMLSerializer()},
                {typeof(IAnchorage), new AnchorageXMLSerializer()},
                {typeof(IPlate), new PlateXMLSerializer()},
                {typeof(ISwivel), new SwivelXMLSerializer()},
                {typeof(IFilterAnchor), new FilterAnchorXMLSerializer()},
                {typeof(IAnchorSfFactors), new AnchorSfFactorsXMLSerializer()},

                //EPD
                {typeof(IEPDScenario), new EPDScenarioXMLSerializer()},
                {typeof(IEPDWallParameters), new EPDWallParameterXMLSerializer()},
                {typeof(IEPDTransport), new EPDTransportXMLSerializer()},

                //Dralelia
                {typeof(IDraleliaProject), new DraleliaProjectXMLSerializer()},
                {typeof(IDraleliaScenario), new DraleliaScenarioXMLSerializer()},
                {typeof(IBoussinesqLoads), new BoussinesqLoadsXMLSerializer()},
                {typeof(ICaquotSoilLoads), new CaquotSoilLoadsXMLSerializer()},
                {typeof(IDistributedLoads), new DistributedLoadsXMLSerializer()},
                {typeof(IEarthPressureParameters), new EarthPressureParametersXMLSerializer()},
                {typeof(IDraleliaFactors), new DraleliaFactorsXMLSerializer()},
                {typeof(IHydraulicCondition), new HydraulicConditionXMLSerializer()},
                {typeof(ILinearLoads), new LinearLoadsXMLSerializer()},
                {typeof(ILoadsFactors), new LoadsFactorsXMLSerializer()},
                {typeof(INaturalGroundLevel), new NaturalGroundLevelXMLSerializer()},
                {typeof(IPressure), new PressureXMLSerializer()},
                {typeof(IDraleliaDrawingCutOption), new DraleliaDrawingOptionXMLSerializer()},
                {typeof(ISeismicConditions), new SeismicConditionsXMLSerializer()},
                {typeof(ISideWallProperties), new SideWallPropertiesXMLSerializer()},
                {typeof(ISoilLayer), new SoilLayerXMLSerializer()},
                {typeof(ISoilParametersFactors), new SoilParametersFactorsXMLSerializer()},
                {typeof(ISoil), new SoilXMLSerializer()},
                {typeof(IStrut), new StrutXMLSerializer()},
                {typeof(IWaveLoads), new WaveLoadsXMLSerializer()},

                //Sharing
                {typeof(IHzmAzCombination), new HzmAzCombinationXMLSerializer()},

            };

        }

        /// <summary>
        /// The lookup uses the compile-time type T, not the runtime type of the instance. Passing
        /// an IPressure variable finds PressureXMLSerializer, while a variable of type Pressure
        /// throws EntryPointNotFoundException. On a miss with a null instance, the message's
        /// GetType call throws NullReferenceException instead.
        /// </summary>
        public static ExportXML<T> GetInstance<T>(T instance)
             where T : class
        {
            object value;
            if (!map.TryGetValue(typeof(T), out value))
                throw new EntryPointNotFoundException("Cannot find the entry point of type " + instance.GetType());
            var xml = value as ExportXML<T>;
            // The serializer is shared, so this overwrites Item for every holder of it. Item stays
            // on this instance until the next GetInstance call for the same type.
            xml.Item = instance;
            return xml;
        }
    }


    /// <summary>
    /// Base for the serializers above. Reading works from an XElement and writing works through an
    /// XmlWriter positioned inside the element being written.
    /// </summary>
    public abstract class ExportXML<T> : IXmlSerializable where T : class
    {
        public abstract void ReadXml(System.Xml.Linq.XElement reader);
        public abstract void WriteXml(System.Xml.XmlWriter writer);

        /// <summary>
        /// The object that ReadXml fills or WriteXml reads. Most serializers assign into it, so it
        /// must be non-null before ReadXml.
        /// </summary>
        public T Item { get; set; }

        /// <summary>
        /// Returning null is what IXmlSerializable expects when no schema is supplied.
        /// </summary>
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
        }
    }


}
