namespace ViewModels.ViewModels.Durability.Synthesis.Data
{
    /// <summary>
    /// View model contract implemented by <see cref="SynthesisHeadWallViewModel"/>.
    /// </summary>
    public interface ISynthesisHeadWallViewModel : ISynthesisWallLine
    {
    }
}
