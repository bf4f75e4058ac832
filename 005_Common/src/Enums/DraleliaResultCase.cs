namespace Common.Enums
{
    /// <summary>
    /// Cases a Dralelia calculation runs: the no-wave case always, the seismic and wave cases when switched on.
    /// </summary>
    public enum DraleliaResultCase
    {
        NoWave,
        Seismic,
        SeismicAndBackWater,
        SeismicAndFrontWater,
        SeismicAndMaxWater,
        Favorable,
        Unfavorable
    }
}
