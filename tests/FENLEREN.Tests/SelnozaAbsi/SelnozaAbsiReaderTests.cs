using SelnozaAbsiWizardLibrary;
using Xunit;

namespace FENLEREN.Tests.Parts.SelnozaAbsi
{
    /// <summary>
    /// Ka / Kp of a soil layer from the shipped earth pressure coefficient tables (PB\), read
    /// through the wizard the Dralelia soil provider uses.
    /// </summary>
    public class SelnozaAbsiReaderTests
    {
        [Fact]
        public void KaKp_FromShippedTables()
        {
            var wizard = new SelnozaAbsiWizard(new SelnozaAbsiReader());
            // phi 30, vertical wall, flat ground, delta/phi 0.667 (delta 20.01°), as FillSoil sets it.
            wizard.KayWizard.SoilFrictionAngle = 30;
            wizard.KayWizard.WallInclination = 0;
            wizard.KayWizard.SoilPressureObliquity = 0.667;
            wizard.KayWizard.RatioBetweenSoilInclinationAndFrictionAngle = 0;
            wizard.KpyWizard.SoilFrictionAngle = 30;
            wizard.KpyWizard.WallInclination = 0;
            wizard.KpyWizard.SoilPressureObliquity = -0.667;
            wizard.KpyWizard.RatioBetweenSoilInclinationAndFrictionAngle = 0;

            // Coulomb, δ = 0.667 × 30 = 20.01°: Ka = cos²30 / (cosδ (1 + √(sin(30+δ) sin30 / cosδ))²) = 0.2973, horizontal × cosδ = 0.2794.
            Assert.Equal(0.2973, wizard.GetInclinedValue(SelnozaAbsiWizard.EnumConditions.ActivePressureWeighingCondition), 3);
            Assert.Equal(0.2794, wizard.GetHorizontalValue(SelnozaAbsiWizard.EnumConditions.ActivePressureWeighingCondition), 3);
            Assert.Equal(EnumResultType.NonInterpolated, wizard.LastResultCalculationType);
            // Coulomb: Kp = cos²30 / (cosδ (1 - √(sin(30+δ) sin30 / cosδ))²) = 6.108 (resisting friction counted negative).
            Assert.Equal(6.108, wizard.GetInclinedValue(SelnozaAbsiWizard.EnumConditions.PassivePressureWeighingCondition), 2);
        }

        [Fact]
        public void PhiOutsideTables_GivesNaN()
        {
            // phi 50 lies beyond the tables' last column (45): no value, the layer's Ka is NaN.
            double result;
            new SelnozaAbsiReader().Get(SelnozaAbsiWizard.EnumConditions.ActivePressureWeighingCondition, 0, 0.667, 0, 50, out result);

            Assert.True(double.IsNaN(result));
        }
    }
}
