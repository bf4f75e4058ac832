namespace Common.Enums
{
    /// <summary>
    /// Kind of foot note.
    /// </summary>
    public enum FootNoteType
    {
        Behavior,
        Description,
        Warning
    }
}
