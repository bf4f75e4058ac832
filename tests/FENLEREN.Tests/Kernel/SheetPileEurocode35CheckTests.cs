using Business.Shared;
using Business.Durability;
using Common.Enums;
using Kernel.Durability.SheetPileEurocode35Method;
using Xunit;

namespace FENLEREN.Tests.Parts.Kernel
{
    public class SheetPileEurocode35CheckTests
    {
        /// <summary>
        /// Z pile, S355, class 2 (b/tf/eps = 0.30/0.012/0.8136 = 30.7), elastic modulus 2.5e-3 m3/m,
        /// water pressure factor RhoP 0.9, Gamma0 1.0:
        /// McRd = RhoP * BetaB * W * fy / Gamma0 = 0.9 * 1 * 2.5e-3 * 355 = 0.79875 MNm/m,
        /// so MEd 0.6 MNm/m gives Uf = 0.6 / 0.79875 = 0.7512, and MEd 0.9 fails.
        /// </summary>
        [Fact]
        public void Eurocode35Bending_UtilisationIsMomentOverReducedResistance()
        {
            var section = new SheetSection
            {
                Type = SheetPileType.ZPile,
                Grade = new SteelGrade { Fy = 355 },
                ResistantModulusUsed = EnumResistantModulus.Elastic,
                Wel = 2.5e-3,
                Bf = 0.30,
                Tf = 0.012,
                TfIni = 0.012,
                Tw = 0.011,
                H = 0.45,
                Bd = 1.4,
                RhoP = 0.9,
                Area = 0.014,
                Alpha = 52
            };
            var loads = new Loads { MEd = -0.6 };

            var check = new SheetPileEurocode35Check(section, new BetaFactors(1, 1), new GammaFactors(1.0, 1.1), loads, false);

            Assert.Equal(2, check.DesignSheetSectionEC35.Class);
            Assert.Equal(0.79875, check.Bending.McRd, 6);
            Assert.Equal(0.6 / 0.79875, check.Bending.Uf, 6);
            Assert.True(check.Bending.Valid);

            loads.MEd = 0.9;
            Assert.False(check.Bending.Valid);

            // NEd 1.5 = 0.30 NplRd (0.014 x 355) and VEd 1.06 = 0.75 VplRd (2 x 0.011 x 0.438 / 1.4 x 355 / sqrt 3):
            // MEd 0.5 passes with the axial force alone (MNRd = 1.11 x 0.8875 x 0.70 = 0.69), but the shear
            // lowers fy by rho = 0.25 (MNRdRed = 1.11 x 0.663 x 0.60 = 0.44), so the section fails.
            loads.NEd = 1.5;
            loads.VEd = 1.06;
            loads.MEd = 0.5;
            Assert.True(check.BendingAxial.Valid);
            Assert.False(check.Valid);
        }
    }
}
