namespace Common.Enums
{
    /// <summary>
    /// Set of partial factors a Dralelia scenario uses: one of the Eurocode 7 combinations, or
    /// factors the user enters.
    /// </summary>
    public enum DraleliaFactorsApproachType
    {
        A1M1R1,
        A1M2R1,
        A2M1R1,
        Custom,
        NationalAnnex
    }
}
