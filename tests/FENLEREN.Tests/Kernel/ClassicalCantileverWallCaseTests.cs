using System;
using System.Linq;
using Business.Dralelia;
using Business.Dralelia.Interface;
using Business.Shared;
using Common.Enums;
using Kernel.Dralelia.ClassicalMethod.Class;
using Xunit;

namespace FENLEREN.Tests.Parts.Kernel
{
    public class ClassicalCantileverWallCaseTests
    {
        /// <summary>
        /// Cantilever wall, pile head and back ground at 0, excavation at -4, one dry sand
        /// (gamma 18, Ka 0.333, Kp 3.0), classical safety factor 1.5 on the passive side, no
        /// over-length (DeltaF 0). Toe where the moment about it vanishes:
        /// Ka (H + t)^3 = (Kp / Sf) t^3, so t = 4 / ((2.0 / 0.333)^(1/3) - 1) = 4.892 m.
        /// Maximum moment at zero shear, x = 4 / (sqrt(2.0 / 0.333) - 1) = 2.757 m below the
        /// excavation: M = 18 / 6 * (0.333 * 6.757^3 - 2.0 * 2.757^3) = 182.46 kNm/m.
        /// </summary>
        [Fact]
        public void ClassicalCantilever_EmbedmentAndMaximumMomentMatchBlum()
        {
            var scenario = new DraleliaScenario
            {
                ProjectType = DraleliaProjectType.CantileverWall,
                CalculationMethod = DraleliaCalculationMethod.ClassicalMethod,
                CalculationStep = 0.05,
                DeltaF = 0
            };
            scenario.Factors.ClassicalSf = 1.5;
            var wall = scenario.HeadWall;
            wall.Geometry.ZTopSheetPile = 0;
            wall.MainPicker.SheetSection = new SheetSection { Type = SheetPileType.ZPile, I = 3.0e-4, IIni = 3.0e-4, Bd = 1.4 };
            wall.BackSideProperties.Soil.GroundLevel.Z0 = 0;
            wall.BackSideProperties.Soil.SoilLayers.Add(Sand(0));
            wall.FrontSideProperties.Soil.GroundLevel.Z0 = -4;
            wall.FrontSideProperties.Soil.SoilLayers.Add(Sand(-4));

            var wallCase = new ClassicalCantileverWallCase(scenario, wall, DraleliaResultCase.NoWave, WallDisplayType.HeadWall, 50);
            wallCase.CalculateEquilibrium();

            var result = wallCase.WallResult;
            Assert.Equal(DraleliaKernelErrorType.NoError, result.Error);
            Assert.Equal(4.892, result.GlobalEquilibriumResults.T, 0.01);
            Assert.Equal(182.46, result.LevelResults.Max(l => Math.Abs(l.MEd)), 0.05);
        }

        private static ISoilLayer Sand(double zTop)
        {
            var layer = new SoilLayer { ZTop = zTop, Gamma = 18, GammaPrime = 10, PhiD = 30, PhiK = 30, Drained = true };
            layer.StaticActive.KGamma = 0.333;
            layer.StaticActiveDesign.KGamma = 0.333;
            layer.StaticPassive.KGamma = 3.0;
            layer.StaticPassiveDesign.KGamma = 3.0;
            return layer;
        }
    }
}
