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
        Combiwall,
        ContiguousBoreholePile,
        DiaphragmWall,
        WheelingPile,
        SecantPile
    }
}
