using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Application_.Providers;
using Business.Durability.Anchor;
using Business.Durability.EPD;
using Business.Durability.Enums;
using Common.Enums;
using Providers.Database;
using Xunit;

namespace FENLEREN.Tests.Parts.Providers
{
    /// <summary>
    /// Each query family of the sheet pile database provider answering from the database script
    /// shipped to the output folder (Database/FENLEREN.sql). The soil queries build SoilLayer
    /// objects, which hold a WPF Color and so cannot load under Mono.
    /// </summary>
    public class SheetPileDatabaseProviderTests
    {
        private static readonly string ShippedScript = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Database", "FENLEREN.sql");

        /// <summary>
        /// The settings the provider is built with: only the connection string, formatted as the
        /// application settings format the configured one, on the shipped script or the given one.
        /// </summary>
        private class ShippedDatabaseSettings : IAppSettingsProvider
        {
            private readonly string _script;

            public ShippedDatabaseSettings(string script)
            {
                _script = script;
            }

            public Dictionary<string, string> Languages => new Dictionary<string, string>();

            public string PilesDbConnectionString => string.Format("Provider=Microsoft.ACE.OLEDB.12.0;Data Source={0};Persist Security Info=False;", _script);

            public string DurabilityVersion => string.Empty;

            public string DraleliaVersion => string.Empty;
        }

        private static SheetPileDatabaseProvider CreateProvider(string script = null)
        {
            return new SheetPileDatabaseProvider(new ShippedDatabaseSettings(script ?? ShippedScript));
        }

        [Fact]
        public void SheetPiles_SectionOfASerieWithItsSteelGradesAndCorrodedLevels()
        {
            var provider = CreateProvider();

            Assert.Contains(DataBaseSerieType.AU, provider.GetSheetPileTypes());
            Assert.Equal(new[] { "AU 14", "AU 18", "AU 25" }, provider.GetSheetPiles(DataBaseSerieType.AU, null, SheetPileSortType.Default).Select(x => x.Name));

            var az = provider.GetSheetPile("AZ 18-700");
            Assert.Equal(0.420, az.HIni, 6);
            Assert.Equal(1800e-6, az.WelIni, 9);
            Assert.Equal(37800e-8, az.IIni, 10);

            var grade = provider.GetSteelGrades(az, UnitSystem.Metric).Single(x => x.Name == "S 355 GP");
            Assert.Equal(355, grade.Fy, 6);

            // 2.5 mm of loss lies between the tabulated 3 mm and 2 mm sections.
            var corroded = provider.GetCorrodedSheetPiles(az, 2.5);
            Assert.Equal(3, corroded.First.Corrosion, 6);
            Assert.Equal(2, corroded.Second.Corrosion, 6);
            Assert.True(corroded.First.Wel < corroded.Second.Wel && corroded.Second.Wel < az.WelIni);

            // The summary's list holds the section at every tabulated loss, 0 to 7 mm.
            var levels = provider.GetAllSheetPilesForAllSteelGrade(DataBaseSerieType.AZ, UnitSystem.Metric).Single(x => x.SheetSections[0].Name == "AZ 18-700").SheetSections;
            Assert.Equal(Enumerable.Range(0, 8), levels.Keys);
            Assert.Equal(400e-6, levels[7].Wel, 9);
        }

        [Fact]
        public void SheetPiles_CazSerieListsItsPiles()
        {
            // The shipped script with AZ 18-700 made a CAZ pile: its serie "CAZ-AZ" is read as a Z pile.
            var script = Path.Combine(Path.GetTempPath(), "FENLEREN-CAZ.sql");
            File.WriteAllText(script, File.ReadAllText(ShippedScript).Replace("'AZ 18-700'", "'CAZ 18-700'").Replace("'CAZ 18-700', 'Z'", "'CAZ 18-700', 'CAZ-AZ'"));

            Assert.Equal(new[] { "CAZ 18-700" }, CreateProvider(script).GetSheetPiles(DataBaseSerieType.CAZ, null, SheetPileSortType.Default).Select(x => x.Name));
        }

        [Fact]
        public void Anchors_TieRodsByKtBoltsAndFactorSets()
        {
            var provider = CreateProvider();

            var anchors = provider.GetAnchorList(DataBaseAnchorType.All, 0.6, false, AnchorCalculationMethod.EC35, null);
            // kt 0.6 keeps the bars tabulated with kt 0.6; the Torrevan rod (no kt) only comes with Torrevan.
            Assert.Equal(new[] { "ASDO 500 M42", "ASDO 500 M48" }, anchors.Select(x => x.Name).OrderBy(x => x));
            var m42 = anchors.Single(x => x.Name == "ASDO 500 M42");
            Assert.Equal(0.042, m42.UpsetThreadDiameter, 9);
            Assert.Equal(1121e-6, m42.AsIni, 12);

            Assert.Equal(0.036, provider.GetBolt("M36").UpsetThreadDiameter, 9);

            // The validation limits of the filters come from the largest values in the tables.
            Assert.Equal(15, double.Parse(provider.GetValidationData(DataValueType.TfMin).MaxValueMetric), 6);
            Assert.Equal(64, double.Parse(provider.GetValidationData(DataValueType.DiameterFilter).MaxValueMetric), 6);

            var nationalAnnex = provider.GetEurocodeDraleliaFactors().Single(x => x.FactorsType == DraleliaFactorsApproachType.NationalAnnex);
            Assert.Equal(1.4, nationalAnnex.GammaPb, 6);
        }

        [Fact]
        public void Epd_IndicatorsOfTheSectionKindWithTheirTransport()
        {
            var provider = CreateProvider();

            var gwp = provider.GetEPDList(null, SheetPileTypeEnum.Eco).Single(x => x.Code == "GWP");
            Assert.Equal(370, gwp.A1_A3, 6);
            // C3 is reported as the sum of C1, C2 and C3.
            Assert.Equal(2.3 + 5.9 + 0.0, gwp.C3, 6);

            Assert.Equal(3, provider.GetEPDTransport().Count());
            var truck = provider.GetEPDTransportListFromEPD(gwp, new List<IEPDTransport> { new EPDTransport { Id = 30 } });
            Assert.Equal(0.0921, truck.Single().Value, 6);
        }
    }
}
