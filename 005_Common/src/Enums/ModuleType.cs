namespace Common.Enums
{
    /// <summary>
    /// Module picked on the home window, or Exit to close the program.
    /// </summary>
    public enum ModuleType
    {
        Durability,
        Dralelia,
        Exit
    }
}
