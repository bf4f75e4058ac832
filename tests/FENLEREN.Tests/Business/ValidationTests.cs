/*
 * Checks that the validatable wrappers around geometry, beta factors and Eurocode factors give,
 * for each bad value, one named error from LanguageProvider, in the order the asserts list. They
 * give none once every value is in bounds.
 */
using Business.Dralelia;
using Business.Shared;
using Common.Enums;
using Common.Language;
using Xunit;

namespace FENLEREN.Tests.Parts.Business
{
    public class ValidationTests
    {
        [Fact]
        public void ValueOutOfBounds_GivesTheNamedError_ValueInBounds_None()
        {
            var geometry = new Geometry { ZTopSheetPile = 2, Lambda = 1, HzmAzRatio = 50 };
            var hzmPicker = new SheetPilePicker { DataBaseType = DataBaseSerieType.HZM_AZ };
            var geometryValidatable = new DraleliaGeometryValidatable(geometry, null, hzmPicker);
            Assert.True(geometryValidatable.IsValidated());
            Assert.Empty(geometryValidatable.Errors);

            // The wrapper was built before these changes and now fails, so it checks the geometry
            // object it holds each time IsValidated runs. 3e8 for the top level and NaN for the
            // HZM share each produce one error.
            geometry.ZTopSheetPile = 3e8;
            geometry.HzmAzRatio = double.NaN;
            Assert.False(geometryValidatable.IsValidated());
            Assert.Equal(new[] { LanguageProvider.GetError("IncorrectZTop"), LanguageProvider.GetError("HzmAzRatioError") },
                geometryValidatable.Errors);

            // Without an HZM combination the HZM share is not checked.
            var plainPicker = new SheetPilePicker { DataBaseType = DataBaseSerieType.AZ };
            Assert.True(new DraleliaGeometryValidatable(new Geometry { HzmAzRatio = double.NaN }, null, plainPicker).IsValidated());

            // Only the second constructor argument is NaN, and the single expected error is
            // BetaDError; the null arguments are not needed for this check.
            var betaFactors = new DurabilityBetaFactorsValidatable(new BetaFactors(1, double.NaN), null, null);
            Assert.False(betaFactors.IsValidated());
            Assert.Equal(new[] { LanguageProvider.GetError("BetaDError") }, betaFactors.Errors);

            // Eurocode factors that set destabilising and stabilising apart: the stabilising one is checked too.
            var eurocode = new DraleliaScenario { CalculationMethod = DraleliaCalculationMethod.Eurocode7 };
            // Only GammaPaStb is set to NaN, and DifferentiateDestStab must be true for it to be
            // checked; the error expected for it is GammaLoadsError.
            var factors = new EurocodeDraleliaFactorsValidatable(new DraleliaFactors { DifferentiateDestStab = true, GammaPaStb = double.NaN }, eurocode, null);
            Assert.False(factors.IsValidated());
            Assert.Equal(new[] { LanguageProvider.GetError("GammaLoadsError") }, factors.Errors);
        }
    }
}
