namespace Common.Enums
{
    /// <summary>
    /// Identifies each checked data value. No member has an explicit number, so each value follows
    /// declaration order; inserting or reordering members shifts the numbers of all later ones.
    /// </summary>
    public enum DataValueType
    {

        BetaB,
        BetaD,

        MEd,
        VEd,
        NEd,
        DeflectionE,

        BucklingLength,

        GammaM0,
        GammaM1,
        GammaM2,
        GammaMtSer,

        WallLength,
        SSPLength,
        Protection,

        CorrosionRates,
        CorrosionTotalLoss,
        ServiceLife,
        Sf,
        
        SfMax,
        Z,
        ZTop,
        IMin,
        TwMin,
        TfMin,
        ZW,
        WaterPressure,
        BetaEc,
        PersonnalNotes,

        NAnchor,

        Ks,
        Rsls,
        Ruls,
        Spacing,
        DistA,
        Kt,
        BetaAnchor,
        Fy,
        Ss,
        SfAsdoThread,
        SfAsdoShaft,
        SfTorrevanNetArea,

        /// <summary>
        /// Anchor filter values, matching the members of AnchorFilterType.
        /// </summary>
        DiameterFilter,
        FyFilter,

        Plate,
        PlateT,
        WalingFS,

        RecyclingRate,
        InitialLength,
        TimesSSpUsed,
        CuttingLength,
        CuttingPercentage,
        Reuse,
        Recycle,
        Landfill,
        DistanceTransport,
        MinLength,
        CalculationStep,

        DistanceBetweenWalls,
        HzmAzRatio,
        WallLambda,
        GammaFactors,

        ClassicalSf,
        DeltaE,
        PercentageOfF0,
        StrutAlpha,
        AnchorLFree,
        AnchorLEmbedded,
        AnchorFed,
        NglA,
        NglB,
        NglBeta,
        NglDeltaA,
        SeismicKh,
        SeismicKv,
        PressureU,
        LoadsQ,
        LoadsQCaquot,
        LoadsF,
        LoadsAlpha,
        LoadsA,
        LoadsL,
        DistributedLoadsQ,
        SoilBeta,
        SoilGamma,
        SoilGammaD,
        SoilGammaPrime,
        SoilPhi,
        SoilC,
        SoilHRefTop,
        SoilHRefBottom,
        DeltaPhi,
        DeltaPPhi,
        KGamma,
        KC,
        KMin,
        WaveLoadsT,
        WaveLoadsH,
        WaveLoadsP,
        WaveLoadsTheta,

        FontEnlargement,
        LoadsWallRatio,
        LoadsSoilRatio,
        LoadsHydraulicRatio,
        ArrowGap,
        Pressure

    }
}
