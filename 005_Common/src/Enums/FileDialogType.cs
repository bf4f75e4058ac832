namespace Common.Enums
{
    /// <summary>
    /// Kind of file dialog a view model asks the view for.
    /// </summary>
    public enum FileDialogType
    {
        OpenFile,
        Save
    }
}
