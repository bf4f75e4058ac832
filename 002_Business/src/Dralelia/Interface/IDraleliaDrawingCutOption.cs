/*
 * Holds the display settings for drawing a wall cut: an orthonormal flag, a font enlargement,
 * separate scale ratios for wall, soil and hydraulic loads, an arrow gap, and many on/off flags.
 * The flags come in groups for the sheet pile, anchor, natural ground level, soil, hydraulic
 * conditions, Caquot, Boussinesq, linear, distributed and wave loads, and seismic conditions. Each
 * group opens with a flag named after the element and goes on with flags named after its
 * individual values.
 */
namespace Business.Dralelia.Interface
{
    public interface IDraleliaDrawingCutOption
    {
        IDraleliaDrawingCutOption CopyFrom();

        bool IsOrthonormal { get; set; }

        double FontEnlargement { get; set; }

        /// <summary>
        /// Wall, soil and hydraulic loads each have their own ratio property, and none of the three
        /// is shared between load families.
        /// </summary>
        double LoadsWallRatio { get; set; }

        double LoadsSoilRatio { get; set; }

        double LoadsHydraulicRatio { get; set; }

        double ArrowGap { get; set; }
        
        bool DrawSheetPile { get; set; }

        bool DrawSheetPileName { get; set; }

        bool DrawSheetPileZTop { get; set; }

        bool DrawSheetPileZBottom { get; set; }

        bool DrawSheetPileLambda { get; set; }

        bool DrawAnchor { get; set; }

        bool DrawAnchorZHeadWall { get; set; }
        bool DrawAnchorZAnchorWall { get; set; }

        bool DrawAnchorAlpha { get; set; }

        bool DrawAnchorLFree { get; set; }

        bool DrawAnchorLEmbedded { get; set; }

        bool DrawAnchorFed { get; set; }

        /// <summary>
        /// The ground-level flags match the INaturalGroundLevel members Z0, Z1, Beta, A, B and
        /// DeltaA, one flag for each.
        /// </summary>
        bool DrawNGL { get; set; }

        bool DrawNGLZ0 { get; set; }

        bool DrawNGLZ1 { get; set; }

        bool DrawNGLBeta { get; set; }

        bool DrawNGLA { get; set; }

        bool DrawNGLB { get; set; }

        bool DrawNGLDeltaA { get; set; }

        bool DrawSoil { get; set; }

        bool DrawSoilName { get; set; }

        bool DrawSoilZ { get; set; }

        bool DrawSoilC { get; set; }

        bool DrawSoilPhi { get; set; }

        bool DrawSoilGamma { get; set; }

        bool DrawSoilGammaPrime { get; set; }

        bool DrawHydraulicConditions { get; set; }

        bool DrawHydraulicConditionsZw { get; set; }

        /// <summary>
        /// These two flags match the Z and U members of the IPressure entries in a hydraulic
        /// condition's Pressures list.
        /// </summary>
        bool DrawHydraulicConditionsPressureZ { get; set; }

        bool DrawHydraulicConditionsPressureU { get; set; }

        bool DrawCaquotLoads { get; set; }

        bool DrawCaquotLoadsZ { get; set; }

        bool DrawCaquotLoadsQ { get; set; }

        bool DrawBoussinesqLoads { get; set; }

        bool DrawBoussinesqLoadsZ { get; set; }

        bool DrawBoussinesqLoadsA { get; set; }

        bool DrawBoussinesqLoadsL { get; set; }

        bool DrawBoussinesqLoadsQ { get; set; }

        bool DrawLinearLoads { get; set; }

        bool DrawLinearLoadsZ { get; set; }

        bool DrawLinearLoadsF { get; set; }

        bool DrawLinearLoadsAlpha { get; set; }

        bool DrawDistributedLoads { get; set; }

        bool DrawDistributedLoadsZ1 { get; set; }

        bool DrawDistributedLoadsQ1 { get; set; }

        bool DrawDistributedLoadsZ2 { get; set; }

        bool DrawDistributedLoadsQ2 { get; set; }

        bool DrawDistributedLoadsAlpha { get; set; }

        bool DrawWaveLoads { get; set; }

        /// <summary>
        /// Wave loads have one flag for the front null pressure level and, for each of P1, P2 and
        /// P3, a pair of flags: one for the value and one for its level.
        /// </summary>
        bool DrawWaveLoadsFrontNullPressureLevel { get; set; }

        bool DrawWaveLoadsP1 { get; set; }

        bool DrawWaveLoadsP1Level { get; set; }

        bool DrawWaveLoadsP2 { get; set; }

        bool DrawWaveLoadsP2Level { get; set; }

        bool DrawWaveLoadsP3 { get; set; }

        bool DrawWaveLoadsP3Level { get; set; }

        bool DrawSeimsmicConditions { get; set; }

        bool DrawSeimsmicConditionsKh { get; set; }

        bool DrawSeimsmicConditionsKv { get; set; }

        bool DrawSeimsmicConditionsMethod { get; set; }
    }
}
