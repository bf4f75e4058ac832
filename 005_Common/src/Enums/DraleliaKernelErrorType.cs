namespace Common.Enums
{
    /// <summary>
    /// Why a Dralelia wall case stopped; NoError when it computed.
    /// </summary>
    public enum DraleliaKernelErrorType
    {
        NoError,
        Other,
        CalculationStopped,
        MaximumLengthExceeded,
        DraleliaNoEquilibriumClassic,
        DraleliaNoEquilibriumImproved,
        DraleliaWrongGout2EquilibriumClassic,
        DraleliaWrongGout2EquilibriumImproved,
        AnchorIsTooHightSoAbsorbCompletelyTheBlockPropping,
        AnchoredWallTopLevelConvergenceFailure,
        ThetaBiggerThanPhi,
        ThetaIllDefined,
        ThetaOutOfRange,
        Za1IsAboveLevelToken
    }
}
