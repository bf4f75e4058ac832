namespace Common.Enums
{
    /// <summary>
    /// Kind of wall a Dralelia scenario computes.
    /// </summary>
    public enum DraleliaProjectType
    {
        CantileverWall,
        AnchoredWall,
        ProppedWall,
        AnchorWall,
        HeadWallAndAnchorWall,
        TieRod,
        Bulkhead,
        Quay_Wharf,
        Combiwall,
        ContiguousBoreholePile,
        DiaphragmWall,
        WheelingPile,
        Embankment,
        FormSune,
        Pipe,
        SecantPile
    }
}
