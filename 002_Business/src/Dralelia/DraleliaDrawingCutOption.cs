/*
 * Holds the display settings for a drawing cut: an orthonormal switch, four double-valued scale
 * settings, and boolean flags arranged in groups by element, each group led by a flag without a
 * suffix such as DrawSoil or DrawWaveLoads. CopyFrom produces an independent copy that callers can
 * change without touching the source. Every member is a bool or double with no initializer, so a
 * freshly constructed instance has every flag false and every number zero until a caller sets
 * them.
 */
using Business.Dralelia.Interface;
using Common.Enums;

namespace Business.Dralelia
{
    public class DraleliaDrawingCutOption : IDraleliaDrawingCutOption
    {
        /// <summary>
        /// Builds a new instance through one object initializer that assigns every property
        /// declared in this class. Because all of them are value types, the copy shares nothing
        /// with the original. A property added to the class must also be added to this initializer,
        /// or copies come back with false or 0 for it.
        /// </summary>
        public IDraleliaDrawingCutOption CopyFrom()
        {
            return new DraleliaDrawingCutOption()
            {
                IsOrthonormal = IsOrthonormal,FontEnlargement = FontEnlargement,LoadsWallRatio = LoadsWallRatio,LoadsSoilRatio = LoadsSoilRatio,LoadsHydraulicRatio = LoadsHydraulicRatio,ArrowGap = ArrowGap,DrawSheetPile = DrawSheetPile,DrawSheetPileName = DrawSheetPileName,DrawSheetPileZTop = DrawSheetPileZTop,DrawSheetPileZBottom = DrawSheetPileZBottom,DrawSheetPileLambda = DrawSheetPileLambda,DrawAnchor = DrawAnchor,DrawAnchorZHeadWall = DrawAnchorZHeadWall,DrawAnchorZAnchorWall = DrawAnchorZAnchorWall,DrawAnchorAlpha = DrawAnchorAlpha,DrawAnchorLFree = DrawAnchorLFree,DrawAnchorLEmbedded = DrawAnchorLEmbedded,DrawAnchorFed = DrawAnchorFed,DrawNGL = DrawNGL,DrawNGLZ0 = DrawNGLZ0,DrawNGLZ1 = DrawNGLZ1,DrawNGLBeta = DrawNGLBeta,DrawNGLA = DrawNGLA,DrawNGLB = DrawNGLB,DrawNGLDeltaA = DrawNGLDeltaA,DrawSoil = DrawSoil,DrawSoilName = DrawSoilName,DrawSoilZ = DrawSoilZ,DrawSoilC = DrawSoilC,DrawSoilPhi = DrawSoilPhi,DrawSoilGamma = DrawSoilGamma,DrawSoilGammaPrime = DrawSoilGammaPrime,DrawHydraulicConditions = DrawHydraulicConditions,DrawHydraulicConditionsZw = DrawHydraulicConditionsZw,DrawHydraulicConditionsPressureZ = DrawHydraulicConditionsPressureZ,DrawHydraulicConditionsPressureU = DrawHydraulicConditionsPressureU,DrawCaquotLoads = DrawCaquotLoads,DrawCaquotLoadsZ = DrawCaquotLoadsZ,DrawCaquotLoadsQ = DrawCaquotLoadsQ,DrawBoussinesqLoads = DrawBoussinesqLoads,DrawBoussinesqLoadsZ = DrawBoussinesqLoadsZ,DrawBoussinesqLoadsA = DrawBoussinesqLoadsA,DrawBoussinesqLoadsL = DrawBoussinesqLoadsL,DrawBoussinesqLoadsQ = DrawBoussinesqLoadsQ,DrawLinearLoads = DrawLinearLoads,DrawLinearLoadsZ = DrawLinearLoadsZ,DrawLinearLoadsF = DrawLinearLoadsF,DrawLinearLoadsAlpha = DrawLinearLoadsAlpha,DrawDistributedLoads = DrawDistributedLoads,DrawDistributedLoadsZ1 = DrawDistributedLoadsZ1,DrawDistributedLoadsQ1 = DrawDistributedLoadsQ1,DrawDistributedLoadsZ2 = DrawDistributedLoadsZ2,DrawDistributedLoadsQ2 = DrawDistributedLoadsQ2,DrawDistributedLoadsAlpha = DrawDistributedLoadsAlpha,DrawWaveLoads = DrawWaveLoads,DrawWaveLoadsFrontNullPressureLevel = DrawWaveLoadsFrontNullPressureLevel,DrawWaveLoadsP1 = DrawWaveLoadsP1,DrawWaveLoadsP1Level = DrawWaveLoadsP1Level,DrawWaveLoadsP2 = DrawWaveLoadsP2,DrawWaveLoadsP2Level = DrawWaveLoadsP2Level,DrawWaveLoadsP3 = DrawWaveLoadsP3,DrawWaveLoadsP3Level = DrawWaveLoadsP3Level,DrawSeimsmicConditions = DrawSeimsmicConditions,DrawSeimsmicConditionsKh = DrawSeimsmicConditionsKh,DrawSeimsmicConditionsKv = DrawSeimsmicConditionsKv,DrawSeimsmicConditionsMethod = DrawSeimsmicConditionsMethod
            };
        }
        public bool IsOrthonormal { get; set; }

        /// <summary>
        /// Defaults to 0 like the other doubles here; the setter enforces no range, so any value a
        /// caller assigns, including a negative one, is stored as is.
        /// </summary>
        public double FontEnlargement { get; set; }

        /// <summary>
        /// The three ratios and ArrowGap are independent doubles; this class keeps no relation
        /// between them, such as a common sum or order.
        /// </summary>
        public double LoadsWallRatio { get; set; }
        public double LoadsSoilRatio { get; set; }
        public double LoadsHydraulicRatio { get; set; }
        public double ArrowGap { get; set; }

        /// <summary>
        /// The group flag and its detail flags are stored separately: setting DrawSheetPile to
        /// false leaves DrawSheetPileName and the others unchanged, and this class never clears or
        /// checks them together. The same holds for every group below.
        /// </summary>
        public bool DrawSheetPile { get; set; }
        public bool DrawSheetPileName { get; set; }
        public bool DrawSheetPileZTop { get; set; }
        public bool DrawSheetPileZBottom { get; set; }
        public bool DrawSheetPileLambda { get; set; }

        public bool DrawAnchor { get; set; }
        public bool DrawAnchorZHeadWall { get; set; }
        public bool DrawAnchorZAnchorWall { get; set; }
        public bool DrawAnchorAlpha { get; set; }
        public bool DrawAnchorLFree { get; set; }
        public bool DrawAnchorLEmbedded { get; set; }
        public bool DrawAnchorFed { get; set; }

        public bool DrawNGL { get; set; }
        public bool DrawNGLZ0 { get; set; }
        public bool DrawNGLZ1 { get; set; }
        public bool DrawNGLBeta { get; set; }
        public bool DrawNGLA { get; set; }
        public bool DrawNGLB { get; set; }
        public bool DrawNGLDeltaA { get; set; }

        /// <summary>
        /// Seven soil flags, one for the group plus six details; like every group they start false
        /// in a new instance, and CopyFrom carries each one over individually.
        /// </summary>
        public bool DrawSoil { get; set; }
        public bool DrawSoilName { get; set; }
        public bool DrawSoilZ { get; set; }
        public bool DrawSoilC { get; set; }
        public bool DrawSoilPhi { get; set; }
        public bool DrawSoilGamma{ get; set; }
        public bool DrawSoilGammaPrime { get; set; }

        public bool DrawHydraulicConditions { get; set; }
        public bool DrawHydraulicConditionsZw { get; set; }
        public bool DrawHydraulicConditionsPressureZ { get; set; }
        public bool DrawHydraulicConditionsPressureU { get; set; }

        public bool DrawCaquotLoads { get; set; }
        public bool DrawCaquotLoadsZ { get; set; }
        public bool DrawCaquotLoadsQ { get; set; }

        public bool DrawBoussinesqLoads { get; set; }
        public bool DrawBoussinesqLoadsZ { get; set; }
        public bool DrawBoussinesqLoadsA { get; set; }
        public bool DrawBoussinesqLoadsL { get; set; }
        public bool DrawBoussinesqLoadsQ { get; set; }

        public bool DrawLinearLoads { get; set; }
        public bool DrawLinearLoadsZ { get; set; }
        public bool DrawLinearLoadsF { get; set; }
        public bool DrawLinearLoadsAlpha { get; set; }

        public bool DrawDistributedLoads { get; set; }
        public bool DrawDistributedLoadsZ1 { get; set; }
        public bool DrawDistributedLoadsQ1 { get; set; }
        public bool DrawDistributedLoadsZ2 { get; set; }
        public bool DrawDistributedLoadsQ2 { get; set; }
        public bool DrawDistributedLoadsAlpha { get; set; }

        /// <summary>
        /// The wave-load group pairs each of P1, P2 and P3 with its own Level flag, so a value and
        /// its level can be switched independently.
        /// </summary>
        public bool DrawWaveLoads { get; set; }
        public bool DrawWaveLoadsFrontNullPressureLevel { get; set; }
        public bool DrawWaveLoadsP1 { get; set; }
        public bool DrawWaveLoadsP1Level { get; set; }
        public bool DrawWaveLoadsP2 { get; set; }
        public bool DrawWaveLoadsP2Level { get; set; }
        public bool DrawWaveLoadsP3 { get; set; }
        public bool DrawWaveLoadsP3Level { get; set; }

        public bool DrawSeimsmicConditions { get; set; }
        public bool DrawSeimsmicConditionsKh { get; set; }
        public bool DrawSeimsmicConditionsKv { get; set; }
        public bool DrawSeimsmicConditionsMethod { get; set; }
    }
}
