/*
 * Builds the default display settings for the Dralelia cut drawing. The axes are not orthonormal
 * and the font enlargement is 100.0. The wall and hydraulic load ratios are 40.0, the soil load
 * ratio is 20.0, and the arrow gap is 1.0. Every Draw flag starts on except five soil-detail
 * flags.
 */
#region Usings

using Business.Dralelia;
using Business.Dralelia.Interface;

#endregion

namespace Providers.BusinessDataProvider.Dralelia
{
    public class DraleliaDrawingCutOptionDataProvider : DataProvider<IDraleliaDrawingCutOption>
    {
        /// <summary>
        /// Each call creates a new options object, so changing one scenario's DrawingOption leaves
        /// the options that other calls returned untouched.
        /// </summary>
        public override IDraleliaDrawingCutOption Get()
        {
            // All Draw flags are true except DrawSoilZ, DrawSoilC, DrawSoilPhi, DrawSoilGamma and
            // DrawSoilGammaPrime. The soil layers and their names are drawn, but their level and
            // strength values are not. The LoadsSoilRatio of 20.0 is half of the 40.0 used for
            // both the wall and hydraulic ratios.
            return new DraleliaDrawingCutOption
            {
                IsOrthonormal = false,
                FontEnlargement = 100.0,
                LoadsWallRatio = 40.0,
                LoadsSoilRatio = 20.0,
                LoadsHydraulicRatio = 40.0,
                ArrowGap = 1.0,
                DrawSheetPile = true,
                DrawSheetPileName = true,
                DrawSheetPileZTop = true,
                DrawSheetPileZBottom = true,
                DrawSheetPileLambda = true,
                DrawAnchor = true,
                DrawAnchorZHeadWall = true,
                DrawAnchorZAnchorWall = true,
                DrawAnchorAlpha = true,
                DrawAnchorLFree = true,
                DrawAnchorLEmbedded = true,
                DrawAnchorFed = true,
                DrawNGL = true,
                DrawNGLZ0 = true,
                DrawNGLZ1 = true,
                DrawNGLBeta = true,
                DrawNGLA = true,
                DrawNGLB = true,
                DrawNGLDeltaA = true,
                DrawSoil = true,
                DrawSoilName = true,
                DrawSoilZ = false,
                DrawSoilC = false,
                DrawSoilPhi = false,
                DrawSoilGamma = false,
                DrawSoilGammaPrime = false,
                DrawHydraulicConditions = true,
                DrawHydraulicConditionsZw = true,
                DrawHydraulicConditionsPressureZ = true,
                DrawHydraulicConditionsPressureU = true,
                DrawCaquotLoads = true,
                DrawCaquotLoadsZ = true,
                DrawCaquotLoadsQ = true,
                DrawBoussinesqLoads = true,
                DrawBoussinesqLoadsZ = true,
                DrawBoussinesqLoadsA = true,
                DrawBoussinesqLoadsL = true,
                DrawBoussinesqLoadsQ = true,
                DrawLinearLoads = true,
                DrawLinearLoadsZ = true,
                DrawLinearLoadsF = true,
                DrawLinearLoadsAlpha = true,
                DrawDistributedLoads = true,
                DrawDistributedLoadsZ1 = true,
                DrawDistributedLoadsQ1 = true,
                DrawDistributedLoadsZ2 = true,
                DrawDistributedLoadsQ2 = true,
                DrawDistributedLoadsAlpha = true,
                DrawWaveLoads = true,
                DrawWaveLoadsFrontNullPressureLevel = true,
                DrawWaveLoadsP1 = true,
                DrawWaveLoadsP1Level = true,
                DrawWaveLoadsP2 = true,
                DrawWaveLoadsP2Level = true,
                DrawWaveLoadsP3 = true,
                DrawWaveLoadsP3Level = true,
                DrawSeimsmicConditions = true,
                DrawSeimsmicConditionsKh = true,
                DrawSeimsmicConditionsKv = true,
                DrawSeimsmicConditionsMethod = true
            };
        }
    }
}
