namespace ViewModels.ViewModels.Durability.Synthesis.Data
{
    /// <summary>
    /// View model contract implemented by <see cref="SynthesisAnchorWallViewModel"/>.
    /// </summary>
    public interface ISynthesisAnchorWallViewModel : ISynthesisWallLine
    {
    }
}
