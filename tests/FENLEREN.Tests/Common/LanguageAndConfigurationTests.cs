/*
 * Checks text lookup and saved settings. Get and GetError return the text for a key in the current
 * language, or "KEY:" plus the key when no text exists. ChangeLanguage switches the texts and
 * records the language in the configuration, and the unit system and corrosion tables are read
 * back from it. Tests that change shared state restore English or metric in finally, so a failing
 * assert does not leave the next test with another language or unit system.
 */
using System.Linq;
using Common.Configuration;
using Common.Enums;
using Common.Language;
using Xunit;

namespace FENLEREN.Tests.Parts.Common
{
    /// <summary>
    /// Texts come from the Resources assembly through the localization stand-in; the language and
    /// the unit system are kept in the configuration file. One class, so the tests that change the
    /// language or the saved settings don't run side by side.
    /// </summary>
    public class LanguageAndConfigurationTests
    {
        [Fact]
        public void Get_FindsTranslationsAndErrors_AndMarksMissingKeys()
        {
            // The language is shared static state, so setting English first keeps the expected
            // texts right whatever an earlier test left behind.
            LanguageProvider.ChangeLanguage("en-US");

            Assert.Equal("The project has changed. Do you want to save it?", LanguageProvider.Get("AskSave"));
            Assert.Equal("The corrosion is too high: the section is used up.", LanguageProvider.GetError("CorrosionTooHigh"));
            Assert.Equal("KEY:NoSuchKey", LanguageProvider.Get("NoSuchKey"));
            Assert.Equal("KEY:NoSuchError", LanguageProvider.GetError("NoSuchError"));
        }

        [Fact]
        public void ChangeLanguage_ChangesTheTextsAndKeepsTheLanguage()
        {
            try
            {
                LanguageProvider.ChangeLanguage("fr-FR");
                Assert.Equal("Palplanche", LanguageProvider.Get("SheetPile"));
                // A key the French texts lack falls back to English.
                Assert.Equal("Do you want to keep this value?", LanguageProvider.Get("AskPinValue"));
                Assert.Equal("fr-FR", ConfigurationHandler.GetLanguage());
                Assert.Equal("Français", ConfigurationHandler.GetFullLanguage());

                LanguageProvider.ChangeLanguage("en-US");
                Assert.Equal("Sheet pile", LanguageProvider.Get("SheetPile"));
                Assert.Equal("en-US", ConfigurationHandler.GetLanguage());
            }
            finally
            {
                LanguageProvider.ChangeLanguage("en-US");
            }
        }

        [Fact]
        public void UnitSystemSaved_IsReadBack()
        {
            try
            {
                // The unit system is saved as the enum's name, here "Imperial", and GetUnitSystem
                // must give back the same enum value. Saving Metric afterwards shows the value is
                // read again, not kept from the first read.
                ConfigurationHandler.SaveConfigValue(ConfigConstants.UnitSystem, UnitSystem.Imperial.ToString());
                Assert.Equal(UnitSystem.Imperial, ConfigurationHandler.GetUnitSystem());

                ConfigurationHandler.SaveConfigValue(ConfigConstants.UnitSystem, UnitSystem.Metric.ToString());
                Assert.Equal(UnitSystem.Metric, ConfigurationHandler.GetUnitSystem());
            }
            finally
            {
                ConfigurationHandler.SaveConfigValue(ConfigConstants.UnitSystem, UnitSystem.Metric.ToString());
            }
        }

        [Fact]
        public void CorrosionTables_AreReadFromTheConfiguration()
        {
            // The first table in the configuration must allow 5, 25, 50, 75 and 100 years, and its
            // SOIL_1 type must hold 1.2 at 100 years. Single fails if that name or that year
            // appears twice or not at all.
            var table = ConfigurationHandler.CorrosionTables.List.Cast<TableValueTypeElement>().First();

            Assert.Equal(new[] { 5, 25, 50, 75, 100 }, table.AllowedValues.Cast<AllowedValueElement>().Select(x => x.Years));
            var soil = table.CorrosionValueTypes.Cast<CorrosionValueTypeElement>().Single(x => x.Name == "SOIL_1");
            Assert.Equal(1.2, soil.CorrosionValues.Cast<CorrosionValueElement>().Single(x => x.Years == 100).Value);
        }
    }
}
