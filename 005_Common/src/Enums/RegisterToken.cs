namespace Common.Enums
{
    /// <summary>
    /// Messenger token of a view model; None leaves it unsubscribed.
    /// </summary>
    public enum RegisterToken
    {
        None,
        All,
        Durability,
        Dralelia
    }
}
